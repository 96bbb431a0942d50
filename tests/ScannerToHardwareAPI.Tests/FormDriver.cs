using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScannerToHardwareAPI.Tests
{
    /// <summary>
    /// Shows Form1 as Program does, and works its controls as a user would; private members are
    /// reached by reflection.
    /// </summary>
    sealed class FormDriver : IDisposable
    {
        public readonly Form1 Form = new Form1();

        public FormDriver()
        {
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        public void Choose(string comboBox, string item)
        {
            Get<ComboBox>(comboBox).SelectedItem = item;
        }

        public void Type(string textBox, string text)
        {
            Get<TextBox>(textBox).Text = text;
        }

        public string Text(string textBox)
        {
            return Get<TextBox>(textBox).Text;
        }

        public string Status
        {
            get { return Text("textBox1"); }
        }

        /// <summary>Opens the button's page and clicks it.</summary>
        public void Click(string button)
        {
            Button b = Get<Button>(button);
            Get<TabControl>("tabControl1").SelectedTab = (TabPage)b.Parent;
            b.PerformClick();
        }

        /// <summary>Keeps the form's messages flowing until done holds, for at most five seconds.</summary>
        public bool WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    /// <summary>
    /// What the device stand-in prints: the process's standard output is sent to a file, read
    /// from a mark taken before the calls under test.
    /// </summary>
    static class DeviceOutput
    {
        [DllImport("libc")]
        static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        static extern int dup2(int oldFd, int newFd);

        static readonly string path = Path.GetTempFileName();

        static DeviceOutput()
        {
            const int WriteOnlyCreateAppend = 0x441;
            dup2(open(path, WriteOnlyCreateAppend, 420), 1);
        }

        public static long Mark()
        {
            return new FileInfo(path).Length;
        }

        public static string Since(long mark)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(mark, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }
    }
}
