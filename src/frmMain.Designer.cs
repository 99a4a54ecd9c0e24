namespace LOGOToolKit
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.rtbIncoming = new System.Windows.Forms.RichTextBox();
            this.cboPorts = new System.Windows.Forms.ComboBox();
            this.cboBaudRate = new System.Windows.Forms.ComboBox();
            this.cboDataBits = new System.Windows.Forms.ComboBox();
            this.cboStopBits = new System.Windows.Forms.ComboBox();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboHandShaking = new System.Windows.Forms.ComboBox();
            this.lblBreakStatus = new System.Windows.Forms.Label();
            this.lblCTSStatus = new System.Windows.Forms.Label();
            this.lblDSRStatus = new System.Windows.Forms.Label();
            this.lblRIStatus = new System.Windows.Forms.Label();
            this.btnHello = new System.Windows.Forms.Button();
            this.rtbOutgoing = new System.Windows.Forms.RichTextBox();
            this.btnHyperTerm = new System.Windows.Forms.Button();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.lstImage = new System.Windows.Forms.ListBox();
            this.lstFile = new System.Windows.Forms.ListBox();
            this.btnNVUpload = new System.Windows.Forms.Button();
            this.btnNVErase = new System.Windows.Forms.Button();
            this.btnNVPrint = new System.Windows.Forms.Button();
            this.btnRasterPrint = new System.Windows.Forms.Button();
            this.btnBitimagePrint = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtbIncoming
            // 
            this.rtbIncoming.Location = new System.Drawing.Point(12, 278);
            this.rtbIncoming.Name = "rtbIncoming";
            this.rtbIncoming.Size = new System.Drawing.Size(260, 96);
            this.rtbIncoming.TabIndex = 1;
            this.rtbIncoming.Text = "";
            // 
            // cboPorts
            // 
            this.cboPorts.FormattingEnabled = true;
            this.cboPorts.Location = new System.Drawing.Point(12, 12);
            this.cboPorts.Name = "cboPorts";
            this.cboPorts.Size = new System.Drawing.Size(121, 21);
            this.cboPorts.TabIndex = 2;
            this.cboPorts.SelectedIndexChanged += new System.EventHandler(this.cboPorts_SelectedIndexChanged);
            // 
            // cboBaudRate
            // 
            this.cboBaudRate.FormattingEnabled = true;
            this.cboBaudRate.Location = new System.Drawing.Point(12, 39);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.Size = new System.Drawing.Size(121, 21);
            this.cboBaudRate.TabIndex = 3;
            this.cboBaudRate.SelectedIndexChanged += new System.EventHandler(this.cboBaudRate_SelectedIndexChanged);
            // 
            // cboDataBits
            // 
            this.cboDataBits.FormattingEnabled = true;
            this.cboDataBits.Location = new System.Drawing.Point(12, 66);
            this.cboDataBits.Name = "cboDataBits";
            this.cboDataBits.Size = new System.Drawing.Size(121, 21);
            this.cboDataBits.TabIndex = 4;
            // 
            // cboStopBits
            // 
            this.cboStopBits.FormattingEnabled = true;
            this.cboStopBits.Location = new System.Drawing.Point(12, 93);
            this.cboStopBits.Name = "cboStopBits";
            this.cboStopBits.Size = new System.Drawing.Size(121, 21);
            this.cboStopBits.TabIndex = 5;
            // 
            // cboParity
            // 
            this.cboParity.FormattingEnabled = true;
            this.cboParity.Location = new System.Drawing.Point(12, 120);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(121, 21);
            this.cboParity.TabIndex = 6;
            // 
            // cboHandShaking
            // 
            this.cboHandShaking.FormattingEnabled = true;
            this.cboHandShaking.Location = new System.Drawing.Point(12, 147);
            this.cboHandShaking.Name = "cboHandShaking";
            this.cboHandShaking.Size = new System.Drawing.Size(121, 21);
            this.cboHandShaking.TabIndex = 7;
            // 
            // lblBreakStatus
            // 
            this.lblBreakStatus.AutoSize = true;
            this.lblBreakStatus.Location = new System.Drawing.Point(24, 206);
            this.lblBreakStatus.Name = "lblBreakStatus";
            this.lblBreakStatus.Size = new System.Drawing.Size(35, 13);
            this.lblBreakStatus.TabIndex = 8;
            this.lblBreakStatus.Text = "Break";
            this.lblBreakStatus.Visible = false;
            // 
            // lblCTSStatus
            // 
            this.lblCTSStatus.AutoSize = true;
            this.lblCTSStatus.Location = new System.Drawing.Point(79, 206);
            this.lblCTSStatus.Name = "lblCTSStatus";
            this.lblCTSStatus.Size = new System.Drawing.Size(28, 13);
            this.lblCTSStatus.TabIndex = 9;
            this.lblCTSStatus.Text = "CTS";
            this.lblCTSStatus.Visible = false;
            // 
            // lblDSRStatus
            // 
            this.lblDSRStatus.AutoSize = true;
            this.lblDSRStatus.Location = new System.Drawing.Point(130, 206);
            this.lblDSRStatus.Name = "lblDSRStatus";
            this.lblDSRStatus.Size = new System.Drawing.Size(30, 13);
            this.lblDSRStatus.TabIndex = 10;
            this.lblDSRStatus.Text = "DSR";
            this.lblDSRStatus.Visible = false;
            // 
            // lblRIStatus
            // 
            this.lblRIStatus.AutoSize = true;
            this.lblRIStatus.Location = new System.Drawing.Point(188, 206);
            this.lblRIStatus.Name = "lblRIStatus";
            this.lblRIStatus.Size = new System.Drawing.Size(18, 13);
            this.lblRIStatus.TabIndex = 11;
            this.lblRIStatus.Text = "RI";
            this.lblRIStatus.Visible = false;
            // 
            // btnHello
            // 
            this.btnHello.Location = new System.Drawing.Point(240, 91);
            this.btnHello.Name = "btnHello";
            this.btnHello.Size = new System.Drawing.Size(99, 23);
            this.btnHello.TabIndex = 14;
            this.btnHello.Text = "eReceipt( 2QR)";
            this.btnHello.UseVisualStyleBackColor = true;
            this.btnHello.Click += new System.EventHandler(this.btnHello_Click);
            // 
            // rtbOutgoing
            // 
            this.rtbOutgoing.Location = new System.Drawing.Point(39, 231);
            this.rtbOutgoing.Name = "rtbOutgoing";
            this.rtbOutgoing.Size = new System.Drawing.Size(214, 31);
            this.rtbOutgoing.TabIndex = 15;
            this.rtbOutgoing.Text = "";
            this.rtbOutgoing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbOutgoing_KeyPress);
            // 
            // btnHyperTerm
            // 
            this.btnHyperTerm.Location = new System.Drawing.Point(139, 91);
            this.btnHyperTerm.Name = "btnHyperTerm";
            this.btnHyperTerm.Size = new System.Drawing.Size(99, 23);
            this.btnHyperTerm.TabIndex = 16;
            this.btnHyperTerm.Text = "HyperTerm";
            this.btnHyperTerm.UseVisualStyleBackColor = true;
            this.btnHyperTerm.Click += new System.EventHandler(this.btnHyperTerm_Click);
            // 
            // txtCommand
            // 
            this.txtCommand.Location = new System.Drawing.Point(139, 120);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(200, 20);
            this.txtCommand.TabIndex = 17;
            // 
            // txtStatus
            // 
            this.txtStatus.Location = new System.Drawing.Point(12, 174);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(328, 20);
            this.txtStatus.TabIndex = 34;
            // 
            // lstImage
            // 
            this.lstImage.AllowDrop = true;
            this.lstImage.FormattingEnabled = true;
            this.lstImage.IntegralHeight = false;
            this.lstImage.Location = new System.Drawing.Point(139, 12);
            this.lstImage.Name = "lstImage";
            this.lstImage.Size = new System.Drawing.Size(201, 75);
            this.lstImage.TabIndex = 35;
            this.lstImage.SelectedIndexChanged += new System.EventHandler(this.lstImage_SelectedIndexChanged);
            this.lstImage.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstImage_DragDrop);
            this.lstImage.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstImage_DragEnter);
            this.lstImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstImage_MouseUp);
            // 
            // lstFile
            // 
            this.lstFile.FormattingEnabled = true;
            this.lstFile.Location = new System.Drawing.Point(139, 12);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(200, 69);
            this.lstFile.TabIndex = 36;
            // 
            // btnNVUpload
            // 
            this.btnNVUpload.Location = new System.Drawing.Point(139, 91);
            this.btnNVUpload.Name = "btnNVUpload";
            this.btnNVUpload.Size = new System.Drawing.Size(98, 23);
            this.btnNVUpload.TabIndex = 37;
            this.btnNVUpload.Text = "Upload as logo";
            this.btnNVUpload.UseVisualStyleBackColor = true;
            this.btnNVUpload.Click += new System.EventHandler(this.btnNVUpload_Click);
            // 
            // btnNVErase
            // 
            this.btnNVErase.Location = new System.Drawing.Point(241, 91);
            this.btnNVErase.Name = "btnNVErase";
            this.btnNVErase.Size = new System.Drawing.Size(99, 23);
            this.btnNVErase.TabIndex = 38;
            this.btnNVErase.Text = "Erase logo";
            this.btnNVErase.UseVisualStyleBackColor = true;
            this.btnNVErase.Click += new System.EventHandler(this.btnNVErase_Click);
            // 
            // btnNVPrint
            // 
            this.btnNVPrint.Location = new System.Drawing.Point(139, 118);
            this.btnNVPrint.Name = "btnNVPrint";
            this.btnNVPrint.Size = new System.Drawing.Size(201, 23);
            this.btnNVPrint.TabIndex = 39;
            this.btnNVPrint.Text = "Print preloaded logo";
            this.btnNVPrint.UseVisualStyleBackColor = true;
            this.btnNVPrint.Click += new System.EventHandler(this.btnNVPrint_Click);
            // 
            // btnRasterPrint
            // 
            this.btnRasterPrint.Location = new System.Drawing.Point(139, 145);
            this.btnRasterPrint.Name = "btnRasterPrint";
            this.btnRasterPrint.Size = new System.Drawing.Size(98, 23);
            this.btnRasterPrint.TabIndex = 40;
            this.btnRasterPrint.Text = "Print as Raster";
            this.btnRasterPrint.UseVisualStyleBackColor = true;
            this.btnRasterPrint.Click += new System.EventHandler(this.btnRasterPrint_Click);
            // 
            // btnBitimagePrint
            // 
            this.btnBitimagePrint.Enabled = false;
            this.btnBitimagePrint.Location = new System.Drawing.Point(241, 145);
            this.btnBitimagePrint.Name = "btnBitimagePrint";
            this.btnBitimagePrint.Size = new System.Drawing.Size(98, 23);
            this.btnBitimagePrint.TabIndex = 41;
            this.btnBitimagePrint.Text = "Print as Bitimage";
            this.btnBitimagePrint.UseVisualStyleBackColor = true;
            this.btnBitimagePrint.Click += new System.EventHandler(this.btnBitimagePrint_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 206);
            this.Controls.Add(this.btnBitimagePrint);
            this.Controls.Add(this.btnRasterPrint);
            this.Controls.Add(this.btnNVPrint);
            this.Controls.Add(this.btnNVErase);
            this.Controls.Add(this.btnNVUpload);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.txtCommand);
            this.Controls.Add(this.btnHyperTerm);
            this.Controls.Add(this.rtbOutgoing);
            this.Controls.Add(this.btnHello);
            this.Controls.Add(this.lblRIStatus);
            this.Controls.Add(this.lblDSRStatus);
            this.Controls.Add(this.lblCTSStatus);
            this.Controls.Add(this.lblBreakStatus);
            this.Controls.Add(this.cboHandShaking);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboStopBits);
            this.Controls.Add(this.cboDataBits);
            this.Controls.Add(this.cboBaudRate);
            this.Controls.Add(this.cboPorts);
            this.Controls.Add(this.rtbIncoming);
            this.Controls.Add(this.lstImage);
            this.Controls.Add(this.lstFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Name = "frmMain";
            this.Text = "Flash Image Upload Utility Ver.1.4.1";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox rtbIncoming;
        private System.Windows.Forms.ComboBox cboPorts;
        private System.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.ComboBox cboDataBits;
        private System.Windows.Forms.ComboBox cboStopBits;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboHandShaking;
        private System.Windows.Forms.Label lblBreakStatus;
        private System.Windows.Forms.Label lblCTSStatus;
        private System.Windows.Forms.Label lblDSRStatus;
        private System.Windows.Forms.Label lblRIStatus;
        private System.Windows.Forms.Button btnHello;
        private System.Windows.Forms.RichTextBox rtbOutgoing;
        private System.Windows.Forms.Button btnHyperTerm;
        private System.Windows.Forms.TextBox txtCommand;
        internal System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.ListBox lstImage;
        private System.Windows.Forms.ListBox lstFile;
        private System.Windows.Forms.Button btnNVUpload;
        private System.Windows.Forms.Button btnNVErase;
        private System.Windows.Forms.Button btnNVPrint;
        private System.Windows.Forms.Button btnRasterPrint;
        private System.Windows.Forms.Button btnBitimagePrint;
    }
}
