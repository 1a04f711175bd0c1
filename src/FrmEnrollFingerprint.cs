/*
 * Runs a Windows Forms screen that enrolls fingerprints for learners of the current batch or for
 * employees, capturing with the NBioAPI SDK from the first scanner found. The constructor loads
 * the SDK and offers a download and retry when its DLLs are missing. Load then finds and opens the
 * device and lists learners, and the role radio buttons swap to the employee list. Selecting a
 * person fills learnerFingerprint or employeeFingerprint with that person's stored fingers, keyed
 * by finger tag. Clicking the capture link runs a re-enrollment check, capture, conversion to a
 * Base64 ANSI 378 template, duplicate search, database add or update and JPEG save, then redraws
 * the lists. While the selected person has exactly one stored finger, the list and the role switch
 * are locked and closing is refused with a warning.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using DalveLor.Properties;
using NITGEN.SDK.NBioBSP;

namespace DalveLor
{
    public class FrmEnrollFingerprint : Form
    {
        /// <summary>
        /// Each of the ten finger radio buttons in gbxFingers carries a Tag such as
        /// RightIndexFinger. The checked button's Tag becomes the key into the person's fingerprint
        /// dictionary, the argument of the finger lookups and the suffix of the saved image file
        /// name.
        /// </summary>
        private RadioButton rbRightLittle;

        private RadioButton rbRightThumb;

        private GroupBox gbxLearnerDetails;

        /// <summary>
        /// Lists the selected person's stored fingers with capture date and upload state. It is
        /// rebuilt from the dictionary after each load or save.
        /// </summary>
        private ListView lstFingers;

        private ColumnHeader columnHeader2;

        private ColumnHeader columnHeader6;

        private ColumnHeader columnHeader7;

        private Label lblLearnerCode;

        private Label label5;

        private Label label4;

        private PictureBox picPhoto;

        private Label lblName;

        private RadioButton rbRightRing;

        private Label label8;

        private RadioButton rbLeftThumb;

        private Label lblDevice;

        private Label label3;

        private RadioButton rbRightMiddle;

        private RadioButton rbLeftIndex;

        private RadioButton rbRightIndex;

        /// <summary>
        /// A LinkLabel used as the capture button. The finger handlers rewrite its text to name the
        /// checked finger, and its LinkClicked starts the learner or employee save path.
        /// </summary>
        private LinkLabel btnCapture;

        private PictureBox pbVerify;

        private Label label6;

        private TextBox textBox1;

        private GroupBox gbxCapture;

        private GroupBox gbxScannerDevice;

        private Button btnSearch;

        private Button btnClose;

        private RadioButton rbEmployee;

        private RadioButton rbLearner;

        private Button btnShowAll;

        private TextBox txtSearch;

        private PictureBox picBoxRightHand;

        private GroupBox gbxFingers;

        private RadioButton rbLeftMiddle;

        private RadioButton rbLeftRing;

        private RadioButton rbLeftLittle;

        private PictureBox picboxLeftHand;

        private Label label2;

        private Label label1;

        /// <summary>
        /// Shares its position and size with lstlearners. EnableLearnerControls shows one list and
        /// hides the other, so only the list for the checked role is visible.
        /// </summary>
        private ListView lstEmployee;

        private ColumnHeader columnHeader1;

        private ColumnHeader columnHeader3;

        private ColumnHeader columnHeader4;

        private ColumnHeader columnHeader5;

        private GroupBox gbxSearch;

        private Panel pnlPersonRole;

        /// <summary>
        /// Each row holds six subitems: serial, learner code, name, enrolled count, learner id and
        /// form number. Only the first four have column headers; the last two are read back by the
        /// selection handler.
        /// </summary>
        private ListView lstlearners;

        private ColumnHeader columnHeader8;

        private ColumnHeader columnHeader9;

        private ColumnHeader columnHeader10;

        private ColumnHeader columnHeader11;

        /// <summary>
        /// Each finger handler sets the capture text only when its button becomes checked, because
        /// CheckedChanged also fires on the button that is being cleared.
        /// </summary>
        private void rbLeftLittle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbLeftLittle.Checked)
            {
                this.btnCapture.Text = "Capture Left Little Finger";
            }
        }

        private void rbLeftRing_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbLeftRing.Checked)
            {
                this.btnCapture.Text = "Capture Left Ring Finger";
            }
        }

        /// <summary>
        /// SDK handle used for enumeration, device open, capture and matching. It stays null when
        /// the constructor could not load the SDK.
        /// </summary>
        private NBioAPI m_NBioAPI;
        /// <summary>
        /// Export helper bound to m_NBioAPI. It converts captured records to ANSI 378 templates and
        /// images, and templates back to records.
        /// </summary>
        private NBioAPI.Export m_Export;
        /// <summary>
        /// Capture window settings. SetInitValue refills them before every capture so that the live
        /// image is drawn into pbVerify.
        /// </summary>
        private NBioAPI.Type.WINDOW_OPTION m_WinOption;

        /// <summary>
        /// Filled by FindDevice. OpenDevice reads only element 0, so it must run after FindDevice
        /// has found at least one device.
        /// </summary>
        private NITGEN.SDK.NBioBSP.NBioAPI.Type.DEVICE_INFO_EX[] m_DeviceInfoEx;
        /// <summary>
        /// False when the SDK could not be loaded; Load then skips all setup and Shown closes the
        /// form.
        /// </summary>
        private bool isDriversInstalled;

        /// <summary>
        /// The selected learner, with a dictionary of enrolled fingers keyed by finger tag. It is
        /// null until a row is selected, and again after ClearLearnerDetails.
        /// </summary>
        LearnerFingerprint learnerFingerprint;
        /// <summary>
        /// The employee counterpart of learnerFingerprint. It is set to null only by
        /// EnableLearnerControls, not by ClearLearnerDetails.
        /// </summary>
        EmployeeFingerprint employeeFingerprint;

        private FrmMain frmMain;
        private IContainer components = null;


        /// <summary>
        /// Disposes the designer components only on an explicit Dispose, then lets the base Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEnrollFingerprint));
            this.rbRightLittle = new System.Windows.Forms.RadioButton();
            this.rbRightThumb = new System.Windows.Forms.RadioButton();
            this.gbxLearnerDetails = new System.Windows.Forms.GroupBox();
            this.lstFingers = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.lblLearnerCode = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.lblName = new System.Windows.Forms.Label();
            this.rbRightRing = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.rbLeftThumb = new System.Windows.Forms.RadioButton();
            this.lblDevice = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rbRightMiddle = new System.Windows.Forms.RadioButton();
            this.rbLeftIndex = new System.Windows.Forms.RadioButton();
            this.rbRightIndex = new System.Windows.Forms.RadioButton();
            this.btnCapture = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.gbxCapture = new System.Windows.Forms.GroupBox();
            this.pbVerify = new System.Windows.Forms.PictureBox();
            this.gbxScannerDevice = new System.Windows.Forms.GroupBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.rbEmployee = new System.Windows.Forms.RadioButton();
            this.rbLearner = new System.Windows.Forms.RadioButton();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.gbxFingers = new System.Windows.Forms.GroupBox();
            this.rbLeftMiddle = new System.Windows.Forms.RadioButton();
            this.rbLeftRing = new System.Windows.Forms.RadioButton();
            this.rbLeftLittle = new System.Windows.Forms.RadioButton();
            this.picBoxRightHand = new System.Windows.Forms.PictureBox();
            this.picboxLeftHand = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lstEmployee = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.gbxSearch = new System.Windows.Forms.GroupBox();
            this.pnlPersonRole = new System.Windows.Forms.Panel();
            this.lstlearners = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.gbxLearnerDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.gbxCapture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).BeginInit();
            this.gbxScannerDevice.SuspendLayout();
            this.gbxFingers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRightHand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxLeftHand)).BeginInit();
            this.gbxSearch.SuspendLayout();
            this.pnlPersonRole.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbRightLittle
            // 
            this.rbRightLittle.AutoSize = true;
            this.rbRightLittle.Location = new System.Drawing.Point(462, 80);
            this.rbRightLittle.Name = "rbRightLittle";
            this.rbRightLittle.Size = new System.Drawing.Size(14, 13);
            this.rbRightLittle.TabIndex = 326;
            this.rbRightLittle.Tag = "RightLittleFinger";
            this.rbRightLittle.UseVisualStyleBackColor = true;
            this.rbRightLittle.CheckedChanged += new System.EventHandler(this.rbRightLittle_CheckedChanged);
            // 
            // rbRightThumb
            // 
            this.rbRightThumb.AutoSize = true;
            this.rbRightThumb.Location = new System.Drawing.Point(256, 101);
            this.rbRightThumb.Name = "rbRightThumb";
            this.rbRightThumb.Size = new System.Drawing.Size(14, 13);
            this.rbRightThumb.TabIndex = 322;
            this.rbRightThumb.Tag = "RightThumb";
            this.rbRightThumb.UseVisualStyleBackColor = true;
            this.rbRightThumb.CheckedChanged += new System.EventHandler(this.rbRightThumb_CheckedChanged);
            // 
            // gbxLearnerDetails
            // 
            this.gbxLearnerDetails.Controls.Add(this.lstFingers);
            this.gbxLearnerDetails.Controls.Add(this.lblLearnerCode);
            this.gbxLearnerDetails.Controls.Add(this.label5);
            this.gbxLearnerDetails.Controls.Add(this.label4);
            this.gbxLearnerDetails.Controls.Add(this.picPhoto);
            this.gbxLearnerDetails.Controls.Add(this.lblName);
            this.gbxLearnerDetails.Location = new System.Drawing.Point(514, 116);
            this.gbxLearnerDetails.Name = "gbxLearnerDetails";
            this.gbxLearnerDetails.Size = new System.Drawing.Size(328, 263);
            this.gbxLearnerDetails.TabIndex = 423;
            this.gbxLearnerDetails.TabStop = false;
            this.gbxLearnerDetails.Text = "Learner Details ";
            // 
            // lstFingers
            // 
            this.lstFingers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader6,
            this.columnHeader7});
            this.lstFingers.Location = new System.Drawing.Point(5, 158);
            this.lstFingers.MultiSelect = false;
            this.lstFingers.Name = "lstFingers";
            this.lstFingers.ShowItemToolTips = true;
            this.lstFingers.Size = new System.Drawing.Size(317, 99);
            this.lstFingers.TabIndex = 415;
            this.lstFingers.UseCompatibleStateImageBehavior = false;
            this.lstFingers.View = System.Windows.Forms.View.Details;
            this.lstFingers.SelectedIndexChanged += new System.EventHandler(this.lstlearners_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Finger";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Date of Capture";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Uploaded";
            this.columnHeader7.Width = 100;
            // 
            // lblLearnerCode
            // 
            this.lblLearnerCode.AutoSize = true;
            this.lblLearnerCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLearnerCode.Location = new System.Drawing.Point(19, 75);
            this.lblLearnerCode.Name = "lblLearnerCode";
            this.lblLearnerCode.Size = new System.Drawing.Size(13, 16);
            this.lblLearnerCode.TabIndex = 418;
            this.lblLearnerCode.Text = "-";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(109, 16);
            this.label5.TabIndex = 417;
            this.label5.Text = "Fingers Enrolled:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 59);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 16);
            this.label4.TabIndex = 416;
            this.label4.Text = "Learner Code:";
            // 
            // picPhoto
            // 
            this.picPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPhoto.Location = new System.Drawing.Point(242, 46);
            this.picPhoto.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(80, 107);
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPhoto.TabIndex = 415;
            this.picPhoto.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(6, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(49, 16);
            this.lblName.TabIndex = 414;
            this.lblName.Text = "Name";
            // 
            // rbRightRing
            // 
            this.rbRightRing.AutoSize = true;
            this.rbRightRing.Location = new System.Drawing.Point(423, 36);
            this.rbRightRing.Name = "rbRightRing";
            this.rbRightRing.Size = new System.Drawing.Size(14, 13);
            this.rbRightRing.TabIndex = 325;
            this.rbRightRing.Tag = "RightRingFinger";
            this.rbRightRing.UseVisualStyleBackColor = true;
            this.rbRightRing.CheckedChanged += new System.EventHandler(this.rbRightRing_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label8.Location = new System.Drawing.Point(12, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(207, 26);
            this.label8.TabIndex = 417;
            this.label8.Text = "Enroll Fingerprints";
            // 
            // rbLeftThumb
            // 
            this.rbLeftThumb.AutoSize = true;
            this.rbLeftThumb.Location = new System.Drawing.Point(214, 101);
            this.rbLeftThumb.Name = "rbLeftThumb";
            this.rbLeftThumb.Size = new System.Drawing.Size(14, 13);
            this.rbLeftThumb.TabIndex = 317;
            this.rbLeftThumb.Tag = "LeftThumb";
            this.rbLeftThumb.UseVisualStyleBackColor = true;
            this.rbLeftThumb.CheckedChanged += new System.EventHandler(this.rbLeftThumb_CheckedChanged);
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDevice.Location = new System.Drawing.Point(129, 17);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(98, 16);
            this.lblDevice.TabIndex = 414;
            this.lblDevice.Text = "DeviceName";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Maroon;
            this.label3.Location = new System.Drawing.Point(15, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Device Serial No.:";
            // 
            // rbRightMiddle
            // 
            this.rbRightMiddle.AutoSize = true;
            this.rbRightMiddle.Location = new System.Drawing.Point(383, 11);
            this.rbRightMiddle.Name = "rbRightMiddle";
            this.rbRightMiddle.Size = new System.Drawing.Size(14, 13);
            this.rbRightMiddle.TabIndex = 324;
            this.rbRightMiddle.Tag = "RightMiddleFinger";
            this.rbRightMiddle.UseVisualStyleBackColor = true;
            this.rbRightMiddle.CheckedChanged += new System.EventHandler(this.rbRightMiddle_CheckedChanged);
            // 
            // rbLeftIndex
            // 
            this.rbLeftIndex.AutoSize = true;
            this.rbLeftIndex.Location = new System.Drawing.Point(131, 18);
            this.rbLeftIndex.Name = "rbLeftIndex";
            this.rbLeftIndex.Size = new System.Drawing.Size(14, 13);
            this.rbLeftIndex.TabIndex = 318;
            this.rbLeftIndex.Tag = "LeftIndexFinger";
            this.rbLeftIndex.UseVisualStyleBackColor = true;
            this.rbLeftIndex.CheckedChanged += new System.EventHandler(this.rbLeftIndex_CheckedChanged);
            // 
            // rbRightIndex
            // 
            this.rbRightIndex.AutoSize = true;
            this.rbRightIndex.Checked = true;
            this.rbRightIndex.Location = new System.Drawing.Point(339, 18);
            this.rbRightIndex.Name = "rbRightIndex";
            this.rbRightIndex.Size = new System.Drawing.Size(14, 13);
            this.rbRightIndex.TabIndex = 323;
            this.rbRightIndex.TabStop = true;
            this.rbRightIndex.Tag = "RightIndexFinger";
            this.rbRightIndex.UseVisualStyleBackColor = true;
            this.rbRightIndex.CheckedChanged += new System.EventHandler(this.rbRightIndex_CheckedChanged);
            // 
            // btnCapture
            // 
            this.btnCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCapture.Location = new System.Drawing.Point(6, 20);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(171, 26);
            this.btnCapture.TabIndex = 16;
            this.btnCapture.TabStop = true;
            this.btnCapture.Text = "Capture Right Index Finger";
            this.btnCapture.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCapture.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnCapture_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(185, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 16);
            this.label6.TabIndex = 415;
            this.label6.Text = "Instructions:";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.Blue;
            this.textBox1.Location = new System.Drawing.Point(131, 42);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(190, 146);
            this.textBox1.TabIndex = 416;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // gbxCapture
            // 
            this.gbxCapture.Controls.Add(this.textBox1);
            this.gbxCapture.Controls.Add(this.label6);
            this.gbxCapture.Controls.Add(this.btnCapture);
            this.gbxCapture.Controls.Add(this.pbVerify);
            this.gbxCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxCapture.Location = new System.Drawing.Point(514, 385);
            this.gbxCapture.Name = "gbxCapture";
            this.gbxCapture.Size = new System.Drawing.Size(328, 206);
            this.gbxCapture.TabIndex = 424;
            this.gbxCapture.TabStop = false;
            this.gbxCapture.Text = "Capture ";
            // 
            // pbVerify
            // 
            this.pbVerify.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbVerify.Location = new System.Drawing.Point(9, 51);
            this.pbVerify.Margin = new System.Windows.Forms.Padding(2);
            this.pbVerify.Name = "pbVerify";
            this.pbVerify.Size = new System.Drawing.Size(106, 144);
            this.pbVerify.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbVerify.TabIndex = 314;
            this.pbVerify.TabStop = false;
            // 
            // gbxScannerDevice
            // 
            this.gbxScannerDevice.BackColor = System.Drawing.Color.Azure;
            this.gbxScannerDevice.Controls.Add(this.lblDevice);
            this.gbxScannerDevice.Controls.Add(this.label3);
            this.gbxScannerDevice.Location = new System.Drawing.Point(518, 65);
            this.gbxScannerDevice.Name = "gbxScannerDevice";
            this.gbxScannerDevice.Size = new System.Drawing.Size(324, 45);
            this.gbxScannerDevice.TabIndex = 422;
            this.gbxScannerDevice.TabStop = false;
            this.gbxScannerDevice.Text = "Fingerprint Scanner ";
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Location = new System.Drawing.Point(336, 11);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(63, 26);
            this.btnSearch.TabIndex = 413;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(740, 597);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 26);
            this.btnClose.TabIndex = 425;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // rbEmployee
            // 
            this.rbEmployee.AutoSize = true;
            this.rbEmployee.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbEmployee.Location = new System.Drawing.Point(306, 7);
            this.rbEmployee.Name = "rbEmployee";
            this.rbEmployee.Size = new System.Drawing.Size(85, 17);
            this.rbEmployee.TabIndex = 2;
            this.rbEmployee.TabStop = true;
            this.rbEmployee.Text = "Employees";
            this.rbEmployee.UseVisualStyleBackColor = true;
            this.rbEmployee.CheckedChanged += new System.EventHandler(this.rbEmployee_CheckedChanged);
            // 
            // rbLearner
            // 
            this.rbLearner.AutoSize = true;
            this.rbLearner.Checked = true;
            this.rbLearner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbLearner.Location = new System.Drawing.Point(201, 7);
            this.rbLearner.Name = "rbLearner";
            this.rbLearner.Size = new System.Drawing.Size(74, 17);
            this.rbLearner.TabIndex = 1;
            this.rbLearner.TabStop = true;
            this.rbLearner.Text = "Learners";
            this.rbLearner.UseVisualStyleBackColor = true;
            this.rbLearner.CheckedChanged += new System.EventHandler(this.rbLearner_CheckedChanged);
            // 
            // btnShowAll
            // 
            this.btnShowAll.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnShowAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowAll.Location = new System.Drawing.Point(405, 11);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(58, 26);
            this.btnShowAll.TabIndex = 414;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.UseVisualStyleBackColor = false;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(187, 14);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(143, 20);
            this.txtSearch.TabIndex = 1;
            // 
            // gbxFingers
            // 
            this.gbxFingers.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.gbxFingers.Controls.Add(this.rbRightLittle);
            this.gbxFingers.Controls.Add(this.rbRightThumb);
            this.gbxFingers.Controls.Add(this.rbRightRing);
            this.gbxFingers.Controls.Add(this.rbLeftThumb);
            this.gbxFingers.Controls.Add(this.rbRightMiddle);
            this.gbxFingers.Controls.Add(this.rbLeftIndex);
            this.gbxFingers.Controls.Add(this.rbRightIndex);
            this.gbxFingers.Controls.Add(this.rbLeftMiddle);
            this.gbxFingers.Controls.Add(this.rbLeftRing);
            this.gbxFingers.Controls.Add(this.rbLeftLittle);
            this.gbxFingers.Controls.Add(this.picBoxRightHand);
            this.gbxFingers.Controls.Add(this.picboxLeftHand);
            this.gbxFingers.Location = new System.Drawing.Point(23, 385);
            this.gbxFingers.Name = "gbxFingers";
            this.gbxFingers.Size = new System.Drawing.Size(485, 241);
            this.gbxFingers.TabIndex = 421;
            this.gbxFingers.TabStop = false;
            // 
            // rbLeftMiddle
            // 
            this.rbLeftMiddle.AutoSize = true;
            this.rbLeftMiddle.Location = new System.Drawing.Point(88, 11);
            this.rbLeftMiddle.Name = "rbLeftMiddle";
            this.rbLeftMiddle.Size = new System.Drawing.Size(14, 13);
            this.rbLeftMiddle.TabIndex = 319;
            this.rbLeftMiddle.Tag = "LeftMiddleFinger";
            this.rbLeftMiddle.UseVisualStyleBackColor = true;
            this.rbLeftMiddle.CheckedChanged += new System.EventHandler(this.rbLeftMiddle_CheckedChanged);
            // 
            // rbLeftRing
            // 
            this.rbLeftRing.AutoSize = true;
            this.rbLeftRing.Location = new System.Drawing.Point(46, 36);
            this.rbLeftRing.Name = "rbLeftRing";
            this.rbLeftRing.Size = new System.Drawing.Size(14, 13);
            this.rbLeftRing.TabIndex = 320;
            this.rbLeftRing.Tag = "LeftRingFinger";
            this.rbLeftRing.UseVisualStyleBackColor = true;
            this.rbLeftRing.CheckedChanged += new System.EventHandler(this.rbLeftRing_CheckedChanged);
            // 
            // rbLeftLittle
            // 
            this.rbLeftLittle.AutoSize = true;
            this.rbLeftLittle.Location = new System.Drawing.Point(8, 80);
            this.rbLeftLittle.Name = "rbLeftLittle";
            this.rbLeftLittle.Size = new System.Drawing.Size(14, 13);
            this.rbLeftLittle.TabIndex = 321;
            this.rbLeftLittle.Tag = "LeftLittleFinger";
            this.rbLeftLittle.UseVisualStyleBackColor = true;
            this.rbLeftLittle.CheckedChanged += new System.EventHandler(this.rbLeftLittle_CheckedChanged);
            // 
            // picBoxRightHand
            // 
            this.picBoxRightHand.Image = global::DalveLor.Properties.Resources.RightHand;
            this.picBoxRightHand.Location = new System.Drawing.Point(256, 25);
            this.picBoxRightHand.Name = "picBoxRightHand";
            this.picBoxRightHand.Size = new System.Drawing.Size(218, 209);
            this.picBoxRightHand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBoxRightHand.TabIndex = 316;
            this.picBoxRightHand.TabStop = false;
            // 
            // picboxLeftHand
            // 
            this.picboxLeftHand.Image = global::DalveLor.Properties.Resources.LeftHand;
            this.picboxLeftHand.Location = new System.Drawing.Point(10, 25);
            this.picboxLeftHand.Name = "picboxLeftHand";
            this.picboxLeftHand.Size = new System.Drawing.Size(218, 209);
            this.picboxLeftHand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picboxLeftHand.TabIndex = 315;
            this.picboxLeftHand.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(165, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Search By Name / Learner Code:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(17, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enroll fingerprints of";
            // 
            // lstEmployee
            // 
            this.lstEmployee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lstEmployee.FullRowSelect = true;
            this.lstEmployee.GridLines = true;
            this.lstEmployee.Location = new System.Drawing.Point(23, 116);
            this.lstEmployee.MultiSelect = false;
            this.lstEmployee.Name = "lstEmployee";
            this.lstEmployee.ShowItemToolTips = true;
            this.lstEmployee.Size = new System.Drawing.Size(485, 263);
            this.lstEmployee.TabIndex = 420;
            this.lstEmployee.UseCompatibleStateImageBehavior = false;
            this.lstEmployee.View = System.Windows.Forms.View.Details;
            this.lstEmployee.SelectedIndexChanged += new System.EventHandler(this.lstEmployee_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sr No.";
            this.columnHeader1.Width = 45;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Employee Name";
            this.columnHeader3.Width = 220;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "EmployeeId";
            this.columnHeader4.Width = 110;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "# Enrolled Fingers";
            this.columnHeader5.Width = 100;
            // 
            // gbxSearch
            // 
            this.gbxSearch.Controls.Add(this.btnShowAll);
            this.gbxSearch.Controls.Add(this.btnSearch);
            this.gbxSearch.Controls.Add(this.txtSearch);
            this.gbxSearch.Controls.Add(this.label2);
            this.gbxSearch.Location = new System.Drawing.Point(23, 65);
            this.gbxSearch.Name = "gbxSearch";
            this.gbxSearch.Size = new System.Drawing.Size(485, 45);
            this.gbxSearch.TabIndex = 419;
            this.gbxSearch.TabStop = false;
            this.gbxSearch.Text = "Search";
            // 
            // pnlPersonRole
            // 
            this.pnlPersonRole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPersonRole.Controls.Add(this.rbEmployee);
            this.pnlPersonRole.Controls.Add(this.rbLearner);
            this.pnlPersonRole.Controls.Add(this.label1);
            this.pnlPersonRole.Location = new System.Drawing.Point(264, 31);
            this.pnlPersonRole.Name = "pnlPersonRole";
            this.pnlPersonRole.Size = new System.Drawing.Size(410, 32);
            this.pnlPersonRole.TabIndex = 418;
            // 
            // lstlearners
            // 
            this.lstlearners.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.lstlearners.FullRowSelect = true;
            this.lstlearners.GridLines = true;
            this.lstlearners.Location = new System.Drawing.Point(23, 116);
            this.lstlearners.MultiSelect = false;
            this.lstlearners.Name = "lstlearners";
            this.lstlearners.ShowItemToolTips = true;
            this.lstlearners.Size = new System.Drawing.Size(485, 263);
            this.lstlearners.TabIndex = 426;
            this.lstlearners.UseCompatibleStateImageBehavior = false;
            this.lstlearners.View = System.Windows.Forms.View.Details;
            this.lstlearners.SelectedIndexChanged += new System.EventHandler(this.lstlearners_SelectedIndexChanged);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Sr No.";
            this.columnHeader8.Width = 45;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Learner Code";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Name";
            this.columnHeader10.Width = 220;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "# Enrolled Fingers";
            this.columnHeader11.Width = 100;
            // 
            // FrmEnrollFingerprint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(854, 632);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.gbxCapture);
            this.Controls.Add(this.gbxScannerDevice);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbxFingers);
            this.Controls.Add(this.gbxSearch);
            this.Controls.Add(this.pnlPersonRole);
            this.Controls.Add(this.gbxLearnerDetails);
            this.Controls.Add(this.lstlearners);
            this.Controls.Add(this.lstEmployee);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEnrollFingerprint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enroll Fingerprints";
            this.Load += new System.EventHandler(this.FrmEnrollFingerprint_Load);
            this.Shown += new System.EventHandler(this.FrmEnrollFingerprint_Shown);
            this.gbxLearnerDetails.ResumeLayout(false);
            this.gbxLearnerDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.gbxCapture.ResumeLayout(false);
            this.gbxCapture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).EndInit();
            this.gbxScannerDevice.ResumeLayout(false);
            this.gbxScannerDevice.PerformLayout();
            this.gbxFingers.ResumeLayout(false);
            this.gbxFingers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRightHand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxLeftHand)).EndInit();
            this.gbxSearch.ResumeLayout(false);
            this.gbxSearch.PerformLayout();
            this.pnlPersonRole.ResumeLayout(false);
            this.pnlPersonRole.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion       

        /// <summary>
        /// Loads the SDK and sets the enrollment image quality. It never throws: SDK load failures
        /// are shown and recorded in isDriversInstalled, which Load and Shown check.
        /// </summary>
        public FrmEnrollFingerprint(FrmMain frmMain)
        {
            try
            {
                InitializeComponent();

                CheckForIllegalCrossThreadCalls = false;

                this.frmMain = frmMain;

                // Creating NBioAPI loads the SDK's native library, so a missing DLL surfaces here
                // as DllNotFoundException and is caught below.
                m_NBioAPI = new NBioAPI();
                m_Export = new NBioAPI.Export(m_NBioAPI);

                m_WinOption = new NBioAPI.Type.WINDOW_OPTION();
                // Option2 is created explicitly because SetInitValue writes into its color and
                // finger arrays.
                m_WinOption.Option2 = new NBioAPI.Type.WINDOW_OPTION_2();

                isDriversInstalled = true;
            }
            catch (DllNotFoundException dllEx)
            {
                isDriversInstalled = false;
                MessageBox.Show("Please install fingerprint scanner drivers and then try again.\nFingerprint scanner drivers are available for downloading on SOLAR.\n\n" + dllEx.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                isDriversInstalled = false;
                MessageBox.Show("An error occurred while showing the form.\n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Without the SDK the user may fetch updated files and retry. Answering No or Cancel
            // returns with isDriversInstalled still false.
            if (!isDriversInstalled)
            {
                DialogResult dresult = MessageBox.Show("Do you want to download updated file for using learner attendance system,the files available are not compatible.",
                       Program.Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (dresult == DialogResult.Yes)
                {
                    // Passes the running process's pointer size to the download form: 4 in a
                    // 32-bit process, 8 in a 64-bit one.
                    int ptrSize = IntPtr.Size;
                    FrmDownloadFile frmDwnFile = new FrmDownloadFile(ptrSize);
                    frmDwnFile.ShowDialog();
                    try
                    {
                        // Retries the same setup after the download dialog closes. A second
                        // failure leaves isDriversInstalled false and skips the quality setting
                        // below.
                        m_NBioAPI = new NBioAPI();
                        m_Export = new NBioAPI.Export(m_NBioAPI);

                        m_WinOption = new NBioAPI.Type.WINDOW_OPTION();
                        m_WinOption.Option2 = new NBioAPI.Type.WINDOW_OPTION_2();
                        isDriversInstalled = true;
                    }
                    catch (Exception ex)
                    {
                        // The download failed or was cancelled: Shown closes the form.
                        MessageBox.Show("Please install fingerprint scanner drivers and then try again.\nFingerprint scanner drivers are available for downloading on SOLAR.\n\n" + ex.Message,
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else if (dresult == DialogResult.No)
                {
                    return;
                }
                else
                {
                    return;
                }
            }

            // Reached only when the SDK loaded. Reads the SDK's init settings, sets the enrollment
            // image quality to 75 and writes them back. Any failure is ignored and the SDK's own
            // setting stays.
            try
            {
                NITGEN.SDK.NBioBSP.NBioAPI.Type.INIT_INFO_0 initInfo0;
                uint nRet = m_NBioAPI.GetInitInfo(out initInfo0);
                if (nRet == NBioAPI.Error.NONE)
                {
                    // Default value 75
                    initInfo0.EnrollImageQuality = 75;

                    nRet = m_NBioAPI.SetInitInfo(initInfo0);
                }
            }
            catch { }
        }

        private void rbLeftMiddle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbLeftMiddle.Checked)
            {
                this.btnCapture.Text = "Capture Left Middle Finger";
            }
        }

        private void rbLeftIndex_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbLeftIndex.Checked)
            {
                this.btnCapture.Text = "Capture Left Index Finger";
            }
        }

        private void rbRightIndex_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRightIndex.Checked)
            {
                this.btnCapture.Text = "Capture Right Index Finger";
            }
        }

        /// <summary>
        /// Enumerates attached scanners and shows the first one's name. The fingers group is
        /// disabled up front and enabled again only when a device is found, so an enumeration error
        /// or zero devices leaves finger selection off. Returns true only when at least one device
        /// is listed, which OpenDevice needs.
        /// </summary>
        private bool FindDevice()
        {
            gbxFingers.Enabled = false;

            uint nDevCount;
            short[] arrDevID;
            uint nRet = m_NBioAPI.EnumerateDevice(out nDevCount, out arrDevID, out m_DeviceInfoEx);

            if (nRet != NBioAPI.Error.NONE)
            {
                MessageBox.Show("An error occurred while scanning for biometric devices.\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                    " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (nDevCount == 0)
            {
                lblDevice.Text = "No device found.";
                lblDevice.ForeColor = Color.Red;
                return false;
            }
            else
            {
                // Only the first listed device is used, even when several are attached.
                lblDevice.Text = m_DeviceInfoEx[0].Name;
                lblDevice.ForeColor = Color.Green;
                gbxFingers.Enabled = true;
                return true;
            }
        }

        #region RadioButton Selection - Fingers

        private void rbRightMiddle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRightMiddle.Checked)
            {
                this.btnCapture.Text = "Capture Right Middle Finger";
            }
        }

        private void rbRightRing_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRightRing.Checked)
            {
                this.btnCapture.Text = "Capture Right Ring Finger";
            }
        }

        private void rbRightLittle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRightLittle.Checked)
            {
                this.btnCapture.Text = "Capture Right Little Finger";
            }
        }
        #endregion



        /// <summary>
        /// Skips setup without the SDK. A missing or unopenable scanner is reported, but the
        /// learner list still loads, so records can be viewed without a device.
        /// </summary>
        private void FrmEnrollFingerprint_Load(object sender, EventArgs e)
        {
            if (!isDriversInstalled)
                return;

            if (FindDevice())
            {
                OpenDevice();
            }

            try
            {
                ShowLearners();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Starts with no person selected, so a capture click first asks for a selection.
            ClearLearnerDetails();
        }

        /// <summary>
        /// Loads the learners of Program.batchId into lstlearners and rebuilds the search box's
        /// suggestions. Database errors are rethrown to the caller, which shows them.
        /// </summary>
        private void ShowLearners()
        {
            DataTable dtLearners = new DataTable();
            try
            {
                GetMaster objGetMaster = new GetMaster();
                dtLearners = objGetMaster.GetLearnersForFingerprintEnrollment(Program.batchId);
            }
            catch
            {
                throw;
            }

            lstlearners.Items.Clear();
            txtSearch.AutoCompleteCustomSource.Clear();
            List<string> strItemValues = new List<string>();
            int count = 1;
            foreach (DataRow row in dtLearners.Rows)
            {
                // The subitem order matters. Selection reads the id from index 4 and the form
                // number from index 5; SaveLearner matches rows on index 4 and writes the new
                // count to index 3.
                ListViewItem item = new ListViewItem(new string[]
                {
                    count.ToString(),
                    row["vsLearnerCode"].ToString(),
                    row["vsCertName"].ToString(),
                    row["vsEnrolled"].ToString(), 
                    row["pklLearnerId"].ToString(),
                    row["vsFormNo"].ToString()
                });

                // vsEnrolled is the enrolled finger count: "1" paints the row red, "0" black, and
                // anything else, such as "2", green.
                if (row["vsEnrolled"].ToString().Equals("1"))
                {
                    foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    {
                        subItem.ForeColor = Color.Red;
                    }
                }
                else if (row["vsEnrolled"].ToString().Equals("0"))
                {
                    foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    {
                        subItem.ForeColor = Color.Black;
                    }
                }
                else
                {
                    foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    {
                        subItem.ForeColor = Color.Green;
                    }
                }

                lstlearners.Items.Add(item);

                // Both the name and the learner code go into the suggestions, so each learner adds
                // two entries.
                strItemValues.Add(row["vsCertName"].ToString());
                strItemValues.Add(row["vsLearnerCode"].ToString());
                count++;
            }
            // Suggestions come only from the custom source filled in this method.
            txtSearch.AutoCompleteMode = AutoCompleteMode.Suggest;
            txtSearch.AutoCompleteSource = AutoCompleteSource.CustomSource;
            txtSearch.AutoCompleteCustomSource.AddRange(strItemValues.ToArray());
        }

        private void rbLeftThumb_CheckedChanged(object sender, EventArgs e)
        {
            if(this.rbLeftThumb.Checked)
            {
                this.btnCapture.Text = "Capture Left Thumb";
            }
        }

        private void rbRightThumb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRightThumb.Checked)
            {
                this.btnCapture.Text = "Capture Right Thumb";
            }
        }

        /// <summary>
        /// A failed SDK load recorded by the constructor ends the form here, after it has been
        /// shown.
        /// </summary>
        private void FrmEnrollFingerprint_Shown(object sender, EventArgs e)
        {
            if (!isDriversInstalled)
                this.Close();

            lstlearners.Focus();
        }

        /// <summary>
        /// Repeats the device steps of Load: enumerate, then open the first device if one is found.
        /// </summary>
        private void btnRefreshDevice_Click(object sender, EventArgs e)
        {
            if (FindDevice())
            {
                OpenDevice();
            }
        }

        /// <summary>
        /// Opens the first enumerated device and enables the fingers group to match the result. It
        /// reads m_DeviceInfoEx[0], so callers run it only after FindDevice returned true.
        /// </summary>
        private bool OpenDevice()
        {
            // The device id is NameID plus Instance shifted right 8 bits. For NameID 4 and
            // Instance 0x0100 it is 4 + 1 = 5.
            short nDevId = (short)(m_DeviceInfoEx[0].NameID + (m_DeviceInfoEx[0].Instance >> 8));
            // Closes that id first, ignoring the result, so a device left open by an earlier Load
            // or refresh is opened again. DEVICE_ALREADY_OPENED is still treated as success below.
            m_NBioAPI.CloseDevice(nDevId);

            uint nRet = m_NBioAPI.OpenDevice(nDevId);
            if (nRet != NBioAPI.Error.NONE && nRet != NBioAPI.Error.DEVICE_ALREADY_OPENED)
            {
                MessageBox.Show("An error occurred while opening the device.\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                    " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                gbxFingers.Enabled = false;
                return false;
            }
            else
            {
                gbxFingers.Enabled = true;
                return true;
            }
        }

        /// <summary>
        /// Copies the image into a new Bitmap and disposes the file-backed one, so the photo file
        /// is not held open while it is displayed.
        /// </summary>
        public Bitmap LoadBitmap(string path)
        {
            using (Bitmap bmp = new Bitmap(path))
            {
                return new Bitmap(bmp);
            }
        }

        /// <summary>
        /// Resets the capture window options before each capture. It sets the INVISIBLE, NO_FPIMG,
        /// NO_TOPMOST and NO_WELCOME styles, black ridges on white, every finger selectable and
        /// pbVerify as the finger window.
        /// </summary>
        private void SetInitValue()
        {
            m_WinOption.WindowStyle = (uint)NBioAPI.Type.WINDOW_STYLE.INVISIBLE;

            // Each channel is parsed from hex, so "00" gives 0 and "FF" gives 255. Foreground
            // 0,0,0 is black and background 255,255,255 is white.
            m_WinOption.Option2.FPForeColor[0] = Convert.ToByte("00", 16); //blue
            m_WinOption.Option2.FPForeColor[1] = Convert.ToByte("00", 16); //green
            m_WinOption.Option2.FPForeColor[2] = Convert.ToByte("00", 16); // red

            m_WinOption.Option2.FPBackColor[0] = Convert.ToByte("FF", 16); //blue
            m_WinOption.Option2.FPBackColor[1] = Convert.ToByte("FF", 16); //green
            m_WinOption.Option2.FPBackColor[2] = Convert.ToByte("FF", 16); // red

            // The style flags are ORed onto INVISIBLE, so all four bits are kept.
            m_WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_FPIMG;
            m_WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_TOPMOST;
            m_WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_WELCOME;

            m_WinOption.Option2.DisableFingerForEnroll[0] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[1] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[2] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[3] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[4] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[5] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[6] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[7] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[8] = 0;    // All fingers can be selected
            m_WinOption.Option2.DisableFingerForEnroll[9] = 0;    // All fingers can be selected
            // Reading Handle creates pbVerify's window handle if it does not exist yet, so the SDK
            // always gets a live handle.
            m_WinOption.FingerWnd = pbVerify.Handle;
        }

        /// <summary>
        /// Routes the capture to the learner or employee path according to the role radio button.
        /// Both paths run the same sequence.
        /// </summary>
        private void btnCapture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.rbLearner.Checked)
                SaveLearner();
            else
                SaveEmployee();
        }

        /// <summary>
        /// Captures the checked finger for the selected employee and stores it. The steps run in a
        /// fixed order: refresh stored fingers from the database, check re-enrollment, capture,
        /// convert to a Base64 ANSI 378 template, search for duplicates, confirm, add or update the
        /// database row, then save the image and redraw. Every early return still passes through
        /// finally, which restores the list and role controls.
        /// </summary>
        private void SaveEmployee()
        {
            string fingerTag = "";
            try
            {
                // Check if employees are available in list for selection
                if (lstEmployee.Items.Count == 0)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("No employees are available in the list for selection.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Check if any employee is selected
                if (lstEmployee.SelectedItems.Count == 0 || employeeFingerprint == null)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("Please select an employee from the list.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //Disable controls
                gbxFingers.Enabled = false;
                lstEmployee.Enabled = false;
                pnlPersonRole.Enabled = false;

                // capture and get fingerTag
                foreach (RadioButton rbButton in gbxFingers.Controls)
                {
                    // Takes the Tag of the checked finger button, such as RightIndexFinger, which
                    // is checked by default in the designer.
                    if (rbButton.Checked)
                    {
                        fingerTag = rbButton.Tag.ToString();
                        break;
                    }
                }

                // Get enrolled finger details by fingerTag
                try
                {
                    // Reloads the stored fingers first, so the re-enrollment check below sees the
                    // database state and not what was loaded at selection time.
                    ShowFingersEnrolled(employeeFingerprint.EmployeeId, PersonType.Employee);
                    // False means the finger is used for attendance or the user declined to
                    // re-enroll it.
                    if (!IsEnrollingAllowed(fingerTag, PersonType.Employee))
                        return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving fingerprint data. Please try again.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                // Options are reset right before capture so that FingerWnd holds pbVerify's
                // current handle.
                SetInitValue();

                // Capture Fingerprint
                NBioAPI.Type.HFIR hCapturedFIR;
                // The audit handle is passed in so that it receives the raw image that
                // SaveFingerprintImage writes later. The captured handle is the record that is
                // converted and matched below.
                NBioAPI.Type.HFIR hAuditFIR = new NBioAPI.Type.HFIR();
                uint nRet = 0;
                try
                {
                    // Blocks until a finger is read or the 30000 timeout passes. Any code other
                    // than NONE is shown and ends the save.
                    nRet = m_NBioAPI.Capture(NBioAPI.Type.FIR_PURPOSE.AUDIT, out hCapturedFIR, 30000, hAuditFIR, m_WinOption);
                    if (nRet != NBioAPI.Error.NONE)
                    {
                        MessageBox.Show("An error occurred while capturing fingerprint.\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                        " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while capturing fingerprint. Please try again.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string isoTemplate;
                // nRet is overwritten with the conversion result. When the export holds no finger
                // data, isoTemplate stays empty and the code stays 0.
                ConvertFirToIso(hCapturedFIR, out nRet, out isoTemplate);

                if (nRet != NBioAPI.Error.NONE)
                {
                    MessageBox.Show("An error occurred while processing fingerprint data [10351].\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                        " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Returns when the new print matches a stored one or when the lookup fails.
                // CheckDuplicateFingerprint has already shown the message.
                if (CheckDuplicateFingerprint(hCapturedFIR, fingerTag, PersonType.Employee))
                    return;

                // Declining clears the live image only. The database has not been touched up to
                // this point.
                if (MessageBox.Show("Do you want to save fingerprint?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    pbVerify.Image = null;
                    return;
                }

                // Save fingerprint
                FingerprintData fpData = null;
                GetMaster objGetmaster = new GetMaster();
                // An existing entry means re-enrollment: its FingerId and Finger are reused, and
                // only the template and date change.
                bool isExists = employeeFingerprint.fingerprintData.TryGetValue(fingerTag, out fpData);
                if (!isExists)
                {
                    try
                    {
                        fpData = new FingerprintData();
                        // For a new finger the id and display name come from the first row of the
                        // tag lookup. An empty table throws and is reported with code 10352.
                        DataTable dtFingerDetails = objGetmaster.GetFingerDetailsByTag(fingerTag);
                        fpData.FingerId = Convert.ToInt32(dtFingerDetails.Rows[0]["pklFingerId"]);
                        fpData.Finger = dtFingerDetails.Rows[0]["vsFingerName"].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while processing fingerprint data [10352].\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                fpData.FpData = isoTemplate;

                try
                {
                    if (!isExists)
                    {
                        // AddFingerprint writes to the database before the entry joins the
                        // dictionary, so a failed write leaves the finger count unchanged.
                        AddFingerprint(fpData, PersonType.Employee);
                        fpData.CaptureDate = DateTime.Now;
                        employeeFingerprint.fingerprintData.Add(fingerTag, fpData);
                    }
                    else
                    {
                        // In this branch fpData is the object already in the dictionary, so the
                        // assignment below stores the same reference.
                        UpdateFingerprint(fpData, PersonType.Employee);
                        fpData.CaptureDate = DateTime.Now;
                        employeeFingerprint.fingerprintData[fingerTag] = fpData;
                    }
                    // Image saving catches and reports its own errors, so a failed image leaves
                    // the saved template in place.
                    SaveFingerprintImage(hAuditFIR, fingerTag, PersonType.Employee);

                    string msg = "Fingerprint is saved successfully!!!";
                    // Exactly one stored finger adds the request for a second.
                    if (employeeFingerprint.fingerprintData.Count == 1)
                        msg += "\n\nPlease enroll at least one more fingerprint.";
                    MessageBox.Show(msg, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);


                    // Redraws the finger list from the dictionary, which now holds the new or
                    // replaced entry.
                    lstFingers.Items.Clear();
                    foreach (KeyValuePair<string, FingerprintData> entry in employeeFingerprint.fingerprintData)
                    {
                        ListViewItem lvItem = new ListViewItem(new string[] { entry.Value.Finger, 
                    entry.Value.CaptureDate.ToString("d-MMM-yyyy h:mm:ss tt"),
                    entry.Value.IsUploaded ? "Yes" : "No"  });
                        lstFingers.Items.Add(lvItem);
                    }

                    // Exactly one stored finger locks the employee list and the role switch until
                    // a second finger is enrolled. The finally block applies the same rule again.
                    if (employeeFingerprint.fingerprintData.Count == 1)
                    {
                        lstEmployee.Enabled = false;
                        pnlPersonRole.Enabled = false;
                    }
                    else
                    {
                        lstEmployee.Enabled = true;
                        pnlPersonRole.Enabled = true;
                    }
                    //Update list of employees
                    foreach (ListViewItem item in lstEmployee.Items)
                    {
                        // Rows are matched on subitem 4, the same subitem
                        // lstEmployee_SelectedIndexChanged parses EmployeeId from. Subitem 3 is
                        // the count shown under "# Enrolled Fingers".
                        if (item.SubItems[4].Text.Equals(employeeFingerprint.EmployeeId.ToString()))
                        {
                            item.SubItems[3].Text = employeeFingerprint.fingerprintData.Count.ToString();
                            // Colors follow ShowEmployees: 1 red, 0 black, more green. After a
                            // save the count is at least 1, so only red or green can occur.
                            if (employeeFingerprint.fingerprintData.Count == 1)
                            {
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    subItem.ForeColor = Color.Red;
                                }
                            }
                            else if (employeeFingerprint.fingerprintData.Count == 0)
                            {
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    subItem.ForeColor = Color.Black;
                                }
                            }
                            else
                            {
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    subItem.ForeColor = Color.Green;
                                }
                            }
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Database, dictionary or list errors from the save block land here. The
                    // finally block below still restores the controls.
                    MessageBox.Show("An error occurred while saving fingerprint data.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Runs on every exit, including the early returns. gbxFingers is enabled again
                // whenever an employee is held, and the list lock depends only on the current
                // count: 1 locks, any other count unlocks.
                if (employeeFingerprint != null)
                {
                    gbxFingers.Enabled = true;

                    if (employeeFingerprint.fingerprintData != null && employeeFingerprint.fingerprintData.Count == 1)
                    {
                        lstEmployee.Enabled = false;
                        pnlPersonRole.Enabled = false;
                    }
                    else
                    {
                        lstEmployee.Enabled = true;
                        pnlPersonRole.Enabled = true;
                    }
                }
                else
                {
                    lstEmployee.Enabled = true;
                    pnlPersonRole.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Learner twin of SaveEmployee, with the same step order. It differs in using
        /// EnableLearnerList, which also covers the search group, and in naming the saved image
        /// after the learner's form number.
        /// </summary>
        private void SaveLearner()
        {
            string fingerTag = "";
            try
            {
                // Check if learners are available in list for selection
                if (lstlearners.Items.Count == 0)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("No learners are available in the list for selection.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Check if any learner is selected
                if (lstlearners.SelectedItems.Count == 0 || learnerFingerprint == null)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("Please select a learner from the list.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //Disable controls
                gbxFingers.Enabled = false;
                // Locks the learner list, the search group and the role panel during capture, so
                // the selection cannot change in the middle of a save.
                EnableLearnerList(false);

                // capture and get fingerTag
                foreach (RadioButton rbButton in gbxFingers.Controls)
                {
                    if (rbButton.Checked)
                    {
                        fingerTag = rbButton.Tag.ToString();
                        break;
                    }
                }

                // Get enrolled finger details by fingerTag
                try
                {
                    // Refreshes learnerFingerprint's dictionary from the database before the
                    // re-enrollment check, replacing what the selection loaded.
                    ShowFingersEnrolled(learnerFingerprint.LearnerId, PersonType.Learner);
                    if (!IsEnrollingAllowed(fingerTag, PersonType.Learner))
                        return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving fingerprint data. Please try again.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                SetInitValue();

                // Capture Fingerprint
                NBioAPI.Type.HFIR hCapturedFIR;
                NBioAPI.Type.HFIR hAuditFIR = new NBioAPI.Type.HFIR();
                uint nRet = 0;
                try
                {
                    // Same capture call as the employee path: AUDIT purpose, a 30000 timeout, and
                    // the audit handle kept for the image.
                    nRet = m_NBioAPI.Capture(NBioAPI.Type.FIR_PURPOSE.AUDIT, out hCapturedFIR, 30000, hAuditFIR, m_WinOption);
                    if (nRet != NBioAPI.Error.NONE)
                    {
                        MessageBox.Show("An error occurred while capturing fingerprint.\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                        " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while capturing fingerprint. Please try again.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string isoTemplate;
                ConvertFirToIso(hCapturedFIR, out nRet, out isoTemplate);

                if (nRet != NBioAPI.Error.NONE)
                {
                    MessageBox.Show("An error occurred while processing fingerprint data [10351].\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                        " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (CheckDuplicateFingerprint(hCapturedFIR, fingerTag, PersonType.Learner))
                    return;

                if (MessageBox.Show("Do you want to save fingerprint?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    pbVerify.Image = null;
                    return;
                }

                // Save fingerprint
                FingerprintData fpData = null;
                GetMaster objGetmaster = new GetMaster();
                // A tag already in the dictionary selects UpdateFingerprint below. Otherwise a new
                // FingerprintData is built from the tag lookup.
                bool isExists = learnerFingerprint.fingerprintData.TryGetValue(fingerTag, out fpData);
                if (!isExists)
                {
                    try
                    {
                        fpData = new FingerprintData();
                        DataTable dtFingerDetails = objGetmaster.GetFingerDetailsByTag(fingerTag);
                        fpData.FingerId = Convert.ToInt32(dtFingerDetails.Rows[0]["pklFingerId"]);
                        fpData.Finger = dtFingerDetails.Rows[0]["vsFingerName"].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while processing fingerprint data [10352].\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                fpData.FpData = isoTemplate;

                try
                {
                    if (!isExists)
                    {
                        // The dictionary entry is added only after AddFingerprint succeeds.
                        AddFingerprint(fpData, PersonType.Learner);
                        fpData.CaptureDate = DateTime.Now;
                        learnerFingerprint.fingerprintData.Add(fingerTag, fpData);
                    }
                    else
                    {
                        UpdateFingerprint(fpData, PersonType.Learner);
                        fpData.CaptureDate = DateTime.Now;
                        learnerFingerprint.fingerprintData[fingerTag] = fpData;
                    }
                    SaveFingerprintImage(hAuditFIR, fingerTag, PersonType.Learner);

                    // With one stored finger the message asks for another. A learner's first save
                    // shows the request; the second does not.
                    string msg = "Fingerprint is saved successfully!!!";
                    if (learnerFingerprint.fingerprintData.Count == 1)
                        msg += "\n\nPlease enroll at least one more fingerprint.";
                    MessageBox.Show(msg, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);


                    lstFingers.Items.Clear();
                    foreach (KeyValuePair<string, FingerprintData> entry in learnerFingerprint.fingerprintData)
                    {
                        ListViewItem lvItem = new ListViewItem(new string[] { entry.Value.Finger, 
                    entry.Value.CaptureDate.ToString("d-MMM-yyyy h:mm:ss tt"),
                    entry.Value.IsUploaded ? "Yes" : "No"  });
                        lstFingers.Items.Add(lvItem);
                    }

                    // One finger keeps the learner list locked; two or more unlock it.
                    if (learnerFingerprint.fingerprintData.Count == 1)
                        EnableLearnerList(false);
                    else
                        EnableLearnerList(true);

                    //Update list of learners
                    foreach (ListViewItem item in lstlearners.Items)
                    {
                        // Rows are matched on subitem 4, the learner id that ShowLearners put
                        // there. Subitem 3 gets the new count.
                        if (item.SubItems[4].Text.Equals(learnerFingerprint.LearnerId.ToString()))
                        {
                            item.SubItems[3].Text = learnerFingerprint.fingerprintData.Count.ToString();
                            if (learnerFingerprint.fingerprintData.Count == 1)
                            {
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    subItem.ForeColor = Color.Red;
                                }
                            }
                            else if (learnerFingerprint.fingerprintData.Count == 0)
                            {
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    subItem.ForeColor = Color.Black;
                                }
                            }
                            else
                            {
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    subItem.ForeColor = Color.Green;
                                }
                            }
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while saving fingerprint data.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Same rule as the employee path. If learnerFingerprint was never set, the lists
                // are simply unlocked; gbxFingers was not disabled on that path, so it keeps its
                // state.
                if (learnerFingerprint != null)
                {
                    gbxFingers.Enabled = true;

                    if (learnerFingerprint.fingerprintData != null && learnerFingerprint.fingerprintData.Count == 1)
                        EnableLearnerList(false);
                    else
                        EnableLearnerList(true);
                }
                else
                    EnableLearnerList(true);
            }
        }

        /// <summary>
        /// Compares the captured record with the stored templates that GetFPData returns for the
        /// current person's id and the finger's id, stopping at the first match. Returns true on a
        /// match or when the lookup throws, so the caller stops in both cases. False means no
        /// stored template matched.
        /// </summary>
        private bool CheckDuplicateFingerprint(NBioAPI.Type.HFIR m_FIR, string fingerTag, PersonType personType)
        {
            bool isMatched = false;
            uint result = 0;
            NBioAPI.Type.HFIR FIR = null;
            NBioAPI.Type.FIR_PAYLOAD Payload = new NBioAPI.Type.FIR_PAYLOAD();

            DataTable dtFingerprints = new DataTable();
            try
            {
                GetMaster objGetMaster = new GetMaster();
                // The finger tag is first turned into its database id, using pklFingerId from the
                // first row.
                DataTable dtFingerDetails = objGetMaster.GetFingerDetailsByTag(fingerTag);
                if (personType == PersonType.Learner)
                    dtFingerprints = objGetMaster.GetFPData(learnerFingerprint.LearnerId,
                                                        Convert.ToInt32(dtFingerDetails.Rows[0]["pklFingerId"]),
                                                        personType);
                else
                    dtFingerprints = objGetMaster.GetFPData(employeeFingerprint.EmployeeId,
                                                        Convert.ToInt32(dtFingerDetails.Rows[0]["pklFingerId"]),
                                                        personType);


            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while verifying fingerprint data. \n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Treats a failed lookup as a duplicate, so nothing is saved when the check could
                // not run.
                return true;
            }

            //Check duplicate fingerprint
            foreach (DataRow row in dtFingerprints.Rows)
            {
                // vsFPData is decoded as Base64 ANSI 378, the same form that ConvertFirToIso
                // produces, and rebuilt as a VERIFY-purpose record for matching.
                string strIsoImage = row["vsFPData"].ToString();
                ConvertIsoStringToFir(strIsoImage, out result, out FIR);
                // A stored template that does not convert matches nothing.
                if (result != NBioAPI.Error.NONE)
                    continue;

                // isMatched is set afresh by each VerifyMatch call.
                m_NBioAPI.VerifyMatch(m_FIR, FIR, out isMatched, Payload);

                if (isMatched)
                {
                    // The role text is compared case-insensitively with "Learner". Any other role
                    // gets the employee message, which shows the id taken from the vsLearnerCode
                    // column.
                    if (row["vsPersonRole"].ToString().ToLower().Equals(PersonType.Learner.ToString().ToLower()))
                        MessageBox.Show("You cannot enroll this fingerprint because it matches with the following learner's fingerprint:\n\n" +
                                       "Learner Name: " + row["vsCertName"].ToString() +
                                       "\nLearner Code: " + row["vsLearnerCode"].ToString() +
                                       "\nCourse: " + row["vsCourseName"].ToString() +
                                       "\nBatch: " + row["vsBatchName"].ToString(),
                                       Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show("You cannot enroll this fingerprint because it matches with the following employee's fingerprint:\n\n" +
                                       "Employee Name: " + row["vsCertName"].ToString() +
                                       "\nEmployeeId: " + row["vsLearnerCode"].ToString(),
                                       Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a new fingerprint row for whichever person matches personType. That person's
        /// field must be non-null.
        /// </summary>
        private void AddFingerprint(FingerprintData fpData, PersonType personType)
        {
            GetMaster objGetmaster = new GetMaster();
            if (personType == PersonType.Learner)
                objGetmaster.AddFingerprint(learnerFingerprint.LearnerId, personType, fpData);
            else
                objGetmaster.AddFingerprint(employeeFingerprint.EmployeeId, personType, fpData);
        }

        /// <summary>
        /// Update counterpart of AddFingerprint, choosing the id the same way.
        /// </summary>
        private void UpdateFingerprint(FingerprintData fpData, PersonType personType)
        {
            GetMaster objGetmaster = new GetMaster();
            if (personType == PersonType.Learner)
                objGetmaster.UpdateFingerprint(learnerFingerprint.LearnerId, personType, fpData);
            else
                objGetmaster.UpdateFingerprint(employeeFingerprint.EmployeeId, personType, fpData);
        }

        /// <summary>
        /// Decides whether the checked finger may be captured. A tag not in the dictionary is
        /// always allowed. A stored finger is refused when the database reports it as used for
        /// attendance; otherwise the user is asked, with wording that depends on whether it was
        /// uploaded, and Yes allows re-enrollment. Relies on the dictionary just refreshed by
        /// ShowFingersEnrolled, and lets database errors propagate to the caller.
        /// </summary>
        private bool IsEnrollingAllowed(string fingerTag, PersonType personType)
        {
            GetMaster objGetMaster = new GetMaster();

            if (personType == PersonType.Learner)
            {
                if (learnerFingerprint.fingerprintData.ContainsKey(fingerTag))
                {
                    FingerprintData fpData = learnerFingerprint.fingerprintData[fingerTag];
                    try
                    {
                        // Attendance use is read from the database rather than from the flag
                        // loaded into the dictionary, so the answer is current at capture time.
                        if (objGetMaster.IsFingerUsedForAttendance(learnerFingerprint.LearnerId, fingerTag, PersonType.Learner))
                        {
                            MessageBox.Show("You cannot re-enroll " + fpData.Finger + " of the selected learner because it is \nalready used for attendance.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    // Both prompts lead to the same result; only the text differs between an
                    // uploaded and a not-uploaded finger.
                    if (fpData.IsUploaded)
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected learner is already enrolled and uploaded.\n\nDo you want to re-enroll the same finger?"
                        , Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                        else
                            return true;
                    }
                    else
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected learner is already enrolled but not uploaded.\n\nDo you want to re-enroll the same finger?"
                        , Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                        else
                            return true;
                    }
                }
                else
                    return true;
            }
            else
            {
                // The employee branch mirrors the learner branch, with the employee id and
                // wording.
                if (employeeFingerprint.fingerprintData.ContainsKey(fingerTag))
                {
                    FingerprintData fpData = employeeFingerprint.fingerprintData[fingerTag];
                    try
                    {
                        if (objGetMaster.IsFingerUsedForAttendance(employeeFingerprint.EmployeeId, fingerTag, PersonType.Employee))
                        {
                            MessageBox.Show("You cannot re-enroll " + fpData.Finger + " of the selected employee because it is \nalready used for attendance.",
                            Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    if (fpData.IsUploaded)
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected employee is already enrolled and uploaded.\n\nDo you want to re-enroll the same finger?"
                        , Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                        else
                            return true;
                    }
                    else
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected employee is already enrolled but not uploaded.\n\nDo you want to re-enroll the same finger?"
                        , Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                        else
                            return true;
                    }
                }
                else
                    return true;
            }
        }


        /// <summary>
        /// Exports the captured record as ANSI 378 minutiae and Base64-encodes the first template
        /// of the first finger. On an export error, returnCode carries the SDK code and isoFir is
        /// empty. When the export holds no finger or no sample, returnCode stays 0 and isoFir stays
        /// empty.
        /// </summary>
        private void ConvertFirToIso(NBioAPI.Type.HFIR capturedFIR, out uint returnCode, out string isoFir)
        {
            returnCode = 0;
            isoFir = "";

            NBioAPI.Export.EXPORT_DATA exportData;
            NBioAPI.Type.MINCONV_DATA_TYPE minConversionType = NBioAPI.Type.MINCONV_DATA_TYPE.ANSI378;

            uint nRet = m_Export.NBioBSPToFDx(capturedFIR, out exportData, minConversionType);

            if (nRet != NBioAPI.Error.NONE)
            {
                returnCode = nRet;
                isoFir = "";
            }
            else
            {
                if ((exportData.FingerNum > 0) && (exportData.SamplesPerFinger > 0))
                {
                    // Only FingerData[0].Template[0] is kept. Base64 turns n bytes into
                    // 4*ceil(n/3) characters, so 300 template bytes become 400 characters.
                    isoFir = Convert.ToBase64String(exportData.FingerData[0].Template[0].Data,
                                                        0,
                                                        exportData.FingerData[0].Template[0].Data.Length,
                                                        Base64FormattingOptions.None);
                }
            }
        }

        /// <summary>
        /// Reverses ConvertFirToIso: decodes the Base64 text and imports the bytes as ANSI 378 into
        /// a VERIFY-purpose record. Text that is not valid Base64 makes FromBase64String throw, and
        /// nothing in this method catches it.
        /// </summary>
        private void ConvertIsoStringToFir(string isoFir, out uint returnCode, out NBioAPI.Type.HFIR processedFIR)
        {
            returnCode = 0;

            byte[] fdxDataArray = Convert.FromBase64String(isoFir);
            UInt32 nSize = (UInt32)fdxDataArray.Length;
            NBioAPI.Type.MINCONV_DATA_TYPE conversionType = NBioAPI.Type.MINCONV_DATA_TYPE.ANSI378;

            returnCode = m_Export.FDxToNBioBSPEx(fdxDataArray, nSize, conversionType, NBioAPI.Type.FIR_PURPOSE.VERIFY, out processedFIR);
        }

        /// <summary>
        /// Writes the audit image as a grayscale JPEG under the application folder. Learner images
        /// go to courseId\batchId\Fingerprint named FormNo_tag.jpg, and employee images go to
        /// 1\Employee\Fingerprint named EmployeeId_tag.jpg. Every failure is shown as a message and
        /// ends the method, since the template is already stored when this runs.
        /// </summary>
        private void SaveFingerprintImage(NITGEN.SDK.NBioBSP.NBioAPI.Type.HFIR hAudit, string fingerTag, PersonType personType)
        {
            if (personType == PersonType.Learner)
            {
                // Folders are created only when the final Fingerprint folder is missing. For
                // example, courseId 3 and batchId 7 need StartupPath\3\7\Fingerprint.
                if (!Directory.Exists(Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\Fingerprint"))
                {
                    try
                    {
                        CreateFingerprintFolder(Program.courseId, Program.batchId);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while creating directory structure for saving fingerprint image. BizClient will save \nfingerprint data only."
                        + "\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else
            {
                if (!Directory.Exists(Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\"))
                {
                    try
                    {
                        CreateEmployeeFingerprintFolder();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while creating directory structure for saving fingerprint image. BizClient will save \nfingerprint data only."
                        + "\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // Save fingerprint template image to file
            try
            {
                NBioAPI.Export.EXPORT_AUDIT_DATA exportAudit;
                // Extracts the raw image from the audit record filled during capture.
                uint nRet = m_Export.NBioBSPToImage(hAudit, out exportAudit);
                if (nRet != NBioAPI.Error.NONE)
                {
                    MessageBox.Show("An error occurred while saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + NBioAPI.Error.GetErrorDescription(nRet) +
                        " [" + nRet.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int width = (int)exportAudit.ImageWidth;
                int height = (int)exportAudit.ImageHeight;
                byte fingerNum = exportAudit.FingerNum;
                byte sampleNum = exportAudit.SamplesPerFinger;

                // No finger or no sample means there is no image to write. The message shows both
                // counts, for example [0/1].
                if (exportAudit.FingerNum <= 0 || exportAudit.SamplesPerFinger <= 0)
                {
                    MessageBox.Show("An error occurred while saving fingerprint image ["
                        + fingerNum + "/" + sampleNum + "]. BizClient will save \nfingerprint data only.\n",
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Only the first finger's first image is used, and its bytes hold one gray level
                // per pixel.
                byte[] RawBytes = exportAudit.AuditData[0].Image[0].Data;
                Bitmap newBitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                System.Drawing.Imaging.BitmapData resultData = newBitmap.LockBits(new Rectangle(0, 0, newBitmap.Width, newBitmap.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                // Copies width*height bytes in one block starting at Scan0, so a 260 by 300 image
                // copies 78000 bytes.
                System.Runtime.InteropServices.Marshal.Copy(RawBytes, 0, resultData.Scan0, width * height);
                newBitmap.UnlockBits(resultData);

                System.Drawing.Imaging.ColorPalette pal = newBitmap.Palette;
                // Replaces the default palette of the indexed bitmap so that each index i maps to
                // gray (i,i,i): 0 is black, 128 mid gray and 255 white.
                for (int i = 0; i < 256; i++)
                {
                    pal.Entries[i] = Color.FromArgb(i, i, i);
                }

                // Palette returns a copy, so the edited palette must be assigned back to take
                // effect.
                newBitmap.Palette = pal;
                newBitmap.SetResolution(96, 96);

                // CompressImage receives the bitmap, the value 10 and the target path, which sits
                // in the folder checked above.
                ImageScan objImgscan = new ImageScan();
                if (personType == PersonType.Learner)
                    objImgscan.CompressImage(newBitmap, 10,
                        Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\Fingerprint\\" + learnerFingerprint.FormNo + "_" + fingerTag + ".jpg");
                else
                    objImgscan.CompressImage(newBitmap, 10,
                        Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint\\" + employeeFingerprint.EmployeeId + "_" + fingerTag + ".jpg");
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message,
                Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Loads the clicked learner's details and stored fingers. While the current learner has
        /// exactly one finger, the handler warns and returns, so the details and learnerFingerprint
        /// stay on that learner even though the list selection changed.
        /// </summary>
        private void lstlearners_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (learnerFingerprint != null && learnerFingerprint.fingerprintData != null && learnerFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected learner.\nYou are advised to enroll one more fingerprint.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Clearing first sets learnerFingerprint to null, so an error below leaves no learner
            // selected.
            ClearLearnerDetails();

            // The event also fires when a row is deselected and nothing is left selected; the
            // details then stay cleared.
            if (lstlearners.SelectedIndices.Count == 0)
                return;

            try
            {
                ListViewItem selectedItem = lstlearners.SelectedItems[0];
                learnerFingerprint = new LearnerFingerprint();
                // Subitem indexes follow ShowLearners: 4 is the id, 2 the name, 1 the code and 5
                // the form number.
                learnerFingerprint.LearnerId = Convert.ToInt32(selectedItem.SubItems[4].Text);
                learnerFingerprint.LearnerName = selectedItem.SubItems[2].Text;
                learnerFingerprint.LearnerCode = selectedItem.SubItems[1].Text;
                learnerFingerprint.FormNo = selectedItem.SubItems[5].Text;

                lblName.Text = learnerFingerprint.LearnerName;
                lblLearnerCode.Text = learnerFingerprint.LearnerCode;


                //Show learner's photo
                string photoPath = Application.StartupPath + "\\" + Program.courseId
                        + "\\" + Program.batchId + "\\Photo\\" + learnerFingerprint.FormNo + ".jpg";
                // Photos are looked up as StartupPath\courseId\batchId\Photo\FormNo.jpg; a missing
                // file shows the placeholder resource.
                if (File.Exists(photoPath))
                {
                    this.picPhoto.Image = LoadBitmap(photoPath);
                }
                else
                {
                    this.picPhoto.Image = Resources.notExists_photo;
                }


                //Show learner's finger enrolled
                ShowFingersEnrolled(learnerFingerprint.LearnerId, PersonType.Learner);
                // One stored finger locks the list and warns at once. The same count makes this
                // handler refuse the next selection.
                if (learnerFingerprint.fingerprintData.Count == 1)
                {
                    EnableLearnerList(false);
                    MessageBox.Show("You have enrolled only one fingerprint of the selected learner.\nYou are advised to enroll one more fingerprint.",
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    EnableLearnerList(true);
            }
            catch (Exception ex)
            {
                ClearLearnerDetails();
                MessageBox.Show("Unable to retrieve selected learner's details. Please try again.\n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reports whether any process named LearnerAttendance is running. Errors from the process
        /// query count as not running.
        /// </summary>
        private bool LearnerAttendanceAppRunning()
        {
            try
            {
                string processName = "LearnerAttendance";
                Process[] p = Process.GetProcessesByName(processName);

                if (p.Length > 0)
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
            
        }

        /// <summary>
        /// This takes the learner or the employee id, as personType says.
        /// It clears and refills the dictionary for that type, so learnerFingerprint or
        /// employeeFingerprint, whichever matches, must not be null. Dictionary.Add throws
        /// ArgumentException if two rows share a vsFingerTag.
        /// </summary>
        private void ShowFingersEnrolled(int personId, PersonType personType)
        {
            lstFingers.Items.Clear();

            GetMaster objGetmaster = new GetMaster();
            DataTable dtFinger = objGetmaster.GetFingersEnrolled(personId, personType);

            if (personType == PersonType.Learner)
                learnerFingerprint.fingerprintData.Clear();
            else
                employeeFingerprint.fingerprintData.Clear();

            // A null or empty table leaves the dictionary empty and puts a single text row in
            // lstFingers.
            if (dtFinger == null || dtFinger.Rows.Count <= 0)
            {
                lstFingers.Items.Add("No fingerprint is enrolled.");
            }
            else
            {
                foreach (DataRow row in dtFinger.Rows)
                {
                    string fingerTag = row["vsFingerTag"].ToString();
                    // The capture date goes through a string and Convert.ToDateTime, so it is
                    // parsed with the current culture.
                    FingerprintData finger = new FingerprintData(row["vsFingerName"].ToString(), Convert.ToInt32(row["pklFingerId"].ToString()),
                        row["vsFPData"].ToString(), System.Convert.ToDateTime(row["dtCaptureDate"].ToString()), 
                        Convert.ToBoolean(row["bUsedForAttendance"]), 
                        Convert.ToBoolean(row["bUploaded"]));

                    if (personType == PersonType.Learner)
                        learnerFingerprint.fingerprintData.Add(fingerTag, finger);
                    else
                        employeeFingerprint.fingerprintData.Add(fingerTag, finger);

                    // Dates are shown as day, short month name, four-digit year and 12-hour time
                    // with an AM or PM designator.
                    ListViewItem lvItem = new ListViewItem(new string[] { finger.Finger, 
                    finger.CaptureDate.ToString("d-MMM-yyyy h:mm:ss tt"),
                    finger.IsUploaded ? "Yes" : "No"  });
                    lstFingers.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// Clears the selection and reloads the whole batch, which undoes a search.
        /// </summary>
        private void btnShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                ClearLearnerDetails();
                ShowLearners();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Resets the shared detail area and drops learnerFingerprint. employeeFingerprint is kept,
        /// so employee paths that call this keep their selection object.
        /// </summary>
        private void ClearLearnerDetails()
        {
            lblName.Text = "";
            lblLearnerCode.Text = "";
            lstFingers.Items.Clear();
            picPhoto.Image = null;
            pbVerify.Image = null;
            learnerFingerprint = null;
        }

        /// <summary>
        /// Closing is blocked while the current learner or employee has exactly one stored finger.
        /// The learner is checked first, so only one warning shows, and the form closes only when
        /// neither has exactly one.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (learnerFingerprint != null && learnerFingerprint.fingerprintData != null && learnerFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected learner.\nYou are advised to enroll one more fingerprint.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (employeeFingerprint != null && employeeFingerprint.fingerprintData != null && employeeFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected employee.\nYou are advised to enroll one more fingerprint.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                this.Close();
        }

        /// <summary>
        /// Replaces lstlearners with the batch's matches for the trimmed text; blank or
        /// whitespace-only input does nothing. The suggestion list is not rebuilt.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearch.Text.Trim().Length == 0)
            {
                return;
            }

            try
            {
                ClearLearnerDetails();

                GetMaster getMaster = new GetMaster();
                DataTable dtLearners = getMaster.SearchLearners(Program.batchId.ToString(), txtSearch.Text.Trim());
                lstlearners.Items.Clear();
                int count = 1;
                // Rows keep ShowLearners' subitem layout, so selection and save read the same
                // indexes.
                foreach (DataRow row in dtLearners.Rows)
                {
                    ListViewItem lvItem = new ListViewItem(new string[] { count.ToString(),row["vsLearnerCode"].ToString(), row["vsCertName"].ToString(),
                        row["vsEnrolled"].ToString(), row["pklLearnerId"].ToString(),row["vsFormNo"].ToString() });

                    // Here the color is set for the whole row and depends on vsEnrolled equal to
                    // yes in any case: yes is green, anything else red.
                    if (row["vsEnrolled"].ToString().ToLower().Equals("yes"))
                        lvItem.ForeColor = Color.Green;
                    else
                        lvItem.ForeColor = Color.Red;

                    lstlearners.Items.Add(lvItem);
                    count++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Creates StartupPath\courseId, then batchId, then Fingerprint one level at a time,
        /// skipping levels that exist; course 3 and batch 7 give 3\7\Fingerprint. It always returns
        /// true, and IO errors are rethrown to SaveFingerprintImage, which reports them.
        /// </summary>
        public static bool CreateFingerprintFolder(int courseId, int batchId)
        {
            try
            {
                System.IO.DirectoryInfo objDirectoryInfo = new System.IO.DirectoryInfo(Application.StartupPath + "\\" + courseId);
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();

                objDirectoryInfo = null;

                objDirectoryInfo = new System.IO.DirectoryInfo(Application.StartupPath + "\\" + courseId + "\\" + batchId);
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();

                objDirectoryInfo = null;

                objDirectoryInfo = new System.IO.DirectoryInfo(Application.StartupPath + "\\" + courseId + "\\" + batchId + "\\" + "Fingerprint");
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();

                objDirectoryInfo = null;

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the fixed employee folder StartupPath\1\Employee\Fingerprint.
        /// </summary>
        public static bool CreateEmployeeFingerprintFolder()
        {
            try
            {
                System.IO.DirectoryInfo objDirectoryInfo = new System.IO.DirectoryInfo(Application.StartupPath + "\\" + "1");
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();

                objDirectoryInfo = null;

                objDirectoryInfo = new System.IO.DirectoryInfo(Application.StartupPath + "\\" + "1" + "\\" + "Employee");
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();

                objDirectoryInfo = null;

                objDirectoryInfo = new System.IO.DirectoryInfo(Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\");
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();

                objDirectoryInfo = null;

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Locks or unlocks the learner list, the search group and the role panel together, as the
        /// one-finger rule requires.
        /// </summary>
        private void EnableLearnerList(bool flag)
        {
            lstlearners.Enabled = flag;
            gbxSearch.Enabled = flag;
            pnlPersonRole.Enabled = flag;
        }

        /// <summary>
        /// A role switch raises both this handler and rbLearner_CheckedChanged, one for the button
        /// being checked and one for the button being cleared. Both paths put the employee list in
        /// front and hide the learner controls, and only the checked path loads employees.
        /// </summary>
        private void rbEmployee_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEmployee.Checked)
            {
                EnableLearnerControls(false);
                lstlearners.SendToBack();
                lstEmployee.BringToFront();

                try
                {
                    ShowEmployees();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving employees.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                lstEmployee.SendToBack();
                lstlearners.BringToFront();

                EnableLearnerControls(true);
            }
        }

        /// <summary>
        /// Learner counterpart: the checked path reloads learners from the database, and the
        /// cleared path only swaps the lists.
        /// </summary>
        private void rbLearner_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLearner.Checked)
            {
                EnableLearnerControls(true);
                lstEmployee.SendToBack();
                lstlearners.BringToFront();

                try
                {
                    ShowLearners();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message,
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                lstlearners.SendToBack();
                lstEmployee.BringToFront();

                EnableLearnerControls(false);
            }
        }

        /// <summary>
        /// Fills lstEmployee from the static employee query. Subitems are serial, name, gender,
        /// enrolled count and employee id; selection reads index 4 as the id, and SaveEmployee
        /// writes counts to index 3. Query errors go to the caller.
        /// </summary>
        private void ShowEmployees()
        {
           DataTable dtEmployees = new DataTable();
            try
            {
                dtEmployees = EmployeeFingerprint.GetEmployeesForFingerprintEnrollment();
            }
            catch
            {
                throw;
            }

            lstEmployee.Items.Clear();
            int count = 1;
            foreach (DataRow row in dtEmployees.Rows)
            {
                ListViewItem lvItem = new ListViewItem(new string[]
                {
                    count.ToString(),
                    row["vsName"].ToString(),
                    row["vsgender"].ToString(),
                    row["vsEnrolled"].ToString(),
                    row["pklemployeeid"].ToString()
                });

                // Same colors as for learners: "1" is red, "0" black, and any other count green.
                if (row["vsEnrolled"].ToString().Equals("1"))
                {
                    foreach (ListViewItem.ListViewSubItem subItem in lvItem.SubItems)
                    {
                        subItem.ForeColor = Color.Red;
                    }
                }
                else if (row["vsEnrolled"].ToString().Equals("0"))
                {
                    foreach (ListViewItem.ListViewSubItem subItem in lvItem.SubItems)
                    {
                        subItem.ForeColor = Color.Black;
                    }
                }
                else
                {
                    foreach (ListViewItem.ListViewSubItem subItem in lvItem.SubItems)
                    {
                        subItem.ForeColor = Color.Green;
                    }
                }

                lstEmployee.Items.Add(lvItem);
                count++;
            }
        }

        /// <summary>
        /// Resets state for a role change. It toggles the learner search and details groups, clears
        /// the details, shows only the list for the role, drops both selected persons and enables
        /// both lists again, which ends any one-finger lock.
        /// </summary>
        private void EnableLearnerControls(bool flag)
        {
            this.gbxSearch.Enabled = flag;
            this.gbxLearnerDetails.Enabled = flag;
            this.ClearLearnerDetails();

            this.lstlearners.Visible = flag;
            this.lstEmployee.Visible = !flag;

            learnerFingerprint = null;
            employeeFingerprint = null;

            lstlearners.Enabled = true;
            lstEmployee.Enabled = true;
        }

        /// <summary>
        /// Unlike the learner handler, the shown details are not cleared before the new selection
        /// is read. EmployeeId is read from subitem 4, the subitem SaveEmployee matches rows on,
        /// and Gender from subitem 2.
        /// </summary>
        private void lstEmployee_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refuses a new selection while the current employee has exactly one finger, keeping
            // the old details.
            if (employeeFingerprint != null && employeeFingerprint.fingerprintData != null && employeeFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected employee.\nYou are advised to enroll one more fingerprint.",
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (lstEmployee.SelectedIndices.Count == 0)
                return;

            try
            {
                ListViewItem selectedItem = lstEmployee.SelectedItems[0];
                employeeFingerprint = new EmployeeFingerprint();
                // EmployeeId must parse as an integer; a bad value lands in the catch, which
                // clears the shown details.
                employeeFingerprint.EmployeeId = Convert.ToInt32(selectedItem.SubItems[4].Text);
                employeeFingerprint.EmployeeName = selectedItem.SubItems[1].Text;
                employeeFingerprint.Gender = selectedItem.SubItems[2].Text;

                lblName.Text = employeeFingerprint.EmployeeName;

                //Show employee's finger enrolled
                ShowFingersEnrolled(employeeFingerprint.EmployeeId, PersonType.Employee);
                // One finger locks the list and the role panel and shows a warning; any other
                // count unlocks them.
                if (employeeFingerprint.fingerprintData.Count == 1)
                {
                    pnlPersonRole.Enabled = false;
                    lstEmployee.Enabled = false;

                    MessageBox.Show("You have enrolled only one fingerprint of the selected employee.\nYou are advised to enroll one more fingerprint.",
                        Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    pnlPersonRole.Enabled = true;
                    lstEmployee.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Clears the shared details area, while employeeFingerprint keeps the object
                // created above.
                ClearLearnerDetails();
                MessageBox.Show("Unable to retrieve selected employee's details. Please try again.\n\n" + ex.Message,
                    Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
