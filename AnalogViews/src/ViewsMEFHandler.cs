using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Analog.Generic;
using Analog.Register;

namespace Analog.Views
{
    /// <summary>
    /// Finds the view plug-ins exported as IViewsInterface in the application folder, and opens
    /// and closes them by name. A view that the user closes tells its owner through the closing
    /// delegate given to OpenView.
    /// </summary>
    public class ViewsMEFHandler
    {
        private static readonly ViewsMEFHandler m_instance = new ViewsMEFHandler();

        [ImportMany(typeof(IViewsInterface))]
        private List<IViewsInterface> m_views;

        private readonly List<IViewsInterface> m_openViews = new List<IViewsInterface>();

        private ViewsMEFHandler()
        {
        }

        public static ViewsMEFHandler Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Names of all views found, or null when none could be loaded.
        /// </summary>
        public List<string> ViewModeNames
        {
            get
            {
                if (!Compose())
                {
                    return null;
                }
                return m_views.ConvertAll(v => v.GetName);
            }
        }

        public bool IsViewAvailable(string name)
        {
            return FindView(name) != null;
        }

        /// <summary>
        /// Creates and shows the named view. Returns false if no such view exists or it could not
        /// be created.
        /// </summary>
        public bool OpenView(string name, Form owner, RegisterClass rc, ClosingView closing, int x, int y)
        {
            IViewsInterface view = FindView(name);
            if (view == null)
            {
                ExceptionPrint.PrintError(GetType().Name, MethodBase.GetCurrentMethod().Name, "No view named " + name, false);
                return false;
            }
            view.ViewHandler = this;
            view.ClosingDelegate = closing;
            if (!view.CreateView(owner, rc, x, y))
            {
                return false;
            }
            view.MoveView(x, y);
            if (!m_openViews.Contains(view))
            {
                m_openViews.Add(view);
            }
            return true;
        }

        /// <summary>
        /// Closes the named view if it is open.
        /// </summary>
        public bool CloseView(string name, bool final)
        {
            IViewsInterface view = m_openViews.Find(v => v.GetName == name);
            if (view == null)
            {
                return false;
            }
            m_openViews.Remove(view);
            return view.DestroyView(final);
        }

        /// <summary>
        /// Closes every open view for good.
        /// </summary>
        public void CleanUp()
        {
            foreach (IViewsInterface view in m_openViews.ToArray())
            {
                CloseView(view.GetName, true);
            }
        }

        private IViewsInterface FindView(string name)
        {
            if (!Compose())
            {
                return null;
            }
            return m_views.Find(v => v.GetName == name);
        }

        /// <summary>
        /// Loads the views from the assemblies in the folder of this assembly, once.
        /// </summary>
        private bool Compose()
        {
            if (m_views != null)
            {
                return true;
            }
            try
            {
                string folder = Path.GetDirectoryName(typeof(ViewsMEFHandler).Assembly.Location);
                CompositionContainer container = new CompositionContainer(new DirectoryCatalog(folder, "*.dll"));
                container.ComposeParts(this);
                foreach (IViewsInterface view in m_views)
                {
                    Form form = view as Form;
                    if (form != null)
                    {
                        form.FormClosing += View_FormClosing;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                m_views = null;
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, e.Message, false);
                return false;
            }
        }

        /// <summary>
        /// The user closed an open view: its owner is told the view's name.
        /// </summary>
        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            IViewsInterface view = (IViewsInterface)sender;
            if (m_openViews.Contains(view) && view.ClosingDelegate != null)
            {
                view.ClosingDelegate(view.GetName);
            }
        }
    }
}
