// Stand-in for the testing machine: plays its 16-bit controller's bootloader on a serial device
// path (one end of a socat pseudo-terminal pair, the stand-in for the cable), so the loader can
// be tried and tested without the machine.
// Usage: TestingMachine <serial path> <device id hex> <row size> <flash size> <image file>
using System;
using System.IO;

namespace TestingMachine
{
    static class Program
    {
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;

        /// <summary>
        /// Answer Identify, Write row and Go until the serial path closes.
        /// </summary>
        static void Main(string[] args)
        {
            int id = Convert.ToInt32(args[1], 16);
            int rowSize = int.Parse(args[2]);
            byte[] flash = new byte[int.Parse(args[3])];
            for (int i = 0; i < flash.Length; i++)
            {
                flash[i] = 0xFF;
            }
            int rowsStored = 0;
            // Two streams: Mono's FileStream writes back bytes it has read ahead when one stream
            // both reads and writes a device.
            FileStream port = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            FileStream reply = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            int command;
            while ((command = port.ReadByte()) != -1)
            {
                byte[] answer = null;
                if (command == 'I')
                {
                    answer = new byte[] { (byte)id, (byte)(id >> 8) };
                }
                else if (command == 'W')
                {
                    // Address (3 bytes), the row's data, checksum.
                    byte[] packet = new byte[rowSize + 4];
                    int sum = 0;
                    for (int i = 0; i < packet.Length; i++)
                    {
                        packet[i] = (byte)port.ReadByte();
                        sum += packet[i];
                    }
                    int address = packet[0] | packet[1] << 8 | packet[2] << 16;
                    answer = new byte[] { NAK };
                    if ((sum & 0xFF) == 0 && address % rowSize == 0 && address + rowSize <= flash.Length)
                    {
                        Array.Copy(packet, 3, flash, address, rowSize);
                        rowsStored++;
                        answer[0] = ACK;
                    }
                }
                else if (command == 'G')
                {
                    answer = new byte[] { ACK };
                    File.WriteAllBytes(args[4], flash);
                    Console.WriteLine(rowsStored + " rows stored");
                }
                if (answer != null)
                {
                    reply.Write(answer, 0, answer.Length);
                    reply.Flush();
                }
            }
        }
    }
}
