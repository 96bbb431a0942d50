/*
 * Declares the entry points of HardwareAbstractionLayer.dll as static extern methods. Whole-panel
 * calls take a Panel.Type and a panel number. The select calls set a panel or port, and the
 * Pp/Cc-specific calls below them take no panel number. Every call reports success as its bool
 * result and returns data through out parameters or caller-allocated buffers. Enums cross as their
 * underlying type: one byte for HardwareObject, LedState and TestMode, and four bytes for
 * TestResult.
 */
namespace Scanner.Hardware
{
    using System;
    using System.Runtime.InteropServices;

    internal class HardwareAbstractionLayerImpl
    {
        /// <summary>
        /// Unlike the interface method, this takes isFirstIteration and returns status as a raw
        /// int, not as OutletStatus.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getOutletStatus(byte ppPanelNumber, byte ppPortNumber, bool isFirstIteration, out int status);

        /// <summary>
        /// The form's patch-cord loop calls this directly and skips the managed layer.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool isPatchCordConnected(byte ppPanelNumber, byte ppPortNumber, byte ccPanelNumber, byte ccPortNumber, bool isFirstIteration, out bool isConnected);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getPanelInfo(Panel.Type type, byte panelNumber, out PanelInfo info);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPanelInfo(Panel.Type type, byte panelNumber, PanelInfo info);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getPanelID(Panel.Type type, byte panelNumber, out PanelID ID);

        /// <summary>
        /// The ID goes in as a plain byte array with no length argument, so the native side sets
        /// how many bytes it reads.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPanelID(Panel.Type type, byte panelNumber, byte[] ID);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPortLed(Panel.Type type, byte panelNumber, byte portNumber, LedState state);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPanelLed(Panel.Type type, byte panelNumber, LedState state);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool connectAll(bool toConnect);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setScannerLed(LedState state);

        /// <summary>
        /// setBaudRate targets one board; setBaudRateAll below takes only the rate.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setBaudRate(HardwareObject obj, int baudRate);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool areOnline(HardwareObject obj, out bool connected);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setTimeout(HardwareObject obj, int mSec);

        /// <summary>
        /// msg is allocated by the caller and marshaled in and out, as ANSI by default, so the
        /// message the native side writes to it comes back.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool popLogMessage(System.Text.StringBuilder msg);

        /// <summary>
        /// lastError comes back as a plain int of the kind getErrorDescription takes.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getLastError(HardwareObject obj, out int lastError);

        /// <summary>
        /// msg is a caller-allocated byte buffer. It is pinned during the call, so the bytes the
        /// native side writes are visible afterwards, and nBytes reports how many it wrote.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getErrorDescription(int errorCode, byte[] msg, out int nBytes);

        /// <summary>
        /// These return only the bool, with no out value, so failure and "not alive" cannot be told
        /// apart.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool AreAliveScanner();

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool AreAlivePanel(Panel.Type type, byte panelNumber);
        
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setBaudRateAll(int baudRate);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setTimeoutAll(int mSec);

        /// <summary>
        /// These four set the panel or port that later parameterless Pp/Cc calls act on. The form's
        /// LED loop selects both panels through the layer's instance before it lights ports.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool selectPpPanel(byte panel);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool selectCcPanel(byte panel);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool selectPpPort(byte port);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool selectCcPort(byte port);

        /// <summary>
        /// Each set call takes a TestMode and has a get counterpart below that returns a
        /// TestResult.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setScanner(TestMode mode);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPpPanel(TestMode mode);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setCcPanel(TestMode mode);

        /// <summary>
        /// TestResult has an int base, so four bytes are written back.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getScanner(out TestResult result);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getPpPanel(out TestResult result);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getCcPanel(out TestResult result);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPpPanelPanelInfo(PanelInfo info);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setCcPanelPanelInfo(PanelInfo info);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPpPanelPanelID(byte[] id);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setCcPanelPanelID(byte[] id);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getPpPanelPanelID(out PanelID id);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getCcPanelPanelID(out PanelID id);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getPpPanelPanelInfo(out PanelInfo info);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool getCcPanelPanelInfo(out PanelInfo info);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPpPanelLed(LedState state);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setCcPanelLed(LedState state);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setPpPortLed(byte port, LedState state);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool setCcPortLed(byte port, LedState state);

        /// <summary>
        /// nBufSize tells the native side how many bytes of buff to read; in recive it is how many
        /// bytes may be written.
        /// </summary>
        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool send(HardwareObject obj, byte[] buff, int nBufSize);

        [DllImport("HardwareAbstractionLayer.dll")]
        public static extern bool recive(HardwareObject obj, byte[] buff, int nBufSize);
    }
}
