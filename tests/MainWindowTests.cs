// The main window (001) jobs, run the way the program runs them: Program.Main on its own STA
// thread (splash, then MainWindows) under xvfb-run against the board stand-in. The tests press
// the real menu items and buttons on the UI thread; every modal box the program opens (message
// boxes, file dialogs, About, Options, Select Port) is answered here, since nobody can click it.
// The jobs share one started program and run in name order; J8 exits it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ADUX1020_Tool;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>
    /// Sorts tests by method name so J1 to J8 run in order; this is ordinal text order, so a J10
    /// would run before J2.
    /// </summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name);
        }
    }

    [Collection("Board")]
    [TestCaseOrderer("Tests.ByNameOrderer", "Tests")]
    public class MainWindowTests
    {
        /// <summary>
        /// Lets reflection reach the private fields and handlers of the window and of dialogs.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// xUnit makes a new instance for each test, so the running program and its window are kept
        /// in statics and started only once.
        /// </summary>
        static MainWindows s_main;
        static Thread s_program;
        static bool s_sawSplash;
        static TextWriter s_console;
        readonly BoardFixture m_board;

        public MainWindowTests(BoardFixture board)
        {
            m_board = board;
            if (s_program == null)
            {
                // The tool appends folder names to the base directory, which under the test host
                // has no trailing separator: the folders it then names are made here.
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                // With base directory "/x/bin", the tool looks in "/x/binSampleCfgs", so the
                // sample files are copied there from "/x/bin/SampleCfgs".
                if (!bin.EndsWith("/"))
                {
                    Directory.CreateDirectory(bin + "SampleCfgs");
                    foreach (string cfg in Directory.GetFiles(Path.Combine(bin, "SampleCfgs")))
                    {
                        File.Copy(cfg, bin + "SampleCfgs/" + Path.GetFileName(cfg), true);
                    }
                }
                // The start-up update check would ask a server; the option turns it off.
                ADPD103_Tool.Properties.Options.Default.AutoUpdate = false;
                // The program's console, which J8 closes as Mono does at exit.
                Console.SetOut(s_console = new StreamWriter(new MemoryStream()) { AutoFlush = true });
                // The entry point runs with no arguments on its own STA thread, so the program's
                // message loop runs while the test thread drives it; the apartment is set before
                // Start as required.
                s_program = new Thread(() => typeof(MainWindows).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
                s_program.SetApartmentState(ApartmentState.STA);
                s_program.Start();
                Form main = WaitFor(() =>
                {
                    Form[] open = OpenForms();
                    // The splash may close before the main window appears, so every poll records
                    // whether it was seen.
                    s_sawSplash |= open.Any(f => f is SplashScreenClass);
                    return open.FirstOrDefault(f => f is MainWindows && f.Visible);
                }, 60000);
                s_main = (MainWindows)main;
            }
        }

        [Fact]
        public void J1_StartShowsSplashThenMainWindowAndAbout()
        {
            Assert.True(s_sawSplash);
            // Waits until the splash has closed; "closed" is just a non-null result that ends
            // WaitFor.
            WaitFor(() => OpenForms().Any(f => f is SplashScreenClass) ? null : "closed", 5000);
            string version = null;
            // The About box is modal, so its version label is read inside the answer callback
            // before Modal closes it.
            Modal(() => Item("aboutToolStripMenuItem").PerformClick(), f => version = ((AboutWavetool)f).labelVersion.Text);
            Assert.Contains(Analog.Generic.AutoUpdate.Instance.AppVerMajor, version);
        }

        [Fact]
        public void J2_ConnectFillsWindowDisconnectResetsIt()
        {
            // Chip id 03FC makes Auto Connect detect an ADUX1020, and that shows in a message box
            // and the device label.
            m_board.Restart("--chipid", "03FC");
            List<string> boxes = Connect("Auto Connect");
            Assert.Contains(boxes, b => b.Contains("Detected ADUX1020 Device"));
            Assert.Equal("ADUX1020", Get<Label>("lblDevice").Text);
            Disconnect();
            m_board.Restart();
            boxes = Connect("Select Port");
            Assert.True(boxes.Count == 0, string.Join("|", boxes));
            Assert.Equal("UART Bridge", Ui(() => Get<StatusStrip>("statusStrip1").Items[0].Text));
            Assert.Equal("M360", Get<Label>("lblPlatform").Text);
            Assert.Equal("ADPD103", Get<Label>("lblDevice").Text);
            Assert.Equal("1.2.0", Get<Label>("lblFirmwareVersion").Text);
            Assert.True(Ui(() => Get<DataGridView>("dgRegisters").RowCount) > 0);
            Assert.Equal("Finger_PPG_default.dcfg", Get<Label>("lblConfigFile").Text);
            Disconnect();
            // After disconnecting, the firmware label goes back to "0", the grid empties and every
            // menu that needs a connection is disabled.
            Assert.Equal("0", Get<Label>("lblFirmwareVersion").Text);
            Assert.Equal(0, Ui(() => Get<DataGridView>("dgRegisters").RowCount));
            foreach (string name in new[] { "disconnectToolStripMenuItem", "loadCfgToolStripMenuItem", "saveCfgToolStripMenuItem", "applyConfigToolStripMenuItem", "dumpToolStripMenuItem" })
            {
                Assert.False(Item(name).Enabled, name);
            }
            Assert.True(Item("connectToolStripMenuItem").Enabled);
        }

        [Fact]
        public void J3_RegisterGrid()
        {
            EnsureConnected();
            DataGridView grid = Get<DataGridView>("dgRegisters");
            ComboBox views = Get<ComboBox>("comboRegisterView");
            int all = Ui(() => grid.RowCount);
            // View 1 shows a different row count, so switching views really filters; index 0 is
            // restored so Row sees every register.
            Ui(() => views.SelectedIndex = 1);
            Assert.NotEqual(all, Ui(() => grid.RowCount));
            Ui(() => views.SelectedIndex = 0);

            int row = Row("FIFO_LENGTH");
            string addr = Address("FIFO_LENGTH");
            int mark = m_board.Log().Length;
            // The edit goes through the editing control and EndEdit, so the grid's own cell
            // handler does the write.
            Ui(() =>
            {
                grid.CurrentCell = grid.Rows[row].Cells[1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "0x0E03";
                grid.EndEdit();
            });
            Assert.Contains("> w " + addr + " 0e03", m_board.Log().Substring(mark));
            // The cell may show "0x" hex or decimal; Number accepts either form.
            Assert.Equal(0x0E03, Number(Ui(() => grid.Rows[row].Cells[1].Value.ToString())));

            ContextMenuStrip menu = Ui(() => grid.ContextMenuStrip);
            mark = m_board.Log().Length;
            // The first context item reads the current register; the second reads them all, which
            // is at least one read per row.
            Ui(() => menu.Items[0].PerformClick());
            Assert.Contains("> r " + addr, m_board.Log().Substring(mark));
            mark = m_board.Log().Length;
            Ui(() => menu.Items[1].PerformClick());
            Assert.True(Regex.Matches(m_board.Log().Substring(mark), "> r ").Count >= all);

            ToolStripMenuItem hex = (ToolStripMenuItem)Ui(() => menu.Items[2]);
            // Checked is set before the click because the handler reads it; 0x0E03 is shown as
            // 3587 in decimal.
            Ui(() => { hex.Checked = true; hex.PerformClick(); });
            Assert.Equal("3587", Ui(() => grid.Rows[row].Cells[1].Value.ToString()));
            Ui(() => { hex.Checked = false; hex.PerformClick(); });
            Assert.Equal("0x0E03", Ui(() => grid.Rows[row].Cells[1].Value.ToString()));

            DataGridView fields = Get<DataGridView>("dgvRegEdit");
            // Setting the first field to 4 must turn 0x0E03 into 0x0E04 once Apply writes the
            // register.
            Ui(() => fields.Rows[0].Cells[1].Value = "4");
            mark = m_board.Log().Length;
            Ui(() => Get<Button>("btnApply").PerformClick());
            Assert.Contains("> w " + addr + " 0e04", m_board.Log().Substring(mark));

            string tip = Ui(() =>
            {
                // Mono's constructor: (text, row, column).
                DataGridViewCellToolTipTextNeededEventArgs e = (DataGridViewCellToolTipTextNeededEventArgs)Activator.CreateInstance(
                    typeof(DataGridViewCellToolTipTextNeededEventArgs), Any, null, new object[] { "", row, 1 }, null);
                Call("dgRegisters_CellToolTipTextNeeded", grid, e);
                return e.ToolTipText;
            });
            Assert.False(string.IsNullOrEmpty(tip));
        }

        [Fact]
        public void J4_SingleRegisterReadWrite()
        {
            EnsureConnected();
            string addr = Address("PULSE_PERIOD_B");
            TextBox address = Get<TextBox>("tb_RegAddress"), value = Get<TextBox>("tb_RegValue");
            // The address is typed in upper case, yet the write must reach the board, which logs
            // it in lower case.
            Ui(() => { address.Text = addr.ToUpper(); value.Text = "0A05"; Get<Button>("btn_WriteRegister").PerformClick(); });
            Assert.Contains("> w " + addr + " 0a05", m_board.Log());
            Ui(() => { value.Text = ""; Get<Button>("btn_ReadRegister").PerformClick(); });
            // A read fills the value box with four upper-case hex digits.
            Assert.Equal("0A05", value.Text);
            // Text that is not hex (pasted: the key filter below lets only hex digits through) is refused.
            int mark = m_board.Log().Length;
            // "0G" is not hex, so the write must be refused with one message box and no write line
            // in the log.
            Assert.Equal(new[] { "Invalid Register Value" }, Modal(() => { value.Text = "0G"; Get<Button>("btn_WriteRegister").PerformClick(); }));
            Assert.DoesNotContain("> w ", m_board.Log().Substring(mark));
            KeyPressEventArgs g = new KeyPressEventArgs('g'), b = new KeyPressEventArgs('b');
            // The key filters are called directly: 'g' must be swallowed by the address box and
            // 'b' let through by the value box.
            Ui(() => { Call("tb_RegAddress_KeyPress", address, g); Call("tb_RegValue_KeyPress", value, b); });
            Assert.True(g.Handled);
            Assert.False(b.Handled);
        }

        [Fact]
        public void J5_HighLevelPanelAppliesExactlyTheChangedRegisters()
        {
            EnsureConnected();
            Ui(() => Get<Button>("btn_toggleRegView").PerformClick());
            Assert.True(Get<Panel>("pan_HighLevel").Visible);
            NumericUpDown pulses = Get<NumericUpDown>("num_pulseA");
            // The pulse count shown is bits 8–15 of PULSE_PERIOD_A; for 0x0A05 that would be 0x0A,
            // or 10.
            Assert.Equal((RegValue("PULSE_PERIOD_A") >> 8) & 0xFF, (int)Ui(() => pulses.Value));
            Button apply = Get<Button>("btn_apply");
            // A first apply with nothing changed, so the applies below write only what they
            // change.
            Ui(() => apply.PerformClick());

            int mark = m_board.Log().Length;
            // Slot mode index 2 must send "t3" and write exactly these four registers; Written
            // collects the distinct addresses.
            Ui(() => { Get<ComboBox>("cmb_slotmode").SelectedIndex = 2; apply.PerformClick(); });
            string log = m_board.Log().Substring(mark);
            Assert.Contains("> t3", log);
            Assert.Equal(Addresses("OP_MODE_CFG", "CALIBRATE", "AFE_TRIM_A", "AFE_TRIM_B"), Written(log));

            mark = m_board.Log().Length;
            Ui(() =>
            {
                // Each control is stepped by one, wrapping within its range, so it always differs
                // from its old value.
                Get<ComboBox>("cmb_ledcoarse1").SelectedIndex = (Get<ComboBox>("cmb_ledcoarse1").SelectedIndex + 1) % 16;
                pulses.Value = (pulses.Value + 1) % 256;
                NumericUpDown width = Get<NumericUpDown>("numAFEwidth_A");
                width.Value = (width.Value + 1) % 32;
                Get<ComboBox>("cmb_TIAgain_B").SelectedIndex = (Get<ComboBox>("cmb_TIAgain_B").SelectedIndex + 1) % 4;
                Get<NumericUpDown>("num_sampfrequency").Value = 200;
                Get<ComboBox>("cmb_decrate").SelectedIndex = (Get<ComboBox>("cmb_decrate").SelectedIndex + 1) % 8;
                apply.PerformClick();
            });
            // The six changed controls must write exactly these six registers and nothing else.
            Assert.Equal(Addresses("LED1_DRV", "PULSE_PERIOD_A", "AFE_CTRL_A", "AFE_TRIM_B", "SAMPLING_FREQ", "INT_AVG_MODE"), Written(m_board.Log().Substring(mark)));
            Assert.Equal((int)Ui(() => pulses.Value), (RegValue("PULSE_PERIOD_A") >> 8) & 0xFF);
            // A sampling frequency of 200 in the panel must be stored as 40 in SAMPLING_FREQ.
            Assert.Equal(40, RegValue("SAMPLING_FREQ"));
            Ui(() => Get<Button>("btn_toggleRegView").PerformClick());
        }

        [Fact]
        public void J6_FileMenu()
        {
            EnsureConnected();
            // The folder is fixed and the files are deleted first, so the size check proves this
            // save wrote the file.
            string dir = Path.Combine(Path.GetTempPath(), "h6files");
            Directory.CreateDirectory(dir);
            string cfg = Path.Combine(dir, "saved.dcfg"), dump = Path.Combine(dir, "dump.txt");
            File.Delete(cfg);
            File.Delete(dump);
            Modal(() => Item("saveCfgToolStripMenuItem").PerformClick(), f => FileDialog(f, cfg));
            Assert.True(new FileInfo(cfg).Length > 0);
            int mark = m_board.Log().Length;
            Modal(() => Item("loadCfgToolStripMenuItem").PerformClick(), f => FileDialog(f, cfg));
            Assert.Equal("saved.dcfg", Get<Label>("lblConfigFile").Text);
            // Loading a file applies it at once, so writes must follow.
            Assert.Contains("> w ", m_board.Log().Substring(mark));
            mark = m_board.Log().Length;
            Ui(() => Item("applyConfigToolStripMenuItem").PerformClick());
            Assert.Contains("> w ", m_board.Log().Substring(mark));
            Modal(() => Item("dumpToolStripMenuItem").PerformClick(), f => FileDialog(f, dump));
            Assert.Contains("OP_MODE_CFG", File.ReadAllText(dump));

            ToolStripMenuItem trace = Item("traceToolStripMenuItem");
            Analog.Register.RegisterClass rc = Analog.Register.RegisterClass.Instance;
            // Trace toggles both the menu check and the bridge trace flag; two clicks must restore
            // both.
            Ui(() => trace.PerformClick());
            Assert.True(trace.Checked && rc.TraceBridge);
            Ui(() => trace.PerformClick());
            Assert.False(trace.Checked || rc.TraceBridge);
        }

        [Fact]
        public void J7_ViewAndToolsMenus()
        {
            EnsureConnected();
            // The Graph View item is found by its Name among the View drop-down items.
            ToolStripMenuItem view = Ui(() => Item("viewToolStripMenuItem").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Name == "Graph View"));
            Ui(() => view.PerformClick());
            Assert.Contains(OpenForms(), f => f.GetType().Name == "GestureXYIViewClass" && f.Visible);

            Analog.Generic.OptionsWindowClass options = null;
            // The Options dialog is cancelled; its fields are read afterwards through the captured
            // instance.
            Modal(() => Item("optionsToolStripMenuItem").PerformClick(), f =>
            {
                options = (Analog.Generic.OptionsWindowClass)f;
                f.Invoke(new Action(() => ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick()));
            });
            Assert.Equal("1.2.0", options.tb_FWversion.Text);
            Assert.Equal(50001, options.PortCommand);
            Assert.NotNull(options.GetRemoteIP);
            // The main window answers again once a dialog ends (its menus open only while it is enabled).
            Assert.True(Ui(() => Item("fileToolStripMenuItem").Enabled), "main window left disabled by Options");
            DataClass.Properties.Settings.Default.DownloadFailed = 0;
            Modal(() => Item("checkForUpdatesToolStripMenuItem").PerformClick(), f =>
            {
                // No update server here: "Download failed", then OK.
                Analog.Generic.UpdateStatus u = (Analog.Generic.UpdateStatus)f;
                // The OK button shows up only once the update attempt ends, so the test waits for
                // it for up to 30 s.
                WaitFor(() => u.okButton.Visible ? u : null, 30000);
                u.Invoke(new Action(() => u.okButton.PerformClick()));
            });
            Assert.True(Ui(() => Item("fileToolStripMenuItem").Enabled), "main window left disabled by the update dialog");

            string hexDir = AppDomain.CurrentDomain.BaseDirectory + "M360Firmware";
            Directory.CreateDirectory(hexDir);
            // A minimal Intel HEX file: one record with four data bytes and an end-of-file record;
            // the flash log path is handed over in FLASHER_LOG.
            File.WriteAllText(Path.Combine(hexDir, "ADPD103.hex"), ":0400000001020304F2\n:00000001FF\n");
            string flashLog = Path.Combine(Path.GetTempPath(), "h6flash.log");
            File.Delete(flashLog);
            Environment.SetEnvironmentVariable("FLASHER_LOG", flashLog);
            Analog.Generic.AutoUpdate.Instance.xml_firmware_ver = "1.2.0";
            // A server version equal to the board's 1.2.0 gives only the up-to-date box; 1.3.0
            // then makes the tool flash with no boxes.
            Assert.Contains("Firmware is up-to-date", Modal(() => Item("firmwareUpdateToolStripMenuItem").PerformClick()).Single());
            Analog.Generic.AutoUpdate.Instance.xml_firmware_ver = "1.3.0";
            List<string> boxes;
            boxes = Modal(() => Item("firmwareUpdateToolStripMenuItem").PerformClick());
            Assert.True(boxes.Count == 0, string.Join("|", boxes));
            Assert.Equal("OK flashed 4 bytes from ADPD103.hex", File.ReadAllText(flashLog).Trim());
            Assert.True(Item("connectToolStripMenuItem").Enabled);

            CheckBox udp = Get<CheckBox>("cb_enableUDP");
            // Checks the system's UDP listeners for the command port (50001 above) to see whether
            // the checkbox opened it.
            Func<bool> listening = () => IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Any(l => l.Port == options.PortCommand);
            Ui(() => udp.Checked = true);
            Assert.True(listening());
            Ui(() => udp.Checked = false);
            Assert.False(listening());
        }

        [Fact]
        public void J8_ExitClosesCleanly()
        {
            EnsureConnected();
            // The bridge's alive thread is taken before exit so the test can check that it ends.
            Thread alive = Get<Thread>("UART_IsAlive_ThreadInstance");
            // BeginInvoke keeps the test thread from waiting on a UI thread that is shutting down;
            // the Join below waits for it.
            s_main.BeginInvoke(new Action(() => Item("exitToolStripMenuItem").PerformClick()));
            Assert.True(s_program.Join(30000));
            Assert.True(alive.Join(5000));
            Assert.Empty(OpenForms());

            // Mono's exit goes on: ProcessExit, then the finalizers of what is left, the console's
            // stream among them, in no set order. The Graph View's finalizer stops it again, which
            // logs (TemplateViewClass.Stop); that must not write to the closed console.
            EventHandler exit = (EventHandler)typeof(AppDomain).GetField("ProcessExit", Any).GetValue(AppDomain.CurrentDomain);
            // Only the ProcessExit handlers from the program's library assembly are run, leaving
            // the test host's own handlers alone.
            foreach (Delegate d in exit.GetInvocationList().Where(d => d.Method.DeclaringType.Assembly == typeof(Analog.Generic.ExceptionPrint).Assembly))
            {
                d.DynamicInvoke(null, EventArgs.Empty);
            }
            s_console.Close();
            // After the console is closed, Stop is called as the Graph View's finalizer would call
            // it, and it must not throw.
            typeof(Analog.Views.TemplateViewClass).GetMethod("Stop", Any).Invoke(Analog.Views.GestureXYIViewClass.Instance, null);
        }

        // ---- helpers: the program's own controls and handlers, reached on its UI thread

        static T Ui<T>(Func<T> f)
        {
            // Invoke runs f on the program's UI thread and blocks until it returns.
            return (T)s_main.Invoke(f);
        }

        static void Ui(Action a)
        {
            s_main.Invoke(a);
        }

        static T Get<T>(string field)
        {
            // Reads a private field of the main window by name; GetField returns null for an
            // unknown name, and GetValue then throws.
            return (T)typeof(MainWindows).GetField(field, Any).GetValue(s_main);
        }

        static ToolStripMenuItem Item(string name)
        {
            return Get<ToolStripMenuItem>(name);
        }

        static void Call(string handler, params object[] args)
        {
            typeof(MainWindows).GetMethod(handler, Any).Invoke(s_main, args);
        }

        static Form[] OpenForms()
        {
            // Application.OpenForms may change while another thread enumerates it, which throws
            // InvalidOperationException, so the copy is simply retried.
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        static T WaitFor<T>(Func<T> probe, int ms) where T : class
        {
            Stopwatch sw = Stopwatch.StartNew();
            T found;
            // Probes every 20 ms until the result is non-null, and throws TimeoutException once ms
            // has passed.
            while ((found = probe()) == null)
            {
                if (sw.ElapsedMilliseconds > ms)
                {
                    throw new TimeoutException();
                }
                Thread.Sleep(20);
            }
            return found;
        }

        /// <summary>
        /// Runs action on the UI thread; each modal box it opens is passed to answer, then closed
        /// if it is still open. Returns the texts of the message boxes in order.
        /// </summary>
        static List<string> Modal(Action action, Action<Form> answer = null)
        {
            List<string> texts = new List<string>();
            // The action is only posted, because a modal box blocks it on the UI thread until the
            // test thread answers and closes it.
            IAsyncResult done = s_main.BeginInvoke(action);
            Stopwatch sw = Stopwatch.StartNew();
            while (!done.IsCompleted)
            {
                Form box = OpenForms().FirstOrDefault(f => f.Modal && f.Visible);
                if (box != null)
                {
                    // A msgbox_text field marks a message box, whose text is recorded; any other
                    // modal form goes to answer instead.
                    FieldInfo text = box.GetType().GetField("msgbox_text", Any);
                    if (text != null)
                    {
                        texts.Add((string)text.GetValue(box));
                    }
                    else if (answer != null)
                    {
                        answer(box);
                    }
                    // Keeps asking the box, on its own thread, to close until it is hidden, for up
                    // to 10 s; the Visible check skips boxes that answer already closed.
                    WaitFor(() => { if (box.Visible) box.BeginInvoke(new Action(() => { if (box.Visible) box.Close(); })); Thread.Sleep(50); return box.Visible ? null : box; }, 10000);
                }
                Assert.True(sw.ElapsedMilliseconds < 60000, "UI action did not finish");
                Thread.Sleep(20);
            }
            // EndInvoke rethrows any exception the action raised on the UI thread.
            s_main.EndInvoke(done);
            return texts;
        }

        /// <summary>Types path into an open/save file dialog and presses its Open/Save button.</summary>
        static void FileDialog(Form dialog, string path)
        {
            // The dialog form's owner field holds the FileDialog, whose private name box and
            // Open/Save button are then filled and clicked.
            object fileDialog = dialog.GetType().GetField("owner", Any).GetValue(dialog);
            ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(fileDialog);
            Button ok = (Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(fileDialog);
            dialog.Invoke(new Action(() => { name.Text = path; ok.PerformClick(); }));
        }

        static List<string> Connect(string how)
        {
            // The Connect submenu items are looked up by name, "Auto Connect" or "Select Port".
            ToolStripItem item = Ui(() => Item("connectToolStripMenuItem").DropDownItems[how]);
            return Modal(() => item.PerformClick(), f =>
            {
                ComboBox ports = (ComboBox)f.Controls.Find("cmb_ports", true)[0];
                f.Invoke(new Action(() => { ports.SelectedItem = BoardFixture.Port; ((Button)f.Controls.Find("btn_connect", true)[0]).PerformClick(); }));
            });
        }

        static void Disconnect()
        {
            Modal(() => Item("disconnectToolStripMenuItem").PerformClick());
        }

        void EnsureConnected()
        {
            // An enabled Disconnect item means a bridge is already connected.
            if (!Item("disconnectToolStripMenuItem").Enabled)
            {
                Connect("Auto Connect");
            }
        }

        /// <summary>Grid row of a register of the current view.</summary>
        static int Row(string reg)
        {
            // Matches the name cell on the register name plus a space, so a name that merely
            // begins with another name does not match.
            return Ui(() => Get<DataGridView>("dgRegisters").Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString().StartsWith(reg + " ")).Index);
        }

        /// <summary>Register address as the bridge writes it (lower-case hex, no leading zero).</summary>
        static string Address(string reg)
        {
            string name = Analog.Register.RegisterClass.Instance.m_regBindingListAll.Select(r => r.Name).First(n => n.StartsWith(reg + " "));
            return Convert.ToString(Convert.ToInt32(Regex.Match(name, @"\(([0-9A-Fa-f]+)\)").Groups[1].Value, 16), 16);
        }

        static SortedSet<string> Addresses(params string[] regs)
        {
            return new SortedSet<string>(regs.Select(Address));
        }

        static SortedSet<string> Written(string log)
        {
            // Collects the distinct address tokens that follow "> w " in the log.
            return new SortedSet<string>(Regex.Matches(log, @"> w (\w+) ").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>Value of a register as last read or written by the board stand-in's log.</summary>
        int RegValue(string reg)
        {
            string addr = Address(reg);
            // Takes the last write or read reply for the address; Last throws if the log has
            // neither.
            Match last = Regex.Matches(m_board.Log(), @"(?:> w|< :REGS) " + addr + @" (\w+)").Cast<Match>().Last();
            return Convert.ToInt32(last.Groups[1].Value, 16);
        }

        static int Number(string text)
        {
            // A "0x" prefix means hex; anything else is parsed as decimal.
            return text.StartsWith("0x") ? Convert.ToInt32(text.Substring(2), 16) : int.Parse(text);
        }
    }
}
