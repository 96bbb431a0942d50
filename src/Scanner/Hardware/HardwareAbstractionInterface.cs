/*
 * Defines the codes and records shared with the native hardware layer: board identifiers, error
 * codes, LED states, test modes, test results, outlet statuses, panel info and alive-test targets.
 * It also declares the panel and port operations callers use. Every interface method returns a
 * bool for success and hands its data back through out parameters.
 */
namespace Scanner.Hardware
{
    using System;


    public enum HardwareObject : byte
    {
        PpBoard = 0x01,
        CcBoard = 0x02,
        ScannerBoard = 0x03
    };

    public enum ErrorCode
    {
        NoErrorOccured = 0x00,
        CommandReceivedWithCheckSumError = 0x01,
        ComunicationTimeOut = 0x02,
        InvalidPortNumber = 0x03,
        InvalidPortPinNumber = 0x04
    };

    public enum LedState : byte
    {
        on = 0x11,
        off = 0xFF
    };

    public enum TestMode : byte
    {
        PatchCordTest = 0x11,
        OutletResistorTest = 0x20,
        OutletCapacitanceTest = 0x21,
        OutletInductionTest = 0x22
    };

    public enum TestResult
    {
        Connected = 0x00,
        Disconnected = 0x11,
        Open = 0x22,
        DeviceOrSwitch = 0x33,
        DeviceAndSwitch = 0x44,
        Outlet = 0x55,
        NoDeviceNoSwitchDetected = 0x66,
        UndefState = 0x99
    };

    /// <summary>
    /// These values equal the TestResult members of the same names (Open through Outlet), so one
    /// raw code reads the same in either enum.
    /// </summary>
    public enum OutletStatus
    {
        Open = 0x22,
        Device = 0x33,
        DeviceAndSwitch = 0x44,
        Outlet = 0x55 
    };

    /// <summary>
    /// Passed by value to and from the native panel-info calls, so the order of the three byte
    /// fields is the layout on both sides.
    /// </summary>
    public struct PanelInfo
    {
        public byte softwareVersion;
        public byte hardwareVersion;
        public byte nPorts;
    };

    public enum AliveTest
    {
        AliveScanner = 0x00,
        AlivePanel = 0xFF,
    }

    

    public interface HardwareAbstractionInterface
    {
        bool getPannelInfo(Panel.Type type, byte number, out PanelInfo info);
        bool setPannelInfo(Panel.Type type, byte number, PanelInfo info);

        bool getPannelId(Panel.Type type, byte number, out int Id);
        bool setPannelId(Panel.Type type, byte number, int id);
        bool isPannelConnected(Panel.Type type, byte number, out bool isconnected);

        bool getOutletStatus(byte ppPanel, byte ppPort, out OutletStatus status);

        bool setPortLeds(bool turnOn, byte ppPanel, byte ppPort, byte ccPanle, byte ccPort);

        
        bool setPanelLed(bool turnOn, Panel.Type type, byte panel, byte port);

        /// <summary>
        /// The form's polling loop passes true only on its first call after starting and false
        /// after that.
        /// </summary>
        bool isPatchCordConnectd(byte ppPanel, byte ppPort, byte ccPanel, byte ccPort, bool isFirstIteration, out bool isConnected);

    }
}
