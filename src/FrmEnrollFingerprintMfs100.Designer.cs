namespace DalveLor
{
    partial class FrmEnrollFingerprintMfs100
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEnrollFingerprintMfs100));
            this.label8 = new System.Windows.Forms.Label();
            this.pnlPersonRole = new System.Windows.Forms.Panel();
            this.rbEmployee = new System.Windows.Forms.RadioButton();
            this.rbLearner = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.gbxSearch = new System.Windows.Forms.GroupBox();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lstlearners = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.gbxFingers = new System.Windows.Forms.GroupBox();
            this.rbRightLittle = new System.Windows.Forms.RadioButton();
            this.rbRightThumb = new System.Windows.Forms.RadioButton();
            this.rbRightRing = new System.Windows.Forms.RadioButton();
            this.rbLeftThumb = new System.Windows.Forms.RadioButton();
            this.rbRightMiddle = new System.Windows.Forms.RadioButton();
            this.rbLeftIndex = new System.Windows.Forms.RadioButton();
            this.rbRightIndex = new System.Windows.Forms.RadioButton();
            this.rbLeftMiddle = new System.Windows.Forms.RadioButton();
            this.rbLeftRing = new System.Windows.Forms.RadioButton();
            this.rbLeftLittle = new System.Windows.Forms.RadioButton();
            this.picBoxRightHand = new System.Windows.Forms.PictureBox();
            this.picboxLeftHand = new System.Windows.Forms.PictureBox();
            this.gbxScannerDevice = new System.Windows.Forms.GroupBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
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
            this.gbxCapture = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnCapture = new System.Windows.Forms.LinkLabel();
            this.pbVerify = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.lstEmployee = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.pnlPersonRole.SuspendLayout();
            this.gbxSearch.SuspendLayout();
            this.gbxFingers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRightHand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxLeftHand)).BeginInit();
            this.gbxScannerDevice.SuspendLayout();
            this.gbxLearnerDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.gbxCapture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).BeginInit();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label8.Location = new System.Drawing.Point(12, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(207, 26);
            this.label8.TabIndex = 408;
            this.label8.Text = "Enroll Fingerprints";
            // 
            // pnlPersonRole
            // 
            this.pnlPersonRole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPersonRole.Controls.Add(this.rbEmployee);
            this.pnlPersonRole.Controls.Add(this.rbLearner);
            this.pnlPersonRole.Controls.Add(this.label1);
            this.pnlPersonRole.Location = new System.Drawing.Point(258, 22);
            this.pnlPersonRole.Name = "pnlPersonRole";
            this.pnlPersonRole.Size = new System.Drawing.Size(410, 32);
            this.pnlPersonRole.TabIndex = 409;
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
            // gbxSearch
            // 
            this.gbxSearch.Controls.Add(this.btnShowAll);
            this.gbxSearch.Controls.Add(this.btnSearch);
            this.gbxSearch.Controls.Add(this.txtSearch);
            this.gbxSearch.Controls.Add(this.label2);
            this.gbxSearch.Location = new System.Drawing.Point(17, 62);
            this.gbxSearch.Name = "gbxSearch";
            this.gbxSearch.Size = new System.Drawing.Size(485, 45);
            this.gbxSearch.TabIndex = 410;
            this.gbxSearch.TabStop = false;
            this.gbxSearch.Text = "Search";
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
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(187, 14);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(143, 20);
            this.txtSearch.TabIndex = 1;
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
            // lstlearners
            // 
            this.lstlearners.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lstlearners.FullRowSelect = true;
            this.lstlearners.GridLines = true;
            this.lstlearners.Location = new System.Drawing.Point(17, 113);
            this.lstlearners.MultiSelect = false;
            this.lstlearners.Name = "lstlearners";
            this.lstlearners.ShowItemToolTips = true;
            this.lstlearners.Size = new System.Drawing.Size(485, 263);
            this.lstlearners.TabIndex = 411;
            this.lstlearners.UseCompatibleStateImageBehavior = false;
            this.lstlearners.View = System.Windows.Forms.View.Details;
            this.lstlearners.SelectedIndexChanged += new System.EventHandler(this.lstlearners_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sr No.";
            this.columnHeader1.Width = 45;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Learner Code";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 220;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "# Enrolled Fingers";
            this.columnHeader5.Width = 100;
            // 
            // gbxFingers
            // 
            this.gbxFingers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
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
            this.gbxFingers.Location = new System.Drawing.Point(17, 382);
            this.gbxFingers.Name = "gbxFingers";
            this.gbxFingers.Size = new System.Drawing.Size(485, 241);
            this.gbxFingers.TabIndex = 412;
            this.gbxFingers.TabStop = false;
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
            // gbxScannerDevice
            // 
            this.gbxScannerDevice.Controls.Add(this.lblDevice);
            this.gbxScannerDevice.Controls.Add(this.label3);
            this.gbxScannerDevice.Location = new System.Drawing.Point(512, 62);
            this.gbxScannerDevice.Name = "gbxScannerDevice";
            this.gbxScannerDevice.Size = new System.Drawing.Size(325, 45);
            this.gbxScannerDevice.TabIndex = 413;
            this.gbxScannerDevice.TabStop = false;
            this.gbxScannerDevice.Text = "Fingerprint Scanner ";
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
            // gbxLearnerDetails
            // 
            this.gbxLearnerDetails.Controls.Add(this.lstFingers);
            this.gbxLearnerDetails.Controls.Add(this.lblLearnerCode);
            this.gbxLearnerDetails.Controls.Add(this.label5);
            this.gbxLearnerDetails.Controls.Add(this.label4);
            this.gbxLearnerDetails.Controls.Add(this.picPhoto);
            this.gbxLearnerDetails.Controls.Add(this.lblName);
            this.gbxLearnerDetails.Location = new System.Drawing.Point(508, 113);
            this.gbxLearnerDetails.Name = "gbxLearnerDetails";
            this.gbxLearnerDetails.Size = new System.Drawing.Size(329, 263);
            this.gbxLearnerDetails.TabIndex = 414;
            this.gbxLearnerDetails.TabStop = false;
            this.gbxLearnerDetails.Text = "Learner Details ";
            // 
            // lstFingers
            // 
            this.lstFingers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader6,
            this.columnHeader7});
            this.lstFingers.Location = new System.Drawing.Point(6, 154);
            this.lstFingers.MultiSelect = false;
            this.lstFingers.Name = "lstFingers";
            this.lstFingers.ShowItemToolTips = true;
            this.lstFingers.Size = new System.Drawing.Size(317, 103);
            this.lstFingers.TabIndex = 415;
            this.lstFingers.UseCompatibleStateImageBehavior = false;
            this.lstFingers.View = System.Windows.Forms.View.Details;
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
            this.label5.Location = new System.Drawing.Point(6, 110);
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
            this.picPhoto.Location = new System.Drawing.Point(230, 42);
            this.picPhoto.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(93, 107);
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPhoto.TabIndex = 415;
            this.picPhoto.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(6, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(49, 16);
            this.lblName.TabIndex = 414;
            this.lblName.Text = "Name";
            // 
            // gbxCapture
            // 
            this.gbxCapture.Controls.Add(this.textBox1);
            this.gbxCapture.Controls.Add(this.label6);
            this.gbxCapture.Controls.Add(this.btnCapture);
            this.gbxCapture.Controls.Add(this.pbVerify);
            this.gbxCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxCapture.Location = new System.Drawing.Point(508, 382);
            this.gbxCapture.Name = "gbxCapture";
            this.gbxCapture.Size = new System.Drawing.Size(329, 206);
            this.gbxCapture.TabIndex = 415;
            this.gbxCapture.TabStop = false;
            this.gbxCapture.Text = "Capture ";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.Blue;
            this.textBox1.Location = new System.Drawing.Point(128, 42);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(195, 146);
            this.textBox1.TabIndex = 416;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(198, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 16);
            this.label6.TabIndex = 415;
            this.label6.Text = "Instructions:";
            // 
            // btnCapture
            // 
            this.btnCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCapture.Location = new System.Drawing.Point(2, 20);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(171, 26);
            this.btnCapture.TabIndex = 16;
            this.btnCapture.TabStop = true;
            this.btnCapture.Text = "Capture Right Index Finger";
            this.btnCapture.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCapture.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnCapture_LinkClicked);
            // 
            // pbVerify
            // 
            this.pbVerify.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbVerify.Location = new System.Drawing.Point(6, 51);
            this.pbVerify.Margin = new System.Windows.Forms.Padding(2);
            this.pbVerify.Name = "pbVerify";
            this.pbVerify.Size = new System.Drawing.Size(106, 144);
            this.pbVerify.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbVerify.TabIndex = 314;
            this.pbVerify.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(751, 594);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 26);
            this.btnClose.TabIndex = 416;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lstEmployee
            // 
            this.lstEmployee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.lstEmployee.FullRowSelect = true;
            this.lstEmployee.GridLines = true;
            this.lstEmployee.Location = new System.Drawing.Point(17, 113);
            this.lstEmployee.MultiSelect = false;
            this.lstEmployee.Name = "lstEmployee";
            this.lstEmployee.ShowItemToolTips = true;
            this.lstEmployee.Size = new System.Drawing.Size(485, 263);
            this.lstEmployee.TabIndex = 421;
            this.lstEmployee.UseCompatibleStateImageBehavior = false;
            this.lstEmployee.View = System.Windows.Forms.View.Details;
            this.lstEmployee.SelectedIndexChanged += new System.EventHandler(this.lstEmployee_SelectedIndexChanged);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Sr No.";
            this.columnHeader8.Width = 45;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Employee Name";
            this.columnHeader9.Width = 220;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "EmployeeId";
            this.columnHeader10.Width = 110;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "# Enrolled Fingers";
            this.columnHeader11.Width = 100;
            // 
            // FrmEnrollFingerprintMfs100
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(854, 632);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbxCapture);
            this.Controls.Add(this.gbxLearnerDetails);
            this.Controls.Add(this.gbxScannerDevice);
            this.Controls.Add(this.gbxFingers);
            this.Controls.Add(this.gbxSearch);
            this.Controls.Add(this.pnlPersonRole);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lstlearners);
            this.Controls.Add(this.lstEmployee);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEnrollFingerprintMfs100";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enroll Fingerprints";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmEnrollFingerprint_FormClosing);
            this.Load += new System.EventHandler(this.FrmEnrollFingerprint_Load);
            this.Shown += new System.EventHandler(this.FrmEnrollFingerprint_Shown);
            this.pnlPersonRole.ResumeLayout(false);
            this.pnlPersonRole.PerformLayout();
            this.gbxSearch.ResumeLayout(false);
            this.gbxSearch.PerformLayout();
            this.gbxFingers.ResumeLayout(false);
            this.gbxFingers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRightHand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxLeftHand)).EndInit();
            this.gbxScannerDevice.ResumeLayout(false);
            this.gbxScannerDevice.PerformLayout();
            this.gbxLearnerDetails.ResumeLayout(false);
            this.gbxLearnerDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.gbxCapture.ResumeLayout(false);
            this.gbxCapture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVerify)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlPersonRole;
        private System.Windows.Forms.RadioButton rbEmployee;
        private System.Windows.Forms.RadioButton rbLearner;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbxSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnShowAll;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ListView lstlearners;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.GroupBox gbxFingers;
        private System.Windows.Forms.RadioButton rbRightLittle;
        private System.Windows.Forms.RadioButton rbRightThumb;
        private System.Windows.Forms.RadioButton rbRightRing;
        private System.Windows.Forms.RadioButton rbLeftThumb;
        private System.Windows.Forms.RadioButton rbRightMiddle;
        private System.Windows.Forms.RadioButton rbLeftIndex;
        private System.Windows.Forms.RadioButton rbRightIndex;
        private System.Windows.Forms.RadioButton rbLeftMiddle;
        private System.Windows.Forms.RadioButton rbLeftRing;
        private System.Windows.Forms.RadioButton rbLeftLittle;
        private System.Windows.Forms.PictureBox picBoxRightHand;
        private System.Windows.Forms.PictureBox picboxLeftHand;
        private System.Windows.Forms.GroupBox gbxScannerDevice;
        private System.Windows.Forms.Label lblDevice;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gbxLearnerDetails;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.PictureBox picPhoto;
        private System.Windows.Forms.ListView lstFingers;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Label lblLearnerCode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox gbxCapture;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.LinkLabel btnCapture;
        private System.Windows.Forms.PictureBox pbVerify;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListView lstEmployee;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
    }
}
