/*
 * Declares the state of the MainWindows form and how that form releases its resources. The fields
 * are Windows Forms controls and components (grids, menus, combo boxes, track bars, numeric
 * boxes), connection and view state (a UART transfer object, a WMI watcher and scope, threads,
 * flags), and int, decimal and string settings fields with A/B and 1/2/3 suffixes. None of the
 * fields has an initializer except the constant, so each starts at its type's default: null for
 * references, false for bools, zero for numbers. Dispose releases the components container only
 * when called with disposing set to true, and then always hands off to Form's own Dispose.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace ADUX1020_Tool {
    public partial class MainWindows : Form {
        #region member var[iable]s
        /// <summary>
        /// This is a compile-time constant, so its value is fixed in the compiled code and cannot
        /// be changed while the program runs.
        /// </summary>
        private const int deltaRegEditWidth = 232;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These control fields are null until instances are assigned to them, so any member that
        /// reads them before that happens throws a NullReferenceException.
        /// </summary>
        private System.Windows.Forms.BindingSource registerSetClassBindingSource;
        private System.Windows.Forms.ComboBox comboRegisterView;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.DataGridView dgvRegEdit;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadCfgToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCfgToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Unlike the other controls, these two menu items are public, so code outside the form can
        /// reach them directly. Renaming them or making them private changes the class's public
        /// surface.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.PictureBox pbRALDAREN1;
        private System.Windows.Forms.Label lblRegisterView;
        private System.Windows.Forms.Label lblRegisterFieldEditView;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnection;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusError;
        private System.Windows.Forms.ToolStripMenuItem applyConfigToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem traceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem dumpToolStripMenuItem;
        private System.Windows.Forms.GroupBox gbConfigPath;
        private System.Windows.Forms.Label lblConfigFile;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// This label is also public. Like the two menu items, it can be read or set from outside
        /// the form.
        /// </summary>
        public System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label lblPlatform;
        private System.Windows.Forms.Label lblDevice;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridView dgRegisters;
        private System.Windows.Forms.Button btn_toggleRegView;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem firmwareUpdateToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_SingleRegisterControl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_WriteRegister;
        private System.Windows.Forms.Button btn_ReadRegister;
        private System.Windows.Forms.TextBox tb_RegValue;
        private System.Windows.Forms.TextBox tb_RegAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pan_HighLevel;
        private System.Windows.Forms.GroupBox gb_highlevelview;
        private System.Windows.Forms.Button btn_apply;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.TrackBar trb_led3;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox tb_final_led3;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox cmb_ledscalefactor3;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox cmb_ledcoarse3;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.TrackBar trb_led2;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox tb_final_led2;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cmb_ledscalefactor2;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cmb_ledcoarse2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.NumericUpDown num_AFEfineOffsetB;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown num_PulsewidthB;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown num_AFEwidthB;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown num_AFEoffsetB;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.NumericUpDown num_pulseOffsetB;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.ComboBox cmb_ledstatus_B;
        private System.Windows.Forms.NumericUpDown num_pulseB;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cmb_LedSelect_B;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.ComboBox cmb_TIAgain_B;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TrackBar trb_led1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tb_final_led1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmb_ledscalefactor1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmb_ledcoarse1;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.NumericUpDown num_AFEfineOffsetA;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numpulsewidth_A;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numAFEwidth_A;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown num_AFEoffsetA;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown num_pulseOffsetA;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.ComboBox cmb_ledstatus_A;
        private System.Windows.Forms.NumericUpDown num_pulseA;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox cmb_LedSelect_A;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.ComboBox cmb_TIAgain_A;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.NumericUpDown num_sampfrequency;
        private System.Windows.Forms.ComboBox cmb_decrate;
        private System.Windows.Forms.ComboBox cmb_slotmode;
        private System.Windows.Forms.GroupBox gbFirmwareVersion;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cb_enableUDP;

        /// <summary>
        /// This reference field starts as null. Every call through it needs an assigned instance
        /// first.
        /// </summary>
        private Analog.NetworkTransferClass.UARTTransferClass uarttransferclass;
        /// <summary>
        /// These flags all start as false, because a bool field with no initializer takes the
        /// default value.
        /// </summary>
        private bool IsViewPluginAvailable;
        private bool IsConfigFileAvailable;
        private string m_currentRegName;
        private bool m_regEditViewOpen;
        private bool is_MainFormClosed;
        /// <summary>
        /// With no access modifier, this field is private by C# default, the same as the fields
        /// around it.
        /// </summary>
        String m_currentView;
        private bool m_initalized;
        private System.Windows.Forms.ToolStripMenuItem mnuShowHex;
        /// <summary>
        /// Both types come from System.Management (WMI). Neither is added to the components
        /// container, so the container disposal in Dispose below does not reach them.
        /// </summary>
        private ManagementEventWatcher watcherRemove;
        private ManagementScope scope;
        private bool m_connected;
        /// <summary>
        /// This public string is null until something assigns it, so readers must handle null.
        /// </summary>
        public string m_connectedBridgeName;
        /// <summary>
        /// These int settings fields all start at 0. Zero is therefore what they hold until the
        /// form writes real values into them.
        /// </summary>
        private int Samp_Frequency;
        private int dec_rate;
        private int Led_selectA;
        private int Led_selectB;
        private int Led_statusA;
        private int Led_statusB;

        private int Pulse_PeriodA;
        private int Pulse_PeriodB;

        private int AFE_WidthA;
        private int AFE_WidthB;
  
        private int AFE_OffsetA;
        private int AFE_OffsetB;

        /// <summary>
        /// These two fields are decimal while their neighbours are int, so they can hold fractional
        /// values exactly in base ten. Converting between them and the int fields needs an explicit
        /// cast, and that cast truncates toward zero: for example, (int)2.75m gives 2.
        /// </summary>
        private decimal AFE_FineOffsetA;
        private decimal AFE_FineOffsetB;

        private int Pulse_WidthA;
        private int Pulse_WidthB;
      
        private int Pulse_OffsetA;
        private int Pulse_OffsetB;
    
        /// <summary>
        /// These index fields, like the percent and track fields after them, are plain ints with no
        /// range checks here. Any bounds on their values must be enforced wherever they are
        /// written.
        /// </summary>
        private int Ledcurrent1_index;
        private int Ledcurrent2_index;
        private int Ledcurrent3_index;

        private int LedPercent1_index;
        private int LedPercent2_index;
        private int LedPercent3_index;

        private int Track_Led1;
        private int Track_Led2;
        private int Track_Led3;
        private int TIA_selectedGain_A;
        private int TIA_selectedGain_B;

        /// <summary>
        /// This string starts as null. It is not the empty string.
        /// </summary>
        private string slotmode_selected;

        /// <summary>
        /// This flag starts as false, like the other bools. It is a plain field with no locking, so
        /// it is only consistent when it is read and written on one thread.
        /// </summary>
        private bool is_ChangingIndex;

        private bool UDP_Connect;

        /// <summary>
        /// This Thread reference starts as null. Only a Thread object that has actually been
        /// created and started runs any code.
        /// </summary>
        private Thread UART_IsAlive_ThreadInstance;

        /// <summary>
        /// SaveFileDialog is a Component. Like the other components, it is only disposed by the
        /// code below if it has been added to the components container.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private string editValue;
        /// <summary>
        /// The name of this int field is the same as the contextual keyword used in property
        /// setters. Inside a setter of this class, a bare value means the setter argument, and the
        /// field has to be written as this.value.
        /// </summary>
        private int value;
        private bool is_KeyPressed;
        /// <summary>
        /// This field is protected rather than private, so classes derived from MainWindows can
        /// read and replace the worker thread.
        /// </summary>
        protected Thread m_workerThread;
        /// <summary>
        /// ThreadStart is the delegate type for a method with no parameters that returns void. A
        /// Thread built from such a delegate runs that method on the new thread when started.
        /// </summary>
        private ThreadStart m_threadDelegate;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // When disposing is false, the call comes from the finalizer, and other managed
            // objects may already have been finalized, so only the disposing path touches
            // components. The null check covers the case where the container was never created.
            // Disposing the container disposes every component added to it.
            if (disposing && (components != null)) {
                components.Dispose();                
            }
            // This call runs on both paths, whatever the value of disposing. It lets Form release
            // its window handle and, when disposing is true, dispose its child controls. Leaving
            // it out would leak those resources.
            base.Dispose(disposing);           
        }      
    }
}
