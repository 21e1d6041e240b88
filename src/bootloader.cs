using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace winbootldr
{
    /// <summary>
    /// A controller listed in devices.txt.
    /// </summary>
    public class device
    {
        public string name;
        public int id;
        public int rowSize;
        public int flashSize;
    }

    /// <summary>
    /// Downloads an Intel HEX firmware file into the controller's bootloader over a serial port.
    /// </summary>
    public class bootloader
    {
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;

        /// <summary>
        /// The box written to by helpers that are not handed one.
        /// </summary>
        public TextBox debugOutLocal;
        private List<device> devices = new List<device>();
        private device currentDevice;

        /// <summary>
        /// Add the device on one line of devices.txt: name, id (hex), row size, flash size.
        /// </summary>
        /// <param name="line">The line; blank lines and lines starting with '#' are skipped.</param>
        /// <param name="debugOut">The log box.</param>
        public void ParseDeviceLine(string line, TextBox debugOut)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                return;
            }
            string[] fields = line.Split(',');
            if (fields.Length != 4)
            {
                throw new FormatException("Device line needs four fields: " + line);
            }
            device dev = new device();
            dev.name = fields[0].Trim();
            dev.id = int.Parse(fields[1].Trim(), NumberStyles.AllowHexSpecifier);
            dev.rowSize = int.Parse(fields[2].Trim(), NumberStyles.None);
            dev.flashSize = int.Parse(fields[3].Trim(), NumberStyles.None);
            this.devices.Add(dev);
        }

        /// <summary>
        /// Ask the bootloader for its device id and look it up in the loaded devices.
        /// </summary>
        /// <param name="port">The open serial port.</param>
        /// <param name="debugOut">The log box.</param>
        /// <returns>The device, which becomes the current one, or null.</returns>
        public device ReadDevice(SerialPort port, TextBox debugOut)
        {
            int id;
            try
            {
                port.Write(new byte[] { (byte)'I' }, 0, 1);
                id = port.ReadByte();
                id |= port.ReadByte() << 8;
            }
            catch (Exception err)
            {
                debugOut.AppendText("No answer from device: " + err.Message + "\r\n");
                return null;
            }
            foreach (device dev in this.devices)
            {
                if (dev.id == id)
                {
                    debugOut.AppendText("Device found: " + dev.name + "\r\n");
                    this.currentDevice = dev;
                    return dev;
                }
            }
            debugOut.AppendText("Device id " + id.ToString("X4") + " is not in devices.txt\r\n");
            return null;
        }

        /// <summary>
        /// Program a hex file into the current device, then start its firmware.
        /// </summary>
        /// <param name="path">The Intel HEX file.</param>
        /// <param name="port">The open serial port.</param>
        /// <param name="debugOut">The log box.</param>
        /// <param name="verbose">True writes one line per row sent.</param>
        public void ProgramHexFile(string path, SerialPort port, TextBox debugOut, bool verbose)
        {
            device dev = this.currentDevice;
            if (dev == null)
            {
                debugOut.AppendText("No device identified, nothing programmed\r\n");
                return;
            }
            SortedDictionary<int, byte[]> rows = this.ReadHexFile(path, dev);
            if (rows == null)
            {
                return;
            }
            foreach (KeyValuePair<int, byte[]> row in rows)
            {
                if (verbose)
                {
                    debugOut.AppendText("Writing row at " + row.Key.ToString("X6") + "\r\n");
                }
                byte[] packet = new byte[row.Value.Length + 5];
                packet[0] = (byte)'W';
                packet[1] = (byte)row.Key;
                packet[2] = (byte)(row.Key >> 8);
                packet[3] = (byte)(row.Key >> 16);
                row.Value.CopyTo(packet, 4);
                int sum = 0;
                for (int i = 1; i < packet.Length - 1; i++)
                {
                    sum += packet[i];
                }
                packet[packet.Length - 1] = (byte)-sum;
                if (!this.SendCommand(port, packet))
                {
                    debugOut.AppendText("Row at " + row.Key.ToString("X6") + " not written, programming stopped\r\n");
                    return;
                }
            }
            if (!this.SendCommand(port, new byte[] { (byte)'G' }))
            {
                debugOut.AppendText("Device did not start the new firmware\r\n");
                return;
            }
            debugOut.AppendText("Programmed " + rows.Count + " rows, " + rows.Count * dev.rowSize + " bytes\r\n");
        }

        /// <summary>
        /// Send one command and wait for its answer.
        /// </summary>
        /// <returns>True if the device answered ACK.</returns>
        private bool SendCommand(SerialPort port, byte[] command)
        {
            try
            {
                port.Write(command, 0, command.Length);
                int answer = port.ReadByte();
                if (answer == ACK)
                {
                    return true;
                }
                this.debugOutLocal.AppendText(answer == NAK ? "Device answered NAK\r\n" : "Unexpected answer from device\r\n");
            }
            catch (Exception err)
            {
                this.debugOutLocal.AppendText("No answer from device: " + err.Message + "\r\n");
            }
            return false;
        }

        /// <summary>
        /// Read a whole hex file into rows of the device's row size, by row address.
        /// </summary>
        /// <returns>The rows the file touches, or null after writing why it cannot be used.</returns>
        private SortedDictionary<int, byte[]> ReadHexFile(string path, device dev)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception err)
            {
                this.debugOutLocal.AppendText(err.Message + "\r\n");
                return null;
            }
            SortedDictionary<int, byte[]> rows = new SortedDictionary<int, byte[]>();
            int upper = 0;
            int n = 0;
            try
            {
                for (n = 0; n < lines.Length; n++)
                {
                    byte[] rec = this.ParseRecord(lines[n].Trim());
                    int offset = rec[1] << 8 | rec[2];
                    switch (rec[3])
                    {
                        case 0:
                            for (int i = 0; i < rec[0]; i++)
                            {
                                int address = upper + offset + i;
                                if (address >= dev.flashSize)
                                {
                                    throw new FormatException("data at " + address.ToString("X6") + " is past the flash size");
                                }
                                int rowAddress = address - address % dev.rowSize;
                                if (!rows.ContainsKey(rowAddress))
                                {
                                    rows[rowAddress] = new byte[dev.rowSize];
                                    for (int j = 0; j < dev.rowSize; j++)
                                    {
                                        rows[rowAddress][j] = 0xFF;
                                    }
                                }
                                rows[rowAddress][address - rowAddress] = rec[4 + i];
                            }
                            break;
                        case 1:
                            return rows;
                        case 4:
                            if (rec[0] != 2)
                            {
                                throw new FormatException("wrong length");
                            }
                            upper = (rec[4] << 8 | rec[5]) << 16;
                            break;
                        case 3:
                        case 5:
                            break;
                        default:
                            throw new FormatException("record type " + rec[3] + " is not supported");
                    }
                }
            }
            catch (FormatException err)
            {
                this.debugOutLocal.AppendText("Hex file line " + (n + 1) + ": " + err.Message + "\r\n");
                return null;
            }
            return rows;
        }

        /// <summary>
        /// Decode one record ":LLAAAATT...CC" and check its length and checksum.
        /// </summary>
        /// <returns>The record's bytes, checksum included.</returns>
        private byte[] ParseRecord(string line)
        {
            if (!line.StartsWith(":") || line.Length < 11 || line.Length % 2 == 0)
            {
                throw new FormatException("not a hex record");
            }
            byte[] rec = new byte[(line.Length - 1) / 2];
            int sum = 0;
            for (int i = 0; i < rec.Length; i++)
            {
                rec[i] = byte.Parse(line.Substring(1 + 2 * i, 2), NumberStyles.AllowHexSpecifier);
                sum += rec[i];
            }
            if (rec.Length != rec[0] + 5)
            {
                throw new FormatException("wrong length");
            }
            if ((sum & 0xFF) != 0)
            {
                throw new FormatException("wrong checksum");
            }
            return rec;
        }
    }
}
