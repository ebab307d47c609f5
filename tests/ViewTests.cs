// Graph View jobs through the program's chain: ViewsMEFHandler.OpenView -> GestureXYIViewClass ->
// ADUX1022 driver -> UART bridge -> board stand-in. The view lives on its own UI thread (Ui) with
// a message loop, as under the main window; the test plays the main window's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Analog.ADUX1020Driver;
using Analog.ASICBridge;
using Analog.Generic;
using Analog.NetworkDataTransfer;
using Analog.NetworkTransferClass;
using Analog.Register;
using Analog.Views;
using Xunit;
using ZedGraph;

namespace Tests
{
    [Collection("Board")]
    public class ViewTests : IDisposable
    {
        /// <summary>
        /// Static because xUnit builds a new class instance per test; the UI thread and its message
        /// loop are created only once per test process.
        /// </summary>
        static Form s_owner;
        readonly BoardFixture m_board;
        readonly ViewsMEFHandler m_views = ViewsMEFHandler.Instance;
        readonly UDPTransferClass m_udp = UDPTransferClass.Instance;
        string m_closed;

        public ViewTests(BoardFixture board)
        {
            m_board = board;
            if (s_owner == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread ui = new Thread(() =>
                {
                    s_owner = new Form();
                    // Reading Handle on this thread creates the form's window here; the
                    // constructor waits for it because BeginInvoke needs a handle.
                    IntPtr handle = s_owner.Handle;
                    ready.Set();
                    Application.Run();
                });
                ui.SetApartmentState(ApartmentState.STA);
                // Application.Run without a form pumps messages for the life of the process; a
                // background thread does not keep the process alive.
                ui.IsBackground = true;
                ui.Start();
                ready.WaitOne();
            }
        }

        /// <summary>Runs f on the UI thread; fails instead of waiting for ever on a blocked one.</summary>
        static T Ui<T>(Func<T> f)
        {
            // A bounded wait on BeginInvoke instead of Invoke, so a UI thread that never returns
            // fails the test after 60 s.
            IAsyncResult r = s_owner.BeginInvoke(f);
            Assert.True(r.AsyncWaitHandle.WaitOne(60000), "UI thread blocked");
            return (T)s_owner.EndInvoke(r);
        }

        static void Ui(Action a)
        {
            // Wraps the action in a function returning 0 to reuse the bounded wait.
            Ui(() => { a(); return 0; });
        }

        static GestureXYIViewClass View
        {
            get { return GestureXYIViewClass.Instance; }
        }

        static object Field(string name)
        {
            Type t = typeof(GestureXYIViewClass);
            // Walks from the view's class up through its bases until one declares the private
            // field; a name no class declares makes t null and throws.
            while (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
            {
                t = t.BaseType;
            }
            return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(View);
        }

        static IPointList Points(string line)
        {
            // Cloned on the UI thread so later counts and values come from a snapshot and not from
            // a list that may still change.
            return Ui(() => (IPointList)((LineItem)Field(line)).Points.Clone());
        }

        /// <summary>Connects as the main window does and opens "Graph View" by name.</summary>
        void Open()
        {
            // The view's window must belong to this UI thread (it does unless another test's
            // program thread, now ended, created the shared instance first).
            Assert.False(Ui(() => View.InvokeRequired), "Graph View belongs to another UI thread");
            m_board.Restart();
            RegisterClass rc = RegisterClass.Instance;
            UARTTransferClass.Instance.m_ConnectType = UARTTransferClass.ConnectionType.AUTO_CONNECT;
            Assert.True(rc.ConnectBridge("UART Bridge", 47, 400, 6946082451443094626, false));
            Assert.Equal(ADUX1020DriverClass.ASICREVISION.ADPD103_REV0, ADUX1020DriverClass.Instance.checkASICRevision());
            Assert.True(rc.Initialize("ADPD103_R0.xml"));
            // 100 Hz is what gives the frequency test its 0.25 Hz bin spacing.
            ADUX1022DriverClass.Instance.SAMP_FREQUENCY = 100;
            // The close callback records the name it is given and closes the view by that name, as
            // the owner would.
            Assert.True(Ui(() => m_views.OpenView("Graph View", s_owner, rc, d => { m_closed = (string)d; m_views.CloseView((string)d, false); }, 0, 0)));
        }

        static void WaitFor(Func<bool> done, int ms = 10000)
        {
            // Polls every 100 ms for up to ms milliseconds, then asserts the condition once more
            // so a timeout fails the test.
            for (int t = 0; t < ms && !done(); t += 100)
            {
                Thread.Sleep(100);
            }
            Assert.True(done());
        }

        public void Dispose()
        {
            // Skipped if the UI thread was never created. Otherwise the views are cleaned up on
            // it, the bridge is disconnected, and the serial port is closed if still open so the
            // next Open can connect again.
            if (s_owner != null)
            {
                Ui(() => m_views.CleanUp());
                RegisterClass.Instance.DisconnectBridge();
                if (UARTTransferClass.Instance.serialPort.IsOpen)
                {
                    UARTTransferClass.Instance.serialPort.Close();
                }
            }
        }

        [Fact]
        public void OpenByNameAndCloseTellsOwner()
        {
            Assert.Contains("Graph View", m_views.ViewModeNames);
            Open();
            Assert.True(Ui(() => View.Visible));
            Ui(() => View.Close());
            // The owner callback got the view's name, and the view ends hidden but not disposed.
            Assert.Equal("Graph View", m_closed);
            Assert.False(Ui(() => View.Visible || View.IsDisposed));
        }

        [Fact]
        public void PlayStreamsIntoTimeGraphPauseAndStopEndIt()
        {
            Open();
            Ui(() => m_udp.PlayDelValue(null, EventArgs.Empty));
            // Waits for 20 points on the line drawn last, so the first 20 of every line can be
            // compared.
            WaitFor(() => Points("y2Line").Count >= 20);
            IPointList x1 = Points("x1Line"), x2 = Points("x2Line"), y1 = Points("y1Line"), y2 = Points("y2Line");
            for (int i = 0; i < 20; i++)
            {
                // The stand-in weighs its four channels 1, 0.85, 0.7, 0.55 over a dark code of 16384.
                Assert.True(x1[i].Y > x2[i].Y && x2[i].Y > y1[i].Y && y1[i].Y > y2[i].Y && y2[i].Y > 8192);
            }
            // The statistics panel: slot A's Avg_Ch1 shows CH1's mean (the stand-in's pulse is 2 % deep).
            Control avg = (Control)Field("lbl_AvgX1_A");
            WaitFor(() => !Ui(() => avg.Text).EndsWith("NC"));
            x1 = Points("x1Line");
            // The mean of all plotted x1 values; the number after the label's colon must be within
            // 3 % of it.
            double mean = Enumerable.Range(0, x1.Count).Average(i => x1[i].Y);
            Assert.InRange(double.Parse(Ui(() => avg.Text).Split(':')[1]), mean * 0.97, mean * 1.03);
            // The pulse changes the intensity from one sample to the next.
            Assert.True(m_udp.p_sc.SD_DI > 0);

            // The pause button toggles. The first click freezes the graph, which shows as an
            // unchanged point count after 500 ms, and the second click resumes it.
            Ui(() => View.toolStripButtonPause_Click(null, EventArgs.Empty));
            int paused = Points("x1Line").Count;
            Thread.Sleep(500);
            Assert.Equal(paused, Points("x1Line").Count);

            Ui(() => View.toolStripButtonPause_Click(null, EventArgs.Empty));
            WaitFor(() => Points("x1Line").Count > paused);
            // Stop must also end the stream: the count holds for 500 ms and the view's state
            // becomes STOP.
            Ui(() => m_udp.StopDelValue(null, EventArgs.Empty));
            int stopped = Points("x1Line").Count;
            Thread.Sleep(500);
            Assert.Equal(stopped, Points("x1Line").Count);
            Assert.Equal(TemplateViewClass.STATE.STOP, View.m_state);
        }

        [Fact]
        public void FrequencyViewShowsPeakOfStandInPulse()
        {
            Open();
            // On the UI thread, the FFT length is set to 400 samples and the second tab is
            // selected before play starts.
            Ui(() =>
            {
                ((NumericUpDown)Field("num_FFTSamples")).Value = 400;
                ((TabControl)Field("tabXYIGraphControl")).SelectedIndex = 1;
                m_udp.PlayDelValue(null, EventArgs.Empty);
            });
            WaitFor(() => Points("FFT_Line").Count > 0, 15000);
            IPointList fft = Points("FFT_Line");
            Ui(() => m_udp.StopDelValue(null, EventArgs.Empty));

            // 400 samples give 200 points 0.25 Hz apart, so a 1.25 Hz pulse peaks at point 5,
            // where X is 1.25.
            Assert.Equal(200, fft.Count);
            // The point with the highest Y; its X is compared to two decimal places.
            PointPair peak = Enumerable.Range(0, fft.Count).Select(i => fft[i]).OrderByDescending(p => p.Y).First();
            // The stand-in pulses its light at 1.25 Hz; 400 points at 100 Hz are 0.25 Hz apart.
            Assert.Equal(1.25, peak.X, 2);
        }

        /// <summary>Clicks the button named text of the modal dialog the view opened (Save keeps the file name).</summary>
        static void ClickDialogButton(string text)
        {
            Button button = null;
            // Searches the buttons of every modal form, nested ones included, ignoring the & of
            // access keys, until one with the given text appears.
            WaitFor(() => (button = Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Modal).SelectMany(Buttons)
                .FirstOrDefault(b => b.Text.Replace("&", "") == text))) != null);
            Ui(() => button.PerformClick());
        }

        static IEnumerable<Button> Buttons(Control c)
        {
            // Depth-first: buttons inside child controls come before the control's own buttons.
            return c.Controls.Cast<Control>().SelectMany(Buttons).Concat(c.Controls.OfType<Button>());
        }

        [Fact]
        public void SaveRawDataWritesSamplesAfterRegisterHeader()
        {
            Open();
            // BeginInvoke, not Ui, because ticking the box opens a modal save dialog that would
            // block a Ui call until a button is pressed.
            s_owner.BeginInvoke((Action)(() => ((CheckBox)Field("cbSaveRawData")).Checked = true));
            ClickDialogButton("Save");
            string file = null;
            WaitFor(() => (file = Ui(() => (string)Field("currentRawfilePath"))) != null);   // set once ShowDialog has returned
            try
            {
                Ui(() => m_udp.PlayDelValue(null, EventArgs.Empty));
                WaitFor(() => Points("x1Line").Count >= 20);
                Ui(() => m_udp.StopDelValue(null, EventArgs.Empty));
                IPointList x1 = Points("x1Line"), y2 = Points("y2Line");

                List<string> lines = File.ReadAllLines(file).ToList();
                // The file holds a register header, then the marker line, a column header and one
                // row per sample.
                int header = lines.IndexOf("[RAW DATA]");
                Assert.True(header > 0);
                Assert.StartsWith("CH1_A\tCH2_A", lines[header + 1]);
                string[] last = lines.Last().Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // The ninth column of the last row must equal the line count minus the marker's
                // index minus 3; for example, a marker at index 40 and 63 lines give 20.
                Assert.Equal(lines.Count - header - 3, int.Parse(last[8]));
                // The last row's first and fourth columns must equal the last plotted x1 and y2
                // values.
                Assert.Equal(x1[x1.Count - 1].Y, double.Parse(last[0]));
                Assert.Equal(y2[y2.Count - 1].Y, double.Parse(last[3]));

                // The saved file is set as the play-back file and must pass the view's private
                // validity check; the reader that check leaves open is closed so the file can be
                // deleted.
                typeof(TemplateViewClass).GetField("playFileLocation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(View, file);
                MethodInfo check = typeof(GestureXYIViewClass).GetMethod("checkFileValidity", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.True(Ui(() => (bool)check.Invoke(View, null)));
                ((TextReader)Field("rawdataFile")).Close();
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SlotModeChangeWhilePlayingResetsChannelSelectOnUiThread()
        {
            Open();
            ComboBox channel = (ComboBox)Field("cmb_ChannelSelect");
            // The UI thread is captured so the handler can tell on which thread the change event
            // is raised.
            Thread ui = Ui(() => Thread.CurrentThread);
            bool? offUi = null;
            EventHandler changed = (s, e) => offUi = Thread.CurrentThread != ui;
            // Index 1 is set before the handler is attached, so only the later reset records a
            // thread.
            Ui(() => { channel.SelectedIndex = 1; channel.SelectedIndexChanged += changed; });
            Ui(() => m_udp.PlayDelValue(null, EventArgs.Empty));
            WaitFor(() => Points("x1Line").Count > 0);
            // The main window's slot mode box sets the mode while the board streams.
            UARTTransferClass.Instance.current_mode = "Slot A 32-Bits";
            try
            {
                // The mode changes on this test thread while streaming; the view must reset the
                // box to index 0 on its own UI thread.
                WaitFor(() => offUi != null);
                Assert.False(offUi);
                Assert.Equal(0, Ui(() => channel.SelectedIndex));
            }
            finally
            {
                // The mode is set back, and the view must report it as its last slot mode before
                // play stops, so later tests start in 16-bit mode.
                UARTTransferClass.Instance.current_mode = "Slot A 16-Bits";
                WaitFor(() => Ui(() => (string)Field("lastSlotMode")) == "Slot A 16-Bits");
                Ui(() => { m_udp.StopDelValue(null, EventArgs.Empty); channel.SelectedIndexChanged -= changed; });
            }
        }

        [Fact]
        public void PlayOnAnotherBridgeWaitsForSamples()
        {
            Open();
            // The memory bridge is selected after connecting, and play and stop must still work on
            // it; the UART bridge is selected again in finally for later tests.
            Assert.True(BridgeMEFHandler.Instance.SelectBridge(MemoryBridge.Name));
            try
            {
                Ui(() => m_udp.PlayDelValue(null, EventArgs.Empty));
                Thread.Sleep(300);
                // That bridge brings no samples here: none is counted until one comes.
                Assert.Equal(0, (int)Field("SlowRateSampleCount"));
                Ui(() => m_udp.StopDelValue(null, EventArgs.Empty));
                Assert.Equal(TemplateViewClass.STATE.STOP, View.m_state);
            }
            finally
            {
                BridgeMEFHandler.Instance.SelectBridge("UART Bridge");
            }
        }

        [Fact]
        public void ChannelCalibrationOfAnotherViewReportsItsResult()
        {
            Open();
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // Built on the UI thread; the view gets the register class and calibration permission
            // through private fields.
            TemplateViewClass other = Ui(() => new TemplateViewClass());
            typeof(TemplateViewClass).GetField("m_rc", flags).SetValue(other, RegisterClass.Instance);
            typeof(TemplateViewClass).GetField("m_AllowCalibration", flags).SetValue(other, true);
            // Preset to Failure so only a completed calibration can turn it into Success.
            m_udp.offsetcalibStatus = UDPTransferClass.OffsetCalibStatus.Failure;
            MethodInfo click = typeof(TemplateViewClass).GetMethod("toolStripChannelConfig_Click", flags);
            // Posted because the click opens a modal dialog, which ClickDialogButton then confirms
            // with OK.
            s_owner.BeginInvoke((Action)(() => click.Invoke(other, new object[] { null, EventArgs.Empty })));
            ClickDialogButton("OK");
            Ui(() => other.Dispose());
            Assert.Equal(UDPTransferClass.OffsetCalibStatus.Success, m_udp.offsetcalibStatus);
        }

        [Fact]
        public void UdpTransferSendsEachSampleAsRawDataPacket()
        {
            UDPTransferTool.UDPTransferClass rx = UDPTransferTool.UDPTransferClass.Instance;
            TextReader stdin = Console.In;
            // The receiver reads its address from Console.In, which is restored at once.
            Console.SetIn(new StringReader("127.0.0.1\n"));
            rx.getIP_Address();
            Console.SetIn(stdin);
            Assert.True(rx.Enable());
            List<int[]> received = new List<int[]>();
            try
            {
                Open();
                // Options, Remote Mode: the remote address is this machine.
                typeof(OptionsWindowClass).GetField("remoteIP", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(OptionsWindowClass.Instance, IPAddress.Loopback);
                // StreamDelValue(1) is set before play so samples go to the remote address from
                // the start.
                Ui(() => m_udp.StreamDelValue(1));
                Ui(() => m_udp.PlayDelValue(null, EventArgs.Empty));
                FieldInfo samples = rx.GetType().GetField("samples", BindingFlags.NonPublic | BindingFlags.Instance);
                // receive(n) blocks until n more packets have arrived, waiting up to 10 s for
                // each, and adds each decoded sample array to received.
                Action<int> receive = n =>
                {
                    for (int end = received.Count + n; received.Count < end; )
                    {
                        WaitFor(() => rx.RawDataClientIsAvailable() > 0);
                        rx.ReceiveRawData();
                        received.Add((int[])samples.GetValue(rx));
                    }
                };
                receive(10);
                // The recording ends (its socket closes), so the tool's next sends fail; a new
                // recording receives packets again.
                rx.Disable();
                // Half a second with the receiver down, so the tool's sends meet the closed socket
                // before it is enabled again.
                Thread.Sleep(500);
                Assert.True(rx.Enable());
                receive(5);
                Ui(() => m_udp.StopDelValue(null, EventArgs.Empty));
            }
            finally
            {
                rx.Disable();
            }
            // Each plotted sample is joined as x1 x2 y1 y2 with spaces, matching how a received
            // packet is joined, so every packet must equal one plotted sample.
            IPointList x1 = Points("x1Line"), x2 = Points("x2Line"), y1 = Points("y1Line"), y2 = Points("y2Line");
            List<string> plotted = Enumerable.Range(0, x1.Count).Select(i => x1[i].Y + " " + x2[i].Y + " " + y1[i].Y + " " + y2[i].Y).ToList();
            foreach (int[] sample in received)
            {
                Assert.Equal(4, sample.Length);
                Assert.Contains(string.Join(" ", sample), plotted);
            }
        }
    }
}
