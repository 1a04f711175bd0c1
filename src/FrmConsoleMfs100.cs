/*
 * Runs a fingerprint attendance screen. A background thread pulls frames from a scanner through
 * MFS100Sample.NativeMethods and shows each one as a grayscale preview. Once a frame reaches
 * quality 50, it extracts an ISO template and compares it with every uploaded template read over
 * OLE DB; the first stored template scoring at least 15000 decides who is shown and gets a
 * check-in or check-out row written in one transaction. Load opens the device and allocates the
 * frame buffers, Shown checks the PC clock against a server time before the clock display starts,
 * and the auto-verify check box starts and stops the capture thread. The UI thread and that thread
 * share CurrentStatus, the unmanaged frame buffer and the preview bitmap, take turns through
 * lock(this), and hand over shutdown through an AutoResetEvent. A second path built on the NBioAPI
 * SDK captures, converts and verifies templates with that library instead.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Net;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.OleDb;
using NITGEN.SDK.NBioBSP;

namespace DalveLor
{
    /// <summary>
    /// CaptureFingerprint refuses to start until InitDevice, called from Load, has moved
    /// CurrentStatus to Opened. The frame buffer, event and palette that the capture thread relies
    /// on are also created in Load, so the order constructor, Load, Shown matters.
    /// </summary>
    public class FrmConsoleMfs100 : Form
    {
        /// <summary>
        /// Holds the components created with a container (the context menus, timer and tool tip) so
        /// Dispose can release them together.
        /// </summary>
        private IContainer components = null;
        //-----------------------------------
        // Protected methods
        //-----------------------------------
        protected override void Dispose(bool disposing)
        {
            // The container's components are released only when disposing is true, that is on a
            // Dispose call rather than during finalization; the base class then releases the form
            // itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniSaveMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mniClearMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsNotification = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniOpenWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.mniExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblDevice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtLog = new System.Windows.Forms.Label();
            this.chkAutoVerify = new System.Windows.Forms.CheckBox();
            this.labelX4 = new System.Windows.Forms.Label();
            this.labelX7 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.pbVerify = new System.Windows.Forms.PictureBox();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblAbsent = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblPresent = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pbHandicapped = new System.Windows.Forms.PictureBox();
            this.pbGender = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblBatch = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblCourse = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblFormNo = new System.Windows.Forms.Label();
            this.lblMotherTongue = new System.Windows.Forms.Label();
            this.lblLearnerCode = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmsLog.SuspendLayout();
            this.cmsNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHandicapped)).BeginInit();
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
            this.lblDevice.Location = new System.Drawing.Point(133, 107);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(170, 14);
            this.lblDevice.TabIndex = 2;
            this.lblDevice.Text = "DeviceName";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label1.Location = new System.Drawing.Point(8, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "Fingerprint Scanner:";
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
            // labelX4
            // 
            this.labelX4.AutoSize = true;
            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            this.labelX4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelX4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.labelX4.Location = new System.Drawing.Point(257, 5);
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
            this.labelX7.Location = new System.Drawing.Point(91, 5);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(39, 14);
            this.labelX7.TabIndex = 418;
            this.labelX7.Text = "Photo";
            // 
            // lblName
            // 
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
            this.pbVerify.Location = new System.Drawing.Point(242, 24);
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
            this.picPhoto.Location = new System.Drawing.Point(69, 24);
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
            this.panel2.Controls.Add(this.lblBatch);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.lblCourse);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.lblFormNo);
            this.panel2.Controls.Add(this.lblMotherTongue);
            this.panel2.Controls.Add(this.lblLearnerCode);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.lblAbsent);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.lblPresent);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.pbHandicapped);
            this.panel2.Controls.Add(this.pbGender);
            this.panel2.Controls.Add(this.labelX4);
            this.panel2.Controls.Add(this.labelX7);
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
            this.lblAbsent.TabIndex = 435;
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
            this.label10.TabIndex = 434;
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
            this.lblPresent.TabIndex = 433;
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
            this.label3.TabIndex = 432;
            this.label3.Text = "Present Days:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbHandicapped
            // 
            this.pbHandicapped.Location = new System.Drawing.Point(181, 85);
            this.pbHandicapped.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.pbHandicapped.Name = "pbHandicapped";
            this.pbHandicapped.Size = new System.Drawing.Size(32, 32);
            this.pbHandicapped.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbHandicapped.TabIndex = 429;
            this.pbHandicapped.TabStop = false;
            // 
            // pbGender
            // 
            this.pbGender.Location = new System.Drawing.Point(181, 36);
            this.pbGender.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.pbGender.Name = "pbGender";
            this.pbGender.Size = new System.Drawing.Size(32, 32);
            this.pbGender.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbGender.TabIndex = 428;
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
            this.label8.Text = "Note: You can mark attendance of only those learners whose fingerprint data are u" +
    "ploaded to the server.";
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
            this.groupBox1.TabIndex = 432;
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
            // lblBatch
            // 
            this.lblBatch.BackColor = System.Drawing.Color.Transparent;
            this.lblBatch.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBatch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblBatch.Location = new System.Drawing.Point(97, 246);
            this.lblBatch.Name = "lblBatch";
            this.lblBatch.Size = new System.Drawing.Size(290, 28);
            this.lblBatch.TabIndex = 443;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label6.Location = new System.Drawing.Point(5, 246);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 14);
            this.label6.TabIndex = 442;
            this.label6.Text = "Batch:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCourse
            // 
            this.lblCourse.BackColor = System.Drawing.Color.Transparent;
            this.lblCourse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCourse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblCourse.Location = new System.Drawing.Point(98, 227);
            this.lblCourse.Name = "lblCourse";
            this.lblCourse.Size = new System.Drawing.Size(290, 14);
            this.lblCourse.TabIndex = 441;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label5.Location = new System.Drawing.Point(5, 227);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 14);
            this.label5.TabIndex = 440;
            this.label5.Text = "Course:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFormNo
            // 
            this.lblFormNo.BackColor = System.Drawing.Color.Transparent;
            this.lblFormNo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblFormNo.Location = new System.Drawing.Point(97, 279);
            this.lblFormNo.Name = "lblFormNo";
            this.lblFormNo.Size = new System.Drawing.Size(290, 14);
            this.lblFormNo.TabIndex = 439;
            this.lblFormNo.Visible = false;
            // 
            // lblMotherTongue
            // 
            this.lblMotherTongue.BackColor = System.Drawing.Color.Transparent;
            this.lblMotherTongue.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMotherTongue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblMotherTongue.Location = new System.Drawing.Point(5, 279);
            this.lblMotherTongue.Name = "lblMotherTongue";
            this.lblMotherTongue.Size = new System.Drawing.Size(86, 14);
            this.lblMotherTongue.TabIndex = 438;
            this.lblMotherTongue.Text = "Form Number:";
            this.lblMotherTongue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblMotherTongue.Visible = false;
            // 
            // lblLearnerCode
            // 
            this.lblLearnerCode.BackColor = System.Drawing.Color.Transparent;
            this.lblLearnerCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLearnerCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.lblLearnerCode.Location = new System.Drawing.Point(98, 208);
            this.lblLearnerCode.Name = "lblLearnerCode";
            this.lblLearnerCode.Size = new System.Drawing.Size(290, 14);
            this.lblLearnerCode.TabIndex = 437;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.label2.Location = new System.Drawing.Point(5, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 14);
            this.label2.TabIndex = 436;
            this.label2.Text = "Learner Code:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FrmConsoleMfs100
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(846, 616);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConsoleMfs100";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Learner Attendance System";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmConsoleMfs100_FormClosing);
            this.Load += new System.EventHandler(this.FrmConsoleMfs100_Load);
            this.Shown += new System.EventHandler(this.FrmConsoleMfs100_Shown);
            this.SizeChanged += new System.EventHandler(this.FrmConsoleMfs100_SizeChanged);
            this.cmsLog.ResumeLayout(false);
            this.cmsNotification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHandicapped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbGender)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private ContextMenuStrip cmsLog;
        private ToolStripMenuItem mniClearMessage;
        private ContextMenuStrip cmsNotification;
        private ToolStripMenuItem mniOpenWindow;
        private ToolStripMenuItem mniExit;
        /// <summary>
        /// Ticks every 1000 ms to refresh lblDate and lblTime; it stays off until Shown has
        /// accepted the PC clock.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Label lblTime;
        private ToolTip toolTip1;
        private Label label1;
        private Label lblDevice;
        private PictureBox pbVerify;
        private PictureBox picPhoto;
        private Label lblName;
        private Label labelX4;
        private Label labelX7;
        /// <summary>
        /// Its CheckedChanged handler toggles capture on and off; the handler reads isCapturing,
        /// not the Checked state.
        /// </summary>
        private CheckBox chkAutoVerify;
        private Panel panel2;
        private Label label8;
        private Panel panel1;
        private Label lblDate;
        /// <summary>
        /// A Label serves as the message area, so each writer replaces Text instead of appending;
        /// only the latest message is visible and can be saved.
        /// </summary>
        private Label txtLog;
        private Panel panel3;
        private ToolStripMenuItem mniSaveMessage;
        private GroupBox groupBox1;
        private PictureBox pbHandicapped;
        private PictureBox pbGender;
        private Label lblAbsent;
        private Label label10;
        private Label lblPresent;
        private Label label3;
        private Label lblBatch;
        private Label label6;
        private Label lblCourse;
        private Label label5;
        private Label lblFormNo;
        private Label lblMotherTongue;
        private Label lblLearnerCode;
        private Label label2;

        //-----------------------------------
        // Private variables
        //-----------------------------------
        private int imageHeight;            // image height
        /// <summary>
        /// Frame dimensions reported by the driver in Load; width × height is the byte count of one
        /// 8-bit frame, used for FinalFrame, the copies through rawdata and the preview bitmap.
        /// </summary>
        private int imageWidth;             // image width
        /// <summary>
        /// Scan state shared by both threads: Nothing after the constructor, Opened after
        /// InitDevice, Started after CaptureFingerprint, Running while ImageCallback loops, Stopped
        /// after StopFPScanner. CaptureFingerprint accepts only Opened or Stopped, so a scan
        /// restarts only after a successful stop.
        /// </summary>
        private ScanStatus CurrentStatus;	// current scan status
        /// <summary>
        /// 256-entry grayscale table built in Load and assigned to the preview bitmap on every
        /// frame, so byte value n shows as gray (n, n, n).
        /// </summary>
        private System.Drawing.Imaging.ColorPalette pal;	// color palette        
        /// <summary>
        /// Unmanaged buffer of width × height bytes allocated once in Load; each MFS100GetFrame
        /// overwrites it and ConvertFpDataToIso extracts the template from the last frame written.
        /// </summary>
        private IntPtr FinalFrame;		// fingerprint image data
        /// <summary>
        /// Managed staging copy of a frame; its length must be at least width × height, or the
        /// Marshal.Copy calls in ImageCallback throw.
        /// </summary>
        private byte[] rawdata;	//grayscale image data
        /// <summary>
        /// Starts unsignaled; CaptureFingerprint resets it, ImageCallback sets it in its finally
        /// block, and chkAutoVerify_CheckedChanged waits on it so the UI goes on only after the
        /// capture thread has stopped the scanner.
        /// </summary>
        private AutoResetEvent myevent;				// auto reset event
        /// <summary>
        /// Preview bitmap created lazily by ImageCallback and reused for every frame and every
        /// later capture run; pbVerify shows this same object.
        /// </summary>
        private Bitmap b;
        /// <summary>
        /// Loop flag of the capture thread: set before the thread starts and cleared by the check
        /// box handler to ask the loop to end after its current pass.
        /// </summary>
        private bool isCapturing = false;           // for capturing fingerprint image        
        private FrmMain frmMain = null; // main form
     
        //NBioBSP
        private NBioAPI.Export m_Export;
        /// <summary>
        /// Filled by FindDevice from the SDK's device enumeration; the first entry's name is shown
        /// in lblDevice.
        /// </summary>
        private NBioAPI.Type.DEVICE_INFO_EX[] m_DeviceInfoEx;
        //-----------------------------------
        // Constructor
        //-----------------------------------
        public FrmConsoleMfs100(FrmMain frmMain)
        {
            // Any failure during construction, including in the designer code, shows a message and
            // ends the process with exit code -2.
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // Lets the capture thread set control properties (preview image, labels, log text)
                // directly without marshaling to the UI thread; with the check on, WinForms
                // reports such calls with an InvalidOperationException.
                Control.CheckForIllegalCrossThreadCalls = false;
                this.frmMain = frmMain;
                // Calls the driver's uninit first so that the Init in Load begins from a released
                // device; UninitDevice swallows errors, so this also passes when no device is
                // present.
                UninitDevice();

                // Nothing is one of the two states from which InitDevice actually initialises the
                // device.
                CurrentStatus = ScanStatus.Nothing;
                rawdata = new byte[111864];
                isCapturing = false;
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occurred while starting " + Program.Title + ".\n\n" + e.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(-2);
            } 
        }

        /// <summary>
        /// Fills an NBioAPI window option for capture: invisible SDK window, black on white
        /// colours, no fingerprint image, welcome screen or topmost window, no finger skipped, and
        /// the live image drawn into pbVerify.
        /// </summary>
        private void SetInitValue(NBioAPI.Type.WINDOW_OPTION m_WinOption)
        {
            m_WinOption.Option2 = new NBioAPI.Type.WINDOW_OPTION_2();

            // 윈도우 형식 설정
            // Window style setting
            m_WinOption.WindowStyle = (uint)(NBioAPI.Type.WINDOW_STYLE.INVISIBLE);

            /// 지원지문 지정
            /// Select preferred color
            m_WinOption.Option2.FPForeColor[0] = Convert.ToByte("00", 16);
            m_WinOption.Option2.FPForeColor[1] = Convert.ToByte("00", 16);
            m_WinOption.Option2.FPForeColor[2] = Convert.ToByte("00", 16);
            // With all three foreground bytes parsed from hex 00 to 0 and all three background
            // bytes from FF to 255, ridges draw black on white.
            m_WinOption.Option2.FPBackColor[0] = Convert.ToByte("FF", 16);
            m_WinOption.Option2.FPBackColor[1] = Convert.ToByte("FF", 16);
            m_WinOption.Option2.FPBackColor[2] = Convert.ToByte("FF", 16);
            
            // Flags are OR-ed onto the INVISIBLE style set above, so each added option keeps the
            // earlier ones.
            m_WinOption.WindowStyle |= (uint)(NBioAPI.Type.WINDOW_STYLE.NO_FPIMG);
            m_WinOption.WindowStyle |= (uint)(NBioAPI.Type.WINDOW_STYLE.NO_TOPMOST);

            m_WinOption.WindowStyle |= (uint)(NBioAPI.Type.WINDOW_STYLE.NO_WELCOME);

            // Finger Skip (0:Not Skip, 1:Skip)
            m_WinOption.Option2.DisableFingerForEnroll[9] = 0;
            // All ten entries, indices 9 down to 0, are set to 0 so no finger is skipped.
            m_WinOption.Option2.DisableFingerForEnroll[8] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[7] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[6] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[5] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[4] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[3] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[2] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[1] = 0;
            m_WinOption.Option2.DisableFingerForEnroll[0] = 0;
            // Directs the SDK's live image into the pbVerify box by its window handle; reading
            // Handle creates the control's handle if it does not exist yet.
            m_WinOption.FingerWnd = pbVerify.Handle;
        }

        /// <summary>
        /// Prepares the screen and scanner before the form is shown: clears the learner panel,
        /// shows date and time once, opens the device and, if that works, sizes and zeroes the
        /// frame buffer and builds the grayscale palette.
        /// </summary>
        private void FrmConsoleMfs100_Load(object sender, EventArgs e)
        {
            ClearFields();

            this.Text = Program.Title;
            
            // Full weekday name, day without leading zero, full month name and four-digit year,
            // then a 12-hour time with seconds and the AM/PM designator; names follow the current
            // culture.
            lblDate.Text = DateTime.Now.ToString("dddd, d MMMM yyyy");
            lblTime.Text = DateTime.Now.ToString("h:mm:ss tt");

            // A failed InitDevice has already shown the driver's error; the process then ends with
            // exit code 1 instead of showing a form that cannot scan.
            if (InitDevice() == false) Environment.Exit(1);

            try
            {
                // The buffer holds one byte per pixel, so for example a 200 × 250 frame needs
                // 50000 bytes.
                imageHeight = MFS100Sample.NativeMethods.MFS100GetHeight();
                imageWidth = MFS100Sample.NativeMethods.MFS100GetWidth();

                FinalFrame = Marshal.AllocHGlobal(imageHeight * imageWidth);

                //initialize image data
                for (int i = 0; i < (imageHeight * imageWidth); ++i)
                {
                    // Zeroes byte by byte so the buffer starts as an all-black frame; AllocHGlobal
                    // returns uninitialised memory.
                    Marshal.WriteByte(FinalFrame, i, Convert.ToByte(0));
                }

                myevent = new AutoResetEvent(false);

                // A temporary 8bpp bitmap is created only to obtain a palette object of the right
                // size; Bitmap.Palette returns a copy, so the table filled below has to be
                // assigned back to each bitmap, which ImageCallback does.
                Bitmap b = new Bitmap(imageWidth, imageHeight, PixelFormat.Format8bppIndexed);
                pal = b.Palette;
                b.Dispose();

                //setup gray scale color palette                 
                for (int i = 0; i < pal.Entries.Length; i++)
                {
                    // Entry i becomes opaque gray with all three channels equal to i: 0 is black,
                    // 128 mid-gray, 255 white.
                    pal.Entries[i] = Color.FromArgb(255, i, i, i);
                }
            }
            catch (Exception ex)
            {
                // Failures here are only reported; the form keeps loading.
                MessageBox.Show("An error occurred while initializing the fingerprint scanner.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the UI thread once a second after Shown enables the timer, using the same
        /// formats as Load.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            lblDate.Text = DateTime.Now.ToString("dddd, d MMMM yyyy");
            lblTime.Text = DateTime.Now.ToString("h:mm:ss tt");
        }

        /// <summary>
        /// Reads every stored template that may be matched: learner rows joined through course and
        /// batch tables, plus employee rows, each only where lSolarLearnerFingerId is non-null and
        /// non-zero and bUploaded is true. The caller owns the returned table; errors propagate
        /// after the objects are released.
        /// </summary>
        private DataTable GetFPData()
        {
            // DataAdapter.Fill opens a closed connection itself and closes it again, so there is
            // no explicit Open here.
            OleDbConnection cn = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand cmd = new OleDbCommand();
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataTable dt = new DataTable();
            try
            {
                // The employee half fills course, batch, form, gender and date columns with '' or
                // 0 so both halves of the UNION ALL share one column list. A person with several
                // uploaded fingers yields one row per finger, and a learner in several batches one
                // row per batch. ORDER BY pklBatchId DESC puts learner rows with the highest batch
                // id first and employee rows, with batch 0, after positive ids; this matters
                // because matching stops at the first hit.
                cmd.CommandText = "SELECT eflearnermaster.pklLearnerId, eflearnermaster.vsCertName, eflearnermaster.vsLearnerCode, eflearnermaster.vsFormNo, eflearnermaster.vsGender, eflearnermaster.vsPhysically_Ch, efcoursemaster.pklCourseId, efcoursemaster.vsCourseName, efBatchDtls.pklBatchId, efBatchDtls.vsBatchName  AS vsBatchName, eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.lSolarLearnerFingerId, eflearnerfingerdtls.bUploaded, eflearnerfingerdtls.vsPersonRole, eflearnercoursedtls.vsLearnerExam, eflearnermaster.LearningStartDate AS dtStartDate, eflearnermaster.LearningEndDate AS dtEndDate " +
                                        "FROM (eflearnermaster INNER JOIN eflearnerfingerdtls ON (eflearnermaster.pklLearnerId = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole1)) INNER JOIN (efcoursemaster INNER JOIN (efBatchDtls INNER JOIN eflearnercoursedtls ON efBatchDtls.pklBatchId = eflearnercoursedtls.fklBatchId) ON efcoursemaster.pklCourseId = efBatchDtls.fklCourseId) ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId " +
                                        "WHERE (((eflearnerfingerdtls.lSolarLearnerFingerId) IS NOT NULL AND (eflearnerfingerdtls.lSolarLearnerFingerId)<>0) AND ((eflearnerfingerdtls.bUploaded)=TRUE)) " +
                                        "UNION ALL " +
                                        "SELECT efemployeemaster.pklemployeeid AS pklLearnerId, efemployeemaster.vsname AS vsCertName, efemployeemaster.pklemployeeid AS vsLearnerCode, '' AS vsFormNo, '' AS vsGender, '' AS vsPhysically_Ch, 0 AS pklCourseId, '' AS vsCourseName, 0 AS pklBatchId, '' AS vsBatchName, eflearnerfingerdtls.fklFingerId, eflearnerfingerdtls.vsFPData, eflearnerfingerdtls.lSolarLearnerFingerId, eflearnerfingerdtls.bUploaded, eflearnerfingerdtls.vsPersonRole, '' AS vsLearnerExam, '' AS dtStartDate, '' AS dtEndDate " +
                                        "FROM efemployeemaster INNER JOIN eflearnerfingerdtls ON (efemployeemaster.pklemployeeid = eflearnerfingerdtls.fklLearnerId AND eflearnerfingerdtls.vsPersonRole = @vsPersonRole2) " +
                                        "WHERE (((eflearnerfingerdtls.lSolarLearnerFingerId) IS NOT NULL AND (eflearnerfingerdtls.lSolarLearnerFingerId)<>0) AND ((eflearnerfingerdtls.bUploaded)=TRUE)) " +
                                        " ORDER BY pklBatchId DESC ";
                
                // The OLE DB provider binds parameters by position, not by name, so they are added
                // in the order they appear in the SQL: @vsPersonRole1 in the learner half, then
                // @vsPersonRole2 in the employee half.
                cmd.Parameters.AddWithValue("@vsPersonRole1", PersonType.Learner.ToString());
                cmd.Parameters.AddWithValue("@vsPersonRole2", PersonType.Employee.ToString());

                cmd.Connection = cn;
                da.SelectCommand = cmd;
                da.Fill(dt);
                
                return dt;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs after the table is returned and also on failure, so the objects are
                // released whether or not Fill succeeded.
                if (cn.State != ConnectionState.Closed) cn.Close();
                cn.Dispose();
                cmd.Dispose();
                da.Dispose();
            }
        }

        private void btnRefreshDevice_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Decodes a Base64 template into a new unmanaged buffer for MFS100MatchISO; the caller
        /// owns the buffer and frees it with Marshal.FreeHGlobal, as MatchFingerprint does after
        /// each comparison.
        /// </summary>
        private void ConvertIsoStringToFpData(string isoFir, out IntPtr dbTemplate)
        {
            dbTemplate = Marshal.AllocHGlobal(111864 + 46);

            var fmd = Convert.FromBase64String(isoFir);
            Marshal.Copy(fmd, 0, dbTemplate, fmd.Length);
        }

        /// <summary>
        /// Releases the scanner through the driver and swallows any exception, so the constructor,
        /// FormClosing and IsDeviceConnected call it unconditionally; CurrentStatus is left for
        /// callers to set.
        /// </summary>
        private void UninitDevice()
        {
            try
            {
                MFS100Sample.NativeMethods.MFS100Uninit();
            }
            catch { }
        }

        /// <summary>
        /// Records one attendance event in one transaction. The first scan of a calendar day
        /// inserts a CheckIn row; every later scan turns that day's CheckOut rows into '-' and
        /// inserts a fresh CheckOut. Example: scans at 09:00, 13:00 and 17:00 give CheckIn at
        /// 09:00, the 13:00 CheckOut changed to '-', and an active CheckOut at 17:00. The finger is
        /// then flagged bUsedForAttendance; any failure rolls everything back and rethrows.
        /// </summary>
        private void SaveAttendance(string learnerId, string fingerId, string solarLearnerFingerId, PersonType personType)
        {
            OleDbConnection cn = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand cmd = new OleDbCommand();
            OleDbTransaction tx = null;

            try
            {
                cn.Open();
                tx = cn.BeginTransaction();
                // DateValue(...) = Date() compares only the date part of the stored timestamp with
                // the database's current date; Slots.CheckIn is concatenated through its ToString,
                // the same string the INSERT below stores as a parameter.
                cmd.CommandText = "SELECT Count(pklLearnerAttendanceId) FROM eflearnerattendancedtls WHERE DateValue(dtAttendanceDate)= Date() AND vsStatus = '" + Slots.CheckIn + "' AND fklLearnerId = @fklLearnerId AND vsPersonRole = @vsPersonRole";
                cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                cmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                
                cmd.Connection = cn;
                cmd.Transaction = tx;
                // COUNT yields 0, not null, when the person has no CheckIn today, so the first
                // scan takes the insert branch.
                int existCount = Convert.ToInt32(cmd.ExecuteScalar());
                cmd.Dispose();

                if (!(existCount > 0))
                {
                    cmd = new OleDbCommand();
                    // NOW() takes the timestamp from the database engine's clock, the same clock
                    // that Date() later compares against.
                    cmd.CommandText = "INSERT INTO eflearnerattendancedtls (fklLearnerId, fklFingerId, dtAttendanceDate, vsStatus, lSolarLearnerFingerId, vsMode, vsPersonRole) VALUES (@fklLearnerId, @fklFingerId, NOW(), @vsStatus, @lSolarLearnerFingerId, @vsMode, @vsPersonRole)";
                    cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                    cmd.Parameters.AddWithValue("@fklFingerId", fingerId);
                    cmd.Parameters.AddWithValue("@vsStatus", Slots.CheckIn.ToString());
                    cmd.Parameters.AddWithValue("@lSolarLearnerFingerId", solarLearnerFingerId);
                    cmd.Parameters.AddWithValue("@vsMode", "FPScan");
                    cmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                    
                    cmd.Connection = cn;
                    cmd.Transaction = tx;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
                else
                {
                    cmd = new OleDbCommand();
                    // Runs before the insert below; in the other order the new CheckOut row would
                    // be changed to '-' as well.
                    cmd.CommandText = "UPDATE eflearnerattendancedtls SET vsStatus = '-' WHERE fklLearnerId = @fklLearnerId AND vsPersonRole = @vsPersonRole AND vsStatus = '" + Slots.CheckOut + "' AND DateValue(dtAttendanceDate)= Date()";
                    cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                    cmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                    cmd.Connection = cn;
                    cmd.Transaction = tx;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();

                    cmd = new OleDbCommand();
                    cmd.CommandText = "INSERT INTO eflearnerattendancedtls (fklLearnerId, fklFingerId, dtAttendanceDate, vsStatus, lSolarLearnerFingerId, vsMode, vsPersonRole) VALUES (@fklLearnerId, @fklFingerId, NOW(), @vsStatus, @lSolarLearnerFingerId, @vsMode, @vsPersonRole)";
                    cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                    cmd.Parameters.AddWithValue("@fklFingerId", fingerId);
                    cmd.Parameters.AddWithValue("@vsStatus", Slots.CheckOut.ToString());
                    cmd.Parameters.AddWithValue("@lSolarLearnerFingerId", solarLearnerFingerId);
                    cmd.Parameters.AddWithValue("@vsMode", "FPScan");
                    cmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                    cmd.Connection = cn;
                    cmd.Transaction = tx;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }

                cmd = new OleDbCommand();
                // Runs after either branch; the matched finger row is flagged even if the flag is
                // already set.
                cmd.CommandText = "UPDATE eflearnerfingerdtls SET bUsedForAttendance = TRUE WHERE fklLearnerId = @fklLearnerId AND fklFingerId = @fklFingerId AND vsPersonRole = @vsPersonRole";
                cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                cmd.Parameters.AddWithValue("@fklFingerId", fingerId);
                cmd.Parameters.AddWithValue("@vsPersonRole", personType.ToString());
                cmd.Connection = cn;
                cmd.Transaction = tx;
                cmd.ExecuteNonQuery();

                tx.Commit();
            }
            catch (Exception)
            {
                // Rollback undoes the attendance rows and the flag together; the rethrown
                // exception reaches the caller's save-error message.
                if (tx != null) tx.Rollback();
                throw;
            }
            finally
            {
                if (cn.State != ConnectionState.Closed) cn.Close();
                if (tx != null) tx.Dispose();
                cmd.Dispose();
                cn.Dispose();
            }
        }

        private void FrmConsoleMfs100_SizeChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Starts a scan only from Opened or Stopped; any other state returns false without a
        /// message. On driver return code 0 it moves to Started, resets myevent, relabels the check
        /// box and runs ImageCallback on a background thread, which does not keep the process alive
        /// on exit. A nonzero code is shown with the driver's text.
        /// </summary>
        private bool CaptureFingerprint()
        {
            try
            {
                if (CurrentStatus == ScanStatus.Stopped || CurrentStatus == ScanStatus.Opened)
                {
                    int returnCode = MFS100Sample.NativeMethods.MFS100StartXcan();
                    if (returnCode == 0)
                    {
                        CurrentStatus = ScanStatus.Started;
                        // Reset makes the later WaitOne in chkAutoVerify_CheckedChanged block
                        // until this run's ImageCallback sets the event, even if an earlier run
                        // left it signaled.
                        myevent.Reset();

                        // Now we can start scanning fingerprints.
                        chkAutoVerify.Text = "Automatic Verification Enabled";

                        // Update repaints the check box at once, while this handler still holds
                        // the UI thread.
                        chkAutoVerify.Update();

                        Thread thread1 = new Thread(new ThreadStart(ImageCallback));
                        thread1.IsBackground = true;
                        // Set before Start so the new thread's while (isCapturing) loop does not
                        // end immediately.
                        isCapturing = true;
                        thread1.Start();
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Could not capture the fingerprint.\n\n" + MFS100Sample.NativeMethods.GetErrorMsg(returnCode), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not capture the fingerprint.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Enumerates devices through the NBioAPI SDK and shows the first device's name. An SDK
        /// error shows its description and code and returns false; zero devices writes "No device
        /// found." in red and returns false.
        /// </summary>
        private bool FindDevice()
        {
            uint ret;
            NBioAPI bSPClient = new NBioAPI();

            bool processed = false;
            uint deviceCount;
            short[] Devices;
            ret = bSPClient.EnumerateDevice(out deviceCount, out Devices, out m_DeviceInfoEx);
            if (ret != NBioAPI.Error.NONE)
            {
                MessageBox.Show("An error occurred while scanning for biometric devices.\n\n" + (NBioAPI.Error.GetErrorDescription(ret) + " [" + ret + "]"), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return processed;
            }

            if (deviceCount == 0)
            {
                lblDevice.Text = "No device found.";
                lblDevice.ForeColor = Color.Red;
                return false;
            }
            else
            {
                lblDevice.Text = m_DeviceInfoEx[0].Name;
                lblDevice.ForeColor = Color.Navy;
                return true;
            }
        }

        /// <summary>
        /// Stops only from the Started status or Running. Any other status is treated as already
        /// stopped and returns true. The preview is cleared whatever the driver returns.
        /// </summary>
        private bool StopFPScanner()
        {
            if (CurrentStatus == ScanStatus.Started || CurrentStatus == ScanStatus.Running)
            {
                int returnCode = MFS100Sample.NativeMethods.MFS100StopXcan();
                pbVerify.Image = null;
                if (returnCode == 0)
                {
                    // Back in Stopped, CaptureFingerprint may start a new scan.
                    CurrentStatus = ScanStatus.Stopped;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Returns an independent copy of an image file; disposing the file-backed Bitmap in the
        /// using block releases the lock GDI+ keeps on the file. Any failure yields null, which
        /// leaves the picture box empty.
        /// </summary>
        public Bitmap LoadBitmap(string path)
        {
            try
            {
                using (Bitmap b = new Bitmap(path))
                {
                    return new Bitmap(b);
                }
            }
            catch { return null; }   
        }

        /// <summary>
        /// Exports an SDK capture handle to ISO template format through m_Export, which
        /// IdentifyUser creates. Only the first template of the first finger is Base64-encoded; a
        /// nonzero SDK code or an export with no fingers or samples leaves isoFir as "".
        /// </summary>
        private void ConvertFirToIso(NBioAPI.Type.HFIR capturedFIR, out uint returnCode, out string isoFir)
        {
            returnCode = 0;
            isoFir = "";
            NBioAPI.Export.EXPORT_DATA m_ExportData;
            NBioAPI.Type.MINCONV_DATA_TYPE eType;

            eType = NBioAPI.Type.MINCONV_DATA_TYPE.ISO;
            returnCode = m_Export.NBioBSPToFDx(capturedFIR, out m_ExportData, eType);

            if (returnCode != NBioAPI.Error.NONE)
            {
                isoFir = "";
            }
            else
            {
                if ((m_ExportData.FingerNum > 0) && (m_ExportData.SamplesPerFinger > 0))
                {
                    isoFir = Convert.ToBase64String(m_ExportData.FingerData[0].Template[0].Data, 0, m_ExportData.FingerData[0].Template[0].Data.Length, Base64FormattingOptions.None);
                }
            }
        }

        /// <summary>
        /// Decodes a Base64 ISO template and imports it as an SDK record for verification;
        /// returnCode carries the SDK result and the caller owns processedFIR.
        /// </summary>
        private void ConvertIsoStringToFir(string isoFir, out uint returnCode, out NBioAPI.Type.HFIR processedFIR)
        {
            returnCode = 0;
            byte[] FIRBinData = Convert.FromBase64String(isoFir);
            uint nLen = (uint)FIRBinData.Length;
            NBioAPI.Type.MINCONV_DATA_TYPE eType;

            eType = NBioAPI.Type.MINCONV_DATA_TYPE.ISO;
            returnCode = m_Export.FDxToNBioBSPEx(FIRBinData, nLen, eType, NBioAPI.Type.FIR_PURPOSE.VERIFY, out processedFIR);
        }

        private void notifyIcon1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Show();
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
        }

        /// <summary>
        /// Lists the distinct dates on which the learner has any attendance row within the given
        /// batch, in ascending order; several scans on one day collapse into one row because
        /// DateValue drops the time. ShowLearnerAttendanceStatus relies on that order.
        /// </summary>
        public DataTable GetLearnerAttendance(string learnerId, string batchId)
        {
            OleDbConnection cn = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand cmd = new OleDbCommand();
            try
            {
                cmd = new OleDbCommand("SELECT DISTINCT eflearnercoursedtls.fklLearnerId, eflearnercoursedtls.fklBatchId, DateValue(eflearnerattendancedtls.dtAttendanceDate) AS AttendanceDate, eflearnerattendancedtls.vsPersonRole " +
                                        "FROM eflearnercoursedtls INNER JOIN eflearnerattendancedtls ON (eflearnercoursedtls.fklLearnerId = eflearnerattendancedtls.fklLearnerId AND eflearnerattendancedtls.vsPersonRole = @vsPersonRole) WHERE eflearnercoursedtls.fklBatchId = @fklBatchId AND eflearnercoursedtls.fklLearnerId = @fklLearnerId ORDER BY DateValue(eflearnerattendancedtls.dtAttendanceDate)", cn);
                // Bound by position: @vsPersonRole appears first in the JOIN, then @fklBatchId and
                // @fklLearnerId in the WHERE clause, matching this order.
                cmd.Parameters.AddWithValue("@vsPersonRole", PersonType.Learner.ToString());
                cmd.Parameters.AddWithValue("@fklBatchId", batchId);
                cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);

                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                DataTable dt = new DataTable();

                da.Fill(dt);

                return dt;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the scanner only from Closed or Nothing; in any other state the device counts as
        /// open and true is returned. On driver success the 7-byte info buffer is shown as ANSI
        /// text in lblDevice and the state becomes Opened.
        /// </summary>
        private bool InitDevice()
        {
            if (CurrentStatus == ScanStatus.Closed || CurrentStatus == ScanStatus.Nothing)
            {
                IntPtr deviceInfo = Marshal.AllocHGlobal(7);
                int returnCode = MFS100Sample.NativeMethods.MFS100Init(deviceInfo);
                if (returnCode == 0)
                {
                    CurrentStatus = ScanStatus.Opened;
                    // With an explicit length PtrToStringAnsi reads exactly 7 bytes and needs no
                    // terminating zero.
                    lblDevice.Text = Marshal.PtrToStringAnsi(deviceInfo, 7);
                    lblDevice.ForeColor = Color.Navy;
                    Marshal.FreeHGlobal(deviceInfo);
                    return true;
                }
                else
                {
                    lblDevice.Text = "";
                    MessageBox.Show("An error occurred while initializing fingerprint scanner.\n\n" + MFS100Sample.NativeMethods.GetErrorMsg(returnCode), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Checks the PC clock against the server before scanning is allowed. A 200 response whose
        /// hour differs from the local hour closes the form; same hour but a different minute sets
        /// the system clock to the server time. Example: server 10:42 and PC 10:40 update the
        /// clock; server 11:01 and PC 10:59 close the form. A 404 shows the server's status message
        /// and closes; other statuses and any exception close with a message.
        /// </summary>
        private void FrmConsoleMfs100_Shown(object sender, EventArgs e)
        {
            try
            {

                // Convert.ToDateTime(null) yields DateTime.MinValue; the value is replaced only on
                // a 200 response.
                DateTime _serverDateTime = Convert.ToDateTime(null);
                RestClient restClient = new RestClient();
                restClient.EndPoint = Program.restAPIUrl + "serverDateTime";
                restClient.Method = HttpVerb.GET;
                string responseValue = "";
                responseValue = restClient.MakeRequest();
                // The body must be text Convert.ToDateTime can parse in the current culture; a
                // parse failure lands in the catch below and closes the form.
                if (restClient.statusCode == 200)
                {
                    _serverDateTime = Convert.ToDateTime(responseValue);
                    int _serTimeHH = _serverDateTime.Hour;
                    int _curTimeHH = DateTime.Now.Hour;
                    int _serTimeMm = _serverDateTime.Minute;
                    int _curTimeMm = DateTime.Now.Minute;
                    if (_serTimeHH != _curTimeHH)
                    {
                        MessageBox.Show("Please set your system DateTime correctly.", Program.Title);
                        this.Close();
                        return;
                    }
                    else if (_serTimeHH == _curTimeHH)
                    {
                        if (_serTimeMm != _curTimeMm)
                        {
                            SetSystemDateTime(_serverDateTime);
                        }
                    }
                }
                else if (restClient.statusCode == 404)
                {
                    MessageBox.Show(restClient.statusMessage, Program.Title);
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
                this.Cursor = Cursors.Default;
                MessageBox.Show("Problem in fetching server datetime." + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }
            // Runs only when the clock check kept the form open. It starts the clock display.
            timer1.Enabled = true;
            chkAutoVerify.Focus();
        }

        /// <summary>
        /// Console.Beep(frequency in Hz, duration in ms) blocks the calling thread, usually the
        /// capture thread, for the tone's length. Verified is one 2000 Hz tone of 400 ms;
        /// NotVerified alternates 4000 and 2000 Hz for 900 ms in all; Error rises through 1000 to
        /// 5000 Hz in steps of 1000, five tones of 100 ms.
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
                    for (int i = 1000; i <= 5000; i += 1000) Console.Beep(i, 100);
                    break;
            }
        }

        /// <summary>
        /// Resets the learner panel: texts, photo, preview, gender and handicap icons with their
        /// tool tips, and both day counts to 0; the message log is left as it is.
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

        private void ClearAttendanceDetails()
        {
            lblPresent.Text = "0";
            lblAbsent.Text = "0";
        }

        /// <summary>
        /// Identifies a finger through the NBioAPI SDK instead of the scanner driver: opens the
        /// device, captures with a 30000 ms timeout, closes the device, then verifies against each
        /// stored template in GetFPData order and acts on the first match. It takes the same
        /// lock(this) as the capture loop, so the two cannot hold it at once on different threads.
        /// The finally block clears the panel unless a match was found and disposes the SDK
        /// objects.
        /// </summary>
        private void IdentifyUser()
        {
            lock (this)
            {
                uint returnCode;
                NBioAPI.Type.INIT_INFO_0 initInfo;

                NBioAPI bSPClient = new NBioAPI();
                NBioAPI.Type.WINDOW_OPTION winOption = new NBioAPI.Type.WINDOW_OPTION();
                NBioAPI.Type.HFIR capturedFIR = null;
                DataTable dtFPData = new DataTable();
                NBioAPI.Type.HFIR processedFIR = null;
                bool verified = false;
                NBioAPI.Type.FIR_PAYLOAD payload = new NBioAPI.Type.FIR_PAYLOAD();
                var fpTextData = "";
                bool isSaved = false;

                try
                {
                    // ConvertFirToIso and ConvertIsoStringToFir use m_Export, so it is created
                    // here from this client before either is called.
                    m_Export = new NBioAPI.Export(bSPClient);

                    try
                    {
                        returnCode = bSPClient.GetInitInfo(out initInfo);

                        if (returnCode == NBioAPI.Error.NONE)
                        {
                            // The threshold 65 is applied only when reading the current init info
                            // succeeds; any failure in this step is ignored and capture goes on
                            // with the SDK's settings.
                            initInfo.EnrollImageQuality = 65;
                            returnCode = bSPClient.SetInitInfo(initInfo);
                        }
                    }
                    catch
                    {
                    }

                    //created for capturing fp image
                    SetInitValue(winOption);

                    // opens the device
                    returnCode = bSPClient.OpenDevice(NBioAPI.Type.DEVICE_ID.AUTO);
                    // DEVICE_ALREADY_OPENED is accepted alongside NONE, so a device that is
                    // already open does not block capture.
                    if (returnCode != NBioAPI.Error.NONE && returnCode != NBioAPI.Error.DEVICE_ALREADY_OPENED)
                    {
                        DisplayErrorMessage("An error occurred while opening the device. ", returnCode);
                        return;
                    }

                    // Any result other than NONE is shown with its SDK description and code, and
                    // the method returns.
                    returnCode = bSPClient.Capture(out capturedFIR, 30000, winOption);
                    if (returnCode != NBioAPI.Error.NONE)
                    {
                        DisplayErrorMessage("An error occurred while capturing fingerprint. ", returnCode);
                        return;
                    }

                    //closes the device
                    bSPClient.CloseDevice(NBioAPI.Type.DEVICE_ID.AUTO);

                    try
                    {
                        dtFPData = GetFPData();
                    }
                    catch (Exception ex)
                    {
                        DisplayErrorMessage("An error occurred while retrieving saved fingerprint data. " + ex.Message);
                        return;
                    }

                    int position = 0;
                    // Rows are tried in GetFPData order and the loop ends at the first verified
                    // match, so that order decides who is recorded when one finger matches several
                    // stored templates.
                    foreach (DataRow dr in dtFPData.Rows)
                    {
                        fpTextData = dr["vsFPData"].ToString();

                        ConvertIsoStringToFir(fpTextData, out returnCode, out processedFIR);

                        bSPClient.VerifyMatch(capturedFIR, processedFIR, out verified, payload);

                        if (verified)
                        {
                            txtLog.Text = "";
                            // Set before the save, so the finally block keeps the shown details
                            // even when saving or the date check fails.
                            isSaved = true;

                            try
                            {
                                var learnerId = dr["pklLearnerId"].ToString();
                                var fingerId = dr["fklFingerId"].ToString();
                                var solarLearnerFingerId = dr["lSolarLearnerFingerId"].ToString();
                                PersonType personType = PersonType.Learner;

                                lblName.Text = dr["vsCertName"].ToString();

                                // The role comparison ignores case; any role other than Learner is
                                // handled as an employee.
                                if (dr["vsPersonRole"].ToString().ToLower().Equals(PersonType.Learner.ToString().ToLower()))
                                {
                                    var formNo = dr["vsFormNo"].ToString();
                                    var courseId = dr["pklCourseId"].ToString();
                                    var batchId = dr["pklBatchId"].ToString();
                                    personType = PersonType.Learner;

                                    lblLearnerCode.Text = dr["vsLearnerCode"].ToString();
                                    lblFormNo.Text = formNo;
                                    lblCourse.Text = dr["vsCourseName"].ToString();
                                    lblBatch.Text = dr["vsBatchName"].ToString();

                                    // Path is StartupPath\courseId\batchId\Photo\formNo.jpg; for
                                    // example course 3, batch 17, form 1234 gives
                                    // ...\3\17\Photo\1234.jpg. A missing file shows the
                                    // notExists_photo resource.
                                    var photoImagePath = System.Windows.Forms.Application.StartupPath + "\\" + courseId + "\\" + batchId + "\\Photo\\" + formNo + ".jpg";
                                    if (System.IO.File.Exists(photoImagePath))
                                        picPhoto.Image = LoadBitmap(photoImagePath);
                                    else
                                        picPhoto.Image = Properties.Resources.notExists_photo;

                                    // The match stays on screen but no attendance is saved when
                                    // today falls outside the learner's learning period.
                                    if (!IsTodayBetweenBatchDuration(learnerId))
                                    {
                                        txtLog.Text = "The fingerprint matched but System Date does not fall between Batch Start Date and batch End Date.";
                                        PlayBeep(Beeps.Error);
                                        return;
                                    }
                                }
                                else
                                {
                                    personType = PersonType.Employee;
                                    lblLearnerCode.Text = "";
                                    lblFormNo.Text = "";
                                    lblCourse.Text = "";
                                    lblBatch.Text = "";
                                    picPhoto.Image = Properties.Resources.notExists_photo;
                                }

                                SaveAttendance(learnerId, fingerId, solarLearnerFingerId, personType);
                                PlayBeep(Beeps.Verified);
                                return;
                            }
                            catch (Exception ex)
                            {
                                DisplayErrorMessage("An error occurred while saving attendance. " + ex.Message);
                                return;
                            }
                        }
                        position++;
                    }

                    // Reached only when no row verified; the beep is wrapped so a Console.Beep
                    // failure shows the exception text instead of leaving the method.
                    txtLog.Text = "The fingerprint does not match.";
                    try
                    {
                        PlayBeep(Beeps.NotVerified);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
                finally
                {
                    if (!isSaved) ClearFields();
                    bSPClient.Dispose();
                    if (capturedFIR != null) capturedFIR.Dispose();
                    if (dtFPData != null) dtFPData.Dispose();
                    if (processedFIR != null) processedFIR.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true when the learner has at least one course row and the database's Date() lies
        /// between DateValue of LearningStartDate and LearningEndDate, both ends included by
        /// BETWEEN. Example: start day S and end day S+30 accept any day from S through S+30.
        /// Errors propagate to the caller after the objects are released.
        /// </summary>
        private bool IsTodayBetweenBatchDuration(string learnerId)
        {
            OleDbConnection cn = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand cmd = new OleDbCommand();

            try
            {
                if (cn.State != ConnectionState.Open) cn.Open();
                cmd.CommandText = "SELECT COUNT(eflearnercoursedtls.fklBatchId) AS BatchCount FROM eflearnermaster INNER JOIN eflearnercoursedtls ON eflearnermaster.pklLearnerId = eflearnercoursedtls.fklLearnerId WHERE eflearnercoursedtls.fklLearnerId = @fklLearnerId AND DATE() BETWEEN  DateValue(eflearnermaster.LearningStartDate) AND DateValue(eflearnermaster.LearningEndDate);";
                
                cmd.Parameters.AddWithValue("@fklLearnerId", learnerId);
                cmd.Connection = cn;
                var existCount = Convert.ToInt32(cmd.ExecuteScalar());
                if (existCount > 0) return true;
                return false;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (cn.State != ConnectionState.Closed) cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Asks the driver whether a scanner is attached. A result of 0 re-initialises from scratch
        /// (uninit, state Nothing, InitDevice) and returns InitDevice's result; any other result
        /// marks no device, shows the driver's message and returns false.
        /// </summary>
        private bool IsDeviceConnected()
        {
            int result = MFS100Sample.NativeMethods.MFS100DeviceConnected();
            if (result == 0)
            {
                UninitDevice();
                CurrentStatus = ScanStatus.Nothing;
                return InitDevice();
            }
            else
            {
                CurrentStatus = ScanStatus.Nothing;
                lblDevice.Text = "No device found.";
                lblDevice.ForeColor = Color.Red;
                MessageBox.Show("No device is found.\n\n" + MFS100Sample.NativeMethods.GetErrorMsg(result), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Writes an SDK failure to the log below two blank lines, as the message followed by the
        /// SDK's description and the numeric code in brackets, then plays the Error tones. Writers
        /// taking the same txtLog lock run one at a time.
        /// </summary>
        private void DisplayErrorMessage(string message, uint ret)
        {
            lock (txtLog)
            {
                txtLog.Text = Environment.NewLine + Environment.NewLine + message + NBioAPI.Error.GetErrorDescription(ret) + " [" + ret + "]";
                PlayBeep(Beeps.Error);
            }
        }

        /// <summary>
        /// Same as the overload above for messages that already carry their detail; the text
        /// replaces the log without leading blank lines.
        /// </summary>
        private void DisplayErrorMessage(string message)
        {
            lock (txtLog)
            {
                txtLog.Text = message;
                PlayBeep(Beeps.Error);
            }
        }

        /// <summary>
        /// Takes the txtLog lock, so the clear cannot run in the middle of a DisplayErrorMessage
        /// call.
        /// </summary>
        private void mniClearLog_Click(object sender, EventArgs e)
        {
            lock (txtLog)
            {
                txtLog.Text = "";
            }
        }

        private void mniOpenWindow_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void mniExit_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Body of the capture thread. Each pass, under lock(this), reads one frame into
        /// FinalFrame, measures its quality, copies it through rawdata into the preview bitmap and
        /// shows it; at quality 50 or more it extracts an ISO template, matches it and pauses 1500
        /// ms. A 100 ms sleep follows every pass. The loop runs until isCapturing is cleared or the
        /// driver reports a frame error, and the finally block stops the scanner and sets myevent
        /// to release the waiting UI thread.
        /// </summary>
        private void ImageCallback()
        {
            System.Drawing.Imaging.BitmapData bmpdata = null;
            int status = 0;
            int iError = 0;

            // Reused across runs; its size comes from imageWidth and imageHeight, which are set
            // only in Load.
            if (b == null)
                b = new Bitmap(imageWidth, imageHeight, PixelFormat.Format8bppIndexed);

            try
            {
                try
                {
                    while (isCapturing)
                    {
                        try
                        {
                            lock (this)
                            {
                                // Set on every frame so StopFPScanner, which only acts on this
                                // status or on Started, will stop the scan.
                                CurrentStatus = ScanStatus.Running;
                                
                                // A nonzero status ends the thread after showing the driver's
                                // message. isCapturing stays true, so the next check box click
                                // takes the stop branch, whose WaitOne returns at once because the
                                // finally block has already set myevent.
                                status = MFS100Sample.NativeMethods.MFS100GetFrame(FinalFrame);
                                if (status != 0)
                                {
                                    DisplayErrorMessage("An error occurred while capturing fingerprint.\n\n" + MFS100Sample.NativeMethods.GetErrorMsg(status));
                                    return;
                                }
                                int quality = 0, nfiq = 0, ISOQuality = 0;
                                // quality is compared with 50 below to decide whether this frame
                                // is matched.
                                MFS100Sample.NativeMethods.MFS100GetQuality(FinalFrame, ref quality, ref nfiq, ref ISOQuality);

                                //attach image buffer to the bitmap object. 
                                System.Runtime.InteropServices.Marshal.Copy(FinalFrame, rawdata, 0, imageWidth * imageHeight);
                                
                                // The frame is copied into the bitmap's locked pixel memory as
                                // width × height bytes, and the bits are unlocked before the
                                // picture box draws them.
                                bmpdata = b.LockBits(new Rectangle(0, 0, imageWidth, imageHeight), System.Drawing.Imaging.ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
                                System.Runtime.InteropServices.Marshal.Copy(rawdata, 0, bmpdata.Scan0, (imageWidth * imageHeight));
                                b.UnlockBits(bmpdata);

                                // Assigning the prepared table makes byte n display as gray n
                                // instead of the bitmap's default 8bpp palette.
                                b.Palette = pal;

                                //assign image back to picture               
                                b.SetResolution(96, 96);
                                // The same Bitmap object is assigned every frame; Update forces an
                                // immediate repaint so the preview follows the finger.
                                pbVerify.Image = b;
                                pbVerify.Update();

                                
                                // Example: quality 48 only refreshes the preview; quality 50 or
                                // more extracts and matches.
                                if (quality >= 50)
                                {
                                    //capture is done
                                    IntPtr probeTemplate;
                                    string captureFinger;
                                    // Extracts from the frame just read into FinalFrame; the
                                    // template stays in unmanaged memory for MFS100MatchISO.
                                    ConvertFpDataToIso(out probeTemplate, out iError, out captureFinger);
                                    if (iError != 0)
                                        DisplayErrorMessage("An error occurred while processing fingerprint data [10351].\n\n" + MFS100Sample.NativeMethods.GetErrorMsg(iError));
                                    else
                                        MatchFingerprint(probeTemplate);
                                    // On extraction failure probeTemplate is IntPtr.Zero, for
                                    // which FreeHGlobal does nothing, so one free covers both
                                    // outcomes.
                                    Marshal.FreeHGlobal(probeTemplate);

                                    this.Update();
                                    // Holds the result on screen for 1.5 s before the next frame
                                    // is read, so a finger still on the sensor is not matched
                                    // again at once.
                                    Thread.Sleep(1500);
                                }
                                Application.DoEvents();
                                Thread.Sleep(100);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception in one pass is shown, followed by a 2000 ms pause, and
                            // the loop continues while isCapturing is set.
                            DisplayErrorMessage("An error occurred while capturing fingerprint.\n\n" + ex.Message);
                            Thread.Sleep(2000);
                        }
                    }

                }
                catch (Exception ex)
                {
                    DisplayErrorMessage("An error occurred while capturing fingerprint.\n\n" + ex.Message);
                }

            }
            finally
            {
                // StopFPScanner clears the preview and, from Started or Running, stops the driver
                // scan; Set then releases chkAutoVerify_CheckedChanged from its WaitOne.
                StopFPScanner();
                myevent.Set();
            }
        }

        /// <summary>
        /// Compares one probe template with every stored template from GetFPData, in that order,
        /// and acts on the first whose MFS100MatchISO score reaches 15000. It fills the panel, for
        /// learners also gender, handicap and day counts, then checks the learning period before
        /// saving attendance. A driver error on any row stops the search with a message; with no
        /// match the panel is cleared and the NotVerified tones play. The probe buffer stays owned
        /// by the caller.
        /// </summary>
        private void MatchFingerprint(IntPtr probeTemplate)
        {
            DataTable dtFPData = new DataTable();
            
            try
            {
                dtFPData = GetFPData();
            }
            catch (Exception ex)
            {
                DisplayErrorMessage("An error occurred while retrieving saved fingerprint data.\n\n" + ex.Message);
                return;
            }

            IntPtr dbTemplate;    // stored fingerprint template
            int score = 0;

            foreach (DataRow dr in dtFPData.Rows)
            {
                var fpTextData = dr["vsFPData"].ToString();

                ConvertIsoStringToFpData(fpTextData, out dbTemplate);

                score = 0;
                int ret = MFS100Sample.NativeMethods.MFS100MatchISO(probeTemplate, dbTemplate, 20, ref score);
                // Each stored template's buffer is freed right after its comparison, before the
                // result is examined.
                Marshal.FreeHGlobal(dbTemplate);
                if (ret == 0)
                {
                    // score receives the match score from MFS100MatchISO. It is reset to 0
                    // before each row so a score from an earlier row cannot carry over.
                    if (score >= 15000)
                    {
                        // Reached for a score of 15000 or more; 14999 moves on to the next row.
                        txtLog.Text = "";

                        try
                        {
                            var learnerId = dr["pklLearnerId"].ToString();
                            var fingerId = dr["fklFingerId"].ToString();
                            var solarLearnerFingerId = dr["lSolarLearnerFingerId"].ToString();
                            PersonType personType = PersonType.Learner;

                            lblName.Text = dr["vsCertName"].ToString();

                            if (dr["vsPersonRole"].ToString().ToLower().Equals(PersonType.Learner.ToString().ToLower()))
                            {
                                var formNo = dr["vsFormNo"].ToString();
                                var courseId = dr["pklCourseId"].ToString();
                                var batchId = dr["pklBatchId"].ToString();
                                string learnerExam = dr["vsLearnerExam"].ToString();
                                // Converted before the labels are set; a DBNull or unparsable
                                // value throws into the catch below, which shows it as a saving
                                // error while the name is already displayed.
                                DateTime batchStartDate = Convert.ToDateTime(dr["dtStartDate"]);
                                DateTime batchEndDate = Convert.ToDateTime(dr["dtEndDate"]);

                                personType = PersonType.Learner;
                                lblLearnerCode.Text = dr["vsLearnerCode"].ToString();
                                lblFormNo.Text = formNo;
                                lblCourse.Text = dr["vsCourseName"].ToString();
                                lblBatch.Text = dr["vsBatchName"].ToString();

                                var photoImagePath = System.Windows.Forms.Application.StartupPath + "\\" + courseId + "\\" + batchId + "\\Photo\\" + formNo + ".jpg";
                                if (System.IO.File.Exists(photoImagePath))
                                    picPhoto.Image = LoadBitmap(photoImagePath);
                                else
                                    picPhoto.Image = Properties.Resources.notExists_photo;

                                // Blank or null shows no icon; "male" in any letter case shows the
                                // Male icon; any other non-empty value shows the Female icon, with
                                // the trimmed text as tool tip.
                                if (dr["vsGender"] == System.DBNull.Value || dr["vsGender"].ToString().Trim().Length < 1)
                                {
                                    pbGender.Image = null;
                                    toolTip1.SetToolTip(pbGender, "");
                                }
                                else if(dr["vsGender"].ToString().Trim().ToLower().Equals("male"))
                                {
                                    pbGender.Image = Properties.Resources.Male;
                                    toolTip1.SetToolTip(pbGender, dr["vsGender"].ToString().Trim() );
                                }
                                else
                                {
                                    pbGender.Image = Properties.Resources.Female;
                                    toolTip1.SetToolTip(pbGender, dr["vsGender"].ToString().Trim());
                                }

                                // Convert.ToString turns DBNull into an empty string, so null and
                                // blank both mean no icon; any non-empty value shows the
                                // Handicapped icon with that text as tool tip.
                                var handicapped = Convert.ToString(dr["vsPhysically_Ch"]);
                                if (handicapped == null || handicapped.Trim().Length < 1)
                                {
                                    pbHandicapped.Image = null;
                                    toolTip1.SetToolTip(pbHandicapped, "");
                                }
                                else
                                {
                                    pbHandicapped.Image = Properties.Resources.Handicapped;
                                    toolTip1.SetToolTip(pbHandicapped, handicapped.Trim());
                                }

                                // Day counts are shown before the learning-period check, so they
                                // stay visible even when attendance is refused.
                                ShowLearnerAttendanceStatus(learnerId, batchId, learnerExam, batchStartDate, batchEndDate);

                                if (!IsTodayBetweenBatchDuration(learnerId))
                                {
                                    txtLog.Text = "The fingerprint matched but System Date does not fall between Learning Start Date and Learning End Date. You may download Learner Data from Bizclient to get the latest Learning Start Date and Learning End Date for this learner.";
                                    PlayBeep(Beeps.Error);
                                    return;
                                }
                            }
                            else
                            {
                                // Employees have no learner details, so each learner-only field
                                // and both counts are reset before saving.
                                personType = PersonType.Employee;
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

                            SaveAttendance(learnerId, fingerId, solarLearnerFingerId, personType);
                            PlayBeep(Beeps.Verified);
                            return;
                        }
                        catch (Exception ex)
                        {
                            DisplayErrorMessage("An error occurred while saving attendance.\n\n" + ex.Message);
                            return;
                        }  
                    }
                }
                else
                {
                    // A nonzero return from MFS100MatchISO ends the search at once; later rows are
                    // not tried.
                    DisplayErrorMessage("An error occurred while verifying fingerprint.\n\n" + MFS100Sample.NativeMethods.GetErrorMsg(ret));
                    return;
                }
            }
            txtLog.Text = "The fingerprint does not match.";
            // ClearFields leaves the log untouched, so the no-match message stays visible.
            ClearFields();
            try
            {
                PlayBeep(Beeps.NotVerified);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
                    
        }

        /// <summary>
        /// Counts present and absent days for a learner in a batch by walking calendar days against
        /// the ascending attendance dates from GetLearnerAttendance. A day counts only from
        /// batchStartDate up to but not including batchEndDate; attendance dates outside that range
        /// are dropped without counting. Failures reset both counts to 0 and write the error to the
        /// log.
        /// </summary>
        private void ShowLearnerAttendanceStatus(string learnerId, string batchId, string learnerExam, DateTime batchStartDate, DateTime batchEndDate)
        {
            int present = 0;
            int absent = 0;
            DataTable dtAttendance1;
            try
            {
                dtAttendance1 = new DataTable();
                try
                {
                    dtAttendance1 = GetLearnerAttendance(learnerId, batchId);
                }
                catch (Exception ex)
                {
                    txtLog.Text = "An error occurred while retrieving attendance details.\n" + ex.Message;
                    return;
                }

                DateTime date = batchStartDate.Date;
                // With no attendance rows the do-while counts days after the start up to today.
                // Example: start S, today S+3, end S+10: date goes S+1, S+2, S+3, S+4, giving
                // absent 4, one for each day from S through today.
                if (batchStartDate.Date <= DateTime.Today && (dtAttendance1 == null || dtAttendance1.Rows.Count <= 0))
                {
                    date = batchStartDate.Date;
                    do
                    {
                        date = date.AddDays(1);
                        absent++;
                    } while (date < batchEndDate && date <= DateTime.Today);

                }

                if (dtAttendance1 != null && dtAttendance1.Rows.Count > 0)
                {
                    // The walk starts at the earlier of the first attendance date and the batch
                    // start, so no row lies before the starting day.
                    if (Convert.ToDateTime(dtAttendance1.Rows[0]["AttendanceDate"].ToString()).Date < batchStartDate.Date)
                        date = Convert.ToDateTime(dtAttendance1.Rows[0]["AttendanceDate"].ToString()).Date;
                    else
                        date = batchStartDate.Date;

                    // Example with rows for S and S+2, today S+3, end S+10: S matches (present 1),
                    // S+1 has no row (absent 1), S+2 matches (present 2), and the rows run out
                    // with date at S+3. Each pass removes at most one row and always advances date
                    // by one day.
                    while (dtAttendance1.Rows.Count > 0)
                    {
                        if (date == Convert.ToDateTime(dtAttendance1.Rows[0]["AttendanceDate"].ToString()) && (date < batchStartDate.Date || date >= batchEndDate.Date))
                            dtAttendance1.Rows.RemoveAt(0);
                        else if (date == Convert.ToDateTime(dtAttendance1.Rows[0]["AttendanceDate"].ToString()) && (date >= batchStartDate.Date && date < batchEndDate.Date))
                        {
                            present++;
                            dtAttendance1.Rows.RemoveAt(0);
                        }
                        else if (date >= batchStartDate.Date && date < batchEndDate.Date)
                            absent++;

                        date = date.AddDays(1);
                    }
                    // Counts the days after the last attendance row up to today or the batch end.
                    // Continuing the example, S+3 adds absent 2 and the loop stops at S+4, giving
                    // present 2, absent 2.
                    while (date < batchEndDate.Date && date <= DateTime.Today)
                    {
                        date = date.AddDays(1);
                        absent++;
                    }
                }
                lblPresent.Text = present.ToString();
                lblAbsent.Text = absent.ToString();
            }
            catch (Exception ex)
            {
                ClearAttendanceDetails();
                txtLog.Text = "Unable to retrieve selected learner's attendance details.\n" + ex.Message;
            }
        }

        private int UpdateDB(string query)
        {
            OleDbConnection cn = new OleDbConnection(Program.MSAccessCon.ConnectionString);
            OleDbCommand cmd = new OleDbCommand(query, cn);
            try
            {
                cn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not access the database file. Click OK to exit.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(2);
            }
            try
            {
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                if (cn.State != ConnectionState.Closed)
                    cn.Close();
            }

        }

        /// <summary>
        /// Mirrors the Win32 SYSTEMTIME layout: eight 16-bit fields in this order, because the
        /// struct is passed by reference to SetSystemTime and a C# struct is laid out sequentially
        /// by default.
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
        }
        /// <summary>
        /// Win32 SetSystemTime takes a UTC time and returns false when the clock cannot be set;
        /// SetLastError = true lets Marshal.GetLastWin32Error report the reason.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        public static extern bool Win32SetSystemTime(ref FrmConsoleMfs100.SystemTime sysTime);

        /// <summary>
        /// Does nothing when the log is empty. The text replaces an existing file's contents.
        /// </summary>
        private void mniSaveLog_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty too, because the length is checked after Trim.
            if (txtLog.Text.Trim().Length < 1)
            {
            }
            else
            {
                try
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    // The dialog asks before an existing file is replaced and offers only the .log
                    // filter.
                    dlg.OverwritePrompt = true;
                    dlg.Filter = "Log File|*.log";
                    dlg.Title = "Save Attendance Download Log";
                    DialogResult res = dlg.ShowDialog();
                    if (res == DialogResult.OK && dlg.FileName != "")
                        System.IO.File.WriteAllText(dlg.FileName, txtLog.Text.Trim());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while saving log file. \n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    
        /// <summary>
        /// Extracts an ISO template from the frame in FinalFrame into a new fixed-size unmanaged
        /// buffer. On driver success the caller owns ISOTemplate and must free it, and isoFir holds
        /// its first ISOTemLen bytes as Base64. On failure the buffer is freed here, ISOTemplate
        /// becomes IntPtr.Zero and returnCode carries the driver code.
        /// </summary>
        private void ConvertFpDataToIso(out IntPtr ISOTemplate, out int returnCode, out string isoFir)
        {
            ISOTemplate = Marshal.AllocHGlobal(1566);
            returnCode = 0;
            isoFir = "";
            int ISOTemLen = 0;
            int ret = MFS100Sample.NativeMethods.MFS100ExtractISOTemplate(FinalFrame, ISOTemplate, ref ISOTemLen);
            if (ret == 0)
            {
                var fmd = new byte[ISOTemLen];
                Marshal.Copy(ISOTemplate, fmd, 0, ISOTemLen);
                isoFir = Convert.ToBase64String(fmd, 0, ISOTemLen, Base64FormattingOptions.None);
            }
            else
            {
                Marshal.FreeHGlobal(ISOTemplate);
                ISOTemplate = IntPtr.Zero;
                returnCode = ret;
                isoFir = "";
            }
        }

        private void FrmConsoleMfs100_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the scanner when the form closes; CurrentStatus is left unchanged.
            UninitDevice();
        }
		#region CheckBox

		private void chkAutoVerify_CheckedChanging(object sender, EventArgs e)
		{
			if (isCapturing)
			{
				isCapturing = false;
				myevent.WaitOne();

				chkAutoVerify.Text = "Automatic Verification Disabled";

                ClearFields();
                txtLog.Text = "";

				chkAutoVerify.Update();
			}
			else if (!isCapturing)
			{
				if (!CaptureFingerprint())
				{
				}
			} 
		}

		/// <summary>
		/// Toggles capture on each click, using isCapturing rather than Checked. Stopping clears
		/// the flag and blocks the UI thread on myevent until ImageCallback has finished its
		/// current pass and stopped the scanner; only then are the label, panel and log reset.
		/// Starting calls CaptureFingerprint, which shows driver errors itself.
		/// </summary>
		private void chkAutoVerify_CheckedChanged(object sender, EventArgs e)
		{
			if (isCapturing)
			{
				isCapturing = false;
				myevent.WaitOne();

				chkAutoVerify.Text = "Automatic Verification Disabled";

                ClearFields();
                txtLog.Text = "";

                chkAutoVerify.Update();
			}
			else if (!isCapturing)
			{
				if (!CaptureFingerprint())
				{
				}
			} 
		}

		#endregion

        /// <summary>
        /// Sets the Windows clock to the server time. The server value is rebuilt without
        /// milliseconds, treated as local time, converted to UTC with the current time zone and
        /// passed to SetSystemTime, which expects UTC. Example: server 10:15:30 in a zone at
        /// UTC+05:30 gives 04:45:30 UTC.
        /// </summary>
        private void SetSystemDateTime(DateTime dtServerDate)
        {
            //Getting Current TimeZone Format  
            TimeZone curTimezone = TimeZone.CurrentTimeZone;

            //Get Current Date Time With Local Datetime Time Format  
            DateTime localCurrent = DateTime.Now;

            //Current Date Year Get  
            int Year = localCurrent.Year;

            //Current time UTC time zone Time Get  
            DateTime utcCurrent = TimeZone.CurrentTimeZone.ToUniversalTime(localCurrent);

            //Get Current Time Zone Local TimeSpan  
            TimeSpan offset = curTimezone.GetUtcOffset(localCurrent);

            //Getting DayLight Saving Time Range  
            DaylightTime daylight = curTimezone.GetDaylightChanges(Year);

            //Get Server Set Time For Time Synchronization  
            DateTime serverSetTime = new DateTime(dtServerDate.Year, dtServerDate.Month, dtServerDate.Day, dtServerDate.Hour, dtServerDate.Minute, dtServerDate.Second);

            //UTC Time Zone Format Convert  
            DateTime utcNow = curTimezone.ToUniversalTime(serverSetTime);

            //New SystemTime Type Initialize And Set New Time For Synchronization  
            SystemTime updatedSystime = new SystemTime();
            // DayOfWeek and Millisecond keep their default of 0.
            updatedSystime.Year = (ushort)utcNow.Year;
            updatedSystime.Month = (ushort)utcNow.Month;
            updatedSystime.Day = (ushort)utcNow.Day;
            updatedSystime.Hour = (ushort)utcNow.Hour;
            updatedSystime.Minute = (ushort)utcNow.Minute;
            updatedSystime.Second = (ushort)utcNow.Second;

            //Platform Invoke SetSystemTime Method For Set New Time  
            Win32SetSystemTime(ref updatedSystime);

        }
    }
}
