/*
 * Holds the PP and CC panel numbers that the patch-cord loop reads on every pass. Setters lock a
 * static object that all instances share, and getters read without locking.
 */
namespace ScannerToHardwareAPI
{
    public struct PatchCordData
    {
        //fields:
        private static object syncObj = new object();
        private byte ppPanel;
        private byte ccPanel;

        public byte CcPanel
        {
            get
            {
                return this.ccPanel;
            }

            set
            {
                lock (syncObj)
                {
                    this.ccPanel = value;
                }
            }
        }

        public byte PpPanel
        {
            get
            {
                return this.ppPanel;
            }

            set
            {
                lock (syncObj)
                {
                    this.ppPanel = value;
                }
            }
        }
    }
}
