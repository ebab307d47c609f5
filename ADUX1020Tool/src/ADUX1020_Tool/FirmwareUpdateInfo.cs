using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Analog.Generic;

namespace ADUX1020_Tool
{
    /// <summary>
    /// Firmware update of the board: runs the outside flashing program with the firmware hex of
    /// the installed update package (M360Firmware\ADPD103.hex beside the executable).
    /// </summary>
    public class FirmwareUpdateInfo
    {
        private static readonly FirmwareUpdateInfo m_instance = new FirmwareUpdateInfo();

        private FirmwareUpdateInfo()
        {
        }

        public static FirmwareUpdateInfo Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Starts the flashing program named by the FLASHING_TOOL setting (a path relative to the
        /// executable's folder, or absolute) with the packaged hex file as its argument, and waits
        /// until it exits. Returns true when it ran and exited with code 0.
        /// </summary>
        public bool LaunchFlashingTool()
        {
            string tool = ConfigurationManager.AppSettings["FLASHING_TOOL"];
            string hexFile = (AppDomain.CurrentDomain.BaseDirectory + "M360Firmware\\ADPD103.hex").Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, tool));
                psi.Arguments = "\"" + hexFile + "\"";
                psi.UseShellExecute = false;
                using (Process flasher = Process.Start(psi))
                {
                    flasher.WaitForExit();
                    return flasher.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                ExceptionPrint.PrintError(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Unable to run the flashing tool " + tool + ": " + ex.Message, true);
                return false;
            }
        }
    }
}
