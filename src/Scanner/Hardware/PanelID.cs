/*
 * Holds a panel id as three bytes: set splits an int into them and toInt rebuilds it, so the int's
 * highest byte is lost.
 */
using System;
using System.Text;

namespace Scanner.Hardware
{
    public struct PanelID
    {
        public byte byte1, byte2, byte3;
        public PanelID(int i) { byte1 = byte2 = byte3 = 0; set(i); }
        public void set(int i)
        {
            byte []b =BitConverter.GetBytes(i);
            byte1 = b[0]; 
            byte2 = b[1];
            byte3 = b[2]; 
        }
        public int toInt() {
            // On little-endian hosts, 0x01020304 is stored as 04, 03, 02 and comes back as
            // 0x020304.
            return byte1 + (byte2 << 8) + (byte3 << 16);
        }
    };
}
