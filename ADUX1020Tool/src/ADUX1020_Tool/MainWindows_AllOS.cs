/*
 * Watches device-change window messages and disconnects when the USB bridge in use no longer
 * appears. It acts only while the connect menu item is disabled and only on a DBT_DEVNODES_CHANGED
 * notification. WndProc then asks WMI for PnP entities whose description matches a prefix chosen
 * by the connected bridge name; an empty result calls Disconnect, and a true return from it shows
 * a message box. Program.Main uses this subclass as the main window on systems older than Windows
 * 8.
 */
using Analog.Generic;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Management;

namespace ADUX1020_Tool
{
    public class MainWindows_AllOS : MainWindows
    {
        
        //const from Windows.h
        const int DBT_DEVNODES_CHANGED = 0x0007;

        protected override void WndProc(ref Message m)
        {
            //message 0x0219 is the generic windows message WM_DEVICECHANGE
            //base functions must be called to receive additional operator messages
            base.WndProc(ref m);

            if (!connectToolStripMenuItem.Enabled)
            {

                //retrieve value and identify message as DBT_DEVNODES_CHANGED
                System.IntPtr wp = m.WParam;
                int Winmsg = wp.ToInt32();
                // Any other wParam value returns here, so the WMI query runs only on node-change
                // notifications.
                if (Winmsg != DBT_DEVNODES_CHANGED)
                {
                    return;
                }


                try
                {
                    ManagementObjectCollection DeviceList = null;

                    // For a bridge name that matches neither branch, DeviceList stays null and no
                    // query is made.
                    if (m_connectedBridgeName != null)
                    {
                        if (m_connectedBridgeName == "SDP ASIC Bridge" || m_connectedBridgeName == "SDP ASIC Bridge (Debug)")
                        {
                            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnpEntity WHERE Description LIKE 'Analog%'");

                            DeviceList = searcher.Get();

                            // && short-circuits, so Disconnect is called only when no matching
                            // entity is found, and the message shows only if Disconnect returns
                            // true.
                            if (DeviceList.Count == 0 && Disconnect())
                            {
                                MessageBox.Show("Device Communication failed.\nPlease Check the USB Connectivity and try again");
                            }
                            searcher.Dispose();
                        }
                        else if (m_connectedBridgeName == "Aardvark ASIC Bridge")
                        {
                            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnpEntity WHERE Description LIKE 'Total%'");

                            DeviceList = searcher.Get();

                            if (DeviceList.Count == 0 && Disconnect())
                            {
                                MessageBox.Show("Device Communication failed.\nPlease Check the USB Connectivity and try again");
                            }
                            searcher.Dispose();
                        }

                        if (DeviceList != null)
                        {
                            DeviceList.Dispose();
                        }
                    }
                }
                catch
                {
                    //exception in case the medium_pointer becomes unset while the 
                    //system references it in the middle of disconnect
                    return;
                }
            }
        }

    }
}
