/*
 * Implements the Windows Forms test panel for scanner, PP and CC hardware by forwarding each
 * button click to the hardware layer and showing the result. Most handlers read a selection or
 * text box, convert 1-based numbers to 0-based indexes, call a static
 * `HardwareAbstractionLayerImpl` method or the `HardwareAbstractionLayer.instance` singleton, and
 * write a status line. Many handlers share the `output` string, which is rebuilt on each click and
 * copied into `textBox1`. Two long-running tests (the patch-cord loop and the LED test) run on a
 * background thread held in `workingThread`, and only one can run at a time. `isFirstIteration`
 * carries state between patch-cord queries.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Scanner.Hardware;

namespace ScannerToHardwareAPI
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Used unchanged for all three boards when `InitializeHardware` sets baud rates, so a
        /// value set here applies to the scanner, CC and PP boards alike.
        /// </summary>
        int baudRate = 9600;
        /// <summary>
        /// Holds the background thread for the patch-cord loop or the LED test. A non-null value is
        /// the only signal that a loop is running. Both start handlers refuse to start while it is
        /// set, and both stop handlers act only when it is set.
        /// </summary>
        Thread workingThread = null;
        /// <summary>
        /// Starts true and is cleared after the first patch-cord query that reaches the hardware
        /// call, so that call passes true and every later one passes false.
        /// </summary>
        bool isFirstIteration = true;
        /// <summary>
        /// Holds the 0-based PP and CC panel indexes that the run handler prepares before starting
        /// the patch-cord loop thread. The selection-changed handlers also write raw 1-based values
        /// into it.
        /// </summary>
        PatchCordData patchCordData;

        /// <summary>
        /// `InitializeComponent` must run first because both init helpers set properties on
        /// controls that it creates.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            InitcomboBoxControls();
            InitConnectionTestControls();
        }

        /// <summary>
        /// Initialize comboBox controls
        /// </summary>
        private void InitcomboBoxControls()
        {
            //SelectPanel
            comboBoxSelectPpPanel.SelectedIndex = 0;
            // Selects the first entry of every combo box so each handler's
            // `SelectedItem.ToString()` has a non-null item to read. Every list must hold at least
            // one item, or setting index 0 throws `ArgumentOutOfRangeException` during
            // construction.
            comboBoxSelectCcPanel.SelectedIndex = 0;

            //SetTestMode
            comboBoxSetScannerTestMode.SelectedIndex = 0;
            comboBoxSelectCcPort.SelectedIndex = 0;
            comboBoxSelectPpPort.SelectedIndex = 0;
            comboBoxSetCcPanelTest.SelectedIndex = 0;
            comboBoxSetPpPanelTest.SelectedIndex = 0;

            //SetLed
            comboBoxSetPpPanelLed.SelectedIndex = 0;
            comboBoxSetCcPanelLed.SelectedIndex = 0;
            comboBoxSetCcPortLed.SelectedIndex = 0;
            comboBoxSetPpPortLed.SelectedIndex = 0;

            //SetPanel Info
            comboBoxGetPanelInfo.SelectedIndex = 0;
            comboBoxSetPanelInfo.SelectedIndex = 0;

            // IsPanelConnected
            comboBoxIsPanelConnected.SelectedIndex = 0;

            // IsAlive
            comboBoxIsPanelAliveType.SelectedIndex = 0;
            comboBoxIsPanelAliveNumber.SelectedIndex = 0;

            // IsPatchCordConnectedLoop
            comboBoxIsPatchCordPpPanelLoop.SelectedIndex = 0;
            comboBoxIsPatchCordCcPanelLoop.SelectedIndex = 0;

            // GetPanelId
            comboBoxAPIGetPanelIdType.SelectedIndex = 0;
            comboBoxAPIGetPanelIdPanel.SelectedIndex = 0;

            // PefromLedTes
            comboBoxPerformLedTes.SelectedIndex = 0;

            // GetOutletStatus
            comboBoxGetOutletStatusPanelNumber.SelectedIndex = 0;
            comboBoxGetOutletStatusPortNumber.SelectedIndex = 0;

            //Initialization
            comboBoxBoudRate.SelectedIndex = 0;
        }

        /// <summary>
        /// Initialize ConnectionTest UI controls
        /// </summary>
        private void InitConnectionTestControls()
        {
            // Defaults the connection tests to the PP board and a one-byte payload. The send and
            // loopback handlers parse the input box with `byte.Parse`, so it must hold 0–255.
            checkBoxPP.Checked = true;
            textBoxConnectionTestInput.Text = "85";
            textBoxConnectionTestOutput.Text = string.Empty;
        }

        /// <summary>
        /// Initialize Ports and baud rate
        /// </summary>
        private bool InitializeHardware()
        {
            // Any failure is turned into an exception so that one catch shows a single message and
            // asks the application to exit.
            try
            {
                // The `&&` chain short-circuits, so if the scanner board's timeout fails, the CC
                // and PP boards are never called. All timeouts are set before any baud rate.
                bool res = HardwareAbstractionLayerImpl.setTimeout(HardwareObject.ScannerBoard, 5000) &&
                         HardwareAbstractionLayerImpl.setTimeout(HardwareObject.CcBoard, 5000) &&
                         HardwareAbstractionLayerImpl.setTimeout(HardwareObject.PpBoard, 5000);
                if (!res)
                {
                    throw new Exception("Cannot initialize the timeouts...");
                }

                // Runs only after all three timeouts succeeded. It applies the shared `baudRate`
                // field to the boards in the same scanner, CC, PP order with the same
                // short-circuit.
                res = HardwareAbstractionLayerImpl.setBaudRate(HardwareObject.ScannerBoard, baudRate) &&
                      HardwareAbstractionLayerImpl.setBaudRate(HardwareObject.CcBoard, baudRate) &&
                      HardwareAbstractionLayerImpl.setBaudRate(HardwareObject.PpBoard, baudRate);
                if (!res)
                {
                    throw new Exception("Cannot initialize the baudrates...");
                }
            }
            catch (Exception ex)
            {
                // `Application.Exit` asks the message loops to close and returns. The message box
                // is shown first, so the user sees the reason before the form closes.
                MessageBox.Show("Hardware initialization error...\r\n" + ex.Message);
                Application.Exit();
            }
            return true;
        }

        //SelectPanel FUNCTIONS
        //-----------------------------------------------------------------
        private void buttonSelectPpPanel_Click(object sender, System.EventArgs e)
        {
            // Each action handler starts `output` afresh, so `textBox1` shows only the most recent
            // operation.
            output = "performing SelectPpPanel...";
            string number = comboBoxSelectPpPanel.SelectedItem.ToString();
            byte panelNumber = byte.Parse(number);
            // The combo lists 1-based panel numbers, but the hardware call takes a 0-based index.
            // Selecting "3" sends 2.
            panelNumber--;
            bool res = HardwareAbstractionLayerImpl.selectPpPanel(panelNumber);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSelectCcPanel_Click(object sender, System.EventArgs e)
        {
            output = "performing SelectCcPanel...";
            string number = comboBoxSelectCcPanel.SelectedItem.ToString();
            byte panelNumber = byte.Parse(number);
            // The prefix decrement changes `panelNumber` before it is passed, so the call receives
            // the 0-based value, as in the PP version.
            bool res = HardwareAbstractionLayerImpl.selectCcPanel(--panelNumber);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }
        //--------------------------------------------------------------- 


        //SET TEST MODE FUNCTIONS
        //-----------------------------------------------------------------
        private void buttonSelectPpPort_Click(object sender, System.EventArgs e)
        {
            output = "performing SelectPpPort...";
            string number = comboBoxSelectPpPort.SelectedItem.ToString();
            byte portNumber = byte.Parse(number);
            // Same 1-based to 0-based conversion as the panel selectors: port "1" becomes index 0.
            bool res = HardwareAbstractionLayerImpl.selectPpPort(--portNumber);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSelectCcPort_Click(object sender, System.EventArgs e)
        {
            output = "performing SelectCcPort...";
            string number = comboBoxSelectCcPort.SelectedItem.ToString();
            byte portNumber = byte.Parse(number);
            bool res = HardwareAbstractionLayerImpl.selectCcPort(--portNumber);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetScannerTestMode_Click(object sender, System.EventArgs e)
        {
            output = "performing SetScannerTestMode...";
            string testModeToSet = comboBoxSetScannerTestMode.SelectedItem.ToString();
            // The selected combo text is mapped to the test-mode value by `GetTestMode`, which the
            // PP and CC panel test-mode handlers below also use.
            bool res = HardwareAbstractionLayerImpl.setScanner(GetTestMode(testModeToSet));
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetPpPanelTestMode_Click(object sender, System.EventArgs e)
        {
            output = "performing SetPpPanelTestMode...";
            string testModeToSet = comboBoxSetPpPanelTest.SelectedItem.ToString();
            bool res = HardwareAbstractionLayerImpl.setPpPanel(GetTestMode(testModeToSet));
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetCcPanelTestMode_Click(object sender, System.EventArgs e)
        {
            output = "performing SetCcPanelTestMode...";
            string testModeToSet = comboBoxSetCcPanelTest.SelectedItem.ToString();
            bool res = HardwareAbstractionLayerImpl.setCcPanel(GetTestMode(testModeToSet));
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetPpPanelId_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing SetPpPanelId...";
                // A non-numeric or out-of-range entry makes `int.Parse` throw. The catch shows the
                // message, and `textBox1` keeps the text from the previous operation.
                int panelIdInt = int.Parse(textBoxSetPpPaneId.Text);
                PanelID panelID = new PanelID(panelIdInt);
                // The ID goes to the panel as the three bytes produced by `PanelID` from the
                // integer, in `byte1`, `byte2`, `byte3` order.
                byte[] panelIDByte = { panelID.byte1, panelID.byte2, panelID.byte3 };
                bool res = HardwareAbstractionLayerImpl.setPpPanelPanelID(panelIDByte);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonSetCcPanelId_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing SetCcPanelId...";
                int panelIdInt = int.Parse(textBoxSetCcPaneId.Text);
                PanelID panelID = new PanelID(panelIdInt);
                byte[] panelIDByte = { panelID.byte1, panelID.byte2, panelID.byte3 };
                bool res = HardwareAbstractionLayerImpl.setCcPanelPanelID(panelIDByte);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        //-----------------------------------------------------------------


        //SET LED FUNCTIONS
        //-----------------------------------------------------------------
        private void buttonSetPpPanelLed_Click(object sender, System.EventArgs e)
        {
            output = "performing SetPpPanelLed...";
            string ledToSet = comboBoxSetPpPanelLed.SelectedItem.ToString();
            // Only the exact text "True" turns the LED on. Any other entry, including a different
            // casing, sends `off`.
            LedState state = (ledToSet == "True") ? LedState.on : LedState.off;
            bool res = HardwareAbstractionLayerImpl.setPpPanelLed(state);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetCcPanelLed_Click(object sender, System.EventArgs e)
        {
            output = "performing SetCcPanelLed...";
            string ledToSet = comboBoxSetCcPanelLed.SelectedItem.ToString();
            LedState state = (ledToSet == "True") ? LedState.on : LedState.off;
            bool res = HardwareAbstractionLayerImpl.setCcPanelLed(state);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetPpPortLed_Click(object sender, System.EventArgs e)
        {
            output = "performing SetPpPortLed...";
            string ledToSet = comboBoxSetPpPortLed.SelectedItem.ToString();

            // Port LED selection doubles as on/off. The entry "off" turns the LED off on the
            // default port, and a number turns that port's LED on.
            LedState state = LedState.on;
            byte port = 1;
            if (ledToSet == "off")
            {
                state = LedState.off;
            }
            else
            {
                // A numeric entry such as "4" sets `port` to 4, which the decrement below turns
                // into index 3 with state `on`.
                port = byte.Parse(ledToSet);
            }
            // For "off", `port` stays at its default of 1 and is sent as index 0, so the off
            // command always targets the first port.
            bool res = HardwareAbstractionLayerImpl.setPpPortLed(--port, state);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }

        private void buttonSetCcPortLed_Click(object sender, System.EventArgs e)
        {
            output = "performing SetCcPortLed...";
            string ledToSet = comboBoxSetCcPortLed.SelectedItem.ToString();

            LedState state = LedState.on;
            byte port = 1;
            if (ledToSet == "off")
            {
                state = LedState.off;
            }
            else
            {
                port = byte.Parse(ledToSet);
            }
            // Same rule as the PP handler: "off" sends index 0 with `off`, and a number n sends
            // index n−1 with `on`.
            bool res = HardwareAbstractionLayerImpl.setCcPortLed(--port, state);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            textBox1.Text = output;
        }
        //-----------------------------------------------------------------


        // SET PANEL INFO FUNCTIONS
        // -----------------------------------------------------------------
        private void buttonSetPpPanelInfoExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing SetPpPanelInfoExecute...";
                PanelInfo panelInfo = new PanelInfo();
                // Each field is parsed as a byte, so any value outside 0–255 or non-numeric text
                // throws before the hardware is called, and the catch reports it.
                panelInfo.softwareVersion = byte.Parse(textBoxSetPpPanelInfosoftwareVersion.Text);
                panelInfo.hardwareVersion = byte.Parse(textBoxSetPpPanelInfohardwareVersion.Text);
                panelInfo.nPorts = byte.Parse(textBoxSetPpPanelInfonPorts.Text);

                bool res = HardwareAbstractionLayerImpl.setPpPanelPanelInfo(panelInfo);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show("SetPpPanelInfoExecute error... \r\n " + ex.Message);
            }
        }

        private void buttonSetCcPanelInfoExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing SetCcPanelInfoExecute...";
                PanelInfo panelInfo = new PanelInfo();
                panelInfo.softwareVersion = byte.Parse(textBoxSetCcPanelInfosoftwareVersion.Text);
                panelInfo.hardwareVersion = byte.Parse(textBoxSetCcPanelInfohardwareVersion.Text);
                panelInfo.nPorts = byte.Parse(textBoxSetCcPanelInfonPorts.Text);

                bool res = HardwareAbstractionLayerImpl.setCcPanelPanelInfo(panelInfo);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show("SetCcPanelInfoExecute error... \r\n " + ex.Message);
            }
        }
        //-----------------------------------------------------------------


        //GET FUNCTIONS
        //-----------------------------------------------------------------
        private void buttonGetScannerTestMode_Click(object sender, System.EventArgs e)
        {
            // The result box is cleared first, so a failed read leaves it empty instead of showing
            // the previous result.
            textBoxGetScannerTestMode.Text = string.Empty;
            output = "performing GetScannerTestMode...";
            TestResult testMode;
            bool res = HardwareAbstractionLayerImpl.getScanner(out testMode);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";

            if (res)
            {
                textBoxGetScannerTestMode.Text = GetTestResultString(testMode);
                output += "\r\nTest result: " + textBoxGetScannerTestMode.Text;
            }
            textBox1.Text = output;

            // This check runs whether or not the call succeeded, comparing whatever value
            // `getScanner` placed in the out parameter.
            if (testMode == TestResult.UndefState)
                MessageBox.Show("Undefined Hardware Problem!");
        }

        private void buttonGetPpPanelTestMode_Click(object sender, System.EventArgs e)
        {
            textBoxGetPpPanelTestMode.Text = string.Empty;
            output = "performing GetPpPanelTestMode...";
            TestResult testMode;
            bool res = HardwareAbstractionLayerImpl.getPpPanel(out testMode);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            if (res)
            {

                textBoxGetPpPanelTestMode.Text = GetTestResultString(testMode);
                output += "\r\nTest result: " + textBoxGetPpPanelTestMode.Text;
            }
            textBox1.Text = output;

            if (testMode == TestResult.UndefState)
                MessageBox.Show("Undefined Hardware Problem!");
        }

        private void buttonGetCcPanelTestMode_Click(object sender, System.EventArgs e)
        {
            textBoxGetCcPanelTestMode.Text = string.Empty;
            output = "performing GetCcPanelTestMode...";
            TestResult testMode;
            bool res = HardwareAbstractionLayerImpl.getCcPanel(out testMode);
            output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
            if (res)
            {
                textBoxGetCcPanelTestMode.Text = GetTestResultString(testMode);
                output += "\r\nTest result: " + textBoxGetCcPanelTestMode.Text;
            }
            textBox1.Text = output;

            if (testMode == TestResult.UndefState)
                MessageBox.Show("Undefined Hardware Problem!");
        }

        private void buttonGetPpPanelId_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing GetPpPanelId...";
                textBoxGetPpPanelId.Text = string.Empty;
                // The `new` instance is replaced by the out argument, so the result shown comes
                // only from the hardware call.
                PanelID panelID = new PanelID();
                bool res = HardwareAbstractionLayerImpl.getPpPanelPanelID(out panelID);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
                // The ID box is filled only on success. On failure it stays empty from the clear
                // above.
                if (res)
                    textBoxGetPpPanelId.Text = panelID.toInt().ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonGetCcPanelId_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing GetCcPanelId...";
                textBoxGetCcPanelId.Text = string.Empty;
                PanelID panelID = new PanelID();
                bool res = HardwareAbstractionLayerImpl.getCcPanelPanelID(out panelID);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
                if (res)
                    textBoxGetCcPanelId.Text = panelID.toInt().ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonGetPpPanelInfo_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing GetPpPanelInfo...";
                textBoxGetPpPanelInfosoftwareVersion.Text = string.Empty;
                textBoxGetPpPanelInfohardwareVersion.Text = string.Empty;
                textBoxGetPpPanelInfonPorts.Text = string.Empty;
                PanelInfo panelInfo = new PanelInfo();
                // On failure the text boxes stay empty. The early return below still passes
                // through `finally`, so `textBox1` is updated on every path.
                bool res = HardwareAbstractionLayerImpl.getPpPanelPanelInfo(out panelInfo);
                if (!res)
                {
                    output += "\r\nfunction failed.";
                    // Returning inside `try` still runs the `finally` block, which writes the
                    // "function failed." text to `textBox1`.
                    return;
                }
                textBoxGetPpPanelInfosoftwareVersion.Text = panelInfo.softwareVersion.ToString();
                textBoxGetPpPanelInfohardwareVersion.Text = panelInfo.hardwareVersion.ToString();
                textBoxGetPpPanelInfonPorts.Text = panelInfo.nPorts.ToString();
                output += "\r\nfunction succeed.";
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetPpPanelInfo error... \r\n " + ex.Message);
                output += "\r\nfunction failed.";
            }

            finally
            {
                textBox1.Text = output;
            }
        }

        private void buttonGetCcPanelInfo_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing GetCcPanelInfo...";
                textBoxGetCcPanelInfosoftwareVersion.Text = string.Empty;
                textBoxGetCcPanelInfohardwareVersion.Text = string.Empty;
                textBoxGetCcPanelInfonPorts.Text = string.Empty;
                PanelInfo panelInfo = new PanelInfo();
                bool res = HardwareAbstractionLayerImpl.getCcPanelPanelInfo(out panelInfo);
                if (!res)
                {
                    output += "\r\nfunction failed.";
                    return;
                }
                textBoxGetCcPanelInfosoftwareVersion.Text = panelInfo.softwareVersion.ToString();
                textBoxGetCcPanelInfohardwareVersion.Text = panelInfo.hardwareVersion.ToString();
                textBoxGetCcPanelInfonPorts.Text = panelInfo.nPorts.ToString();
                output += "\r\nfunction succeed.";
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetCcPanelInfo error... \r\n " + ex.Message);
                output += "\r\nfunction failed.";
            }
            finally
            {
                textBox1.Text = output;
            }
        }

        private void buttonGetLastError_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing GetLastError...";
                textBoxGetLastError.Text = string.Empty;
                int length_recived;
                string errorDespResult = null;
                int lastErrorCode;
                byte[] buffer;
                // The error code is always read from the scanner board, never from the CC or PP
                // board. If that read fails, only a message box is shown and `textBox1` is left
                // unchanged.
                bool res = HardwareAbstractionLayerImpl.getLastError(HardwareObject.ScannerBoard, out lastErrorCode);
                if (!res)
                {
                    MessageBox.Show("Unable to receive last error code.");
                    return;
                }

                // The description is written into this 256-byte buffer, and `length_recived`
                // reports how many bytes were filled.
                buffer = new byte[256];
                res = HardwareAbstractionLayerImpl.getErrorDescription(lastErrorCode, buffer, out length_recived);
                if (res)
                {
                    // The count is one less than the reported length, so the final received byte
                    // is left out of the string. For example, a reported length of 6 decodes bytes
                    // 0–4. A reported length of 0 gives a negative count, which
                    // `Encoding.GetString` rejects with an exception that the catch reports.
                    errorDespResult = System.Text.Encoding.ASCII.GetString(buffer, 0, length_recived - 1);
                }
                else
                {
                    errorDespResult = string.Empty;
                }
                textBoxGetLastError.Text = errorDespResult;
                // At this point `res` reflects only the description call, because a failed
                // error-code read has already returned.
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetLastError error... \r\n " + ex.Message);
            }
        }

        private void buttonIsPatchCordConnectedLoopRun_Click(object sender, System.EventArgs e)
        {
            // Shared with the LED test: a patch-cord loop cannot start while either loop's thread
            // is recorded.
            if (workingThread != null)
            {
                MessageBox.Show("The process is still working\r\n Please stop it!");
                return;
            }

            // The combos show 1-based panel numbers, so both values are decremented before the
            // thread starts. For example, PP "2" and CC "1" are stored as 1 and 0, and the loop
            // thread reads these values from `patchCordData`.
            patchCordData.PpPanel = byte.Parse(comboBoxIsPatchCordPpPanelLoop.SelectedItem.ToString());
            patchCordData.CcPanel = byte.Parse(comboBoxIsPatchCordCcPanelLoop.SelectedItem.ToString());

            //indexing fix
            patchCordData.PpPanel--;
            patchCordData.CcPanel--;

            textBox1.Text = "";
            // The loop body `RunIsPatchCordConnectedLoop` runs on this new thread, and
            // `workingThread` stays set until `TerminateThread` handles it.
            workingThread = new Thread(new ThreadStart(RunIsPatchCordConnectedLoop));
            workingThread.Start();
        }

        private void buttonIsPatchCordConnectedLoopStop_Click(object sender, System.EventArgs e)
        {
            // The stop click does nothing when no thread is recorded, so only `TerminateThread`
            // has to deal with a live thread.
            if (workingThread == null)
                return;

            TerminateThread();
        }

        private void comboBoxIsPatchCordPpPanelLoop_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the raw 1-based selection without the decrement. The run handler re-reads
            // both combos and decrements them before starting, so a loop always begins with
            // 0-based values.
            patchCordData.PpPanel = byte.Parse(comboBoxIsPatchCordPpPanelLoop.SelectedItem.ToString());
        }

        private void comboBoxIsPatchCordCcPanelLoop_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            patchCordData.CcPanel = byte.Parse(comboBoxIsPatchCordCcPanelLoop.SelectedItem.ToString());
        }

        private void buttonIsAlivePanel_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing IsAliveExecute...";
                byte panelNumber;
                // Any text other than exactly "PP" selects the CC panel type.
                Scanner.Hardware.Panel.Type type = comboBoxIsPanelAliveType.SelectedItem.ToString() == "PP" ? Scanner.Hardware.Panel.Type.PP : Scanner.Hardware.Panel.Type.CC;
                panelNumber = byte.Parse(comboBoxIsPanelAliveNumber.SelectedItem.ToString());

                --panelNumber; //indexing fix

                // The alive checks use the `HardwareAbstractionLayer.instance` singleton rather
                // than the static `HardwareAbstractionLayerImpl` methods used elsewhere. The panel
                // index is 0-based after the decrement above.
                bool res = HardwareAbstractionLayer.instance.HardwareAlivePanel(type, panelNumber);
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show("IsAlive error... \r\n " + ex.Message);
            }
        }
        private void buttonIsAliveScanner_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing IsAliveExecute...";


                // Scanner liveness needs no panel or port, so nothing is read from the form.
                bool res = HardwareAbstractionLayer.instance.HardwareAliveScanner();
                output += res ? "\r\nfunction succeed." : "\r\nfunction failed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show("IsAlive error... \r\n " + ex.Message);
            }
        }

        private void buttonPerformLedTesStart_Click(object sender, System.EventArgs e)
        {
            // The same guard as the patch-cord loop, so the LED test and the patch-cord loop share
            // one slot for a background thread.
            if (workingThread != null)
            {
                MessageBox.Show("The process is still working\r\n Please stop it!");
                return;
            }
            // `RunLedsTestLoop` runs on this thread until the stop handler calls
            // `TerminateThread`. Unlike the patch-cord start, `textBox1` is not cleared here.
            workingThread = new Thread(new ThreadStart(RunLedsTestLoop));
            workingThread.Start();
        }

        private void buttonPerformLedTesStop_Click(object sender, System.EventArgs e)
        {
            if (workingThread == null)
                return;

            TerminateThread();
        }

        private void buttonConnectionTestSend_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte[] buffer = new byte[1];
                // `byte.Parse` throws for text outside 0–255 or non-numeric input, and the catch
                // reports it before anything is sent.
                buffer[0] = byte.Parse(textBoxConnectionTestInput.Text);
                output = "performing ConnectionTestSend...";
                if (checkBoxPP.Checked)
                {
                    bool res = HardwareAbstractionLayerImpl.send(HardwareObject.PpBoard, buffer, buffer.Length);
                    if (!res)
                    {
                        output += "\r\nfunction failed.\r\nPP error, failed to send data...";
                        textBox1.Text = output;
                        return;
                    }
                }

                // When both boxes are checked, PP is sent first. A PP failure returns before the
                // CC send, so CC is tried only after PP succeeds.
                if (checkBoxCC.Checked)
                {
                    bool res = HardwareAbstractionLayerImpl.send(HardwareObject.CcBoard, buffer, buffer.Length);
                    if (!res)
                    {
                        output += "\r\nfunction failed.\r\nCC error, failed to send data...";
                        textBox1.Text = output;
                        return;
                    }
                }
                output += "\r\nfunction succeed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonConnectionTestReceive_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte[] buffer = new byte[1];
                textBoxConnectionTestOutput.Text = string.Empty;
                output = "performing ConnectionTestReceive...";
                if (checkBoxPP.Checked)
                {
                    // Both boards read into the same one-byte buffer.
                    bool res = HardwareAbstractionLayerImpl.recive(HardwareObject.PpBoard, buffer, buffer.Length);
                    if (!res)
                    {
                        output += "\r\nfunction failed.\r\nPP error, failed to receive data...";
                        textBox1.Text = output;
                        return;
                    }
                }

                if (checkBoxCC.Checked)
                {
                    // When both boxes are checked, this read overwrites the byte received from PP,
                    // so the value shown below is CC's.
                    bool res = HardwareAbstractionLayerImpl.recive(HardwareObject.CcBoard, buffer, buffer.Length);
                    if (!res)
                    {
                        output += "\r\nfunction failed.\r\nCC error, failed to receive data...";
                        textBox1.Text = output;
                        return;
                    }
                }
                // With neither box checked, no read happens and the displayed value is the
                // buffer's initial 0.
                textBoxConnectionTestOutput.Text = buffer[0].ToString();
                output += "\r\nfunction succeed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonConnectionTestLoopback_Click(object sender, System.EventArgs e)
        {
            try
            {
                output = "performing ConnectionTestLoopback...";

                if (checkBoxPP.Checked)
                {
                    // `PerformLoopBack` writes the received byte to the output box itself. When
                    // both boards are tested, the CC result overwrites the PP result shown there.
                    bool res = PerformLoopBack(HardwareObject.PpBoard);
                    if (!res)
                    {
                        output += "\r\nfunction failed.\r\nPP error, failed to perform loopback on PP port...";
                        textBox1.Text = output;
                        return;
                    }
                }

                if (checkBoxCC.Checked)
                {
                    bool res = PerformLoopBack(HardwareObject.CcBoard);
                    if (!res)
                    {
                        output += "\r\nfunction failed.\r\nCC error, failed to perform loopback on CC port...";
                        textBox1.Text = output;
                        return;
                    }
                }
                output += "\r\nfunction succeed.";
                textBox1.Text = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sends one byte parsed from the input box to `hardwareObject`, then reads one byte back
        /// from the same board. It returns false if either step fails or if parsing throws. In the
        /// parsing case, the exception message is shown here before the caller adds its own failure
        /// text.
        /// </summary>
        private bool PerformLoopBack(HardwareObject hardwareObject)
        {
            byte[] sendBuffer = new byte[1];
            byte[] reciveBuffer = new byte[1];
            try
            {
                // The input box is parsed again on each call, so a PP+CC loopback sends the same
                // byte to both boards.
                sendBuffer[0] = byte.Parse(textBoxConnectionTestInput.Text);
                bool res = HardwareAbstractionLayerImpl.send(hardwareObject, sendBuffer, sendBuffer.Length);
                if (!res)
                {
                    return false;
                }
                res = HardwareAbstractionLayerImpl.recive(hardwareObject, reciveBuffer, reciveBuffer.Length);
                if (!res)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            // The received byte is shown only after both the send and the receive succeed. A
            // failure leaves the previous output text in place.
            textBoxConnectionTestOutput.Text = reciveBuffer[0].ToString();
            return true;
        }

        private void buttonGetOutletStatusExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte panelNumber = 0;
                byte portNumber = 0;
                panelNumber = byte.Parse(comboBoxGetOutletStatusPanelNumber.SelectedItem.ToString());
                portNumber = byte.Parse(comboBoxGetOutletStatusPortNumber.SelectedItem.ToString());

                TestResult testResult;

                // The limits are checked against the 1-based values before the decrement, so a
                // number equal to the limit is accepted and becomes its 0-based index.
                if (panelNumber > NUMBER_OF_PANELS || portNumber > NUMBER_OF_PORTS)
                {
                    MessageBox.Show("Input error!");
                    return;
                }

                // After this step the call receives 0-based values. For example, panel 1 and port
                // 1 become 0 and 0.
                --panelNumber; //fix indexing
                --portNumber;  //fix indexing

                // The third argument is passed as `true` on every call.
                bool res = HardwareAbstractionLayer.instance.getOutletStatus(panelNumber, portNumber, true, out testResult);

                if (!res)
                {
                    textBoxGetOutletStatusStatus.Text = "GetOutletStatus execute error!";
                    return;
                }
                textBoxGetOutletStatusStatus.Text = testResult.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetOutletStatusExecute error... \r\n " + ex.Message);
            }
        }

        private void buttonPatchCordExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte ppPanelNumber = 0;
                byte ppPortNumber = 0;
                byte ccPanelNumber = 0;
                byte ccPortNumber = 0;
                bool isConnected = false;
                // These four values come from free-text boxes, so non-numeric or out-of-range
                // input throws in `byte.Parse` and is reported by the catch.
                ppPanelNumber = byte.Parse(textBoxPatchCordConnectedPPPanel.Text);
                ppPortNumber = byte.Parse(textBoxPatchCordConnectedPPPort.Text);
                ccPanelNumber = byte.Parse(textBoxPatchCordConnectedCCPanel.Text);
                ccPortNumber = byte.Parse(textBoxPatchCordConnectedCCPort.Text);

                if (ppPanelNumber > NUMBER_OF_PANELS ||
                    ppPortNumber > NUMBER_OF_PORTS ||
                    ccPanelNumber > NUMBER_OF_PANELS ||
                    ccPortNumber > NUMBER_OF_PORTS)
                {
                    MessageBox.Show("Input error!");
                    return;
                }

                // The panel and port numbers go to the hardware as typed, with no decrement,
                // unlike the outlet-status handler above.
                bool res = HardwareAbstractionLayerImpl.isPatchCordConnected(ppPanelNumber, ppPortNumber, ccPanelNumber,
                    ccPortNumber, isFirstIteration, out isConnected);
                // Only the first query sent after startup passes true; every later one passes false.
                isFirstIteration = false;

                // A failed call shows "error!" in the result box instead of a true/false value.
                if (!res)
                {
                    textBoxPatchCordConnectedIsConnected.Text = "error!";
                    return;
                }
                textBoxPatchCordConnectedIsConnected.Text = isConnected.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("isPatchCordConnectdExecute error... \r\n " + ex.Message);
            }
        }

        private void buttonGetPanelInfoExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte panelNumber = 0;
                PanelInfo panelInfo = new PanelInfo();
                // As in the alive check, any text other than exactly "PP" selects CC.
                Scanner.Hardware.Panel.Type type = comboBoxGetPanelInfo.SelectedItem.ToString() == "PP" ? Scanner.Hardware.Panel.Type.PP : Scanner.Hardware.Panel.Type.CC;

                panelNumber = byte.Parse(textBoxGetPanelInfoPanelNumber.Text);

                // `panelNumber` is checked here and then passed to `getPannelInfo` as typed, with
                // no decrement.
                if (panelNumber > NUMBER_OF_PANELS)
                {
                    MessageBox.Show("Input error!");
                    return;
                }

                // On failure a message box is shown and the three result boxes keep their previous
                // contents, because they are not cleared first.
                bool res = HardwareAbstractionLayer.instance.getPannelInfo(type, panelNumber, out panelInfo);
                if (!res)
                {
                    MessageBox.Show("getPannelInfo execute error!");
                    return;
                }

                textBoxGetPanelInfohardwareVersion.Text = panelInfo.hardwareVersion.ToString();
                textBoxGetPanelInfosoftwareVersion.Text = panelInfo.softwareVersion.ToString();
                textBoxGetPanelInfoports.Text = panelInfo.nPorts.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("getPannelInfoExecute error... \r\n " + ex.Message);
            }
        }

        private void buttonSetPanelInfoExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                byte panelNumber = 0;
                PanelInfo panelInfo = new PanelInfo();
                // Any entry other than "PP" writes to a CC panel.
                Scanner.Hardware.Panel.Type type = comboBoxSetPanelInfo.SelectedItem.ToString() == "PP" ? Scanner.Hardware.Panel.Type.PP : Scanner.Hardware.Panel.Type.CC;

                panelNumber = byte.Parse(textBoxSetPanelInfoPanelNumber.Text);
                panelInfo.softwareVersion = byte.Parse(textBoxSetPanelInfosoftwareVersion.Text);
                panelInfo.hardwareVersion = byte.Parse(textBoxSetPanelInfohardwareVersion.Text);
                panelInfo.nPorts = byte.Parse(textBoxSetPanelInfoports.Text);

                // The port count being written is bounded by the same limit as port numbers, and
                // the panel number by the panel limit. All fields have already passed the byte
                // range check in `byte.Parse`.
                if (panelNumber > NUMBER_OF_PANELS || panelInfo.nPorts > NUMBER_OF_PORTS)
                {
                    MessageBox.Show("Input error!");
                    return;
                }

                // Success gives no visible confirmation; only a failure or an exception produces a
                // message box.
                bool res = HardwareAbstractionLayer.instance.setPannelInfo(type, panelNumber, panelInfo);
                if (!res)
                {
                    MessageBox.Show("setPannelInfo execute error!");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("setPannelInfoExecute error... \r\n " + ex.Message);
            }
        }
    }
}
