using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using Analog.Generic;

namespace Analog.ASICBridge
{
    /// <summary>
    /// Finds the bridge plug-ins exported with [Export(typeof(IASICBridgeInterface))] in the
    /// application folder and keeps the one selected by its Description as ActiveBridge.
    /// </summary>
    public class BridgeMEFHandler
    {
        private static readonly BridgeMEFHandler m_instance = new BridgeMEFHandler();
        private IASICBridgeInterface[] m_bridges;
        private IASICBridgeInterface m_activeBridge;
        private CompositionContainer m_container;

        [ImportMany(typeof(IASICBridgeInterface))]
        private IEnumerable<IASICBridgeInterface> m_imports = null;

        public static BridgeMEFHandler Instance
        {
            get { return m_instance; }
        }

        private BridgeMEFHandler()
        {
        }

        /// <summary>
        /// The bridge chosen by SelectBridge; null until one is chosen and after ReleaseBridge.
        /// </summary>
        public IASICBridgeInterface ActiveBridge
        {
            get { return m_activeBridge; }
        }

        /// <summary>
        /// The plug-ins found, loaded from the application folder on first use.
        /// </summary>
        public IASICBridgeInterface[] Bridges
        {
            get
            {
                if (m_bridges == null)
                {
                    LoadBridges();
                }
                return m_bridges;
            }
        }

        private void LoadBridges()
        {
            List<IASICBridgeInterface> found = new List<IASICBridgeInterface>();
            try
            {
                // The container stays alive with the parts it made.
                m_container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
                m_container.ComposeParts(this);
                found.AddRange(m_imports);
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
            }
            m_bridges = found.ToArray();
        }

        /// <summary>
        /// Makes the bridge whose Description is bridgeName the active one. Returns false, and
        /// leaves no active bridge, when none has that name.
        /// </summary>
        public bool SelectBridge(string bridgeName)
        {
            m_activeBridge = null;
            foreach (IASICBridgeInterface bridge in Bridges)
            {
                if (object.Equals(bridge.Query(QueryEnum.Description), bridgeName))
                {
                    m_activeBridge = bridge;
                    return true;
                }
            }
            ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "No bridge named " + bridgeName, false);
            return false;
        }

        public void ReleaseBridge()
        {
            m_activeBridge = null;
        }
    }
}
