/*
 * Runs a fingerprint attendance console: it finds a scanner, polls it on a background worker, and
 * identifies each finger against templates stored in a local Access database through OleDb. On
 * load it clears the display, starts the clock labels and enumerates devices. When the form is
 * shown it checks the local clock against the server's date-time over REST, and only if that check
 * passes does it enable the one-second timer and call ToggleAutoVerification.
 * ToggleAutoVerification ticks the auto-verify box, and that starts the worker. When the worker
 * detects a finger it marshals IdentifyUser onto the UI thread. IdentifyUser captures a sample,
 * compares it with every uploaded template, shows the matched person and records a check-in or
 * check-out row inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NITGEN.SDK.NBioBSP;

namespace DalveLor
{
    public class FrmConsole : Form
    {
        #region Declarations
        private System.Windows.Forms.ContextMenuStrip cmsLog;
        private System.Windows.Forms.ToolStripMenuItem mniClearMessage;
        private System.Windows.Forms.ContextMenuStrip cmsNotification;
        private System.Windows.Forms.ToolStripMenuItem mniOpenWindow;
        private System.Windows.Forms.ToolStripMenuItem mniExit;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblTime;
        private Button btnRefreshDevice;
        private ToolTip toolTip1;
        private Label label1;
        private Label lblDevice;
        private PictureBox pbVerify;
        private PictureBox picPhoto;
        private Label lblName;
        private Label lblLearnerCode;
        private Label label2;
        private Label labelX4;
        private Label labelX7;
        private Label lblFormNo;
        private Label lblMotherTongue;
        private Label lblCourse;
        private Label label5;
        private Label lblBatch;
        private Label label6;
        private CheckBox chkAutoVerify;
        private Panel panel2;
        private Label label8;
        private Panel panel1;
        private Label lblDate;
        private Panel panel3;
        private ToolStripMenuItem mniSaveMessage;
        private GroupBox groupBox1;
        private Label txtLog;
        private PictureBox pbHandicapped;
        private PictureBox pbGender;
        private Label lblPresent;
        private Label label3;
        private Label lblAbsent;
        private Label label10;

        /// <summary>
        /// Created in the constructor, then replaced at the start of every IdentifyUser with an
        /// exporter bound to that call's NBioAPI instance. ConvertIsoStringToFir and
        /// ConvertFirToIso use whichever exporter is current.
        /// </summary>
        private NBioAPI.Export m_Export;
        /// <summary>
        /// Filled by FindDevice through EnumerateDevice; only the first entry's name is ever read,
        /// for lblDevice.
        /// </summary>
        private NBioAPI.Type.DEVICE_INFO_EX[] m_DeviceInfoEx;

        /// <summary>
        /// Null means no worker object exists. StartBackgroundThread sets it and
        /// backgroundWorker_RunWorkerCompleted clears it, so it stays non-null from start until
        /// completion, including while a cancellation is still pending.
        /// </summary>
        BackgroundWorker backgroundWorker = null;
        /// <summary>
        /// Raised by chkAutoVerify_CheckedChanged for the length of its body and cleared in its
        /// finally block.
        /// </summary>
        bool isCheckChangedInProcess = false;
        /// <summary>
        /// Result of the most recent FindDevice call; ToggleAutoVerification uses it to decide
        /// whether the auto-verify box is enabled and ticked.
        /// </summary>
        bool fpScannerFound = false;

        // Application Ref, used to call from this window to Main window
        FrmMain frmMain = null;

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The timer, tooltip and both context menus were created with this container, so
            // disposing it releases them together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConsole));
            this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniSaveMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mniClearMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsNotification = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniOpenWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mniExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblDevice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRefreshDevice = new System.Windows.Forms.Button();
            this.lblTime = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtLog = new System.Windows.Forms.Label();
            this.pbHandicapped = new System.Windows.Forms.PictureBox();
            this.chkAutoVerify = new System.Windows.Forms.CheckBox();
            this.lblBatch = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblCourse = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblFormNo = new System.Windows.Forms.Label();
            this.lblMotherTongue = new System.Windows.Forms.Label();
            this.labelX4 = new System.Windows.Forms.Label();
            this.labelX7 = new System.Windows.Forms.Label();
            this.lblLearnerCode = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.pbVerify = new System.Windows.Forms.PictureBox();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblAbsent = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblPresent = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pbGender = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmsLog.SuspendLayout();
            this.cmsNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHandicapped)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGender)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsLog
            // 
            this.cmsLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniSaveMessage,
            this.mniClearMessage});
            this.cmsLog.Name = "contextMenuStrip1";
            this.cmsLog.Size = new System.Drawing.Size(151, 48);
            // 
            // mniSaveMessage
            // 
            this.mniSaveMessage.Name = "mniSaveMessage";
            this.mniSaveMessage.Size = new System.Drawing.Size(150, 22);
            this.mniSaveMessage.Text = "Save Message";
            this.mniSaveMessage.Click += new System.EventHandler(this.mniSaveLog_Click);
            // 
            // mniClearMessage
            // 
            this.mniClearMessage.Name = "mniClearMessage";
            this.mniClearMessage.Size = new System.Drawing.Size(150, 22);
            this.mniClearMessage.Text = "Clear Message";
            this.mniClearMessage.Click += new System.EventHandler(this.mniClearLog_Click);
            // 
            // cmsNotification
            // 
            this.cmsNotification.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniOpenWindow,
            this.mniExit});
            this.cmsNotification.Name = "cmsNotification";
            this.cmsNotification.Size = new System.Drawing.Size(151, 48);
            // 
            // mniOpenWindow
            // 
            this.mniOpenWindow.Name = "mniOpenWindow";
            this.mniOpenWindow.Size = new System.Drawing.Size(150, 22);
            this.mniOpenWindow.Text = "Open Window";
            this.mniOpenWindow.Click += new System.EventHandler(this.mniOpenWindow_Click);
            // 
            // mniExit
            // 
            this.mniExit.Name = "mniExit";
            this.mniExit.Size = new System.Drawing.Size(150, 22);
            this.mniExit.Text = "Exit";
            this.mniExit.Click += new System.EventHandler(this.mniExit_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblDevice
            // 
            this.lblDevice.AutoEllipsis = true;
            this.lblDevice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDevice.ForeColor = System.Drawing.Color.Red;
            this.lblDevice.Location = new System.Drawing.Point(157, 106);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(154, 14);
            this.lblDevice.TabIndex = 2;
            this.lblDevice.Text = "DeviceName";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label1.Location = new System.Drawing.Point(32, 106);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Fingerprint Scanner:";
            // 
            // btnRefreshDevice
            // 
            this.btnRefreshDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRefreshDevice.BackgroundImage")));
            this.btnRefreshDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRefreshDevice.Location = new System.Drawing.Point(7, 103);
            this.btnRefreshDevice.Name = "btnRefreshDevice";
            this.btnRefreshDevice.Size = new System.Drawing.Size(20, 20);
            this.btnRefreshDevice.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnRefreshDevice, "Scan for fingerprint scanners    ");
            this.btnRefreshDevice.UseVisualStyleBackColor = true;
            this.btnRefreshDevice.Click += new System.EventHandler(this.btnRefreshDevice_Click);
            // 
            // lblTime
            // 
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.Font = new System.Drawing.Font("Arial", 34F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = System.Drawing.Color.DarkRed;
            this.lblTime.Location = new System.Drawing.Point(3, 38);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(312, 54);
            this.lblTime.TabIndex = 4;
            this.lblTime.Text = "Time";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtLog
            // 
            this.txtLog.AutoEllipsis = true;
            this.txtLog.ContextMenuStrip = this.cmsLog;
            this.txtLog.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.ForeColor = System.Drawing.Color.Navy;
            this.txtLog.Location = new System.Drawing.Point(4, 16);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(290, 100);
            this.txtLog.TabIndex = 431;
            this.toolTip1.SetToolTip(this.txtLog, "Right-click to save/clear message.");
            // 
            // pbHandicapped
            // 
            this.pbHandicapped.Location = new System.Drawing.Point(182, 85);
            this.pbHandicapped.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.pbHandicapped.Name = "pbHandicapped";
            this.pbHandicapped.Size = new System.Drawing.Size(32, 32);
            this.pbHandicapped.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbHandicapped.TabIndex = 427;
            this.pbHandicapped.TabStop = false;
            this.toolTip1.SetToolTip(this.pbHandicapped, "physically challenged.");
            // 
            // chkAutoVerify
            // 
            this.chkAutoVerify.AutoSize = true;
            this.chkAutoVerify.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoVerify.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.chkAutoVerify.Location = new System.Drawing.Point(11, 138);
            this.chkAutoVerify.Name = "chkAutoVerify";
            this.chkAutoVerify.Size = new System.Drawing.Size(203, 19);
            this.chkAutoVerify.TabIndex = 1;
            this.chkAutoVerify.Text = "Automatic Verification Disabled";
            this.chkAutoVerify.UseVisualStyleBackColor = true;
            this.chkAutoVerify.CheckedChanged += new System.EventHandler(this.chkAutoVerify_CheckedChanged);
            // 
            // lblBatch
            // 
            this.lblBatch.BackColor = System.Drawing.Color.Transparent;
            this.lblBatch.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBatch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblBatch.Location = new System.Drawing.Point(97, 245);
            this.lblBatch.Name = "lblBatch";
            this.lblBatch.Size = new System.Drawing.Size(290, 28);
            this.lblBatch.TabIndex = 425;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label6.Location = new System.Drawing.Point(5, 245);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 14);
            this.label6.TabIndex = 424;
            this.label6.Text = "Batch:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCourse
            // 
            this.lblCourse.BackColor = System.Drawing.Color.Transparent;
            this.lblCourse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCourse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblCourse.Location = new System.Drawing.Point(98, 226);
            this.lblCourse.Name = "lblCourse";
            this.lblCourse.Size = new System.Drawing.Size(290, 14);
            this.lblCourse.TabIndex = 423;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label5.Location = new System.Drawing.Point(5, 226);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 14);
            this.label5.TabIndex = 422;
            this.label5.Text = "Course:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFormNo
            // 
            this.lblFormNo.BackColor = System.Drawing.Color.Transparent;
            this.lblFormNo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblFormNo.Location = new System.Drawing.Point(97, 278);
            this.lblFormNo.Name = "lblFormNo";
            this.lblFormNo.Size = new System.Drawing.Size(290, 14);
            this.lblFormNo.TabIndex = 421;
            this.lblFormNo.Visible = false;
            // 
            // lblMotherTongue
            // 
            this.lblMotherTongue.BackColor = System.Drawing.Color.Transparent;
            this.lblMotherTongue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMotherTongue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblMotherTongue.Location = new System.Drawing.Point(5, 278);
            this.lblMotherTongue.Name = "lblMotherTongue";
            this.lblMotherTongue.Size = new System.Drawing.Size(86, 14);
            this.lblMotherTongue.TabIndex = 420;
            this.lblMotherTongue.Text = "Form Number:";
            this.lblMotherTongue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblMotherTongue.Visible = false;
            // 
            // labelX4
            // 
            this.labelX4.AutoSize = true;
            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            this.labelX4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelX4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.labelX4.Location = new System.Drawing.Point(258, 5);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(52, 14);
            this.labelX4.TabIndex = 419;
            this.labelX4.Text = "Preview";
            // 
            // labelX7
            // 
            this.labelX7.AutoSize = true;
            this.labelX7.BackColor = System.Drawing.Color.Transparent;
            this.labelX7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelX7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.labelX7.Location = new System.Drawing.Point(92, 5);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(39, 14);
            this.labelX7.TabIndex = 418;
            this.labelX7.Text = "Photo";
            // 
            // lblLearnerCode
            // 
            this.lblLearnerCode.BackColor = System.Drawing.Color.Transparent;
            this.lblLearnerCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLearnerCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblLearnerCode.Location = new System.Drawing.Point(98, 207);
            this.lblLearnerCode.Name = "lblLearnerCode";
            this.lblLearnerCode.Size = new System.Drawing.Size(290, 14);
            this.lblLearnerCode.TabIndex = 417;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label2.Location = new System.Drawing.Point(5, 207);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 14);
            this.label2.TabIndex = 416;
            this.label2.Text = "Learner Code:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.CausesValidation = false;
            this.lblName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.Navy;
            this.lblName.Location = new System.Drawing.Point(5, 139);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(383, 37);
            this.lblName.TabIndex = 415;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbVerify
            // 
            this.pbVerify.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbVerify.Location = new System.Drawing.Point(243, 24);
            this.pbVerify.Margin = new System.Windows.Forms.Padding(2);
            this.pbVerify.Name = "pbVerify";
            this.pbVerify.Size = new System.Drawing.Size(80, 107);
            this.pbVerify.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbVerify.TabIndex = 414;
            this.pbVerify.TabStop = false;
            // 
            // picPhoto
            // 
            this.picPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPhoto.Location = new System.Drawing.Point(70, 24);
            this.picPhoto.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(80, 107);
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPhoto.TabIndex = 21;
            this.picPhoto.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.lblAbsent);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.lblPresent);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.pbHandicapped);
            this.panel2.Controls.Add(this.pbGender);
            this.panel2.Controls.Add(this.lblBatch);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.lblCourse);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.lblFormNo);
            this.panel2.Controls.Add(this.lblMotherTongue);
            this.panel2.Controls.Add(this.labelX4);
            this.panel2.Controls.Add(this.labelX7);
            this.panel2.Controls.Add(this.lblLearnerCode);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.lblName);
            this.panel2.Controls.Add(this.pbVerify);
            this.panel2.Controls.Add(this.picPhoto);
            this.panel2.Location = new System.Drawing.Point(3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(394, 296);
            this.panel2.TabIndex = 323;
            // 
            // lblAbsent
            // 
            this.lblAbsent.BackColor = System.Drawing.Color.Transparent;
            this.lblAbsent.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbsent.ForeColor = System.Drawing.Color.Red;
            this.lblAbsent.Location = new System.Drawing.Point(314, 183);
            this.lblAbsent.Name = "lblAbsent";
            this.lblAbsent.Size = new System.Drawing.Size(40, 15);
            this.lblAbsent.TabIndex = 431;
            this.lblAbsent.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(227, 183);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(81, 15);
            this.label10.TabIndex = 430;
            this.label10.Text = "Absent Days:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPresent
            // 
            this.lblPresent.BackColor = System.Drawing.Color.Transparent;
            this.lblPresent.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPresent.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblPresent.Location = new System.Drawing.Point(125, 183);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(40, 15);
            this.lblPresent.TabIndex = 429;
            this.lblPresent.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.DarkGreen;
            this.label3.Location = new System.Drawing.Point(33, 183);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 15);
            this.label3.TabIndex = 428;
            this.label3.Text = "Present Days:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbGender
            // 
            this.pbGender.Location = new System.Drawing.Point(182, 36);
            this.pbGender.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.pbGender.Name = "pbGender";
            this.pbGender.Size = new System.Drawing.Size(32, 32);
            this.pbGender.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbGender.TabIndex = 426;
            this.pbGender.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.DarkRed;
            this.label8.Location = new System.Drawing.Point(64, 305);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(594, 15);
            this.label8.TabIndex = 324;
            this.label8.Text = "Note: You can mark attendance of only those learners whose fingerprint data are up" +
                "loaded to the server.";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.lblDate);
            this.panel1.Controls.Add(this.chkAutoVerify);
            this.panel1.Controls.Add(this.lblTime);
            this.panel1.Controls.Add(this.lblDevice);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnRefreshDevice);
            this.panel1.Location = new System.Drawing.Point(405, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(321, 296);
            this.panel1.TabIndex = 327;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtLog);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.groupBox1.Location = new System.Drawing.Point(11, 173);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 119);
            this.groupBox1.TabIndex = 433;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Message ";
            // 
            // lblDate
            // 
            this.lblDate.BackColor = System.Drawing.Color.Transparent;
            this.lblDate.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.ForeColor = System.Drawing.Color.DarkRed;
            this.lblDate.Location = new System.Drawing.Point(3, 5);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(312, 24);
            this.lblDate.TabIndex = 430;
            this.lblDate.Text = "Date";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Location = new System.Drawing.Point(58, 145);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(731, 328);
            this.panel3.TabIndex = 433;
            // 
            // FrmConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(846, 616);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConsole";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Learner Attendance System";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmConsole_FormClosing);
            this.Load += new System.EventHandler(this.FrmConsole_Load);
            this.Shown += new System.EventHandler(this.FrmConsole_Shown);
            this.SizeChanged += new System.EventHandler(this.FrmConsole_SizeChanged);
            this.cmsLog.ResumeLayout(false);
            this.cmsNotification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHandicapped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbGender)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Holds the components created in InitializeComponent; it is assigned there before
        /// anything is added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Constructor
        /// <summary>
        /// Any exception during construction shows a message box and ends the whole process, so a
        /// form that fails to build is never returned to the caller.
        /// </summary>
        public FrmConsole(FrmMain frmMain)
        {
            try
            {
                // This must run before anything touches a control, because every control field is
                // null until it has run.
                InitializeComponent();

                // Stored but not read anywhere else in this form.
                this.frmMain = frmMain;

                // Disabling illegal-thread calls
                CheckForIllegalCrossThreadCalls = false;

                //Create a new NBioAPI object.
                NBioAPI nbioAPI = new NBioAPI();

                // Create a new NBioAPI.Export object used to convert FIR data format.
                m_Export = new NBioAPI.Export(nbioAPI);

                NBioAPI.Type.WINDOW_OPTION windowOption = new NBioAPI.Type.WINDOW_OPTION();
                windowOption.Option2 = new NBioAPI.Type.WINDOW_OPTION_2();
            }
            catch (System.DllNotFoundException ex)
            {
                // DllNotFoundException means the native scanner library behind NBioAPI could not
                // be loaded, so the user is asked to install drivers before the process exits.
                MessageBox.Show("Please install fingerprint scanner drivers and then try again." + "\n" +
                                "Fingerprint scanner drivers are available for downloading on SOLAR." + "\n\n" +
                                ex.Message, Program.Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exit code -1 marks a missing native library; -2 below marks every other startup
                // failure, so the two causes can be told apart from outside.
                Environment.Exit(-1);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while starting " + Program.Title + ".\n\n" + ex.Message,
                                Program.Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-2);
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Prepares the capture window options for IdentifyUser's Capture call: a popup, invisible
        /// style with no fingerprint image, not topmost and without a welcome page, plus finger
        /// colours, enrollment flags and the target window.
        /// </summary>
        private void SetInitValue(NBioAPI.Type.WINDOW_OPTION m_WinOption)
        {
            m_WinOption.Option2 = new NBioAPI.Type.WINDOW_OPTION_2();
            // This plain assignment must come before the |= lines further down, because it
            // replaces whatever style bits were there before.
            m_WinOption.WindowStyle = (uint)NBioAPI.Type.WINDOW_STYLE.POPUP |	//Setting value(Default:POPUP)
                              (uint)NBioAPI.Type.WINDOW_STYLE.INVISIBLE;		//Hidden

            //For Finger Foreground color
            m_WinOption.Option2.FPForeColor[0] = System.Convert.ToByte("00", 16);
            // Each of the three colour channels is parsed from a two-digit hex string, so "00"
            // gives 0 for every foreground channel and "FF" gives 255 for every background
            // channel.
            m_WinOption.Option2.FPForeColor[1] = System.Convert.ToByte("00", 16);
            m_WinOption.Option2.FPForeColor[2] = System.Convert.ToByte("00", 16);

            //For Finger Background color
            m_WinOption.Option2.FPBackColor[0] = System.Convert.ToByte("FF", 16);
            m_WinOption.Option2.FPBackColor[1] = System.Convert.ToByte("FF", 16);
            m_WinOption.Option2.FPBackColor[2] = System.Convert.ToByte("FF", 16);

            //Window display options
            m_WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_FPIMG;
            // These flags are ORed onto the popup and invisible bits set above, so their order
            // among themselves does not matter.
            m_WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_TOPMOST;
            m_WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_WELCOME;

            //Do not enroll finger.
            //In case of that enrolling fingerprint, Value 1 is enabled.
            m_WinOption.Option2.DisableFingerForEnroll[0] = 0;//Thumb
            m_WinOption.Option2.DisableFingerForEnroll[1] = 0;//Index
            m_WinOption.Option2.DisableFingerForEnroll[2] = 0;//Middle
            m_WinOption.Option2.DisableFingerForEnroll[3] = 0;//Ring
            m_WinOption.Option2.DisableFingerForEnroll[4] = 0;//Little
            m_WinOption.Option2.DisableFingerForEnroll[5] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[6] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[7] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[8] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[9] = 0;
            // Passes pbVerify's native window handle to the library as the finger window. Reading
            // Handle forces the picture box's window to be created if it does not exist yet.
            m_WinOption.FingerWnd = this.pbVerify.Handle;
        }

        /// <summary>
        /// Runs before Shown, so the device scan happens before the server clock check. The timer
        /// is not running yet, which is why the date and time are written here directly.
        /// </summary>
        private void FrmConsole_Load(object sender, EventArgs e)
        {
            ClearFields();
            this.Text = Program.Title;
            // The format gives the full day name, the day without a leading zero, the full month
            // name and a four-digit year, all in the current culture; the time format is 12-hour,
            // such as 9:05:07 PM.
            lblDate.Text = DateTime.Now.ToString("dddd, d MMMM yyyy");
            lblTime.Text = DateTime.Now.ToString("h:mm:ss tt");
            fpScannerFound = FindDevice();
        }

        /// <summary>
        /// Fires every 1000 ms once FrmConsole_Shown enables the timer. The checkbox text follows
        /// whether a worker object exists, so it can differ from the checkbox state until
        /// RunWorkerCompleted clears the field.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            lblDate.Text = DateTime.Now.ToString("dddd, d MMMM yyyy");
            lblTime.Text = DateTime.Now.ToString("h:mm:ss tt");

            if (backgroundWorker == null)
                chkAutoVerify.Text = "Automatic Verification Disabled";
            else
                chkAutoVerify.Text = "Automatic Verification Enabled";
        }

        /// <summary>
        /// Gets the fingerprint's template.
        /// </summary>
        /// <returns>Table containing learners' record.</returns>
        private DataTable GetFPData()
        {
            // A new connection is made for each call. OleDbDataAdapter.Fill opens a closed
            // connection itself and closes it again afterwards, so no explicit Open is needed.
            OleDbConnection connection = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand command = new OleDbCommand();
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
            DataTable dataTable = new DataTable();

            try
            {
                // Two halves are joined with UNION ALL. Learners are joined through their finger
                // rows, course and batch, and a learner in several batches gives one row per batch
                // per finger. Employees get blank text and 0 ids in the same columns. Both halves
                // keep only uploaded templates with a non-zero server finger id. Sorting by
                // pklBatchId descending puts the employee rows, which carry 0, after learner rows
                // with a positive batch id, and IdentifyUser stops at the first row that matches.
                command.CommandText = "SELECT eflearnermaster.pklLearnerId, "
                                    + "eflearnermaster.vsCertName, "
                                    + "eflearnermaster.vsLearnerCode, "
                                    + "eflearnermaster.vsFormNo, "
                                    + "eflearnermaster.vsGender, "
                                    + "eflearnermaster.vsPhysically_Ch, "
                                    + "efcoursemaster.pklCourseId, "
                                    + "efcoursemaster.vsCourseName, "
                                    + "efBatchDtls.pklBatchId, "
                                    + "efBatchDtls.vsBatchName  AS vsBatchName, "
                                    + "eflearnerfingerdtls.fklFingerId, "
                                    + "eflearnerfingerdtls.vsFPData, "
                                    + "eflearnerfingerdtls.lSolarLearnerFingerId, "
                                    + "eflearnerfingerdtls.bUploaded, "
                                    + "eflearnerfingerdtls.vsPersonRole, "
                                    + "eflearnercoursedtls.vsLearnerExam, "
                                    + "eflearnermaster.LearningStartDate AS dtStartDate, "
                                    + "eflearnermaster.LearningEndDate AS dtEndDate "
                                    + "FROM (eflearnermaster "
                                    + "INNER JOIN eflearnerfingerdtls "
                                    + "ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId "
                                    + "AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole1)) "
                                    + "INNER JOIN (efcoursemaster "
                                    + "INNER JOIN (efBatchDtls "
                                    + "INNER JOIN eflearnercoursedtls ON efBatchDtls.pklBatchId = eflearnercoursedtls.fklBatchId) "
                                    + "ON efcoursemaster.pklCourseId = efBatchDtls.fklCourseId) "
                                    + "ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId "
                                    + "WHERE (((eflearnerfingerdtls.lSolarLearnerFingerId) IS NOT NULL AND (eflearnerfingerdtls.lSolarLearnerFingerId)<>0) "
                                    + "AND ((eflearnerfingerdtls.bUploaded)=TRUE)) "
                                    + "UNION ALL "
                                    + "SELECT efemployeemaster.pklemployeeid AS pklLearnerId, "
                                    + "efemployeemaster.vsHRName AS vsCertName, "
                                    + "efemployeemaster.pklemployeeid AS vsLearnerCode, "
                                    + "'' AS vsFormNo, "
                                    + "'' AS vsGender, "
                                    + "'' AS vsPhysically_Ch, "
                                    + "0 AS pklCourseId, "
                                    + "'' AS vsCourseName, "
                                    + "0 AS pklBatchId, "
                                    + "'' AS vsBatchName, "
                                    + "eflearnerfingerdtls.fklFingerId, "
                                    + "eflearnerfingerdtls.vsFPData, "
                                    + "eflearnerfingerdtls.lSolarLearnerFingerId, "
                                    + "eflearnerfingerdtls.bUploaded, "
                                    + "eflearnerfingerdtls.vsPersonRole, "
                                    + "'' AS vsLearnerExam, '' AS dtStartDate, '' AS dtEndDate  "
                                    + "FROM efemployeemaster "
                                    + "INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole2) "
                                    + "WHERE (((eflearnerfingerdtls.lSolarLearnerFingerId) IS NOT NULL AND (eflearnerfingerdtls.lSolarLearnerFingerId)<>0) "
                                    + "AND ((eflearnerfingerdtls.bUploaded)=TRUE))   "
                                    + "ORDER BY pklBatchId DESC ";

                // OleDb binds parameters by position, not by name, so these two must be added in
                // the order their placeholders appear: the learner role first, then the employee
                // role.
                command.Parameters.AddWithValue("@vsPersonRole1", PersonType.Learner.ToString());
                command.Parameters.AddWithValue("@vsPersonRole2", PersonType.Employee.ToString());
                command.Connection = connection;
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill(dataTable);

                return dataTable;
            }
            catch
            {
                // Rethrowing keeps the original stack trace; IdentifyUser catches it and shows the
                // message in the log.
                throw;
            }
            finally
            {
                // Fill has normally closed the connection already; the check covers a connection
                // left open by a failure.
                if (connection.State != ConnectionState.Closed)
                    connection.Close();

                connection.Dispose();
                command.Dispose();
                dataAdapter.Dispose();
            }
        }

        /// <summary>
        /// Rescans for a device and then reapplies the checkbox state. Changing Checked fires
        /// chkAutoVerify_CheckedChanged, which starts or cancels the worker.
        /// </summary>
        private void btnRefreshDevice_Click(object sender, EventArgs e)
        {
            fpScannerFound = FindDevice();
            ToggleAutoVerification();
        }

        /// <summary>
        /// Worker thread
        /// </summary>
        /// <param name="sender">The background worker.</param>
        /// <param name="e">Used to report cancellation.</param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread and uses its own NBioAPI instance, separate from the
            // one IdentifyUser creates on the UI thread.
            bool capturedFinger = false;

            //Create a new NBioAPI object.
            NBioAPI nbioAPI = new NBioAPI();

            // The outer loop ends only through the cancellation return below or through an
            // exception escaping to RunWorkerCompleted as e.Error.
            while (true)
            {
                //wait until a finger is put to the scanner or cancellation is requested
                while (!capturedFinger && !backgroundWorker.CancellationPending)
                {
                    try
                    {
                        // The device is opened again on every polling pass. An exception from
                        // OpenDevice or CheckFinger is swallowed, so the loop keeps polling until
                        // a finger is reported or cancellation is requested.
                        nbioAPI.OpenDevice(NBioAPI.Type.DEVICE_ID.AUTO);

                        //check finger event
                        nbioAPI.CheckFinger(out capturedFinger);
                    }
                    catch
                    {
                    }
                }

                //if cancellation has been requested
                if (backgroundWorker.CancellationPending)
                {
                    // Cancellation is seen only between identifications. A running IdentifyUser,
                    // including its 30 s capture, finishes first. The device is released.
                    nbioAPI.CloseDevice(NBioAPI.Type.DEVICE_ID.AUTO);
                    // Releases this thread's library instance before the worker reports
                    // completion.
                    nbioAPI.Dispose();
                    // Marks the result as cancelled; RunWorkerCompleted only looks at e.Error, so
                    // a cancelled run just clears the field.
                    e.Cancel = true;
                    return;
                }

                //check if finger has been put to the scanner
                if (capturedFinger)
                {
                    // The finger detected here only triggers IdentifyUser, which opens the device
                    // again and captures its own sample. It runs on the UI thread, which owns the
                    // controls it writes.
                    Invoke((MethodInvoker)IdentifyUser);
                    // Invoke is synchronous, so this line runs only after IdentifyUser has
                    // returned. If the finger is still on the scanner, the next CheckFinger can
                    // report it again and start another identification.
                    capturedFinger = false;
                }
            }
        }

        /// <summary>
        /// Clears the attendance details.
        /// </summary>
        private void ClearAttendanceDetails()
        {
            // Resets the present and absent counters to the designer's initial "0". It is used for
            // employees, for cleared fields and when the attendance count fails.
            lblPresent.Text = "0";
            lblAbsent.Text = "0";
        }

        /// <summary>
        /// Changes the attendance status.
        /// </summary>
        /// <param name="learnerId">Primary key of eflearnermaster.</param>
        /// <param name="fingerId">Primary key of eflearnerfingerdtls.</param>
        /// <param name="solarLearnerFingerId">Primary key of efSolarLearnerFingerDtls.</param>
        /// <param name="personType">Enum eg: Learner or Employee</param>
        private void SaveAttendance(string learnerId, string fingerId, string solarLearnerFingerId, PersonType personType)
        {
            // The count, the insert or update-plus-insert, and the finger flag all run in one
            // transaction, so a failure in any step rolls back every step. Trace for one person on
            // one day: the first scan inserts a CheckIn row. The second finds that CheckIn,
            // updates no rows because no CheckOut exists yet, and inserts a CheckOut. The third
            // turns that CheckOut into '-' and inserts a new one, so only the latest scan keeps
            // the CheckOut status.
            OleDbConnection connection = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand command = new OleDbCommand();
            OleDbTransaction transaction = null;

            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();

                #region Insert entry for Check-In or Check-Out
                // DateValue(...) = Date() compares the stored day with the machine's current day,
                // so the result depends on the local clock that FrmConsole_Shown checks. The
                // status is written into the SQL as the enum member's name.
                command.CommandText = "SELECT Count(pklLearnerAttendanceId) "
                                    + "FROM eflearnerattendancedtls "
                                    + "WHERE DateValue(dtAttendanceDate)= Date() "
                                    + "AND vsStatus = '" + Slots.CheckIn.ToString() + "' "
                                    + "AND fklLearnerId = @fklLearnerId "
                                    + "AND vsPersonRole = @vsPersonRole";
                // Positional binding again: the learner id comes first and the role second,
                // matching the order of the placeholders in the SQL.
                command.Parameters.AddWithValue("@fklLearnerId", learnerId);
                command.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                command.Connection = connection;
                command.Transaction = transaction;

                // ExecuteScalar returns the single COUNT value, which is never null, so the
                // conversion only has to handle a number.
                Int32 count = Convert.ToInt32(command.ExecuteScalar());
                // The command is disposed and replaced for each statement; the finally block
                // disposes whichever command is current at that point.
                command.Dispose();

                if (count <= 0)
                {
                    command = new OleDbCommand();
                    // NOW() stores the full timestamp, while the checks above use only its date
                    // part. The seven parameters must be added in the same order as the VALUES
                    // list.
                    command.CommandText = "INSERT INTO eflearnerattendancedtls (fklLearnerId, fklFingerId, dtAttendanceDate, vsStatus, lSolarLearnerFingerId, vsMode, vsPersonRole) "
                                        + "VALUES (@fklLearnerId, @fklFingerId, NOW(), @vsStatus, @lSolarLearnerFingerId, @vsMode, @vsPersonRole)";
                    command.Parameters.AddWithValue("@fklLearnerId", learnerId);
                    command.Parameters.AddWithValue("@fklFingerId", fingerId);
                    command.Parameters.AddWithValue("@vsStatus", Slots.CheckIn.ToString());
                    command.Parameters.AddWithValue("@lSolarLearnerFingerId", solarLearnerFingerId);
                    command.Parameters.AddWithValue("@vsMode", "FPScan");
                    command.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                    command.Connection = connection;
                    command.Transaction = transaction;

                    command.ExecuteNonQuery();
                    command.Dispose();
                }
                else
                {
                    command = new OleDbCommand();
                    // Earlier CheckOut rows for today are overwritten with '-' so that only the
                    // row inserted next carries the CheckOut status.
                    command.CommandText = "UPDATE eflearnerattendancedtls "
                                        + "SET vsStatus = '-' "
                                        + "WHERE fklLearnerId = @fklLearnerId "
                                        + "AND vsPersonRole = @vsPersonRole "
                                        + "AND vsStatus = '" + Slots.CheckOut.ToString() + "' "
                                        + "AND DateValue(dtAttendanceDate)= Date()";
                    command.Parameters.AddWithValue("@fklLearnerId", learnerId);
                    command.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                    command.Connection = connection;
                    command.Transaction = transaction;

                    command.ExecuteNonQuery();
                    command.Dispose();

                    command = new OleDbCommand();
                    command.CommandText = "INSERT INTO eflearnerattendancedtls (fklLearnerId, fklFingerId, dtAttendanceDate, vsStatus, lSolarLearnerFingerId, vsMode, vsPersonRole) "
                                        + "VALUES (@fklLearnerId, @fklFingerId, NOW(), @vsStatus, @lSolarLearnerFingerId, @vsMode, @vsPersonRole)";
                    command.Parameters.AddWithValue("@fklLearnerId", learnerId);
                    command.Parameters.AddWithValue("@fklFingerId", fingerId);
                    command.Parameters.AddWithValue("@vsStatus", Slots.CheckOut.ToString());
                    command.Parameters.AddWithValue("@lSolarLearnerFingerId", solarLearnerFingerId);
                    command.Parameters.AddWithValue("@vsMode", "FPScan");
                    command.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                    command.Connection = connection;
                    command.Transaction = transaction;

                    command.ExecuteNonQuery();
                    command.Dispose();
                }
                #endregion

                command = new OleDbCommand();
                // Flags the specific finger template that matched, identified by learner, finger
                // and role.
                command.CommandText = "UPDATE eflearnerfingerdtls "
                                    + "SET bUsedForAttendance = TRUE "
                                    + "WHERE fklLearnerId = @fklLearnerId "
                                    + "AND fklFingerId = @fklFingerId "
                                    + "AND vsPersonRole = @vsPersonRole";
                command.Parameters.AddWithValue("@fklLearnerId", learnerId);
                command.Parameters.AddWithValue("@fklFingerId", fingerId);
                command.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                command.Connection = connection;
                command.Transaction = transaction;
                command.ExecuteNonQuery();

                // Committed only after all statements have succeeded; nothing is visible to other
                // connections before this point.
                transaction.Commit();
            }
            catch (Exception)
            {
                // If Open or BeginTransaction throws, the transaction is still null, so the
                // exception is rethrown with nothing to roll back.
                if (transaction != null)
                    transaction.Rollback();
                throw;
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                    connection.Close();

                if (transaction != null)
                    transaction.Dispose();

                command.Dispose();
                connection.Dispose();
            }
        }

        private void FrmConsole_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The field order and the 16-bit sizes follow the Win32 SYSTEMTIME layout, because the
        /// struct is passed by reference to SetSystemTime; reordering the fields would corrupt the
        /// time that is set.
        /// </summary>
        public struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        };
        /// <summary>
        /// SetSystemTime expects UTC, which is why SetSystemDateTime converts before calling it. It
        /// returns false when the process lacks the right to change the system time.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool Win32SetSystemTime(ref SystemTime sysTime);

        /// <summary>
        /// Searches for biometric device.
        /// </summary>
        /// <returns><b>True</b> if biometric device is found else <b>false</b>.</returns>
        private bool FindDevice()
        {
            // A new library instance is used for this scan only, so enumeration needs no device to
            // be open.
            NBioAPI nBioAPI = new NBioAPI();

            uint deviceCount;

            short[] deviceIDList;

            // Returns the device count, the id list and the extended info array, which is stored
            // in m_DeviceInfoEx.
            uint retValue = nBioAPI.EnumerateDevice(out deviceCount, out deviceIDList, out m_DeviceInfoEx);

            // On an enumeration error the user gets a message box and lblDevice is left as it was,
            // so it may still show an earlier device name.
            if (retValue != NBioAPI.Error.NONE)
            {
                MessageBox.Show("An error occurred while scanning for biometric devices.\n\n"
                                                + NBioAPI.Error.GetErrorDescription(retValue) + " [" + retValue + "]",
                                                Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else if (deviceCount == 0)
            {
                lblDevice.Text = "No device found.";
                lblDevice.ForeColor = Color.Red;
                return false;
            }

            // Only the first device's name is shown even when several are attached; the capture
            // code opens DEVICE_ID.AUTO rather than a specific id.
            lblDevice.Text = m_DeviceInfoEx[0].Name;
            lblDevice.ForeColor = Color.Navy;
            return true;
        }

        /// <summary>
        /// Loads a copy of the picture so that the file is not kept locked.
        /// </summary>
        /// <param name="path">Path of the picture.</param>
        /// <returns>The loaded picture, or null if it could not be loaded.</returns>
        public System.Drawing.Bitmap LoadBitmap(string path)
        {
            Bitmap map;//create a picture

            try
            {
                using (Bitmap temp = new Bitmap(path))//the file stays locked while this bitmap is open
                {
                    map = new Bitmap(temp);//copy, so the file lock can be released.
                }
                return map;
            }
            catch
            {
                // Any failure, such as a missing or unreadable file, gives null, so picPhoto is
                // left blank rather than the call throwing.
                return null;
            }
        }

        /// <summary>
        /// Setting Checked fires CheckedChanged only when the value actually changes, so calling
        /// this while the box is already ticked and a scanner is present does not start a second
        /// worker.
        /// </summary>
        private void ToggleAutoVerification()
        {
            chkAutoVerify.Enabled = fpScannerFound;
            chkAutoVerify.Checked = fpScannerFound;
            chkAutoVerify.Text = fpScannerFound ? "Automatic Verification Enabled" : "Automatic Verification Disabled";

            //To clear the fields if auto verify is disabled
            if (!fpScannerFound)
            {
                // With no scanner, the person details and the log are cleared along with the
                // checkbox.
                ClearFields();
                txtLog.Text = string.Empty;
            }
        }

        /// <summary>
        /// Convertes the HFIR type FIR data to ISO string.
        /// </summary>
        /// <param name="capturedFIR">Captured HFIR type FIR data.</param>
        /// <param name="returnCode">Return Code.</param>
        /// <param name="isoFir">out = ISO string of converted FIR.</param>
        private void ConvertFirToIso(NBioAPI.Type.HFIR capturedFIR, out uint returnCode, out string isoFir)
        {
            // Defaults to return code 0 and an empty string, so a successful export that holds no
            // finger or no sample still returns 0 with an empty string.
            returnCode = 0;
            isoFir = "";

            NBioAPI.Export.EXPORT_DATA exportData;

            // These flags must match the ones in ConvertIsoStringToFir so that a string produced
            // here can be read back there.
            NBioAPI.Type.MINCONV_DATA_TYPE dataType = NBioAPI.Type.MINCONV_DATA_TYPE.ISO_HEADER | NBioAPI.Type.MINCONV_DATA_TYPE.ISO_RECORD_TYPE;

            uint ret = m_Export.NBioBSPToFDx(capturedFIR, out exportData, dataType);

            if (ret != NBioAPI.Error.NONE)
            {
                returnCode = ret;
                isoFir = "";
            }
            else
            {
                // Only the first template of the first finger is encoded; any further fingers or
                // samples are dropped.
                if (exportData.FingerNum > 0 && exportData.SamplesPerFinger > 0)
                {
                    //Converted Base64 data for sample.
                    isoFir = System.Convert.ToBase64String(exportData.FingerData[0].Template[0].Data, 0,
                                                         exportData.FingerData[0].Template[0].Data.Length,
                                                         Base64FormattingOptions.None);
                }
            }
        }

        /// <summary>
        /// Converts the ISO string to HFIR type FIR data.
        /// </summary>
        /// <param name="isoFir">ISO string of FIR to be converted.</param>
        /// <param name="returnCode">Return Code.</param>
        /// <param name="processedFIR">out = HFIR type of converted FIR data.</param>
        private void ConvertIsoStringToFir(string isoFir, out uint returnCode, out NBioAPI.Type.HFIR processedFIR)
        {
            // A string that is not valid Base64 makes FromBase64String throw FormatException,
            // which this method does not catch, so it reaches IdentifyUser's loop.
            returnCode = 0;

            // Base64 class is declared in System namespace
            byte[] bIsoData = System.Convert.FromBase64String(isoFir);
            // The whole decoded length is passed as the record size.
            uint u512Count = (uint)bIsoData.Length;

            NBioAPI.Type.MINCONV_DATA_TYPE dataType = NBioAPI.Type.MINCONV_DATA_TYPE.ISO_HEADER |
                                                      NBioAPI.Type.MINCONV_DATA_TYPE.ISO_RECORD_TYPE;

            // The FIR is built for the VERIFY purpose, which is how IdentifyUser uses it in
            // VerifyMatch. The library's status is returned in returnCode.
            returnCode = m_Export.FDxToNBioBSPEx(bIsoData, u512Count, dataType,
                                                           NBioAPI.Type.FIR_PURPOSE.VERIFY,
                                                           out processedFIR);
        }

        /// <summary>
        /// Shows the form and restores it from a minimised state, with layout suspended so both
        /// changes take effect in one pass.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.SuspendLayout();

            Show();
            this.WindowState = FormWindowState.Normal;

            this.ResumeLayout(true);
        }

        /// <summary>
        /// Retrieves attendance marked for learner in selected batch.
        /// </summary>
        /// <param name="learnerId">Primary key of eflearnermaster.</param>
        /// <param name="batchId">Primary key of efbatchdtls.</param>
        /// <returns>Table containing attendance details.</returns>
        public DataTable GetLearnerAttendance(string learnerId, string batchId)
        {
            // The connection is never opened here; Fill opens and closes it.
            OleDbConnection connection = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand command = new OleDbCommand();

            try
            {
                // DISTINCT over the attendance day means several scans on one day give a single
                // row, and the rows come back in ascending day order; ShowLearnerAttendanceStatus
                // depends on both. The join matches attendance rows on learner and role only, so
                // the batch id filters the enrollment row and not the attendance rows.
                command = new OleDbCommand("SELECT DISTINCT eflearnercoursedtls.fklLearnerId, eflearnercoursedtls.fklBatchId, DateValue(eflearnerattendancedtls.dtAttendanceDate) AS AttendanceDate, eflearnerattendancedtls.vsPersonRole FROM eflearnercoursedtls INNER JOIN eflearnerattendancedtls ON (eflearnercoursedtls.fklLearnerId = eflearnerattendancedtls.fklLearnerId AND eflearnerattendancedtls.vsPersonRole = @vsPersonRole) WHERE eflearnercoursedtls.fklBatchId = @fklBatchId AND eflearnercoursedtls.fklLearnerId = @fklLearnerId ORDER BY DateValue(eflearnerattendancedtls.dtAttendanceDate)", connection);
                // Added first because @vsPersonRole appears first in the SQL, inside the JOIN
                // clause, ahead of the batch and learner placeholders in the WHERE clause.
                command.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                command.Parameters.AddWithValue("@fklBatchId", batchId);
                command.Parameters.AddWithValue("@fklLearnerId", learnerId);

                OleDbDataAdapter da = new OleDbDataAdapter(command);
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);

                return dataTable;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Starts a background thread with support for cancellation.
        /// </summary>
        private void StartBackgroundThread()
        {
            // The null check keeps at most one worker object alive; a new one can start only after
            // RunWorkerCompleted has cleared the field.
            if (backgroundWorker == null)
            {
                backgroundWorker = new BackgroundWorker();
                //Define the method for worker thread
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                // The worker is created on the UI thread, so RunWorkerCompleted is raised back on
                // that thread and can touch controls directly.
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

                //Add support for cancellation
                backgroundWorker.WorkerSupportsCancellation = true;

                // DoWork begins on a pool thread and this call returns at once.
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Trace: with the server at 10:42 and the local clock at 10:45, the hours match and the
        /// minutes differ, so the clock is set from the server. With the local clock at 11:02 the
        /// hours differ and the form closes. Only the hour and minute fields are compared. A 404 or
        /// any other non-200 status also closes the form.
        /// </summary>
        private void FrmConsole_Shown(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToDateTime(null) gives DateTime.MinValue, which is only a starting value
                // and is replaced when the server answers.
                DateTime dtServerDate = Convert.ToDateTime(null);
                RestClient restApi = new RestClient();
                restApi.EndPoint = Program.restAPIUrl + "serverDateTime";
                restApi.Method = HttpVerb.GET;

                string response = "";
                response = restApi.MakeRequest();
                if (restApi.statusCode == 200)
                {
                    // The response is parsed with the current culture; text that cannot be parsed
                    // throws, and the catch below closes the form.
                    dtServerDate = Convert.ToDateTime(response);

                    int systemHour = dtServerDate.Hour;
                    int currentHour = DateTime.Now.Hour;

                    int systemMinute = dtServerDate.Minute;
                    int currentMinute = DateTime.Now.Minute;

                    if (systemHour != currentHour)
                    {
                        MessageBox.Show("Please set your system DateTime correctly.", Program.Title);
                        this.Close();
                        return;
                    }
                    else if (systemHour == currentHour)
                    {
                        if (systemMinute != currentMinute)
                        {

                            SetSystemDateTime(dtServerDate);

                        }
                    }
                }
                else if (restApi.statusCode == 404)
                {
                    // A 404 shows the status message from the REST client and closes the form.
                    MessageBox.Show(restApi.statusMessage, Program.Title);
                    this.Close();
                    return;
                }
                else
                {
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while fetching datetime. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    this.Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Resets the cursor before the message box, then closes the form the same way as
                // the other failure paths.
                Cursor = Cursors.Default;
                MessageBox.Show("Problem in fetching server datetime." + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }

            // Reached only when the clock check passed; each failure path returns before this, so
            // the timer and automatic verification never start after a failure.
            timer1.Enabled = true;
            ToggleAutoVerification();
        }

        /// <summary>
        /// Compares the finger and if matches update the attendance.
        /// </summary>
        private void IdentifyUser()
        {
            // Serialises identification between the worker's calls and any other caller such as
            // btnVerify_Click. Both run it on the UI thread, which owns the controls it writes.
            lock (this)
            {
                // Disabled while a capture is in progress so that FindDevice cannot run in the
                // middle of it; the finally block enables it again on every path.
                btnRefreshDevice.Enabled = false;

                //Create a new NBioAPI object.
                NBioAPI nbioAPI = new NBioAPI();
                NBioAPI.Type.WINDOW_OPTION WinOption = new NBioAPI.Type.WINDOW_OPTION();  //To set mode value of the Capture event.

                // Rebinding the shared exporter to this call's instance means
                // ConvertIsoStringToFir works with the same instance that VerifyMatch uses here;
                // that instance is disposed in the finally block.
                m_Export = new NBioAPI.Export(nbioAPI);	//Create a new NBioAPI.Export object used to convert FIR data format.

                NBioAPI.Type.HFIR hCapturedFIR = null;	//Captured FIR handle

                DataTable dtFPData = new DataTable();
                NBioAPI.Type.HFIR hCompareFIR = null;
                bool isVerified = false;

                NBioAPI.Type.FIR_PAYLOAD payload = new NBioAPI.Type.FIR_PAYLOAD();
                bool isLearnerVerified = false;

                NBioAPI.Type.INIT_INFO_0 _initInfo;
                uint result;
                try
                {
                    // The enroll image quality is raised to 65 when the settings can be read. Any
                    // failure here is ignored and the capture goes ahead with the library's
                    // current settings.
                    result = nbioAPI.GetInitInfo(out _initInfo);
                    if (result == NBioAPI.Error.NONE)
                    {
                        _initInfo.EnrollImageQuality = 65;
                        result = nbioAPI.SetInitInfo(_initInfo);
                    }
                }
                catch
                {
                }

                try
                {
                    SetInitValue(WinOption);

                    // An already opened device counts as success. Any other error is written to
                    // the log and the method returns, and the finally block still clears the
                    // fields and releases resources.
                    uint ret = nbioAPI.OpenDevice(NBioAPI.Type.DEVICE_ID.AUTO);

                    if (ret != NBioAPI.Error.NONE && ret != NBioAPI.Error.DEVICE_ALREADY_OPENED)
                    {
                        DisplayErrorMessage("An error occurred while opening the device. ", ret);
                        return;
                    }

                    // The timeout is in milliseconds, so the user has 30 seconds to present a
                    // finger; a timeout comes back as an error and is logged.
                    ret = nbioAPI.Capture(out hCapturedFIR, 30000, WinOption);

                    if (ret != NBioAPI.Error.NONE)
                    {
                        DisplayErrorMessage("An error occurred while capturing fingerprint. ", ret);
                        return;
                    }

                    //Close the device.
                    nbioAPI.CloseDevice(NBioAPI.Type.DEVICE_ID.AUTO);

                    try
                    {
                        // The templates are read again on every identification, so rows uploaded
                        // since the last scan are included; the cost grows with the number of
                        // stored templates.
                        dtFPData = GetFPData();
                    }
                    catch (Exception ex)
                    {
                        DisplayErrorMessage("An error occurred while retrieving saved fingerprint data. " + ex.Message);
                        return;
                    }

                    int currentRow = 0;

                    // A linear search that stops at the first matching row, so the query's ORDER
                    // BY decides which row wins when the same finger is stored more than once.
                    foreach (DataRow dataRow in dtFPData.Rows)
                    {
                        string fpData = dataRow["vsFPData"].ToString();
                        // The previous row's FIR is released before the next one replaces it.
                        if (hCompareFIR != null)
                            hCompareFIR.Dispose();
                        // Each stored ISO string is converted to a FIR handle and then compared
                        // with the captured sample; a string that is not Base64 throws out of the
                        // loop, and the finally block still runs.
                        ConvertIsoStringToFir(fpData, out result, out hCompareFIR);

                        //Verify the two FIR.
                        nbioAPI.VerifyMatch(hCapturedFIR, hCompareFIR, out isVerified, payload);

                        //learners identification
                        if (isVerified)
                        {
                            txtLog.Text = string.Empty;
                            // Set before any details are shown so that the finally block leaves
                            // them on screen, including the path where the date-range check fails.
                            isLearnerVerified = true;
                            try
                            {
                                string learnerId = dataRow["pklLearnerId"].ToString();
                                string fingerId = dataRow["fklFingerId"].ToString();
                                string solarLearnerFingerId = dataRow["lSolarLearnerFingerId"].ToString();

                                PersonType personType = PersonType.Learner;

                                lblName.Text = dataRow["vsCertName"].ToString();

                                // The role is compared without regard to case; any role other than
                                // the learner role is treated as an employee.
                                if (dataRow["vsPersonRole"].ToString().ToLower().Equals(PersonType.Learner.ToString().ToLower()))
                                {
                                    string formNo = dataRow["vsFormNo"].ToString();
                                    string courseId = dataRow["pklCourseId"].ToString();
                                    string strBatchId = dataRow["pklBatchId"].ToString();
                                    string learnerExam = dataRow["vsLearnerExam"].ToString();
                                    // Start and end dates are only converted for learner rows. A
                                    // DBNull value throws InvalidCastException, which the catch
                                    // below reports as an error while saving attendance.
                                    DateTime startDate = Convert.ToDateTime(dataRow["dtStartDate"]);
                                    DateTime endDate = Convert.ToDateTime(dataRow["dtEndDate"]);

                                    personType = PersonType.Learner;

                                    //Learner details
                                    lblLearnerCode.Text = dataRow["vsLearnerCode"].ToString();
                                    lblFormNo.Text = formNo;
                                    lblCourse.Text = dataRow["vsCourseName"].ToString();
                                    lblBatch.Text = dataRow["vsBatchName"].ToString();

                                    // The photo path is built from the startup folder, course,
                                    // batch and form number; for example course 7, batch 12 and
                                    // form 345 give ...\7\12\Photo\345.jpg.
                                    string photo = Application.StartupPath + "\\" + courseId + "\\" + strBatchId + "\\Photo\\" + formNo + ".jpg";

                                    if (File.Exists(photo))
                                        picPhoto.Image = LoadBitmap(photo);
                                    else
                                        picPhoto.Image = Properties.Resources.notExists_photo;

                                    // An empty or null gender clears the icon; the text "male", in
                                    // any case and with spaces trimmed, shows the male icon; any
                                    // other non-empty value shows the female icon. For example,
                                    // "MALE " shows the male icon.
                                    if (dataRow["vsGender"] == DBNull.Value || dataRow["vsGender"].ToString().Trim().Length < 1)
                                    {
                                        pbGender.Image = null;
                                        toolTip1.SetToolTip(pbGender, "");
                                    }
                                    else if (dataRow["vsGender"].ToString().Trim().ToLower().Equals("male"))
                                    {
                                        pbGender.Image = Properties.Resources.Male;
                                        toolTip1.SetToolTip(pbGender, dataRow["vsGender"].ToString().Trim());
                                    }
                                    else
                                    {
                                        pbGender.Image = Properties.Resources.Female;
                                        toolTip1.SetToolTip(pbGender, dataRow["vsGender"].ToString().Trim());
                                    }

                                    // Any non-empty text shows the icon, with the trimmed text as
                                    // its tooltip; an empty value clears both the icon and the
                                    // tooltip.
                                    string isHandicapped = Convert.ToString(dataRow["vsPhysically_Ch"]);
                                    if (isHandicapped == null || isHandicapped.Trim().Length < 1)
                                    {
                                        pbHandicapped.Image = null;
                                        toolTip1.SetToolTip(pbHandicapped, "");
                                    }
                                    else
                                    {
                                        pbHandicapped.Image = Properties.Resources.Handicapped;
                                        toolTip1.SetToolTip(pbHandicapped, isHandicapped.Trim());
                                    }

                                    // The counts are shown before the date-range check, so a
                                    // learner outside the range still sees their present and
                                    // absent days.
                                    ShowLearnerAttendanceStatus(learnerId, strBatchId, learnerExam, startDate, endDate);

                                    //check for date range
                                    //if current date is not between the training start and end date
                                    if (!IsTodayBetweenBatchDuration(learnerId))
                                    {
                                        // Attendance is not saved on this path. The return inside
                                        // the try still runs the finally block, which keeps the
                                        // details because a match was found.
                                        txtLog.Text = "The fingerprint matched but System Date does not fall between Learning Start Date and Learning End Date. You may download Learner Data from Bizclient to get the latest Learning Start Date and Learning End Date for this learner.";
                                        PlayBeep(Beeps.Error);
                                        return;
                                    }
                                }
                                else
                                {
                                    // Employee rows carry blank course fields, so the learner-only
                                    // labels, icons and counters are reset instead of being filled
                                    // in.
                                    personType = PersonType.Employee;

                                    //Learner details
                                    lblLearnerCode.Text = "";
                                    lblFormNo.Text = "";
                                    lblCourse.Text = "";
                                    lblBatch.Text = "";

                                    picPhoto.Image = Properties.Resources.notExists_photo;
                                    pbGender.Image = null;
                                    toolTip1.SetToolTip(pbGender, "");
                                    pbHandicapped.Image = null;
                                    toolTip1.SetToolTip(pbHandicapped, "");

                                    ClearAttendanceDetails();
                                }

                                // A failure here is shown in the log, and the person's details
                                // stay on screen because a match was already recorded in
                                // isLearnerVerified.
                                SaveAttendance(learnerId, fingerId, solarLearnerFingerId, personType);

                                PlayBeep(Beeps.Verified);
                            }
                            catch (Exception ex)
                            {
                                DisplayErrorMessage("An error occurred while saving attendance. " + ex.Message);
                            }

                            // Returns after the first matching row whether saving succeeded or
                            // failed, so no further templates are compared.
                            return;
                        }
                        else
                            currentRow++;
                    }

                    //invalid finger has been put
                    txtLog.Text = "The fingerprint does not match.";
                    // Reached only when no row matched, or when there were no rows at all.
                    ClearFields();

                    PlayBeep(Beeps.NotVerified);
                }
                finally
                {
                    // Person details are kept only after a match; every error and no-match path
                    // leaves the display empty.
                    if (!isLearnerVerified)
                        ClearFields();

                    nbioAPI.Dispose();

                    if (hCapturedFIR != null)
                        hCapturedFIR.Dispose();

                    if (dtFPData != null)
                        dtFPData.Dispose();

                    if (hCompareFIR != null)
                        hCompareFIR.Dispose();

                    btnRefreshDevice.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Determines whether day selected is between or equal to batch duration.
        /// </summary>
        /// <param name="learnerId">PK of eflearnermaster</param>
        /// <returns>
        ///   <c>true</c> if [is today between batch duration] [the specified learner id]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsTodayBetweenBatchDuration(string learnerId)
        {
            // Counts the learner's enrollments while today falls between the learner's own start
            // and end dates. BETWEEN includes both ends, so a scan on the end date passes.
            // ShowLearnerAttendanceStatus, by contrast, treats the end date as excluded.
            OleDbConnection connection = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand command = new OleDbCommand();

            try
            {
                // The connection is new, so it is always opened here; ExecuteScalar needs an open
                // connection.
                if (connection.State != ConnectionState.Open)
                    connection.Open();

                command.CommandText = "SELECT COUNT(eflearnercoursedtls.fklBatchId) AS BatchCount "
                                    + "FROM eflearnermaster INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId "
                                    + "WHERE eflearnercoursedtls.fklLearnerId = @fklLearnerId "
                                    + "AND DATE() BETWEEN DateValue(eflearnermaster.LearningStartDate) AND DateValue(eflearnermaster.LearningEndDate);";
                command.Parameters.AddWithValue("@fklLearnerId", learnerId);
                command.Connection = connection;

                // COUNT always returns a number, so the conversion cannot meet a null value.
                int batchCount = Convert.ToInt32(command.ExecuteScalar());

                if (batchCount > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                    connection.Close();

                connection.Dispose();
                command.Dispose();
            }
        }

        /// <summary>
        /// Console.Beep blocks until the tone ends, and this runs on the UI thread, so the form
        /// pauses: 400 ms for a match and 900 ms for the five alternating tones of a mismatch.
        /// </summary>
        private void PlayBeep(Beeps beep)
        {
            switch (beep)
            {
                case Beeps.Verified:
                    Console.Beep(2000, 400);
                    break;
                case Beeps.NotVerified:
                    Console.Beep(4000, 200);
                    Console.Beep(2000, 200);
                    Console.Beep(4000, 200);
                    Console.Beep(2000, 200);
                    Console.Beep(4000, 100);
                    break;
                case Beeps.Error:
                    // Five steps of 1000 Hz, from 1000 to 5000 Hz, at 100 ms each make a 500 ms
                    // rising sweep for errors.
                    for (int freq = 1000; freq <= 5000; freq += 1000)
                        Console.Beep(freq, 100);
                    break;
            }
        }

        /// <summary>
        /// Resets the person details, all four pictures, the tooltips and the counters. The log
        /// text and the device label are left unchanged.
        /// </summary>
        private void ClearFields()
        {
            lblName.Text = "";
            lblLearnerCode.Text = "";
            lblFormNo.Text = "";
            lblCourse.Text = "";
            lblBatch.Text = "";

            picPhoto.Image = null;
            pbVerify.Image = null;
            pbGender.Image = null;
            toolTip1.SetToolTip(pbGender, "");
            pbHandicapped.Image = null;
            toolTip1.SetToolTip(pbHandicapped, "");

            ClearAttendanceDetails();
        }

        /// <summary>
        /// Shows the error message in Log Window.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="ret">Return value of any functions.</param>
        private void DisplayErrorMessage(string message, uint ret)
        {
            lock (txtLog)
            {
                // Appends the library's description and the numeric code in brackets, for example
                // "An error occurred while opening the device. <description> [code]".
                txtLog.Text = message + NBioAPI.Error.GetErrorDescription(ret) + " [" + ret + "]";
                PlayBeep(Beeps.Error);
            }
        }

        /// <summary>
        /// Shows the error message in Log Window.
        /// </summary>
        /// <param name="message">The message.</param>
        private void DisplayErrorMessage(string message)
        {
            lock (txtLog)
            {
                txtLog.Text = message;
                PlayBeep(Beeps.Error);
            }
        }
        
        #region Events
        private void mniClearLog_Click(object sender, EventArgs e)
        {
            lock (txtLog)
            {
                txtLog.Text = "";
            }
        }

        private void mniOpenWindow_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();

            Show();
            this.WindowState = FormWindowState.Normal;

            this.ResumeLayout(true);
        }

        /// <summary>
        /// Cancellation is only requested; the form goes on closing without waiting for the worker
        /// to stop.
        /// </summary>
        private void FrmConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unchecking cancels the scanner worker through chkAutoVerify_CheckedChanged.
            chkAutoVerify.Checked = false;
        }

        private void mniExit_Click(object sender, EventArgs e)
        {
            // Ends the process directly with exit code 0 rather than closing the form.
            Environment.Exit(0);
        }

        private void chkAutoVerify_CheckedChanged(object sender, EventArgs e)
        {
            while (isCheckChangedInProcess) ;

            try
            {
                // Marks the handler as running; the finally block clears the flag even if starting
                // or cancelling the worker throws.
                isCheckChangedInProcess = true;

                if (chkAutoVerify.Checked)
                {
                    // Starts a worker only when none exists. A worker still finishing a
                    // cancellation keeps the field non-null, so no second worker is started.
                    if (backgroundWorker == null)
                    {
                        StartBackgroundThread();
                        chkAutoVerify.Text = "Automatic Verification Enabled";
                    }
                }
                else
                {
                    if (backgroundWorker != null)
                    {
                        // Cancellation takes effect only when DoWork next checks
                        // CancellationPending between identifications; the field is cleared later,
                        // in RunWorkerCompleted.
                        backgroundWorker.CancelAsync();
                        chkAutoVerify.Text = "Automatic Verification Disabled";
                    }
                }
            }
            finally
            {
                ClearFields();
                isCheckChangedInProcess = false;
            }
        }

        /// <summary>
        /// Shows the learner attendance status.
        /// </summary>
        private void ShowLearnerAttendanceStatus(string learnerId, string batchId, string learnerExam, DateTime batchStartDate, DateTime batchEndDate)
        {
            // Counts present days and absent days within the batch, from the start date up to but
            // not including the end date, and up to today. It walks one calendar day at a time
            // over the sorted, distinct attendance days returned by GetLearnerAttendance.
            int presentCnt = 0;
            int absentCnt = 0;

            try
            {
                DataTable dtLearnerDetails = new DataTable();
                try
                {
                    dtLearnerDetails = GetLearnerAttendance(learnerId, batchId);
                }
                catch (Exception ex)
                {
                    txtLog.Text = "An error occurred while retrieving attendance details.\n" + ex.Message;
                    return;
                }


                // Trace when attendance rows exist: start is day 1, end is day 10, today is day 5,
                // and attendance was marked on days 2 and 4. Day 1 counts absent, day 2 present,
                // day 3 absent and day 4 present, and then the rows are used up. The tail loop
                // counts day 5 as absent, so the result is 2 present and 3 absent.
                DateTime dateToFind = batchStartDate.Date;


                //if no attendance has been marked yet, count every day from the batch start up to today as absent
                if (batchStartDate.Date <= DateTime.Today && (dtLearnerDetails == null || dtLearnerDetails.Rows.Count <= 0))
                {
                    // Trace when no rows exist: start is day 1 and today is day 3. The loop counts
                    // on days 2, 3 and 4 and then stops because day 4 is after today, giving 3
                    // absent days, which covers days 1 to 3.
                    dateToFind = batchStartDate.Date;//assign date only
                    do
                    {
                        dateToFind = dateToFind.AddDays(1);
                        absentCnt++;
                    } while (dateToFind < batchEndDate && dateToFind <= DateTime.Today);
                }

                if (dtLearnerDetails != null && dtLearnerDetails.Rows.Count > 0)
                {
                    // The walk starts at the earlier of the first attendance day and the start
                    // date, so days marked before the batch started can be matched and removed
                    // without being counted.
                    if (Convert.ToDateTime(dtLearnerDetails.Rows[0]["AttendanceDate"].ToString()).Date < batchStartDate.Date)
                        dateToFind = Convert.ToDateTime(dtLearnerDetails.Rows[0]["AttendanceDate"].ToString()).Date;
                    else
                        dateToFind = batchStartDate.Date;

                    while (dtLearnerDetails.Rows.Count > 0)
                    {
                        // A matching row outside the batch window is removed without counting, a
                        // matching row inside it counts as present, and a day without a row inside
                        // the window counts as absent; the walk moves forward one day each pass.
                        if (dateToFind == Convert.ToDateTime(dtLearnerDetails.Rows[0]["AttendanceDate"].ToString())
                                                                                   &&
                            (dateToFind < batchStartDate.Date || dateToFind >= batchEndDate.Date))
                            dtLearnerDetails.Rows.RemoveAt(0);
                        else if (dateToFind == Convert.ToDateTime(dtLearnerDetails.Rows[0]["AttendanceDate"].ToString())
                                                                                                 &&
                                 (dateToFind >= batchStartDate.Date && dateToFind < batchEndDate.Date))
                        {
                            presentCnt++;
                            dtLearnerDetails.Rows.RemoveAt(0);
                        }
                        else if ((dateToFind >= batchStartDate.Date && dateToFind < batchEndDate.Date))
                            absentCnt++;

                        dateToFind = dateToFind.AddDays(1);
                    }

                    // After the last attendance row, each remaining day before the end date and up
                    // to today counts as absent, so today counts as absent until a scan for today
                    // is stored.
                    while (dateToFind < batchEndDate.Date && dateToFind <= DateTime.Today)
                    {
                        dateToFind = dateToFind.AddDays(1);
                        absentCnt++;
                    }
                }

                lblPresent.Text = presentCnt.ToString();
                lblAbsent.Text = absentCnt.ToString();
            }
            catch (Exception ex)
            {
                // Any failure during the walk, such as an unparsable date, resets both counters to
                // "0" and writes the reason to the log.
                ClearAttendanceDetails();
                txtLog.Text = "Unable to retrieve selected learner's attendance details.\n" + ex.Message;
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The field is cleared before the checkbox is changed below, so the CheckedChanged
            // that change triggers finds no worker and only clears the fields.
            backgroundWorker.Dispose();
            backgroundWorker = null;
            // A worker that failed has stopped: the box and the log say so.
            if (e.Error != null)
            {
                // Unticking the box shows that polling has stopped; the exception's message
                // replaces whatever was in the log.
                chkAutoVerify.Checked = false;
                txtLog.Text = e.Error.Message;
            }
        }

        /// <summary>
        /// Runs one identification directly on the UI thread, outside the polling worker.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            ClearFields();
            IdentifyUser();
        }

        private void mniSaveLog_Click(object sender, EventArgs e)
        {
            // An empty or whitespace-only log opens no dialog and writes nothing.
            if (txtLog.Text.Trim().Length < 1)
                return;

            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.Filter = "Log File|*.log";
                // The user is asked before an existing file is overwritten, and the filter offers
                // only .log files.
                saveFileDialog.Title = "Save Attendance Download Log";
                DialogResult result = saveFileDialog.ShowDialog();

                // The overwrite was confirmed: the log replaces the file's old contents.
                if (result == DialogResult.OK && saveFileDialog.FileName != "")
                    File.WriteAllText(saveFileDialog.FileName, txtLog.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving log file. \n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }	

        /// <summary>
        /// Sets the Operating System DateTime
        /// </summary>
        /// <param name="dtServerDate">Pass the new date retreived from server </param>
        private void SetSystemDateTime(DateTime dtServerDate)
        {

            // time must be adjusted to take time zone 
            // bias into account
            TimeZone timezone = TimeZone.CurrentTimeZone;
            // Converts the server's wall-clock time to UTC with the machine's current time zone
            // and then sets the system clock from it.
            DateTime now = DateTime.Now;
            int year = now.Year;
            DateTime current = timezone.ToUniversalTime(now);
            TimeSpan utcOffset = timezone.GetUtcOffset(now);

            DaylightTime daylight = timezone.GetDaylightChanges(year);

            // Rebuilding the value keeps whole seconds only and drops the milliseconds; the result
            // is of unspecified kind, which ToUniversalTime treats as local time.
            DateTime dtNew = new DateTime(dtServerDate.Year, dtServerDate.Month, dtServerDate.Day, dtServerDate.Hour, dtServerDate.Minute, dtServerDate.Second);

            DateTime universal = timezone.ToUniversalTime(dtNew);

            // Fields not set here, DayOfWeek and Millisecond, stay 0; SetSystemTime ignores
            // DayOfWeek.
            SystemTime updatedTime = new SystemTime();
            updatedTime.Year = (ushort)universal.Year;
            updatedTime.Month = (ushort)universal.Month;
            updatedTime.Day = (ushort)universal.Day;
            updatedTime.Hour = (ushort)universal.Hour;
            updatedTime.Minute = (ushort)universal.Minute;
            updatedTime.Second = (ushort)universal.Second;

            Win32SetSystemTime(ref updatedTime);
        }
        #endregion
        #endregion
    }
}
