/*
 * Test-form handlers and endless worker loops that drive the hardware layer. Button handlers read
 * a panel type and number from controls, call the layer, and show the result or a MessageBox. Any
 * exception is caught and shown. The patch-cord and LED loops run until TerminateThread aborts
 * workingThread. They report to the form through helpers that marshal onto the UI thread when
 * called from another thread. Shared state among these members includes LedPanelNumber,
 * patchCordData, isFirstIteration and output.
 */
namespace ScannerToHardwareAPI
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using Panel = Scanner.Hardware.Panel;

    public partial class Form1 : System.Windows.Forms.Form
    {
        //fields:
        private static Object ledPanelNumberSync = new object();

        /// <summary>
        /// The setter locks on the static ledPanelNumberSync, which is shared by every Form1
        /// instance; the getter reads without locking.
        /// </summary>
        public byte LedPanelNumber
        {
            get
            {
                return this.ledPanelNumber;
            }

            set
            {
                lock (ledPanelNumberSync)
                {
                    this.ledPanelNumber = value;
                }
            }
        }

        private delegate void OutputUpdateDelegate(string data);
        private delegate void PatchCordDataUpdateDelegate(byte port, string data);

        private void buttonIsPanelConnected_Click(object sender, EventArgs e)
        {
            try
            {
                bool isConnected = false;
                // Any selection other than "PP" counts as CC. A null SelectedItem throws, and the
                // catch below reports it.
                Panel.Type panelType =
                    (this.comboBoxIsPanelConnected.SelectedItem.ToString() == "PP")
                        ? Panel.Type.PP
                        : Panel.Type.CC;
                // Convert.ToByte throws on non-numeric text or on values above 255. The number is
                // used as typed, not made zero-based, so NUMBER_OF_PANELS itself passes the check.
                byte panelNumber = Convert.ToByte(this.textBoxIsPanelConnectedPanelNumber.Text);

                // test param for input exception:
                if (panelNumber > NUMBER_OF_PANELS)
                {
                    MessageBox.Show("Input error!");
                    return;
                }

                if (!Scanner.Hardware.HardwareAbstractionLayer.instance.isPannelConnected(panelType, panelNumber, out isConnected))
                {
                    MessageBox.Show("isPannelConnected execute error!");
                    return;
                }

                this.textBoxIsPanelConnectedIsConnected.Text = isConnected.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("isPannelConnectedExecute error... \r\n " + ex.Message);
            }
        }

        private void buttonAPIGetPanelId_Click(object sender, EventArgs e)
        {
            try
            {
                Panel.Type panelType =
                    (this.comboBoxAPIGetPanelIdType.SelectedItem.ToString() == "PP")
                        ? Panel.Type.PP
                        : Panel.Type.CC;
                byte panelNumber = Convert.ToByte(this.comboBoxAPIGetPanelIdPanel.SelectedItem.ToString());
                // Example: "1" becomes 0. A "0" would wrap to 255, because byte arithmetic here is
                // unchecked.
                panelNumber--; // zero based
                
                int panelId;
                // A failed read is reported, as in the handler above, and the box is left as it was.
                if (!Scanner.Hardware.HardwareAbstractionLayer.instance.getPannelId(panelType, panelNumber, out panelId))
                {
                    MessageBox.Show("getPannelId execute error!");
                    return;
                }

                this.textBoxAPIGetPanelId.Text = panelId.ToString();
            }
            catch(Exception ex)
            {
                MessageBox.Show("isPannelConnectedExecute error... \r\n " + ex.Message);
            }
        }

        private void comboBoxBoudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // baudRate is stored before InitializeHardware runs, so the field already holds the
            // new rate when it is called. Non-numeric text makes int.Parse throw.
            this.baudRate = int.Parse(this.comboBoxBoudRate.SelectedItem.ToString());
            this.InitializeHardware();
        }

        private Scanner.Hardware.TestMode GetTestMode(string testMode)
        {
            switch (testMode)
            {
                case "PatchCord":
                    return Scanner.Hardware.TestMode.PatchCordTest;
                case "OutletResistor":
                    return Scanner.Hardware.TestMode.OutletResistorTest;
                case "OutletCapacitance":
                    return Scanner.Hardware.TestMode.OutletCapacitanceTest;
                case "OutletInduction":
                    return Scanner.Hardware.TestMode.OutletInductionTest; 
            }

            // An unrecognised name returns the TestMode with value 0, which no named member has.
            return 0;
        }

        private string GetTestResultString(Scanner.Hardware.TestResult testResult)
        {
            switch (testResult)
            {
                case Scanner.Hardware.TestResult.Connected:
                    return "Connected";
                case Scanner.Hardware.TestResult.Disconnected:
                    return "Disconnected";
                case Scanner.Hardware.TestResult.Open:
                    return "Open";
                case Scanner.Hardware.TestResult.DeviceOrSwitch:
                    return "DeviceOrSwitch";
                case Scanner.Hardware.TestResult.DeviceAndSwitch:
                    return "DeviceAndSwitch";
                case Scanner.Hardware.TestResult.Outlet:
                    return "Outlet";
                case Scanner.Hardware.TestResult.NoDeviceNoSwitchDetected:
                    return "NoDeviceNoSwitch";
                case Scanner.Hardware.TestResult.UndefState:
                    return "UndefinedState";
            }

            // Any value outside the named members yields an empty string.
            return string.Empty;
        }

        /// <summary>
        /// ppPort and ccPort advance together by 5 per pass, with a 10 ms pause, and poll ports 0,
        /// 5, 10, 15 and 20. The loop only ends when an exception occurs, including the abort from
        /// TerminateThread, which the empty catch absorbs.
        /// </summary>
        private void RunIsPatchCordConnectedLoop()
        {
            try
            {
                byte ppPort = 0;
                byte ccPort = 0;

                bool isConnected;
                bool status;
                // Set only at loop start, so the native call sees true once per run, not once per
                // sweep.
                this.isFirstIteration = true;

                for (; ; )
                {
                    // Trace: after port 20 both counters reach 25. That is above 20, so they
                    // return to 0 before the next call.
                    if (ppPort > 20 && ccPort > 20)
                    {
                        ppPort = ccPort = 0;
                    }
        
                    status = Scanner.Hardware.HardwareAbstractionLayerImpl.isPatchCordConnected(
                        this.patchCordData.PpPanel,
                        ppPort,
                        this.patchCordData.CcPanel,
                        ccPort,
                        this.isFirstIteration,
                        out isConnected);

                    // The shown text depends only on isConnected; status only sets output, which
                    // each pass overwrites.
                    this.UpdateIsPatchCordConnected(ppPort, isConnected ? "Connected" : "Disconnected");
                    this.output = (status) ? "\r\nfunction succeed." : "\r\nfunction failed.";
                    ppPort += 5;
                    ccPort += 5;
                    this.isFirstIteration = false;
                    Thread.Sleep(10);
                }
            }
            catch (Exception)
            {
            }
        }

        private void comboBoxPerformLedTes_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LedPanelNumber = byte.Parse(this.comboBoxPerformLedTes.SelectedItem.ToString());
            // Converts the one-based selection to zero-based, so "3" becomes 2.
            this.LedPanelNumber -= 1;
        }

        /// <summary>
        /// Selects the panel once, using LedPanelNumber as it stands then, and waits 2 s. It then
        /// turns on every PP and CC port LED, 50 ms per port, and repeats the sweep without end.
        /// LedPanelNumber is reread on each setPortLed call, so a later change alters that argument
        /// but does not redo the selection.
        /// </summary>
        private void RunLedsTestLoop()
        {
            try
            {
                Scanner.Hardware.HardwareAbstractionLayer.instance.selectPpPanel(this.LedPanelNumber);
                Scanner.Hardware.HardwareAbstractionLayer.instance.selectCcPanel(this.LedPanelNumber);

                Thread.Sleep(2000);
                for (; ; )
                {
                    for (byte port = 0; port < NUMBER_OF_PORTS; ++port)
                    {
                        Scanner.Hardware.HardwareAbstractionLayer.instance.setPortLed(Scanner.Hardware.Panel.Type.PP, this.LedPanelNumber, port, Scanner.Hardware.LedState.on);
                        Scanner.Hardware.HardwareAbstractionLayer.instance.setPortLed(Scanner.Hardware.Panel.Type.CC, this.LedPanelNumber, port, Scanner.Hardware.LedState.on);
                        Thread.Sleep(50);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void TerminateThread()
        {
            try
            {
                // Abort throws a NullReferenceException if no thread is set; that and any other
                // exception are swallowed. The 250 ms pause gives the worker time to unwind.
                this.workingThread.Abort();
                Thread.Sleep(250);
            }
            catch
            {
            }
            finally
            {
                // Runs even when Abort throws, so the field is always cleared.
                this.workingThread = null;
            }
        }

        private void UpdateConsoleTextBox(string data)
        {
            if (this.textBox1.InvokeRequired)
            {
                // Invoke is synchronous, so the worker waits until the text has been appended.
                this.textBox1.Invoke(new OutputUpdateDelegate(this.OutputUpdateCallback), data);
            }
            else
            {
                this.OutputUpdateCallback(data);
            }
        }

        private void OutputUpdateCallback(string data)
        {
            // Each entry is preceded by CRLF, so even the first appended entry starts on a new
            // line.
            this.textBox1.Text += "\r\n" + data;
        }

        private void UpdateIsPatchCordConnected(byte ppPort, string data)
        {
            // The port-1 box's InvokeRequired is checked on behalf of all five boxes the callback
            // may write.
            if (this.textBoxIsPatchCordConnectedPort1.InvokeRequired)
            {
                this.textBoxIsPatchCordConnectedPort1.Invoke(new PatchCordDataUpdateDelegate(this.IsPatchCordConnectedUpdateCallback), ppPort, data);
            }
            else
            {
                this.IsPatchCordConnectedUpdateCallback(ppPort, data);
            }
        }

        /// <summary>
        /// Box names are one-based, so port 0 fills Port1 and port 20 fills Port21; any other port
        /// changes nothing.
        /// </summary>
        private void IsPatchCordConnectedUpdateCallback(byte ppPort, string data)
        {
            switch (ppPort)
            {
                case 0:
                    this.textBoxIsPatchCordConnectedPort1.Text = data;
                    break;
                case 5:
                    this.textBoxIsPatchCordConnectedPort6.Text = data;
                    break;
                case 10:
                    this.textBoxIsPatchCordConnectedPort11.Text = data;
                    break;
                case 15:
                    this.textBoxIsPatchCordConnectedPort16.Text = data;
                    break;
                case 20:
                    this.textBoxIsPatchCordConnectedPort21.Text = data;
                    break;
            }
        }
    }
}
