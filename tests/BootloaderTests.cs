/*
 * Each test builds a Bench with a TestingMachine process set up from an id, a row size and a flash
 * size, or with no machine, then clicks Download and checks the log. Some also send Go, which
 * makes the machine write its flash image: all 0xFF means no row was stored.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace winbootldr.Tests
{
    public class BootloaderTests
    {
        [Fact]
        public void NoAnswerCannotConnect()
        {
            // No machine runs on the other pty end, so nothing answers the form.
            using (Bench bench = new Bench(null))
            {
                bench.Open(Bench.Firmware);
                Assert.Contains("Unable to connect to device", bench.Download());
            }
        }

        [Fact]
        public void UnknownDeviceIsNamedAndGetsNothing()
        {
            using (Bench bench = new Bench("1234 128 65536"))
            {
                bench.Open(Bench.Firmware);
                Assert.Contains("Device id 1234 is not in devices.txt", bench.Download());
                Assert.True(bench.Go().All(b => b == 0xFF));
            }
        }

        [Theory]
        [InlineData(":0400000001020304F2\n:0400000001020304F3\n", "Hex file line 2: wrong checksum")]
        [InlineData(":0400000001020304F2\n:020000040001F9\n:0100000055AA\n", "Hex file line 3: data at 010000 is past the flash size")]
        public void BadHexFileIsNamedAndNothingSent(string firmware, string message)
        {
            using (Bench bench = new Bench("4A21 128 65536"))
            {
                bench.Open(firmware);
                Assert.Contains(message, bench.Download());
                Assert.True(bench.Go().All(b => b == 0xFF));
            }
        }

        [Fact]
        public void NakStopsAtThatRow()
        {
            // The stand-in's flash holds one row, so it refuses the second.
            using (Bench bench = new Bench("4A21 128 128"))
            {
                // The firmware's 16 bytes at 0x78 to 0x87 spill into a second 128-byte row at
                // 0x80. Since 0x80 + 128 exceeds the 128-byte flash, the machine NAKs that row, so
                // Go is never sent and no image file appears.
                bench.Open(Bench.Firmware);
                Assert.Contains("Row at 000080 not written", bench.Download());
                Assert.False(File.Exists(bench.Image));
            }
        }

        [Fact]
        public void DeviceTableSkipsCommentsAndKeepsDevicesBeforeABadLine()
        {
            using (Bench bench = new Bench("0B7E 64 4096"))
            using (SerialPort port = new SerialPort(bench.LoaderEnd) { ReadTimeout = 2000 })
            {
                TextBox box = new TextBox();
                bootloader loader = new bootloader { debugOutLocal = box };
                loader.ParseDeviceLine("", box);
                loader.ParseDeviceLine("# name, id, row size, flash size", box);
                loader.ParseDeviceLine(" Test unit , B7E, 64, 4096", box);
                // 12G4 is not hex, so int.Parse throws and that line adds nothing, while the
                // device parsed before it stays.
                Assert.Throws<FormatException>(() => loader.ParseDeviceLine("Bad unit, 12G4, 64, 4096", box));
                port.Open();
                Assert.Equal("Test unit", loader.ReadDevice(port, box).name);
            }
        }
    }
}
