// AutoUpdate (002) through the entry points the tool calls: Tools > Check for Updates (checkforupdateclicked,
// checkForUpdate(false)) and the start-up check (checkForUpdate(true)), against the update server stand-in
// (stubs/updateserver) on the port tests/App.config names. test.sh runs each test in a test process of its own (Mono gives
// queued WinForms work only to a process's first UI thread). The dialogs run on a WinForms thread of their own;
// a timer on it plays the user. The collection runs alone: the update ends in Application.Exit().
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Analog.Generic;
using Ionic.Zip;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The class body is empty; the attribute defines the collection, and the test class below
    /// joins it by name.
    /// </summary>
    [CollectionDefinition("AutoUpdate", DisableParallelization = true)]
    public class AutoUpdateCollection
    {
    }

    [Collection("AutoUpdate")]
    public class AutoUpdateTests : IDisposable
    {
        /// <summary>
        /// Serve starts the server on this port, and Listening probes the same port.
        /// </summary>
        const int Port = 8766;
        /// <summary>
        /// The server scripts sit four folders above the test output folder.
        /// </summary>
        static readonly string ServerDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/updateserver"));
        /// <summary>
        /// Each test instance publishes to its own temporary folder, which Dispose deletes.
        /// </summary>
        readonly string site = Path.Combine(Path.GetTempPath(), "autoupdate-site-" + Guid.NewGuid().ToString("N"));
        readonly AutoUpdate au = AutoUpdate.Instance;
        /// <summary>
        /// The first Serve call starts the server; later calls in the same test reuse it.
        /// </summary>
        Process server;

        [Fact]
        public void NewerVersion_IsOffered_AndUpdateDownloadsDecryptsThenTheShellUnzipFails()
        {
            // 1.4.6 counts as a newer version, while 1.4.5 is reported as up to date by the tests
            // below.
            string zip = Serve("1.4.6");
            // Deleting the old download first means the comparison below can only pass if this
            // update downloaded the zip.
            File.Delete(Path.GetTempPath() + "ADPD103.zip");
            string offer = null;
            bool unzipFailureShown = false;
            MenuCheck(f =>
            {
                UpdateStatus u = f as UpdateStatus;
                // The offer == null check clicks Update only once, although the timer calls this
                // every 100 ms.
                if (u != null && u.Visible && u.BtnUpdate.Visible && offer == null)
                {
                    offer = u.lblUpadateInfo.Text;
                    u.BtnUpdate.PerformClick();
                }
                if (f.GetType().Name == "MessageBoxForm")   // UnZip's catch: Shell.Application (COM) is not here
                {
                    unzipFailureShown = true;
                    f.Close();
                }
            });
            Assert.Contains("A new version is available", offer);
            Assert.Contains("1.4.6", offer);
            // The downloaded file must match the published zip byte for byte.
            Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Path.GetTempPath() + "ADPD103.zip"));
            Assert.True(unzipFailureShown);
            Assert.True(au.waitUntilFinished);   // the installer start failed silently; the tool was told to exit
        }

        [Fact]
        public void SameVersion_SaysUpToDate()
        {
            Serve("1.4.5");
            string said = null;
            // Answer returns null for forms not yet in their final state, so ?? keeps the last
            // text seen.
            MenuCheck(f => said = Answer(f) ?? said);
            Assert.Contains("is up to date", said);
        }

        [Fact]
        public void ServerDown_ShowsDownloadFailed_AndCountsIt()
        {
            DataClass.Properties.Settings.Default.DownloadFailed = 0;
            string said = null;
            // Text is taken only once the failure counter has reached 1, so only the dialog shown
            // after the failure counts.
            MenuCheck(f => said = (DataClass.Properties.Settings.Default.DownloadFailed == 1) ? Answer(f) ?? said : said);
            Assert.Contains("Download failed", said);
            Assert.Equal(1, DataClass.Properties.Settings.Default.DownloadFailed);
        }

        [Fact]
        public void ServerDownTenthTime_OffersUpdateRequest_AndResetsCount()
        {
            // Starting the counter at 9 makes this failure the tenth.
            DataClass.Properties.Settings.Default.DownloadFailed = 9;
            string asked = null;
            bool requestShown = false;
            MenuCheck(f =>
            {
                UpdateStatus u = f as UpdateStatus;
                // A Yes button marks the update-request question, as opposed to the plain update
                // offer.
                if (u != null && u.Visible && u.BtnUpdate.Visible && u.BtnUpdate.Text == "Yes")
                {
                    asked = u.lblUpadateInfo.Text;
                    u.BtnUpdate.PerformClick();
                }
                if (f is EmailWindow)
                {
                    requestShown = true;
                    f.Close();
                }
            });
            Assert.Contains("send an update request", asked);
            Assert.True(requestShown);
            // Accepting the request resets the failure counter to 0.
            Assert.Equal(0, DataClass.Properties.Settings.Default.DownloadFailed);
        }

        [Fact]
        public void PackageMissing_UpdateShowsDownloadFailed()
        {
            Serve("1.4.6");
            // The package is removed after publishing, so the download started by Update fails.
            File.Delete(Path.Combine(site, "ADPD103.crp"));
            string said = null;
            MenuCheck(f =>
            {
                UpdateStatus u = f as UpdateStatus;
                if (u != null && u.Visible && u.BtnUpdate.Visible)
                {
                    u.BtnUpdate.PerformClick();
                }
                said = Answer(f) ?? said;
            });
            Assert.Contains("Download failed", said);
            // With the download failed, waitUntilFinished stays false.
            Assert.False(au.waitUntilFinished);
        }

        [Fact]
        public void StartupCheck_SameVersion_ShowsNoDialog()
        {
            Serve("1.4.5");
            // null means no dialog became visible before the version was read and handled.
            Assert.Null(StartupCheck("1.4.5"));
        }

        [Fact]
        public void StartupCheck_NewerVersion_ShowsTheDialog()
        {
            Serve("1.4.6");
            string shown = StartupCheck("1.4.6");
            Assert.Contains("A new version is available", shown);
            // The [Update] suffix is added only when the Update button was visible.
            Assert.EndsWith("[Update]", shown);
        }

        [Fact]
        public void WorkerAbortedAfterItsWorkEnded_LeavesItsThreadAlone()
        {
            Worker worker = new Worker();
            bool laterWorkDone = false;
            Thread t = new Thread(() =>
            {
                worker.Work();
                Thread.Sleep(500);   // other work on the same thread
                laterWorkDone = true;
            });
            t.Start();
            // The wait gives Work time to return, so Abort is called while the thread is already
            // busy with later work.
            Thread.Sleep(200);
            worker.Abort();
            t.Join();
            Assert.True(laterWorkDone);
        }

        class Worker : AbortableBackgroundWorker
        {
            public void Work()
            {
                // OnDoWork is called directly rather than started asynchronously, so the work runs
                // on the test's own thread t.
                OnDoWork(new System.ComponentModel.DoWorkEventArgs(null));
            }
        }

        public void Dispose()
        {
            // The server is stopped before the site folder is deleted.
            StopServer();
            if (Directory.Exists(site))
            {
                Directory.Delete(site, true);
            }
        }

        /// <summary>Publishes the version and a package; starts the server stand-in if not running; returns the zip.</summary>
        string Serve(string version)
        {
            // CreateDirectory does nothing if the folder already exists, so a second Serve in the
            // same test republishes into it.
            Directory.CreateDirectory(site);
            string xml = Path.Combine(site, "Version.xml"), zip = Path.Combine(site, "ADPD103.zip");
            using (StreamWriter w = new StreamWriter(xml))
            {
                // Version.xml holds the serialized AutoUpdateDef with the product name and the
                // offered version.
                new XmlSerializer(typeof(AutoUpdateDef)).Serialize(w, new AutoUpdateDef { r_name = "ADPD103", r_wavetool_version = version });
            }
            using (ZipFile z = new ZipFile())
            {
                // The zip has a single entry whose content is the text "installer".
                z.AddEntry("ADPD103/ADPD103_OpenMarket_WaveTool_Setup.exe", "installer");
                z.Save(zip);
            }
            // Paths are quoted for bash. WaitForExit makes sure publishing has finished before the
            // server is started or queried.
            Process.Start("/bin/bash", "\"" + ServerDir + "/publish.sh\" \"" + xml + "\" \"" + zip + "\" \"" + site + "\"").WaitForExit();
            if (server == null)
            {
                // UseShellExecute is false, so bash is started directly with the arguments as
                // given.
                server = Process.Start(new ProcessStartInfo("/bin/bash", "\"" + ServerDir + "/serve.sh\" \"" + site + "\" " + Port) { UseShellExecute = false });
                // The port is polled up to 100 times at 100 ms intervals, about 10 seconds. If
                // nothing is listening by then, the test goes on and fails in its asserts.
                for (int i = 0; i < 100 && !Listening(); i++)
                {
                    Thread.Sleep(100);
                }
            }
            return zip;
        }

        static bool Listening()
        {
            try
            {
                // The connect succeeds only when something is listening, and the connection is
                // closed at once.
                using (new TcpClient("127.0.0.1", Port)) { return true; }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        void StopServer()
        {
            if (server != null)
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        /// <summary>The text of a final dialog state (OK offered), after pressing OK; null for other forms and states.</summary>
        static string Answer(Form f)
        {
            UpdateStatus u = f as UpdateStatus;
            // Only a visible dialog with its OK button shown counts as a final state.
            if (u == null || !u.Visible || !u.okButton.Visible)
            {
                return null;
            }
            string text = u.lblUpadateInfo.Text;
            // Pressing OK closes the dialog, which lets checkForUpdate return.
            u.okButton.PerformClick();
            return text;
        }

        void MenuCheck(Action<Form> user)
        {
            OnUiThread(() =>
            {
                // The flag is set before the call, so the check runs as the menu command does.
                au.checkforupdateclicked = true;
                au.checkForUpdate(false);   // returns when the dialog closes
            }, user, () => true);
        }

        /// <summary>Runs the start-up check until the version file is read and handled; what the dialog showed, if shown.</summary>
        string StartupCheck(string version)
        {
            string shown = null;
            // Clearing the version means the wait below can only end after this check has read the
            // version file.
            au.xml_wavetool_ver = "";
            // MaxValue marks that the version has not been read yet.
            DateTime handled = DateTime.MaxValue;
            OnUiThread(() => au.checkForUpdate(true), f =>
            {
                UpdateStatus u = f as UpdateStatus;
                if (u != null && u.Visible)
                {
                    shown = u.lblUpadateInfo.Text + (u.BtnUpdate.Visible ? " [Update]" : "");
                    // Cancel closes the dialog after its text has been recorded.
                    u.BtnCancel.PerformClick();
                }
            }, () =>
            {
                if (au.xml_wavetool_ver == version && handled == DateTime.MaxValue)
                {
                    handled = DateTime.Now;
                }
                // The check finishes one second after the expected version is read. This gives a
                // dialog time to appear: a version read at time t ends the wait at t + 1 s.
                return handled != DateTime.MaxValue && DateTime.Now > handled.AddSeconds(1);
            });
            return shown;
        }

        /// <summary>Runs start on a new WinForms thread, shows each open form to user every 100 ms (also inside modal loops), pumps until done (30 s at most).</summary>
        static void OnUiThread(Action start, Action<Form> user, Func<bool> done)
        {
            // An exception on the UI thread is kept here and turned into a failed assertion on the
            // test thread.
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try
                {
                    Control ui = new Control();
                    // The hidden control gets its handle on this thread, so BeginInvoke on it runs
                    // work here.
                    ui.CreateControl();
                    // Work that async code posts to this context is sent to this thread rather
                    // than another GUI thread.
                    SynchronizationContext.SetSynchronizationContext(new UiContext(ui));
                    // The ToList snapshot lets user close forms without changing the collection
                    // while it is being iterated.
                    MethodInvoker tick = () => Application.OpenForms.Cast<Form>().ToList().ForEach(user);
                    // The thread-pool timer fires every 100 ms and marshals the tick to this UI
                    // thread. It stops when the using block disposes it.
                    using (new System.Threading.Timer(_ => BeginInvoke(ui, tick), null, 100, 100))   // Mono ticks WinForms timers on the first GUI thread only
                    {
                        start();
                        // The loop pumps messages every 20 ms until done returns true or 30
                        // seconds pass.
                        for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(20))
                        {
                            Application.DoEvents();
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // As a background thread, a hung dialog cannot keep the test process alive.
            t.IsBackground = true;
            // WinForms dialogs need a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // The join limit of 60 seconds is longer than the 30-second pump limit plus the time
            // start itself may take.
            Assert.True(t.Join(60000), "the dialog did not finish");
            Assert.Null(error);
        }

        /// <summary>Posts to this test's GUI thread (Mono's WindowsFormsSynchronizationContext posts to the process's first one).</summary>
        class UiContext : SynchronizationContext
        {
            readonly Control ui;

            public UiContext(Control ui)
            {
                this.ui = ui;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Posts run asynchronously on the control's thread. Send is not overridden and
                // keeps the base behaviour.
                ui.BeginInvoke(d, state);
            }
        }

        static void BeginInvoke(Control ui, MethodInvoker tick)
        {
            try
            {
                // A tick that arrives after the control's handle has gone throws
                // InvalidOperationException, which is ignored here.
                ui.BeginInvoke(tick);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
