/*
 * Checks the form's private name mappings through reflection, the three-byte panel id, the off
 * item of the port LED box, and how failures on missing panels show up. Output checks take a
 * DeviceOutput mark first and read only what follows it.
 */
using Scanner.Hardware;
using Xunit;

namespace ScannerToHardwareAPI.Tests
{
    /// <summary>The rules and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TestModeNamesMapToTheirModes()
        {
            using (FormDriver ui = new FormDriver())
            {
                Assert.Equal(TestMode.PatchCordTest, ui.Call("GetTestMode", "PatchCord"));
                Assert.Equal(TestMode.OutletResistorTest, ui.Call("GetTestMode", "OutletResistor"));
                Assert.Equal(TestMode.OutletCapacitanceTest, ui.Call("GetTestMode", "OutletCapacitance"));
                Assert.Equal(TestMode.OutletInductionTest, ui.Call("GetTestMode", "OutletInduction"));
                // Only the short names map. The full enum name "PatchCordTest" gives (TestMode)0.
                Assert.Equal((TestMode)0, ui.Call("GetTestMode", "PatchCordTest"));
            }
        }

        [Fact]
        public void TestResultsShowTheirNames()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Two names differ from the enum member names. An unknown value such as 0x77 gives
                // an empty string.
                string[] names = { "Connected", "Disconnected", "Open", "DeviceOrSwitch", "DeviceAndSwitch", "Outlet",
                    "NoDeviceNoSwitch", "UndefinedState", "" };
                TestResult[] results = { TestResult.Connected, TestResult.Disconnected, TestResult.Open, TestResult.DeviceOrSwitch,
                    TestResult.DeviceAndSwitch, TestResult.Outlet, TestResult.NoDeviceNoSwitchDetected, TestResult.UndefState, (TestResult)0x77 };
                Assert.Equal(names, System.Array.ConvertAll(results, r => (string)ui.Call("GetTestResultString", r)));
            }
        }

        [Fact]
        public void PanelIdKeepsThreeBytesLowFirst()
        {
            // 0x7A123456 keeps its low three bytes, lowest first: 0x56, 0x34, 0x12. The 0x7A is
            // dropped.
            PanelID id = new PanelID(0x7A123456);
            Assert.Equal(new byte[] { 0x56, 0x34, 0x12 }, new[] { id.byte1, id.byte2, id.byte3 });
            Assert.Equal(0x123456, id.toInt());
        }

        [Fact]
        public void PortLedOffSwitchesOffTheFirstPort()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Item "1" lights port 0 of the default CC panel 0, and "off" then switches off
                // that first port.
                ui.Click("buttonSelectCcPanel");
                ui.Choose("comboBoxSetCcPortLed", "1");
                ui.Click("buttonSetCcPortLed");
                long mark = DeviceOutput.Mark();
                ui.Choose("comboBoxSetCcPortLed", "off");
                ui.Click("buttonSetCcPortLed");
                Assert.Equal("LED CC panel 0 port 0 off\n", DeviceOutput.Since(mark));
            }
        }

        [Fact]
        public void PortLedsStopAtAFailingPpEnd()
        {
            // PP panel 7 is missing, so the call fails and prints no line for either end, not even
            // the CC line.
            HardwareAbstractionLayer.instance.setPortLeds(false, 0, 9, 0, 9);
            long mark = DeviceOutput.Mark();
            Assert.False(HardwareAbstractionLayer.instance.setPortLeds(true, 7, 9, 0, 9));
            Assert.Equal(string.Empty, DeviceOutput.Since(mark));
        }

        [Fact]
        public void ApiPageReportsPanelsTheRackLacks()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Panel item "3" reaches missing panel 2, so an error text replaces the status. A
                // missing CC panel in the patch-cord query shows "error!".
                ui.Choose("comboBoxGetOutletStatusPanelNumber", "3");
                ui.Click("buttonGetOutletStatusExecute");
                Assert.Equal("GetOutletStatus execute error!", ui.Text("textBoxGetOutletStatusStatus"));

                ui.Type("textBoxPatchCordConnectedPPPanel", "0");
                ui.Type("textBoxPatchCordConnectedPPPort", "0");
                ui.Type("textBoxPatchCordConnectedCCPanel", "2");
                ui.Type("textBoxPatchCordConnectedCCPort", "0");
                ui.Click("buttonPatchCordExecute");
                Assert.Equal("error!", ui.Text("textBoxPatchCordConnectedIsConnected"));
            }
        }
    }
}
