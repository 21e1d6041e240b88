/*
 * These tests drive Form1 through its private controls, which Bench.Field reaches by reflection.
 * They check the start-up state, that each port is listed once, a full download into the
 * TestingMachine, the baud rate for each connection type and the session log written when the form
 * is disposed.
 */
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace winbootldr.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartLoadsDevicesAndTakesFileFromCommandLine()
        {
            // Calling Bench.Start first runs Bench's static setup, so the form looks for
            // devices.txt beside winbootldr.exe.
            using (Form1 form = Bench.Start(""))
            {
                Assert.Contains("Device file loaded", Bench.Field<TextBox>(form, "debugOut").Text);
                Assert.NotNull(Bench.Field<ComboBox>(form, "comBox").SelectedItem);
                Assert.False(Bench.Field<Button>(form, "programHexButton").Enabled);
            }
            // A firmware name from the command line fills the file box and enables Download, while
            // an empty name leaves Download disabled.
            using (Form1 form = Bench.Start("firmware.hex"))
            {
                Assert.Equal("firmware.hex", Bench.Field<TextBox>(form, "hexFileNameBox").Text);
                Assert.True(Bench.Field<Button>(form, "programHexButton").Enabled);
            }
        }

        [Fact]
        public void RefreshListsEachPortOnce()
        {
            using (Form1 form = Bench.Start(""))
            {
                form.Show();
                Bench.Field<Button>(form, "refreshportButton").PerformClick();
                object[] ports = Bench.Field<ComboBox>(form, "comBox").Items.Cast<object>().ToArray();
                // A port listed twice would make the distinct count smaller than the full count.
                Assert.Equal(ports.Distinct().Count(), ports.Length);
            }
        }

        [Fact]
        public void DownloadWritesFileIntoTheMachine()
        {
            using (Bench bench = new Bench("4A21 128 65536"))
            {
                bench.Open(Bench.Firmware);
                Assert.Contains("Completed in", bench.Download());
                // The expected image is all 0xFF except the firmware's 16 data bytes, 0x10 to
                // 0x1F, at addresses 0x78 to 0x87.
                byte[] expected = Enumerable.Repeat((byte)0xFF, 65536).ToArray();
                for (int i = 0; i < 16; i++)
                {
                    expected[0x78 + i] = (byte)(0x10 + i);
                }
                Assert.Equal(expected, File.ReadAllBytes(bench.Image));
            }
        }

        [Fact]
        public void ConnectionTypeSetsBaudRate()
        {
            using (Bench bench = new Bench("4A21 128 65536"))
            {
                Form1 form = bench.Open(Bench.Firmware);
                Bench.Field<RadioButton>(form, "RS232RadioButton").Checked = true;
                bench.Download();
                // The rate is read after each Download, so it reflects the radio button chosen
                // before that click.
                Assert.Equal(19200, Bench.Field<SerialPort>(form, "serialPort1").BaudRate);
                Bench.Field<RadioButton>(form, "USBRadioButton").Checked = true;
                bench.Download();
                Assert.Equal(115200, Bench.Field<SerialPort>(form, "serialPort1").BaudRate);
            }
        }

        [Fact]
        public void DisposeAppendsSessionLog()
        {
            using (Bench bench = new Bench("4A21 128 65536"))
            {
                bench.Open(Bench.Firmware);
                string log = bench.Download();
                // Bench pointed XDG_DESKTOP_DIR at its folder, so the log lands there. Disposing
                // here is harmless because Bench.Dispose skips a form that is already disposed.
                bench.Form.Dispose();
                string file = File.ReadAllText(Path.Combine(bench.Folder, "FW_Update_Log.txt"));
                Assert.Contains("New Log Started", file);
                Assert.Contains(log, file);
            }
        }
    }
}
