using System;

namespace Scanner.Hardware
{
    public class Panel
    {
        /// <summary>
        /// Type of devoce
        /// </summary>
        public enum Type : byte
        {
            /// <summary>
            /// Patch Panel
            /// </summary>
            PP = 0,  
            /// <summary>
            /// Cross Connect
            /// </summary>
            CC = 1  
        }
    };
}
