/*
 * Declares the state of a Windows Forms window: a string field, a byte field, two private
 * constants both set to 24, and a long run of private control fields (labels, combo boxes,
 * buttons, text boxes, check boxes, a tab control and five tab pages), followed by the Dispose
 * override that ends the form's life. Form1 is partial, so its parts compile into one type that
 * shares these private members. Each reference field here starts as null until something assigns
 * it, and Dispose is the last call in the form's lifetime.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace ScannerToHardwareAPI
{
    public partial class Form1 : Form
    {
        #region Variables

        /// <summary>
        /// A reference-type field with no initializer, so it is null until assigned; code that
        /// reads it before any write must handle null, for example before calling Length or
        /// concatenating it into a display.
        /// </summary>
        string output;
        /// <summary>
        /// Being a byte, this holds only 0 to 255 and starts at 0. Byte arithmetic is promoted to
        /// int, so writing a result back needs a cast, and in an unchecked context that cast wraps:
        /// (byte)(255 + 1) gives 0. The range easily covers a count of 24, but a loop that
        /// increments past 255 would wrap to 0 rather than stop.
        /// </summary>
        byte ledPanelNumber;
        /// <summary>
        /// A private compile-time constant, so only this class can name it and it cannot be changed
        /// at run time. A value of 24 fits in the byte field above, which keeps comparisons between
        /// them free of overflow.
        /// </summary>
        private const int NUMBER_OF_PANELS = 24;
        /// <summary>
        /// Set to 24 like the panel count but declared on its own, so the two limits can be changed
        /// independently; code that uses one where it means the other would only misbehave once the
        /// values differ.
        /// </summary>
        private const int NUMBER_OF_PORTS = 24;

        #endregion

        #region System Components

        /// <summary>
        /// Every field in this region is private and of a control type, so each is null until it is
        /// created and assigned. Touching one before that, for example reading Text, throws
        /// NullReferenceException. The numbered names carry no meaning in the code itself and must
        /// be matched by exact name wherever they are referenced.
        /// </summary>
        private Label label1;
        private ComboBox comboBoxSelectPpPanel;
        private Label label2;
        private Button buttonSelectPpPanel;
        private Button buttonSelectCcPanel;
        private Label label3;
        private ComboBox comboBoxSelectCcPanel;
        private Label label4;
        private Button buttonSetScannerTestMode;
        private Label label5;
        private ComboBox comboBoxSetScannerTestMode;
        private Label label6;
        private Button buttonGetScannerTestMode;
        private Label label8;
        private TextBox textBox1;
        private Label label9;
        private Label label7;
        private ComboBox comboBoxBoudRate;
        private Label label10;
        private TextBox textBoxGetScannerTestMode;
        /// <summary>
        /// The tab control is declared next to its pages; a TabPage only appears on screen after it
        /// is added to a TabControl's TabPages collection, so declaring a page here does not show
        /// it.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private TabPage tabPage3;
        private Label label11;
        private Label label12;
        private ComboBox comboBoxSelectPpPort;
        private Button buttonSelectPpPort;
        private Label label13;
        private ComboBox comboBoxSelectCcPort;
        private Label label14;
        private Button buttonSelectCcPort;
        private Label label17;
        private ComboBox comboBoxSetCcPanelTest;
        private Label label18;
        private Button buttonSetCcPanelTestMode;
        private Label label15;
        private ComboBox comboBoxSetPpPanelTest;
        private Label label16;
        private Button buttonSetPpPanelTestMode;
        private Label label21;
        private TextBox textBoxGetCcPanelTestMode;
        private Button buttonGetCcPanelTestMode;
        private Label label22;
        private Label label19;
        private TextBox textBoxGetPpPanelTestMode;
        private Button buttonGetPpPanelTestMode;
        private Label label20;
        private Label label23;
        private CheckBox checkBoxPP;
        private CheckBox checkBoxCC;
        private TextBox textBoxConnectionTestInput;
        private TextBox textBoxConnectionTestOutput;
        private Label label24;
        private Label label25;
        private Button buttonConnectionTestSend;
        private Button buttonConnectionTestReceive;
        private Button buttonConnectionTestLoopback;
        private TextBox textBoxSetPpPaneId;
        private Label label26;
        private Label label27;
        private Button buttonSetPpPanelId;
        private TextBox textBoxSetCcPaneId;
        private Label label28;
        private Label label29;
        private Button buttonSetCcPanelId;
        private Label label30;
        private ComboBox comboBoxSetPpPanelLed;
        private Label label31;
        private Button buttonSetPpPanelLed;
        private Label label32;
        private ComboBox comboBoxSetCcPanelLed;
        private Label label33;
        private Button buttonSetCcPanelLed;
        private Label label34;
        private ComboBox comboBoxSetPpPortLed;
        private Label label35;
        private Button buttonSetPpPortLed;
        private Label label36;
        private ComboBox comboBoxSetCcPortLed;
        private Label label37;
        private Button buttonSetCcPortLed;
        private Label label41;
        private Label label38;
        private Label label39;
        private TextBox textBoxSetPpPanelInfonPorts;
        private Label label40;
        private TextBox textBoxSetPpPanelInfohardwareVersion;
        private Button buttonSetPpPanelInfoExecute;
        private Label label42;
        private TextBox textBoxSetPpPanelInfosoftwareVersion;
        private Label label43;
        private Label label44;
        private Label label45;
        private TextBox textBoxSetCcPanelInfonPorts;
        private Label label46;
        private TextBox textBoxSetCcPanelInfohardwareVersion;
        private Button buttonSetCcPanelInfoExecute;
        private Label label47;
        private TextBox textBoxSetCcPanelInfosoftwareVersion;
        private Label label48;
        /// <summary>
        /// A fourth tab page is declared among the other controls rather than next to the first
        /// three; the order of field declarations does not set the tab order, which follows the
        /// order of the TabPages collection.
        /// </summary>
        private TabPage tabPage4;
        private Label label49;
        private TextBox textBoxGetPpPanelId;
        private Button buttonGetPpPanelId;
        private Label label50;
        private Label label51;
        private TextBox textBoxGetCcPanelId;
        private Button buttonGetCcPanelId;
        private Label label52;
        private Label label53;
        private Label label54;
        private Label label55;
        private Label label56;
        private TextBox textBoxGetCcPanelInfonPorts;
        private Label label57;
        private TextBox textBoxGetCcPanelInfohardwareVersion;
        private Button buttonGetCcPanelInfo;
        private Label label58;
        private TextBox textBoxGetCcPanelInfosoftwareVersion;
        private Label label59;
        private Label label60;
        private Label label61;
        private TextBox textBoxGetPpPanelInfonPorts;
        private Label label62;
        private TextBox textBoxGetPpPanelInfohardwareVersion;
        private Button buttonGetPpPanelInfo;
        private Label label63;
        private TextBox textBoxGetPpPanelInfosoftwareVersion;
        private Label label64;
        private TextBox textBoxIsPanelConnectedIsConnected;
        private Label label65;
        private ComboBox comboBoxIsPanelConnected;
        private Button buttonIsPanelConnected;
        private TextBox textBoxIsPanelConnectedPanelNumber;
        private Label label66;
        private Label label67;
        private Label label68;
        private Label label69;
        private Label label70;
        private Label label71;
        private Label label72;
        private TextBox textBoxSetPanelInfoports;
        private Label label73;
        private TextBox textBoxSetPanelInfohardwareVersion;
        private Label label74;
        private ComboBox comboBoxSetPanelInfo;
        private Button buttonSetPanelInfoExecute;
        private Label label75;
        private TextBox textBoxSetPanelInfosoftwareVersion;
        private TextBox textBoxSetPanelInfoPanelNumber;
        private Label label76;
        private Label label77;
        private Label label78;
        private TextBox textBoxGetPanelInfoports;
        private Label label79;
        private TextBox textBoxGetPanelInfohardwareVersion;
        private Label label80;
        private ComboBox comboBoxGetPanelInfo;
        private Button buttonGetPanelInfoExecute;
        private Label label81;
        private TextBox textBoxGetPanelInfosoftwareVersion;
        private TextBox textBoxGetPanelInfoPanelNumber;
        private Label label82;
        private Label label83;
        private Label label84;
        private Label label85;
        private TextBox textBoxPatchCordConnectedCCPort;
        private TextBox textBoxPatchCordConnectedCCPanel;
        private Button buttonPatchCordExecute;
        private Label label86;
        private TextBox textBoxPatchCordConnectedIsConnected;
        private Label label87;
        private TextBox textBoxPatchCordConnectedPPPort;
        private Label label88;
        private TextBox textBoxPatchCordConnectedPPPanel;
        private Label label89;
        private Button buttonGetOutletStatusExecute;
        private Label label90;
        private TextBox textBoxGetOutletStatusStatus;
        private Label label91;
        private Label label92;
        private Label label93;
        private Label label94;
        /// <summary>
        /// A fifth tab page; like the others, it stays null until it is created.
        /// </summary>
        private TabPage tabPage5;
        private Label label95;
        private TextBox textBoxGetLastError;
        private Button buttonGetLastError;
        /// <summary>
        /// Four combo boxes with generic numbered names; their role cannot be told from the
        /// declarations alone, so look up every reference by exact name before renaming or removing
        /// one.
        /// </summary>
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private Label label104;
        private Label label105;
        private Label label106;
        private Label label107;
        private Label label111;
        private ComboBox comboBoxAPIGetPanelIdPanel;
        private Label label112;
        private TextBox textBoxAPIGetPanelId;
        private Label label113;
        private ComboBox comboBoxAPIGetPanelIdType;
        private Button buttonAPIGetPanelId;
        private Label label114;
        private Label label115;
        private Label label116;
        private Label label97;
        private Button buttonIsAliveScanner;
        private Label label108;
        private TextBox textBoxIsPatchCordConnectedPort21;
        private Label label109;
        private TextBox textBoxIsPatchCordConnectedPort16;
        private Label label110;
        private TextBox textBoxIsPatchCordConnectedPort11;
        private Label label100;
        private TextBox textBoxIsPatchCordConnectedPort6;
        private Label label98;
        private TextBox textBoxIsPatchCordConnectedPort1;
        private ComboBox comboBoxIsPatchCordCcPanelLoop;
        private ComboBox comboBoxIsPatchCordPpPanelLoop;
        private Button buttonIsPatchCordConnectedLoopStop;
        private Label label99;
        private Button buttonIsPatchCordConnectedLoopRun;
        private Label label101;
        private Label label102;
        private Label label103;
        private Label label96;
        private Button buttonIsAlivePanel;
        private Label label117;
        private ComboBox comboBoxIsPanelAliveType;
        private Label label118;
        private ComboBox comboBoxIsPanelAliveNumber;
        private Label label119;
        private Button buttonPerformLedTesStop;
        private Button buttonPerformLedTesStart;
        private Label label121;
        private ComboBox comboBoxPerformLedTes;
        private Label label120;
        /// <summary>
        /// The last two combo boxes are the only inputs declared for the outlet-status controls,
        /// one for the panel number and one for the port number, matching the two size constants
        /// above.
        /// </summary>
        private ComboBox comboBoxGetOutletStatusPanelNumber;
        private ComboBox comboBoxGetOutletStatusPortNumber;

        #endregion

        /// <summary>
        /// This follows the standard Dispose(bool) pattern: disposing is true when Dispose() is
        /// called directly and false when the finalizer runs. In the finalizer path, other managed
        /// objects may already be finalized, so only the base class's cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both conditions are needed: disposing guards against touching managed objects during
            // finalization, and the null check handles a form whose components container was never
            // created, which would otherwise throw here.
            if (disposing && (components != null))
            {
                // Disposing the container disposes each component added to it, which releases
                // timers, tooltips and similar non-control components that the form's control tree
                // does not own.
                components.Dispose();
            }
            // The base call runs on both paths and comes last, so the Form can release its window
            // handle and dispose its child controls after this class's own resources are freed.
            // Leaving it out would leave those handles and controls undisposed.
            base.Dispose(disposing);
        }
    }
}
