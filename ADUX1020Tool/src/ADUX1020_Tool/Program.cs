/*
 * Starts the application. It counts the DLLs beside the executable to size the splash-screen
 * progress steps, shows the splash on its own STA background thread, and advances it on each
 * assembly load. A named mutex allows one instance; a second instance aborts the splash thread and
 * shows a message. The first instance raises its process priority, picks MainWindows on Windows 8
 * or later and MainWindows_AllOS otherwise, runs the window if it reports Initialized, and calls
 * CleanUp in finally.
 */
using Analog.Generic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32.SafeHandles;
using System.Threading;

namespace ADUX1020_Tool
{
    static class Program
    {
        /// <summary>
        /// Name of the named mutex whose existence tells a new process that an instance is already
        /// running.
        /// </summary>
        static string _mutexID = "{ADPD103-Tool_AEBF1EB2-C10D-4208-ADB5-B7F6CD91B116}";

        /// <summary>
        /// Each assembly load advances the splash by 1 / (local DLLs + SYS_DLLS); for example, 8
        /// DLLs in the folder gives 1 / 20 = 0.05 per load. If enumeration throws, IncrementPerDll
        /// is left unset and dllcount takes whatever count was reached.
        /// </summary>
        private const int SYS_DLLS = 12;
        /// <summary>
        /// Main Entry Point
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            #region DLL Loading
            int count = 0;
            try
            {
                string mypath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                IEnumerable<string> files = Directory.EnumerateFiles(mypath, "*.dll", SearchOption.TopDirectoryOnly);

                foreach (var file in files)
                {
                    count++;
                }
                SplashScreenClass.IncrementPerDll = (1.0 / ((count) + SYS_DLLS));
            }
            catch
            {

            }
            SplashScreenClass.dllcount = count; //no. of dll

            //Subscribe to the event before loading any DLL.
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(ShowAssemblies);
            MainWindows MainWin = null;

            Thread splashThread = null;
            
            splashThread = new Thread(new ThreadStart(SplashScreenClass.ShowForm));
            splashThread.IsBackground = true;
            splashThread.Priority = ThreadPriority.Normal;
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();

            #endregion   
            bool createNew = false;

            // createNew is true only when this process created the mutex; the using block holds it
            // for the rest of Main.
            using (Mutex mutex = new Mutex(true, _mutexID, out createNew))
            {
                try
                {
                    ExceptionPrint.Initialize();

                    // Windows 8 is version 6.2, so the test below is Major above 6, or Major 6
                    // with Minor at least 2.
                    int Major = Environment.OSVersion.Version.Major;
                    int Minor = Environment.OSVersion.Version.Minor;
                    
                    if (!createNew)
                    {
                        splashThread.Abort();
                        MessageBox.Show("An instance of ADPD103-Tool is already running.");
                        return;
                    }
                    else
                    {
                        //Set Process Priority to RealTime
                        Process CurrentProcess = Process.GetCurrentProcess();
                        CurrentProcess.PriorityClass = ProcessPriorityClass.RealTime;
                        Console.WriteLine(" ADPD Tool process priority = \t" + CurrentProcess.PriorityClass);

                        //Enable advanced GUI functionality for new Windows OSs
                        Application.EnableVisualStyles();

                        //if the OS is windows 8 or a later version
                        if ((Major > 6) || ((Major == 6) && (Minor >= 2)))
                        {
                            Console.WriteLine("Windows 8 Detected");

                            //call specific classes that support ETW and USB device detection 
                            MainWin = new MainWindows();
                        }
                        else
                        {
                            Console.WriteLine("Windows 7 or XP Detected");

                            //no ETW or USB device detection is supported
                            MainWin = new MainWindows_AllOS();
                        }

                        // If the window does not report Initialized, Application.Run is skipped
                        // and Main falls through to CleanUp in finally.
                        if (MainWin != null && MainWin.Initialized)
                        {
                            splashThread = null; 
                            Application.Run(MainWin);
                        }
                    }
                }
                finally
                {
                    if (MainWin != null)
                    {
                        MainWin.CleanUp();
                    }

                    Trace.Flush();
                }
            }
        }

        //Handle the ASseysmbly Event (DLL Load event)
        static void ShowAssemblies(object sender, AssemblyLoadEventArgs e)
        {
            // Runs for every assembly loaded after the subscription. It adds one step to the
            // splash progress and shows the part of the assembly's full name before the first
            // comma, which is its simple name.
            SplashScreenClass.CompletionFraction += SplashScreenClass.IncrementPerDll;
            string assemblyFullName = e.LoadedAssembly.FullName;
            string[] nameParts = assemblyFullName.Split(new char[] { ',' });
            SplashScreenClass.SetStatus(nameParts[0]);

        }
    }
}
