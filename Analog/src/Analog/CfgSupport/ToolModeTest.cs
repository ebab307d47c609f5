using System;
using System.Configuration;

namespace Analog.CfgSupport
{
    /// <summary>
    /// ToolMode true is the full register tool (register grid, field editor, Apply); false is the
    /// narrow window that loads the default configuration and opens the graph view on start.
    /// Read once from the app setting TOOL_MODE ("true"/"false"); without it (or with another
    /// value), the full tool.
    /// </summary>
    public class ToolModeTest
    {
        private static readonly ToolModeTest m_instance = new ToolModeTest();
        private readonly bool m_toolMode;

        public static ToolModeTest Instance
        {
            get { return m_instance; }
        }

        private ToolModeTest()
        {
            bool toolMode;
            m_toolMode = !Boolean.TryParse(ConfigurationManager.AppSettings["TOOL_MODE"], out toolMode) || toolMode;
        }

        public bool ToolMode
        {
            get { return m_toolMode; }
        }
    }
}
