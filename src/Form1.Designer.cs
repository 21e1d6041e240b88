using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace winbootldr
{
    partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initalize all form elements.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.statusStripBottom = new System.Windows.Forms.StatusStrip();
            this.statusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.debugOut = new System.Windows.Forms.TextBox();
            this.comBox = new System.Windows.Forms.ComboBox();
            this.openHexFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.hexFileNameBox = new System.Windows.Forms.TextBox();
            this.hexFileButton = new System.Windows.Forms.Button();
            this.programHexButton = new System.Windows.Forms.Button();
            this.refreshportButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.USBRadioButton = new System.Windows.Forms.RadioButton();
            this.RS232RadioButton = new System.Windows.Forms.RadioButton();
            this.statusStripBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 57600;
            this.serialPort1.PortName = "COM4";
            // 
            // statusStripBottom
            // 
            this.statusStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusStripLabel});
            this.statusStripBottom.Location = new System.Drawing.Point(0, 374);
            this.statusStripBottom.Name = "statusStripBottom";
            this.statusStripBottom.Size = new System.Drawing.Size(530, 22);
            this.statusStripBottom.SizingGrip = false;
            this.statusStripBottom.TabIndex = 3;
            this.statusStripBottom.Text = "statusStrip1";
            // 
            // statusStripLabel
            // 
            this.statusStripLabel.Name = "statusStripLabel";
            this.statusStripLabel.Size = new System.Drawing.Size(97, 17);
            this.statusStripLabel.Text = "Com Port Closed";
            // 
            // debugOut
            // 
            this.debugOut.AcceptsReturn = true;
            this.debugOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))));
            this.debugOut.Location = new System.Drawing.Point(0, 232);
            this.debugOut.Multiline = true;
            this.debugOut.Name = "debugOut";
            this.debugOut.ReadOnly = true;
            this.debugOut.ScrollBars = ScrollBars.Vertical;
            this.debugOut.Size = new System.Drawing.Size(530, 139);
            this.debugOut.TabIndex = 5;
            // 
            // comBox
            // 
            this.comBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comBox.Location = new System.Drawing.Point(376, 18);
            this.comBox.Name = "comBox";
            this.comBox.Size = new System.Drawing.Size(106, 26);
            this.comBox.TabIndex = 6;
            // 
            // openHexFileDialog
            // 
            this.openHexFileDialog.DefaultExt = "hex";
            this.openHexFileDialog.FileName = "openHexFileDialog";
            // 
            // hexFileNameBox
            // 
            this.hexFileNameBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hexFileNameBox.Location = new System.Drawing.Point(133, 126);
            this.hexFileNameBox.Name = "hexFileNameBox";
            this.hexFileNameBox.ReadOnly = true;
            this.hexFileNameBox.Size = new System.Drawing.Size(389, 22);
            this.hexFileNameBox.TabIndex = 12;
            this.hexFileNameBox.Text = "No file selected";
            // 
            // hexFileButton
            // 
            this.hexFileButton.Image = ((System.Drawing.Image)(resources.GetObject("hexFileButton.Image")));
            this.hexFileButton.Location = new System.Drawing.Point(376, 87);
            this.hexFileButton.Name = "hexFileButton";
            this.hexFileButton.Size = new System.Drawing.Size(146, 31);
            this.hexFileButton.TabIndex = 13;
            this.hexFileButton.Text = "Select File...";
            this.hexFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.hexFileButton.UseVisualStyleBackColor = true;
            this.hexFileButton.Click += new System.EventHandler(this.hexFileButton_Click);
            // 
            // programHexButton
            // 
            this.programHexButton.Enabled = false;
            this.programHexButton.Image = ((System.Drawing.Image)(resources.GetObject("programHexButton.Image")));
            this.programHexButton.Location = new System.Drawing.Point(376, 191);
            this.programHexButton.Name = "programHexButton";
            this.programHexButton.Size = new System.Drawing.Size(146, 32);
            this.programHexButton.TabIndex = 14;
            this.programHexButton.Text = "Download Firmware";
            this.programHexButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.programHexButton.UseVisualStyleBackColor = true;
            this.programHexButton.Click += new System.EventHandler(this.programHexButton_Click);
            // 
            // refreshportButton
            // 
            this.refreshportButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshportButton.Image")));
            this.refreshportButton.Location = new System.Drawing.Point(488, 17);
            this.refreshportButton.Name = "refreshportButton";
            this.refreshportButton.Size = new System.Drawing.Size(34, 28);
            this.refreshportButton.TabIndex = 20;
            this.toolTip1.SetToolTip(this.refreshportButton, "Refresh the list of available ports");
            this.refreshportButton.UseVisualStyleBackColor = true;
            this.refreshportButton.Click += new System.EventHandler(this.refreshportButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(323, 16);
            this.label1.TabIndex = 21;
            this.label1.Text = "1: Select the port the testing machine is connected to:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(321, 16);
            this.label2.TabIndex = 21;
            this.label2.Text = "3: Select the firmware file to download to the machine:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(40, 129);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 16);
            this.label3.TabIndex = 21;
            this.label3.Text = "Selected file:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 199);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(353, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "5: Click \'Download Firmware\' to update the testing machine:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 164);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(516, 16);
            this.label5.TabIndex = 21;
            this.label5.Text = "4: Ensure the testing machine is ready to receive the firmware (see update instru" +
                "ctions).";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(12, 59);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(196, 16);
            this.label6.TabIndex = 21;
            this.label6.Text = "2: Select the type of connection:";
            // 
            // USBRadioButton
            // 
            this.USBRadioButton.AutoSize = true;
            this.USBRadioButton.Checked = true;
            this.USBRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.USBRadioButton.Location = new System.Drawing.Point(376, 55);
            this.USBRadioButton.Name = "USBRadioButton";
            this.USBRadioButton.Size = new System.Drawing.Size(57, 22);
            this.USBRadioButton.TabIndex = 22;
            this.USBRadioButton.TabStop = true;
            this.USBRadioButton.Text = "USB";
            this.USBRadioButton.UseVisualStyleBackColor = true;
            // 
            // RS232RadioButton
            // 
            this.RS232RadioButton.AutoSize = true;
            this.RS232RadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RS232RadioButton.Location = new System.Drawing.Point(451, 55);
            this.RS232RadioButton.Name = "RS232RadioButton";
            this.RS232RadioButton.Size = new System.Drawing.Size(71, 22);
            this.RS232RadioButton.TabIndex = 22;
            this.RS232RadioButton.Text = "RS232";
            this.RS232RadioButton.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 396);
            this.Controls.Add(this.RS232RadioButton);
            this.Controls.Add(this.USBRadioButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.refreshportButton);
            this.Controls.Add(this.programHexButton);
            this.Controls.Add(this.hexFileButton);
            this.Controls.Add(this.hexFileNameBox);
            this.Controls.Add(this.comBox);
            this.Controls.Add(this.debugOut);
            this.Controls.Add(this.statusStripBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "16-Bit Firmware Loader";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.statusStripBottom.ResumeLayout(false);
            this.statusStripBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.StatusStrip statusStripBottom;
        private System.Windows.Forms.ToolStripStatusLabel statusStripLabel;
        private System.Windows.Forms.TextBox debugOut;
        private System.Windows.Forms.ComboBox comBox;
        private System.Windows.Forms.OpenFileDialog openHexFileDialog;
        private System.IO.Ports.SerialPort serialPort1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox hexFileNameBox;
        private System.Windows.Forms.Button hexFileButton;
        private System.Windows.Forms.Button programHexButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton USBRadioButton;
        private System.Windows.Forms.RadioButton RS232RadioButton;
        private System.Windows.Forms.Button refreshportButton;
    }
}
