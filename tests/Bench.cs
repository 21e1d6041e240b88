using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace winbootldr.Tests
{
    /// <summary>
    /// A socat pseudo-terminal pair in a temporary folder, the TestingMachine stand-in on one end
    /// when it is given a device, and a shown Form1 whose port list offers the other end.
    /// </summary>
    sealed class Bench : IDisposable
    {
        public const string Firmware = ":020000040000FA\n:10007800101112131415161718191A1B1C1D1E1F00\n:00000001FF\n";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public Form1 Form;
        private readonly Process socat;
        private readonly Process machine;

        public string LoaderEnd { get { return Path.Combine(this.Folder, "loader"); } }
        public string Image { get { return Path.Combine(this.Folder, "image.bin"); } }

        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        static Bench()
        {
            // The test host runs from the SDK's folder; the form reads devices.txt from the
            // folder of the program it was started as, so it is started as winbootldr.exe here.
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "winbootldr.exe") });
        }

        /// <summary>
        /// Create the form as the program's Main does.
        /// </summary>
        public static Form1 Start(string firmwareFile)
        {
            return new Form1(firmwareFile);
        }

        /// <param name="device">Device id (hex), row size and flash size of the stand-in, or null for none.</param>
        public Bench(string device)
        {
            string machineEnd = Path.Combine(this.Folder, "testing-machine");
            Directory.CreateDirectory(this.Folder);
            // The form writes its session log to the desktop folder.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", this.Folder);
            this.socat = Start("socat", "pty,raw,echo=0,link=" + this.LoaderEnd + " pty,raw,echo=0,link=" + machineEnd);
            for (int i = 0; i < 100 && !File.Exists(machineEnd); i++)
            {
                Thread.Sleep(50);
            }
            if (device != null)
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestingMachine.exe");
                this.machine = Start("mono", exe + " " + machineEnd + " " + device + " " + this.Image);
            }
        }

        private static Process Start(string program, string arguments)
        {
            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
        }

        /// <summary>
        /// Show a form started with the given firmware text (null: no file) and select the loader's end.
        /// </summary>
        public Form1 Open(string firmware)
        {
            string path = "";
            if (firmware != null)
            {
                path = Path.Combine(this.Folder, "firmware.hex");
                File.WriteAllText(path, firmware);
            }
            this.Form = Start(path);
            this.Form.Show();
            ComboBox ports = Field<ComboBox>(this.Form, "comBox");
            ports.SelectedIndex = ports.Items.Add(this.LoaderEnd);
            return this.Form;
        }

        /// <summary>
        /// Click Download and return the log box's text.
        /// </summary>
        public string Download()
        {
            Field<Button>(this.Form, "programHexButton").PerformClick();
            return Field<TextBox>(this.Form, "debugOut").Text;
        }

        public static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Send Go to the stand-in ourselves and return the flash image it writes.
        /// </summary>
        public byte[] Go()
        {
            using (SerialPort port = new SerialPort(this.LoaderEnd) { ReadTimeout = 2000 })
            {
                port.Open();
                port.Write("G");
                // The stand-in writes the image before it answers.
                port.ReadByte();
            }
            return File.ReadAllBytes(this.Image);
        }

        public void Dispose()
        {
            if (this.Form != null && !this.Form.IsDisposed)
            {
                this.Form.Dispose();
            }
            foreach (Process process in new[] { this.machine, this.socat })
            {
                if (process != null)
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
            Directory.Delete(this.Folder, true);
        }
    }
}
