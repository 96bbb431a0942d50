using System;

namespace Scanner.Hardware {
    /// <summary>
    /// Process-wide access point to the scanner hardware; every call forwards to
    /// HardwareAbstractionLayerImpl and reports success as a bool rather than throwing.
    /// </summary>
    public class HardwareAbstractionLayer {
        static HardwareAbstractionLayer m_instance = null;//instance

        /// <summary>
        /// Stays false if any start-up step fails or throws, so callers should check IsAvalible
        /// before relying on the hardware.
        /// </summary>
        bool isAvalible = false;

        public bool IsAvalible { get { return isAvalible; } }
        //Private constructor for singelton pattern
        HardwareAbstractionLayer() {
            // Steps run in order and stop at the first failure; the baud rate is never set if the
            // timeout could not be set.
            try {
                // Set true first so that only a failed or throwing step clears it.
                isAvalible = true;
                // 750 ms timeout applied to every hardware object before any traffic.
                if (!HardwareAbstractionLayerImpl.setTimeoutAll(750))
                {
                    isAvalible = false;
                    return;
                }
                // 115200 baud for all objects; the hardware side must use the same rate.
                if (!HardwareAbstractionLayerImpl.setBaudRateAll(115200))//set base rate for all cote
                {
                    isAvalible = false;
                    return;
                }
            } catch (System.Exception) {
                isAvalible = false;
            }
        }
        public static HardwareAbstractionLayer instance {
            get {
                // Lazy creation without locking; two threads reaching this first could each build
                // an instance and run the start-up sequence twice.
                if (m_instance == null)
                {
                    // Construction happens once, so a failed start-up is not retried by later
                    // reads of this property.
                    m_instance = new HardwareAbstractionLayer();
                }
                return m_instance;
            }
        }

        #region HandlerOutletStatus
        /// <summary>
        /// Returns status for outlet (single isolated porte in control panel when testes)
        /// </summary>
        /// <param name="ppPanel">Number of active panele</param>
        /// <param name="ppPort">Number of active port in active panel</param>
        /// <param name="isFirstIteration">Flag if this terst handling first (begin/begin first obervation point) iteration</param>
        /// <param name="status">Status for outlet</param>
        /// <returns>True if operation ok, false in other case</returns>
        public bool getOutletStatus(byte ppPanel, byte ppPort, bool isFirstIteration, out TestResult status) {
            int result = 0;
            // On failure the caller sees UndefState rather than an unset value.
            status = TestResult.UndefState;
            if (!HardwareAbstractionLayerImpl.getOutletStatus(ppPanel, ppPort, isFirstIteration, out result)) {//try to get outlet status
                return false;
            }
            
            // The raw integer is cast without range checks, so an unknown code becomes an unnamed
            // TestResult value.
            status = (TestResult)result;
            return true;
        }
        #endregion

        #region HandlerPatchCord
        /// <summary>
        /// Returns is patch cord connected or not
        /// </summary>
        /// <param name="ppPanel">Number of active panele</param>
        /// <param name="ppPort">Number of active port in active panel</param>
        /// <param name="ccPanel">Number of panel cord is connected to</param>
        /// <param name="ccPort">Number of port in panel cord is connected to</param>
        /// <param name="isFirstIteration">Flag if this test handling first (begin)iteration</param>
        /// <param name="isConnected">Flag is patch cord connected to port</param>
        /// <returns>True if operation ok, false in other cse</returns>
        public bool isPatchCordConnected(byte ppPanel, byte ppPort, byte ccPanel, byte ccPort, bool isFirstIteration, out bool isConnected) {
            // Overwritten by the implementation call through the out parameter whether or not that
            // call succeeds.
            isConnected = false;
            if (!HardwareAbstractionLayerImpl.isPatchCordConnected(ppPanel, ppPort, ccPanel, ccPort, isFirstIteration, out isConnected)) return false;
            return true;
        }
        #endregion

        #region HandlerPanel
        /// <summary>
        /// Returns info for panel. Info include config.
        /// </summary>
        /// <param name="type">Panel type PP/CC</param>
        /// <param name="number">Number of panel</param>
        /// <param name="info">Info container for panel</param>
        /// <returns>True if operation OK, false if physical or software error</returns>
        public bool getPannelInfo(Panel.Type type, byte number, out PanelInfo info)
        {
            return HardwareAbstractionLayerImpl.getPanelInfo(type, number, out info);
        }

        /// <summary>
        /// Sets configuration to panel
        /// </summary>
        /// <param name="info">Configuration to set. Returns from instance of PanelInfo</param>
        /// <param name="type">Panel type PP/CC</param>
        /// <param name="number">Number of panel</param>
        /// <returns>True if operation OK, false if physical or software error</returns>
        public bool setPannelInfo(Panel.Type type, byte number, PanelInfo info)
        {
            return HardwareAbstractionLayerImpl.setPanelInfo(type, number, info);
        }

        /// <summary>
        /// Returns Panel Id for particular panel
        /// </summary>
        /// <param name="type">Panel type PP/CC</param>
        /// <param name="number">Number of panel</param>
        /// <param name="Id">Hardware panel Id</param>
        /// <returns>True if operation OK, false if physical or software error</returns>
        public bool getPannelId(Panel.Type type, byte number, out int Id)
        {
            // Id stays 0 when the read fails, so 0 also means "not read".
            Id = 0;
            PanelID i = new PanelID();
            if (!HardwareAbstractionLayerImpl.getPanelID(type, number, out i)) return false;
            // Only three bytes are kept, so the result is always in 0..16777215.
            Id = i.toInt();
            return true;
        }

        /// <summary>
        /// Sets Id for particular panel
        /// </summary>
        /// <param name="id">Container for id to set</param>
        /// <param name="type">Panel type PP/CC</param>
        /// <param name="number">Number of panel</param>
        /// <returns>True if operation OK, false if physical or software error</returns>
        public bool setPannelId(Panel.Type type, byte number, int id) {
            // Only the low 24 bits of id survive; bits above bit 23 are dropped, so 0x01ABCDEF is
            // sent as 0xABCDEF.
            PanelID pid = new PanelID(id);
            byte[] bytes = new byte[3];
            bytes[0] = pid.byte1;
            bytes[1] = pid.byte2;
            bytes[2] = pid.byte3;
            return HardwareAbstractionLayerImpl.setPanelID(type, number, bytes);
        }

        /// <summary>
        /// Returns 'true' if particular panel responds to sent request (alive) and connected, 'false' if panel is not connected
        /// </summary>
        /// <param name="type">Panel type PP/CC</param>
        /// <param name="number">Number of panel</param>
        /// <param name="isconnected">If panel isn't connected - then false</param>
        /// <returns>True if particular panel responds to sent request (alive) and connected, 'false' if panel is not connected</returns>
        public bool isPannelConnected(Panel.Type type, byte number, out bool isconnected)
        {
            isconnected = false;
            // A panel that does not answer gives false both as the result and in isconnected, so a
            // dead panel and a failed check look the same.
            if (!HardwareAlivePanel(type, number)) return false;
            isconnected = true;
            return true;
        }
        #endregion

        #region HandlerLeds
        /// <summary>
        /// Sets hardware leds on panels for particular port
        /// </summary>
        /// <param name="turnOn">Should led's be on (true) or off (false)</param>
        /// <param name="ppPanel">Pp panel number</param>
        /// <param name="ppPort">Pp port number</param>
        /// <param name="ccPanel">Cc panel number</param>
        /// <param name="ccPort">Cc port number</param>
        /// <returns>True if leds were setes correctly and no errors raised, false if fail oh physical/software reason</returns>
        public bool setPortLeds(bool turnOn, byte ppPanel, byte ppPort, byte ccPanel, byte ccPort) {
            LedState state = turnOn ? LedState.on : LedState.off;
            // The && short-circuits: if the PP port LED fails, the CC port LED is never changed,
            // which can leave the two ends out of step.
            return
              HardwareAbstractionLayerImpl.setPortLed(Panel.Type.PP, ppPanel, ppPort, state) &&
              HardwareAbstractionLayerImpl.setPortLed(Panel.Type.CC, ccPanel, ccPort, state);
        }

        /// <summary>
        /// Sets hardware leds oin panels for particular panel (panels)
        /// </summary>
        /// <param name="turnOn">turnOn">Should led's be on (true) or off (false)</param>
        /// <param name="type">Type of panels to set leds oin - PP, CC, PP/CC</param>
        /// <param name="panel">Panel number (panels) to set directed led's on. In case of PP/CC number-pairs should be provided</param>
        /// <param name="port">Port number (ports) to set directed led's on. In case of PP/CC number-pairs should be provided</param>
        public bool setPanelLed(bool turnOn, Panel.Type type, byte panel, byte port)
        {
            LedState state = turnOn ? LedState.on : LedState.off;
            // Only the panel LED is set; port is accepted but not passed on.
            return HardwareAbstractionLayerImpl.setPanelLed(type, panel, state);
        }

        /// <summary>
        /// Sets scanner state
        /// </summary>
        /// <param name="state">State to set</param>
        /// <returns>True - if setting operation ended well, false if something failed</returns>
        public bool setScannerLed(LedState state)
        {
            return HardwareAbstractionLayerImpl.setScannerLed(state);
        }
        #endregion

        #region HandlerService
 
        /// <summary>
        /// Sets baudrate for front-side
        /// </summary>
        /// <param name="baudRate">Desired baudrate for hardware(firmware to use)</param>
        /// <returns>True on success, false on fail</returns>
        public bool setBaudRate(HardwareObject obj, int baudRate) {
            return HardwareAbstractionLayerImpl.setBaudRate(obj, baudRate);
        }

        /// <summary>
        /// sets timeout for hardware communications
        /// </summary>
        /// <param name="mSec">Timeout to set in mSeconds </param>
        /// <returns>True on success, false on fail</returns>
        public bool setTimeout(HardwareObject obj, int mSec) {
            return HardwareAbstractionLayerImpl.setTimeout(obj, mSec);
        }
        #endregion

        public bool popLogMessage(out string msg) {
            // Room for 255 characters plus the terminator, as for getErrorDescription.
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(256);
            bool res = HardwareAbstractionLayerImpl.popLogMessage(buffer);
            msg = buffer.ToString();
            return res;
        }
        public bool getLastError(HardwareObject obj, out int lastError) {
            return HardwareAbstractionLayerImpl.getLastError(obj, out lastError);
        }

        public string getErrorDescription(int errorCode) {
            int size;
            // Buffer size is fixed at 256 bytes, room for 255 characters plus the terminator.
            byte[] bytes = new byte[256];//255 + string termination symbol
            // Returns an empty string, not null, when no description is available.
            if (!HardwareAbstractionLayerImpl.getErrorDescription(errorCode, bytes, out size)) return System.String.Empty;
            // size is taken to count the terminator, so size-1 bytes are decoded; a size of 0
            // makes the length -1 and GetString throws.
            return System.Text.Encoding.ASCII.GetString(bytes, 0, size-1);
        }
        #region InstancesCheck

        /// <summary>
        /// Returns true if panel is alive (and success sent-received data manipulation can be taken)
        /// </summary>
        /// <param name="type">Type of panel</param>
        /// <param name="number">Device number</param>
        /// <returns>True if is alive, false if it's dead</returns>
        public bool HardwareAlivePanel(Panel.Type type, byte number) {
            // Each call queries the hardware again; no result is cached.
            if (!HardwareAbstractionLayerImpl.AreAlivePanel(type, number)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true if scanner is alive (and success sent-received data manipulation can be taken)
        /// </summary>
        /// <returns>True if is alive, false if it's dead</returns>
        public bool HardwareAliveScanner()
        {
            if (!HardwareAbstractionLayerImpl.AreAliveScanner())
            {
                return false;
            }
            return true;
        }

        #endregion

        #region HandlerOldAPI
        /// <summary>
        /// The methods below work on the currently selected panel and port, so a select call must
        /// come before them.
        /// </summary>
        public bool selectPpPanel(byte panel) {
            return HardwareAbstractionLayerImpl.selectPpPanel(panel);
        }

        public bool selectCcPanel(byte panel) {
            return HardwareAbstractionLayerImpl.selectCcPanel(panel);
        }

        public bool selectPpPort(byte port) {
            return HardwareAbstractionLayerImpl.selectPpPort(port);
        }

        public bool selectCcPort(byte port) {
            return HardwareAbstractionLayerImpl.selectCcPort(port);
        }

        public bool setScanner(TestMode mode) {
            return HardwareAbstractionLayerImpl.setScanner(mode);
        }

        public bool setPpPanel(TestMode mode) {
            return HardwareAbstractionLayerImpl.setPpPanel(mode);
        }

        public bool setCcPanel(TestMode mode) {
            return HardwareAbstractionLayerImpl.setCcPanel(mode);
        }

        public bool getScanner(out TestResult result) {
            return HardwareAbstractionLayerImpl.getScanner(out result);
        }

        public bool getPpPanel(out TestResult result) {
            return HardwareAbstractionLayerImpl.getPpPanel(out result);
        }

        public bool getCcPanel(out TestResult result) {
            return HardwareAbstractionLayerImpl.getCcPanel(out result);
        }

        public bool setPpPanelPanelInfo(PanelInfo info) {
            return HardwareAbstractionLayerImpl.setPpPanelPanelInfo(info);
        }

        public bool setCcPanelPanelInfo(PanelInfo info) {
            return HardwareAbstractionLayerImpl.setCcPanelPanelInfo(info);
        }

        public bool getPpPanelPanelInfo(out PanelInfo info) {
            return HardwareAbstractionLayerImpl.getPpPanelPanelInfo(out info);
        }

        public bool getCcPanelPanelInfo(out PanelInfo info) {
            return HardwareAbstractionLayerImpl.getCcPanelPanelInfo(out info);
        }

        public bool setPpPanelPanelID(byte[] id) {
            return HardwareAbstractionLayerImpl.setPpPanelPanelID(id);
        }

        public bool setCcPanelPanelID(byte[] id) {
            return HardwareAbstractionLayerImpl.setCcPanelPanelID(id);
        }

        public bool getPpPanelPanelID(out PanelID id) {
            return HardwareAbstractionLayerImpl.getPpPanelPanelID(out id);
        }

        public bool getCcPanelPanelID(out PanelID id) {
            return HardwareAbstractionLayerImpl.getCcPanelPanelID(out id);
        }

        public bool setPpPanelLed(LedState state) {
            return HardwareAbstractionLayerImpl.setPpPanelLed(state);
        }

        public bool setCcPanelLed(LedState state) {
            return HardwareAbstractionLayerImpl.setCcPanelLed(state);
        }

        public bool setPpPortLed(byte port, LedState state) {
            return HardwareAbstractionLayerImpl.setPpPortLed(port, state);
        }

        public bool setCcPortLed(byte port, LedState state) {
            return HardwareAbstractionLayerImpl.setCcPortLed(port, state);
        }

        public bool setPortLed(Panel.Type type, byte panelNumber, byte portNumber, LedState state) {
            return HardwareAbstractionLayerImpl.setPortLed(type, panelNumber, portNumber, state);
        }

        #endregion
    }//hal
}//Scanner namepsace
