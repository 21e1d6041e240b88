/*
 * Drives a firmware download over a serial port from a Windows form: the user picks a port, a
 * connection type and a firmware file, and a bootloader object reads the device and programs the
 * file. The constructor loads device definitions from devices.txt into that bootloader before any
 * programming can happen, and it can preselect a file passed in as an argument. Each programming
 * attempt opens the port at a baud rate chosen by the connection type, runs doProgram, then closes
 * the port. All progress goes to the debug text box. When the form is disposed, that text is
 * appended to a log file on the desktop if a file was picked through the dialog or a programming
 * attempt ran.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace winbootldr
{
		/// <summary>
		/// Main form for 16-Bit Firmware Loader.
		/// </summary>
		public partial class Form1 : System.Windows.Forms.Form
        {
            private short status_tics;
            private int MaxConsoleChars;
            private bool status_clear;
            /// <summary>
            /// Set by openComPort and cleared by closeComPort; the program button closes the port
            /// only while this is true.
            /// </summary>
            private bool comOpen;
            private string textFile;
            private bootloader loader;
            /// <summary>
            /// Placeholder entry put in the port list when the machine reports no serial ports;
            /// opening a port with this name fails.
            /// </summary>
            private string noPort;
            private short general_ticks;
            private States mystates;
            private System.IO.StreamWriter LogFileStream;
            /// <summary>
            /// Path of the chosen firmware file; it stays null until a file is picked or passed in,
            /// and doProgram will not run while it is null.
            /// </summary>
            private string hexFile;
            /// <summary>
            /// Time the form was built, written into the header of each log entry.
            /// </summary>
            private System.DateTime LoadTime;
            /// <summary>
            /// Gates WriteLogFile; it is set once a file is picked through the dialog or a
            /// programming attempt has run, so just opening and closing the form writes no log.
            /// </summary>
            private bool SaveLog;

            /// <summary>
            /// Form1 Constructor.
            /// </summary>
            /// <param name="ArgHexFile">A string to pass as the .hex file to load</param>
            public Form1(string ArgHexFile){
                // Must run first, because it creates serialPort1, debugOut and the other controls
                // that every following line uses.
                InitializeComponent();
                // Code page 1252 is a single-byte encoding, so one character corresponds to one
                // byte on the port.
                this.serialPort1.Encoding = System.Text.Encoding.GetEncoding(1252);
                this.general_ticks = 0;
                this.mystates = States.Idle;
                this.noPort = "NoPorts";
                this.comOpen = false;
                this.status_clear = false;
                this.status_tics = 0;
                this.showStatus("");
                this.getPortNames();
                this.loader = new bootloader();
                // The bootloader writes its own messages into the same debug text box as the form.
                this.loader.debugOutLocal = this.debugOut;
                this.LoadTime = System.DateTime.Now;

                // Needs loader to exist already, since each line of the device file is handed to
                // it.
                this.loadDeviceFile();
                // A non-empty argument preselects the firmware file and enables the program
                // button, which skips the browse step.
                if (ArgHexFile != "")
                {
                    this.hexFile = ArgHexFile;
                    this.hexFileNameBox.Text = ArgHexFile;
                    this.programHexButton.Enabled = true;
                    this.writeToDebugOutput("Firmware file selected via command line: " + this.hexFile);
                }
            }

        /// <summary>
        /// Open the selected com port at the given baudrate.
        /// </summary>
        /// <param name="baudrate">Baudrate to open the port at, 115200 or 19200 supported, 19200 for RS232</param>
        /// <returns>True if port opened, False if an error occurred.</returns>
        private bool openComPort(Int32 baudrate)
            {
                // The baud rate is stored even when no port is selected and the method returns
                // early.
                serialPort1.BaudRate = baudrate;
                if (comBox.SelectedItem == null)
                {
                    writeToDebugOutput("No COM port selected\n");
                    return false;
                }
                // If the only item is the no-ports placeholder, Open below throws and the catch
                // reports it.
                serialPort1.PortName = (string)comBox.SelectedItem;
                try
                {
                    serialPort1.Open();
                    showStatus("Com Port Opened");
                    serialPort1.ReadTimeout = 2000; //2 second timeout
                    serialPort1.DtrEnable = true; //send DTR on opening serial port.
                    comOpen = true;
                    return true;
                }
                catch (Exception err)
                {
                    this.writeToDebugOutput("Exception during serial port open: " + err.Message + " Check that no other software is using the port.\r\n");
                }

                // Reached only when Open or a later setter threw; in that case comOpen stays
                // false.
                return false;
            }

            /// <summary>
            /// Close the selected com port.
            /// </summary>
            private bool closeComPort()
            {
                try
                {
                    this.serialPort1.Close();
                    comOpen = false;
                    this.showStatus("Com Port Closed");
                    return true;
                }
                catch (Exception err)
                {
                    this.writeToDebugOutput("Exception during serial port close: " + err.Message + "\r\n");
                }

                // Returned when Close throws; comOpen then keeps its previous value.
                return false;
            }

            /// <summary>
            /// Identify available ports on the machine.
            /// </summary>
            private void getPortNames()
            {
                string[] names = System.IO.Ports.SerialPort.GetPortNames();
                // With no ports, the placeholder keeps the list from being empty, so setting
                // SelectedIndex to 0 below is always valid.
                if (names.Length == 0)
                {
                    comBox.Items.Add(this.noPort);
                }

                for (int i = 0; i < names.Length; i++)
                {
                    comBox.Items.Add(names[i]);
                }
                comBox.SelectedIndex = 0;
                comBox.Refresh();

            }

            /// <summary>
            /// Save the log and release the form's components.
            /// </summary>
            private void cleanUp()
            {
                // Logs only while a log stream is still held.
                if (this.LogFileStream != null)
                {
                    // Written before WriteLogFile runs, because WriteLogFile captures the text box
                    // contents at its start.
                    writeToDebugOutput("Application closing\r\n");
                }
                // Writes nothing unless SaveLog is set.
                WriteLogFile();
                if (components != null)
                {
                    components.Dispose();
                }
            }

            /// <summary>
            /// Clean up the form, writing the log file first.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // The try/finally makes sure the base form is disposed even if saving the log
                    // throws.
                    try
                    {
                        cleanUp();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    base.Dispose(false);
                }
            }

            /// <summary>
            /// Schedule a status message to clear.
            /// </summary>
            void scheduleStatusClear()
            {
                // Marks the current status text as due to be cleared and restarts its tick count
                // from zero.
                status_clear = true;
                status_tics = 0;
            }

            /// <summary>
            /// Display the given string and schedle for it to clear.
            /// </summary>
            /// <param name="s">String to display in the bottom status strip.</param>
            void showStatus(String s)
            {
                statusStripLabel.Text = s;
                this.scheduleStatusClear();
                // Forces an immediate repaint, since the port and programming work runs on the UI
                // thread and would otherwise delay showing the new text.
                statusStripBottom.Update();
            }

            /// <summary>
            /// Browse to select a hex file to upload.
            /// </summary>
            private void HexFileBrowse()
            {
                this.openHexFileDialog.CheckFileExists = true;
                this.openHexFileDialog.CheckPathExists = true;
                // Overrides the designer's hex default; the filter lists firmware files first, so
                // they are the ones shown by default.
                this.openHexFileDialog.DefaultExt = "fwf";
                this.openHexFileDialog.DereferenceLinks = true;
                this.openHexFileDialog.Filter = "Firmware files (*.fwf)|*.fwf|Hex files (*.hex)|*.hex|All files (*.*)|*.*";
                this.openHexFileDialog.Multiselect = false;
                this.openHexFileDialog.RestoreDirectory = true;
                this.openHexFileDialog.ShowHelp = false;
                this.openHexFileDialog.ShowReadOnly = false;
                this.openHexFileDialog.Title = "Select a Firmware file to open";
                this.openHexFileDialog.ValidateNames = true;
                // Cleared so the dialog does not open with the designer's placeholder name.
                this.openHexFileDialog.FileName = "";
                // On cancel, the earlier selection, if any, is kept unchanged.
                if (this.openHexFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.hexFile = this.openHexFileDialog.FileName;
                    this.hexFileNameBox.Text = this.openHexFileDialog.FileName;
                    this.programHexButton.Enabled = true;
                    this.writeToDebugOutput("Firmware file selected: " + this.hexFile);
                    this.SaveLog = true;
                }
            }

            /// <summary>
            /// Write a message to the debug output textbox.
            /// </summary>
            /// <param name="message">String to write to the debug output textbox</param>
            public void writeToDebugOutput(String message)
            {
                // Each call adds CRLF, so messages that already end in \r\n leave a blank line
                // after them.
                this.debugOut.AppendText(message + "\r\n");
            }
            
            void hexFileButton_Click(object sender, System.EventArgs e)
            {
                this.HexFileBrowse();
            }


            /// <summary>
            /// Perform the firmware programming process.
            /// </summary>
            void doProgram() 
            {
                System.DateTime StartTime = System.DateTime.Now;
                // Covers the case of programming with no file chosen; the button itself starts
                // disabled and is enabled only once a file is chosen.
                if (this.hexFile == null)
                {
                    this.writeToDebugOutput("You must select a hex file before programming!");
                    return;
                }

                // A null result from ReadDevice means the device did not answer on the open port,
                // so programming is skipped.
                if (null == this.loader.ReadDevice(this.serialPort1, this.debugOut))
                {
                    this.writeToDebugOutput("\r\nUnable to connect to device. Ensure that the machine is ready to receive a firmware update and that the correct COM port and type of connection are selected.");
                    return;
                }
                // Uses the same open port and debug box; its result is not checked, so the
                // completion message below follows either way.
                this.loader.ProgramHexFile(this.hexFile, this.serialPort1, this.debugOut, false);

                System.TimeSpan DiffTime = System.DateTime.Now - StartTime;
                // TimeSpan.ToString gives hh:mm:ss.fffffff, so a 12.5-second run prints as
                // 00:00:12.5000000 followed by the s suffix.
                this.writeToDebugOutput("Completed in " + DiffTime.ToString() + "s.");
            }

            void programHexButton_Click(object sender, System.EventArgs e)
            {
                // USB connections use 115200 baud and RS232 connections use 19200.
                Int32 defaultBaudRate = USBRadioButton.Checked ? 115200 : 19200;

                if (this.openComPort(defaultBaudRate))
                {
                    this.doProgram();
                    // Closed only if it is still open; the port is opened and closed around each
                    // programming attempt.
                    if (comOpen)
                        closeComPort();
                    // Set after every attempt that opened the port, so the run is saved to the log
                    // when the form is disposed.
                    this.SaveLog = true;
                }
            }

            /// <summary>
            /// Load the device file into memory.
            /// </summary>
            void loadDeviceFile()
            {
                // The device list is read from devices.txt in the executable's directory.
                string deviceFile = System.Windows.Forms.Application.StartupPath + "\\devices.txt";
                string aLine;
                System.IO.StreamReader file;

                this.writeToDebugOutput("Loading device file: " + deviceFile);
                file = null;
                try
                {
                    file = new System.IO.StreamReader(deviceFile);
                }
                catch (Exception err)
                {
                    this.writeToDebugOutput("Exception while opening device file: " + err.Message + "\r\n");
                    // Without the file, no device lines reach the loader, but the form still
                    // opens.
                    return;
                }

                try
                {
                    while ((aLine = file.ReadLine()) != null)
                    {
                        // Each line, blank ones included, is passed to the loader as soon as it is
                        // read.
                        loader.ParseDeviceLine(aLine, debugOut);
                    }
                    //Close the file
                    file.Close();
                    this.writeToDebugOutput("Device file loaded\r\n");
                }
                catch (Exception err)
                {
                    this.writeToDebugOutput("Exception while loading device file: " + err.Message + "\r\n");
                    file.Close(); //still gotta close it
                }
            }

            /// <summary>
            /// Write the log file to disk.
            /// </summary>
            void WriteLogFile()
            {
                // The log goes to FW_Update_Log.txt on the current user's desktop.
                string logFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) +
                                  "\\FW_Update_Log.txt";
                string LogData;

                // The text box is captured before the messages below are added, so the file holds
                // only the text written before this call.
                if (SaveLog)
                {
                    //get all the data
                    LogData = this.debugOut.Text;

                    this.writeToDebugOutput("Opening log file: " + logFilePath);
                    try
                    {
                        //Create a new LogFile
                        this.LogFileStream = System.IO.File.AppendText(logFilePath);
                        // AppendText opens the file in append mode, so each run adds a new entry
                        // after the earlier ones; AutoFlush writes each write straight to the
                        // file.
                        this.LogFileStream.AutoFlush = true;
                        this.writeToDebugOutput("Log file opened\r\n");
                    }
                    catch (Exception err)
                    {
                        this.writeToDebugOutput("Exception while opening log file: " + err.Message + "\r\n");
                        return;
                    }

                    try
                    {
                        //write a break thing
                        this.LogFileStream.WriteLine("--------------------------------------------------------");
                        // The header timestamp is when the form was created, not when the log is
                        // written.
                        this.LogFileStream.WriteLine("New Log Started: " + this.LoadTime);
                        this.LogFileStream.WriteLine("--------------------------------------------------------\r\n");

                        //Add File Info
                        this.LogFileStream.Write(LogData);

                        this.LogFileStream.WriteLine("");
                    }
                    catch (Exception err)
                    {
                        this.writeToDebugOutput("Exception while writing to log file: " + err.Message + "\r\n");
                    }

                    try
                    {
                        //Close Log File FileStream
                        if (this.LogFileStream != null)
                        {
                            this.LogFileStream.Close();
                        }
                        // Cleared so cleanUp no longer sees a held stream.
                        this.LogFileStream = null;
                    }
                    catch (Exception err)
                    {
                        this.writeToDebugOutput("Exception while closing log file: " + err.Message + "\r\n");
                        return;
                    }
                    this.writeToDebugOutput("Log file closed: " + logFilePath + "\r\n");
                }
            }

            void refreshportButton_Click(object sender, System.EventArgs e)
            {
                // Cleared first because getPortNames only adds items and would otherwise duplicate
                // the entries.
                this.comBox.Items.Clear();
                this.getPortNames();
            }

            void Form1_Load(object sender, System.EventArgs e)
            {
          
            }

        }
}
