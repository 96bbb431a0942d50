/*
 * Drives each job through the form's buttons and checks the status box, the result boxes, values
 * read back from the hardware layer, or the text the device prints to standard output. The form
 * and these checks share one layer object, so panel ids, panel info and LED states set by one test
 * stay for the next. A test that needs a known state sets that state itself before it measures.
 * Panel and port combo items are one more than the panel or port they reach, while the API page's
 * text boxes take numbers as typed. Each output check takes a DeviceOutput mark first and compares
 * only what was printed after it.
 */
using System;
using System.Windows.Forms;
using Panel = Scanner.Hardware.Panel;
using Scanner.Hardware;
using Xunit;

namespace ScannerToHardwareAPI.Tests
{
    /// <summary>
    /// One test for each job of shared/jobs.md, run against the sample rack of stubs/rack.txt:
    /// PP and CC panels 0 and 1 answer, cords 0/0-0/0, 0/5-0/5, 0/2-0/7, 1/10-1/10, 1/20-1/20,
    /// outlets 0/3 Device, 0/4 Outlet, 1/0 DeviceAndSwitch.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The form uses this same instance, so a value the form writes can be read back here, and
        /// a value set here shows up in the form.
        /// </summary>
        static HardwareAbstractionLayer hal = HardwareAbstractionLayer.instance;

        /// <summary>
        /// Reads the scanner board's error code. If getLastError returns false the test fails, so a
        /// code is returned only when the read worked.
        /// </summary>
        static int LastError()
        {
            int error;
            Assert.True(hal.getLastError(HardwareObject.ScannerBoard, out error));
            return error;
        }

        [Fact]
        public void Job01_StartInitialisesTheBoardsAtTheChosenBaudRate()
        {
            using (FormDriver ui = new FormDriver())
            {
                Assert.True(ui.Form.Visible);
                // Panel 9 is not in the rack, so the alive check returns false.
                Assert.False(hal.HardwareAlivePanel(Panel.Type.PP, 9));
                // Choosing the item stores its number in the form's private baudRate field. The
                // scanner board's error code afterwards is 0.
                ui.Choose("comboBoxBoudRate", "19200");
                Assert.Equal(19200, ui.Get<int>("baudRate"));
                Assert.Equal(0, LastError());
            }
        }

        [Fact]
        public void Job02_SelectPanelFailsForAPanelTheRackLacks()
        {
            using (FormDriver ui = new FormDriver())
            {
                // PP item "2" reaches panel 1, which answers. CC item "3" reaches panel 2, which
                // the rack lacks, so only the second select reports failure.
                ui.Choose("comboBoxSelectPpPanel", "2");
                ui.Click("buttonSelectPpPanel");
                // The status box holds the action line and the outcome, separated by CR LF.
                Assert.Equal("performing SelectPpPanel...\r\nfunction succeed.", ui.Status);
                ui.Choose("comboBoxSelectCcPanel", "3");
                ui.Click("buttonSelectCcPanel");
                Assert.Equal("performing SelectCcPanel...\r\nfunction failed.", ui.Status);
            }
        }

        [Fact]
        public void Job03_SelectPorts()
        {
            using (FormDriver ui = new FormDriver())
            {
                // No item is chosen, so the fresh form's default PP port item is used.
                ui.Click("buttonSelectPpPort");
                Assert.Equal("performing SelectPpPort...\r\nfunction succeed.", ui.Status);
                // Item "24" reaches CC port 23.
                ui.Choose("comboBoxSelectCcPort", "24");
                ui.Click("buttonSelectCcPort");
                Assert.Equal("performing SelectCcPort...\r\nfunction succeed.", ui.Status);
            }
        }

        [Fact]
        public void Job04_SetTestModes()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Scanner mode uses the form's default item. Only the PP mode is chosen here.
                ui.Click("buttonSetScannerTestMode");
                Assert.Equal("performing SetScannerTestMode...\r\nfunction succeed.", ui.Status);
                ui.Choose("comboBoxSetPpPanelTest", "OutletInduction");
                ui.Click("buttonSetPpPanelTestMode");
                Assert.Equal("performing SetPpPanelTestMode...\r\nfunction succeed.", ui.Status);
                ui.Click("buttonSetCcPanelTestMode");
                Assert.Equal("performing SetCcPanelTestMode...\r\nfunction succeed.", ui.Status);
            }
        }

        [Fact]
        public void Job05_TestResultsFollowTheRack()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The default panel items reach panel 0 on both sides. PP item "3" and CC item "8"
                // reach ports 2 and 7, the two ends of cord 0/2-0/7, so the scanner's patch-cord
                // test reports Connected.
                ui.Click("buttonSelectPpPanel");
                ui.Click("buttonSelectCcPanel");
                ui.Choose("comboBoxSelectPpPort", "3");
                ui.Click("buttonSelectPpPort");
                ui.Choose("comboBoxSelectCcPort", "8");
                ui.Click("buttonSelectCcPort");
                ui.Choose("comboBoxSetScannerTestMode", "PatchCord");
                ui.Click("buttonSetScannerTestMode");
                ui.Click("buttonGetScannerTestMode");
                Assert.Equal("Connected", ui.Text("textBoxGetScannerTestMode"));
                // After the success line the status box adds the test result.
                Assert.EndsWith("function succeed.\r\nTest result: Connected", ui.Status);

                // CC port 6, from item "7", has no cord, so the CC panel's patch-cord test reads
                // Disconnected.
                ui.Choose("comboBoxSetCcPanelTest", "PatchCord");
                ui.Click("buttonSetCcPanelTestMode");
                ui.Choose("comboBoxSelectCcPort", "7");
                ui.Click("buttonSelectCcPort");
                ui.Click("buttonGetCcPanelTestMode");
                Assert.Equal("Disconnected", ui.Text("textBoxGetCcPanelTestMode"));

                // PP port 3 is the rack's Device outlet, which the resistor test reports as
                // DeviceOrSwitch.
                ui.Choose("comboBoxSetPpPanelTest", "OutletResistor");
                ui.Click("buttonSetPpPanelTestMode");
                ui.Choose("comboBoxSelectPpPort", "4");
                ui.Click("buttonSelectPpPort");
                ui.Click("buttonGetPpPanelTestMode");
                Assert.Equal("DeviceOrSwitch", ui.Text("textBoxGetPpPanelTestMode"));
            }
        }

        [Fact]
        public void Job06_SetPanelIdReachesTheSelectedPanel()
        {
            using (FormDriver ui = new FormDriver())
            {
                // CC item "2" reaches panel 1, and the id is then read back from panel 1 straight
                // through the layer.
                ui.Choose("comboBoxSelectCcPanel", "2");
                ui.Click("buttonSelectCcPanel");
                ui.Type("textBoxSetCcPaneId", "654321");
                ui.Click("buttonSetCcPanelId");
                Assert.Equal("performing SetCcPanelId...\r\nfunction succeed.", ui.Status);
                int id;
                Assert.True(hal.getPannelId(Panel.Type.CC, 1, out id));
                Assert.Equal(654321, id);
            }
        }

        [Fact]
        public void Job07_GetPanelIdShowsTheIdThatWasSet()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Click("buttonSelectPpPanel");
                // 7340032 is 0x700000, which fits in the three bytes a panel id keeps, so it comes
                // back unchanged.
                ui.Type("textBoxSetPpPaneId", "7340032");
                ui.Click("buttonSetPpPanelId");
                ui.Click("buttonGetPpPanelId");
                Assert.Equal("7340032", ui.Text("textBoxGetPpPanelId"));
                Assert.Equal("performing GetPpPanelId...\r\nfunction succeed.", ui.Status);

                // The default CC item reaches panel 0.
                ui.Click("buttonSelectCcPanel");
                ui.Type("textBoxSetCcPaneId", "99");
                ui.Click("buttonSetCcPanelId");
                ui.Click("buttonGetCcPanelId");
                Assert.Equal("99", ui.Text("textBoxGetCcPanelId"));
            }
        }

        [Fact]
        public void Job08_PanelLedsOfTheSelectedPanels()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Click("buttonSelectPpPanel");
                ui.Choose("comboBoxSelectCcPanel", "2");
                ui.Click("buttonSelectCcPanel");
                ui.Choose("comboBoxSetPpPanelLed", "False");
                ui.Click("buttonSetPpPanelLed");
                ui.Choose("comboBoxSetCcPanelLed", "False");
                ui.Click("buttonSetCcPanelLed");
                // Both LEDs are switched off before the mark, so the text after it comes from the
                // two on calls alone. Those lines name PP panel 0 and CC panel 1 (item "2").
                long mark = DeviceOutput.Mark();
                ui.Choose("comboBoxSetPpPanelLed", "True");
                ui.Click("buttonSetPpPanelLed");
                ui.Choose("comboBoxSetCcPanelLed", "True");
                ui.Click("buttonSetCcPanelLed");
                Assert.Equal("LED PP panel 0 on\nLED CC panel 1 on\n", DeviceOutput.Since(mark));
                Assert.Equal("performing SetCcPanelLed...\r\nfunction succeed.", ui.Status);
            }
        }

        [Fact]
        public void Job09_PortLedsOfTheSelectedPanels()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Click("buttonSelectPpPanel");
                ui.Click("buttonSelectCcPanel");
                ui.Choose("comboBoxSetPpPortLed", "12");
                ui.Click("buttonSetPpPortLed");
                ui.Choose("comboBoxSetCcPortLed", "12");
                ui.Click("buttonSetCcPortLed");
                // Only the PP line is checked, for port 12 from item "13". The CC side's off call
                // is checked through the status box alone.
                long mark = DeviceOutput.Mark();
                ui.Choose("comboBoxSetPpPortLed", "13");
                ui.Click("buttonSetPpPortLed");
                ui.Choose("comboBoxSetCcPortLed", "off");
                ui.Click("buttonSetCcPortLed");
                Assert.Contains("LED PP panel 0 port 12 on\n", DeviceOutput.Since(mark));
                Assert.Equal("performing SetCcPortLed...\r\nfunction succeed.", ui.Status);
            }
        }

        [Fact]
        public void Job10_SetPanelInfoOfTheSelectedPanel()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Choose("comboBoxSelectCcPanel", "2");
                ui.Click("buttonSelectCcPanel");
                // Each value lands in a byte field of PanelInfo, and 255 is the largest that fits.
                ui.Type("textBoxSetCcPanelInfosoftwareVersion", "4");
                ui.Type("textBoxSetCcPanelInfohardwareVersion", "5");
                ui.Type("textBoxSetCcPanelInfonPorts", "255");
                ui.Click("buttonSetCcPanelInfoExecute");
                Assert.Equal("performing SetCcPanelInfoExecute...\r\nfunction succeed.", ui.Status);
                PanelInfo info;
                Assert.True(hal.getPannelInfo(Panel.Type.CC, 1, out info));
                Assert.Equal(new byte[] { 4, 5, 255 }, new[] { info.softwareVersion, info.hardwareVersion, info.nPorts });
            }
        }

        [Fact]
        public void Job11_GetPanelInfoShowsWhatWasSet()
        {
            using (FormDriver ui = new FormDriver())
            {
                // PP item "2" writes to panel 1, and the Get button reads the same selected panel
                // back into three text boxes.
                ui.Choose("comboBoxSelectPpPanel", "2");
                ui.Click("buttonSelectPpPanel");
                ui.Type("textBoxSetPpPanelInfosoftwareVersion", "1");
                ui.Type("textBoxSetPpPanelInfohardwareVersion", "2");
                ui.Type("textBoxSetPpPanelInfonPorts", "24");
                ui.Click("buttonSetPpPanelInfoExecute");
                ui.Click("buttonGetPpPanelInfo");
                Assert.Equal("performing GetPpPanelInfo...\r\nfunction succeed.", ui.Status);
                Assert.Equal(new[] { "1", "2", "24" }, new[] { ui.Text("textBoxGetPpPanelInfosoftwareVersion"),
                    ui.Text("textBoxGetPpPanelInfohardwareVersion"), ui.Text("textBoxGetPpPanelInfonPorts") });

                ui.Click("buttonSelectCcPanel");
                // CC panel 0 is set through the layer, not the form. The fresh form's default CC
                // selection reaches that panel, so nPorts shows 9.
                hal.setPannelInfo(Panel.Type.CC, 0, new PanelInfo { softwareVersion = 7, hardwareVersion = 8, nPorts = 9 });
                ui.Click("buttonGetCcPanelInfo");
                Assert.Equal("9", ui.Text("textBoxGetCcPanelInfonPorts"));
            }
        }

        [Fact]
        public void Job12_ConnectionTest()
        {
            using (FormDriver ui = new FormDriver())
            {
                // On a fresh form the receive fails, and a PP error line is added to the status.
                ui.Click("buttonConnectionTestReceive");
                Assert.Equal("performing ConnectionTestReceive...\r\nfunction failed.\r\nPP error, failed to receive data...", ui.Status);

                // With CC checked as well, loopback returns the typed value 201.
                ui.Type("textBoxConnectionTestInput", "201");
                ui.Get<CheckBox>("checkBoxCC").Checked = true;
                ui.Click("buttonConnectionTestLoopback");
                Assert.Equal("performing ConnectionTestLoopback...\r\nfunction succeed.", ui.Status);
                Assert.Equal("201", ui.Text("textBoxConnectionTestOutput"));

                // With PP cleared and only CC checked, the value sent is the one received next.
                ui.Get<CheckBox>("checkBoxPP").Checked = false;
                ui.Type("textBoxConnectionTestInput", "7");
                ui.Click("buttonConnectionTestSend");
                Assert.Equal("performing ConnectionTestSend...\r\nfunction succeed.", ui.Status);
                ui.Click("buttonConnectionTestReceive");
                Assert.Equal("7", ui.Text("textBoxConnectionTestOutput"));
            }
        }

        [Fact]
        public void Job13_IsPanelConnected()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The panel number is taken as typed, so "1" means CC panel 1, which answers.
                ui.Choose("comboBoxIsPanelConnected", "CC");
                ui.Type("textBoxIsPanelConnectedPanelNumber", "1");
                ui.Click("buttonIsPanelConnected");
                Assert.Equal("True", ui.Text("textBoxIsPanelConnectedIsConnected"));
            }
        }

        [Fact]
        public void Job14_GetPanelInfoByTypeAndNumber()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The info is set through the layer and read through the page, which shows each
                // byte as a decimal number.
                hal.setPannelInfo(Panel.Type.CC, 1, new PanelInfo { softwareVersion = 3, hardwareVersion = 2, nPorts = 1 });
                ui.Choose("comboBoxGetPanelInfo", "CC");
                ui.Type("textBoxGetPanelInfoPanelNumber", "1");
                ui.Click("buttonGetPanelInfoExecute");
                Assert.Equal(new[] { "3", "2", "1" }, new[] { ui.Text("textBoxGetPanelInfosoftwareVersion"),
                    ui.Text("textBoxGetPanelInfohardwareVersion"), ui.Text("textBoxGetPanelInfoports") });
            }
        }

        [Fact]
        public void Job15_SetPanelInfoByTypeAndNumber()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The panel type stays at the page's default for both set and get, so the round
                // trip uses one panel.
                ui.Type("textBoxSetPanelInfoPanelNumber", "1");
                ui.Type("textBoxSetPanelInfosoftwareVersion", "10");
                ui.Type("textBoxSetPanelInfohardwareVersion", "20");
                ui.Type("textBoxSetPanelInfoports", "24");
                ui.Click("buttonSetPanelInfoExecute");
                ui.Type("textBoxGetPanelInfoPanelNumber", "1");
                ui.Click("buttonGetPanelInfoExecute");
                Assert.Equal(new[] { "10", "20", "24" }, new[] { ui.Text("textBoxGetPanelInfosoftwareVersion"),
                    ui.Text("textBoxGetPanelInfohardwareVersion"), ui.Text("textBoxGetPanelInfoports") });
            }
        }

        [Fact]
        public void Job16_IsPatchCordConnected()
        {
            using (FormDriver ui = new FormDriver())
            {
                // 0/2 to 0/7 is a rack cord, so the result is True. The swapped ends 0/7 to 0/2
                // are not a cord, so it is False.
                ui.Type("textBoxPatchCordConnectedPPPanel", "0");
                ui.Type("textBoxPatchCordConnectedPPPort", "2");
                ui.Type("textBoxPatchCordConnectedCCPanel", "0");
                ui.Type("textBoxPatchCordConnectedCCPort", "7");
                ui.Click("buttonPatchCordExecute");
                Assert.Equal("True", ui.Text("textBoxPatchCordConnectedIsConnected"));
                ui.Type("textBoxPatchCordConnectedPPPort", "7");
                ui.Type("textBoxPatchCordConnectedCCPort", "2");
                ui.Click("buttonPatchCordExecute");
                Assert.Equal("False", ui.Text("textBoxPatchCordConnectedIsConnected"));
            }
        }

        [Fact]
        public void Job17_GetOutletStatus()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Port item "5" on the default panel reaches outlet 0/4, which is an Outlet. Panel
                // item "2" with port item "1" reaches 1/0, which is DeviceAndSwitch.
                ui.Choose("comboBoxGetOutletStatusPortNumber", "5");
                ui.Click("buttonGetOutletStatusExecute");
                Assert.Equal("Outlet", ui.Text("textBoxGetOutletStatusStatus"));
                ui.Choose("comboBoxGetOutletStatusPanelNumber", "2");
                ui.Choose("comboBoxGetOutletStatusPortNumber", "1");
                ui.Click("buttonGetOutletStatusExecute");
                Assert.Equal("DeviceAndSwitch", ui.Text("textBoxGetOutletStatusStatus"));
            }
        }

        [Fact]
        public void Job18_GetLastErrorDescribesTheLastCall()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The failed alive check on missing CC panel 5 leaves ComunicationTimeOut as the
                // last error. The button shows that code while its own status reports success. The
                // scanner alive call then makes it NoErrorOccured.
                hal.HardwareAlivePanel(Panel.Type.CC, 5);
                ui.Click("buttonGetLastError");
                Assert.Equal("ComunicationTimeOut", ui.Text("textBoxGetLastError"));
                Assert.Equal("performing GetLastError...\r\nfunction succeed.", ui.Status);
                hal.HardwareAliveScanner();
                ui.Click("buttonGetLastError");
                Assert.Equal("NoErrorOccured", ui.Text("textBoxGetLastError"));
            }
        }

        [Fact]
        public void Job19_GetPanelIdByTypeAndPanel()
        {
            using (FormDriver ui = new FormDriver())
            {
                // PP panel 1 gets id 4242 through the select page. The API page's item "2", with
                // its default type, reads that same panel.
                ui.Choose("comboBoxSelectPpPanel", "2");
                ui.Click("buttonSelectPpPanel");
                ui.Type("textBoxSetPpPaneId", "4242");
                ui.Click("buttonSetPpPanelId");
                ui.Choose("comboBoxAPIGetPanelIdPanel", "2");
                ui.Click("buttonAPIGetPanelId");
                Assert.Equal("4242", ui.Text("textBoxAPIGetPanelId"));
            }
        }

        [Fact]
        public void Job20_IsAlive()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Both alive buttons use the IsAliveExecute status line. CC item "2" reaches panel
                // 1, which answers, and item "3" reaches missing panel 2.
                ui.Click("buttonIsAliveScanner");
                Assert.Equal("performing IsAliveExecute...\r\nfunction succeed.", ui.Status);
                ui.Choose("comboBoxIsPanelAliveType", "CC");
                ui.Choose("comboBoxIsPanelAliveNumber", "2");
                ui.Click("buttonIsAlivePanel");
                Assert.Equal("performing IsAliveExecute...\r\nfunction succeed.", ui.Status);
                ui.Choose("comboBoxIsPanelAliveNumber", "3");
                ui.Click("buttonIsAlivePanel");
                Assert.Equal("performing IsAliveExecute...\r\nfunction failed.", ui.Status);
            }
        }

        [Fact]
        public void Job21_PatchCordLoopShowsTheRacksCords()
        {
            using (FormDriver ui = new FormDriver())
            {
                // A PortN box shows port N-1, so these boxes show ports 0, 5, 10, 15 and 20 of PP
                // panel 1 and CC panel 1 (items "2").
                string[] boxes = { "textBoxIsPatchCordConnectedPort1", "textBoxIsPatchCordConnectedPort6",
                    "textBoxIsPatchCordConnectedPort11", "textBoxIsPatchCordConnectedPort16", "textBoxIsPatchCordConnectedPort21" };
                ui.Choose("comboBoxIsPatchCordPpPanelLoop", "2");
                ui.Choose("comboBoxIsPatchCordCcPanelLoop", "2");
                ui.Click("buttonIsPatchCordConnectedLoopRun");
                // The boxes fill in while the loop runs, so WaitFor pumps messages until all five
                // hold text or five seconds pass.
                Assert.True(ui.WaitFor(() => Array.TrueForAll(boxes, b => ui.Text(b) != string.Empty)));
                // Stopping the loop leaves the form's workingThread field null.
                ui.Click("buttonIsPatchCordConnectedLoopStop");
                Assert.Null(ui.Get<System.Threading.Thread>("workingThread"));
                // Only the cords 1/10-1/10 and 1/20-1/20 join these ports, so ports 10 and 20 read
                // Connected.
                Assert.Equal(new[] { "Disconnected", "Disconnected", "Connected", "Disconnected", "Connected" },
                    Array.ConvertAll(boxes, ui.Text));
            }
        }

        [Fact]
        public void Job22_LedTestLoopLightsThePortsOneByOne()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The mark is taken before the start, so the run's first lines can be matched from
                // their beginning.
                long mark = DeviceOutput.Mark();
                ui.Choose("comboBoxPerformLedTes", "2");
                ui.Click("buttonPerformLedTesStart");
                // Once CC port 1 has been lit, the first three lines are sure to have been
                // printed.
                Assert.True(ui.WaitFor(() => DeviceOutput.Since(mark).Contains("LED CC panel 1 port 1 on")));
                ui.Click("buttonPerformLedTesStop");
                Assert.Null(ui.Get<System.Threading.Thread>("workingThread"));
                // Ports are lit in order, each on PP panel 1 first and then on CC panel 1.
                Assert.StartsWith("LED PP panel 1 port 0 on\nLED CC panel 1 port 0 on\nLED PP panel 1 port 1 on\n", DeviceOutput.Since(mark));
            }
        }

        [Fact]
        public void Job23_PanelCallsRoundTrip()
        {
            int id;
            // A panel id keeps three bytes, so 0x01ABCDEF loses its top byte and reads back as
            // 0xABCDEF.
            Assert.True(hal.setPannelId(Panel.Type.PP, 0, 0x01ABCDEF));
            Assert.True(hal.getPannelId(Panel.Type.PP, 0, out id));
            Assert.Equal(0xABCDEF, id);

            PanelInfo info;
            Assert.True(hal.setPannelInfo(Panel.Type.PP, 0, new PanelInfo { softwareVersion = 11, hardwareVersion = 12, nPorts = 13 }));
            Assert.True(hal.getPannelInfo(Panel.Type.PP, 0, out info));
            Assert.Equal(new byte[] { 11, 12, 13 }, new[] { info.softwareVersion, info.hardwareVersion, info.nPorts });

            bool connected;
            Assert.True(hal.isPannelConnected(Panel.Type.CC, 0, out connected));
            Assert.True(connected);
            // For missing CC panel 2 the calls return false and set their out values to false and
            // 0.
            Assert.False(hal.isPannelConnected(Panel.Type.CC, 2, out connected));
            Assert.False(connected);
            Assert.False(hal.getPannelId(Panel.Type.CC, 2, out id));
            Assert.Equal(0, id);
        }

        [Fact]
        public void Job24_LedCalls()
        {
            // These calls set the opposite LED states before the mark.
            hal.setPortLeds(false, 0, 20, 1, 21);
            hal.setPanelLed(true, Panel.Type.CC, 0, 3);
            hal.setScannerLed(LedState.off);
            long mark = DeviceOutput.Mark();
            // setPortLeds prints the PP end first and then the CC end. The setPanelLed line names
            // the type, the panel and the state.
            Assert.True(hal.setPortLeds(true, 0, 20, 1, 21));
            Assert.True(hal.setPanelLed(false, Panel.Type.CC, 0, 3));
            Assert.True(hal.setScannerLed(LedState.on));
            // Port 24 makes the call fail, and the exact text below shows that it printed nothing.
            Assert.False(hal.setPortLeds(true, 0, 24, 1, 21));
            Assert.Equal("LED PP panel 0 port 20 on\nLED CC panel 1 port 21 on\nLED CC panel 0 off\nLED scanner on\n",
                DeviceOutput.Since(mark));
        }

        [Fact]
        public void Job25_ServiceCalls()
        {
            Assert.True(hal.setBaudRate(HardwareObject.CcBoard, 57600));
            Assert.True(hal.setTimeout(HardwareObject.PpBoard, 100));
            // HardwareObject value 4 is refused. The scanner board then reports InvalidPortNumber,
            // which getErrorDescription gives for code 3.
            Assert.False(hal.setBaudRate((HardwareObject)4, 57600));
            Assert.Equal((int)ErrorCode.InvalidPortNumber, LastError());
            int error;
            // No error code can be read for HardwareObject value 0.
            Assert.False(hal.getLastError((HardwareObject)0, out error));
            Assert.Equal("InvalidPortNumber", hal.getErrorDescription(3));
            // Code 5 has no description and gives an empty string.
            Assert.Equal(string.Empty, hal.getErrorDescription(5));

            bool connected;
            // 1/10-1/10 is a rack cord. Panel 2 is missing, so the second call fails.
            Assert.True(hal.isPatchCordConnected(1, 10, 1, 10, true, out connected));
            Assert.True(connected);
            Assert.False(hal.isPatchCordConnected(2, 10, 1, 10, false, out connected));
            TestResult status;
            // Outlet 0/3, the rack's Device, reads DeviceOrSwitch.
            Assert.True(hal.getOutletStatus(0, 3, true, out status));
            Assert.Equal(TestResult.DeviceOrSwitch, status);

            string msg;
            // Each LED call queues a log line. The loop empties the queue, so only the next two
            // calls' lines remain.
            hal.setScannerLed(LedState.off);
            while (hal.popLogMessage(out msg)) { }
            hal.setScannerLed(LedState.on);
            hal.setScannerLed(LedState.off);
            // Messages come out in the order they were logged. An empty queue gives false and an
            // empty string.
            Assert.True(hal.popLogMessage(out msg));
            Assert.Equal("LED scanner on", msg);
            Assert.True(hal.popLogMessage(out msg));
            Assert.Equal("LED scanner off", msg);
            Assert.False(hal.popLogMessage(out msg));
            Assert.Equal(string.Empty, msg);
        }
    }
}
