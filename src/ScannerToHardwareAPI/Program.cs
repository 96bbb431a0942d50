using System;
using System.Windows.Forms;

namespace ScannerToHardwareAPI
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // MTAThread is set on Main, unlike the usual STAThread for Windows Forms, so forms
            // here run on a multithreaded apartment thread.
            Application.Run(new Form1());
        }
    }
}
