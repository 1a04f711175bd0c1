namespace DalveLor
{
    partial class FrmNavigate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.pnlDownload = new System.Windows.Forms.Panel();
            this.picbxDownload = new System.Windows.Forms.PictureBox();
            this.lblDownload = new System.Windows.Forms.Label();
            this.pnlSYNC = new System.Windows.Forms.Panel();
            this.picbxSYNC = new System.Windows.Forms.PictureBox();
            this.lblSYNC = new System.Windows.Forms.Label();
            this.pnlUploaLearner = new System.Windows.Forms.Panel();
            this.picbxUploadLearner = new System.Windows.Forms.PictureBox();
            this.lblUploadearner = new System.Windows.Forms.Label();
            this.pnlUpdates = new System.Windows.Forms.Panel();
            this.picbxUpdate = new System.Windows.Forms.PictureBox();
            this.lblUpdate = new System.Windows.Forms.Label();
            this.pnlReports = new System.Windows.Forms.Panel();
            this.picbxReports = new System.Windows.Forms.PictureBox();
            this.lblReports = new System.Windows.Forms.Label();
            this.pnlEnrollFingerPrint = new System.Windows.Forms.Panel();
            this.picbxAdmissions = new System.Windows.Forms.PictureBox();
            this.lblAdmissions = new System.Windows.Forms.Label();
            this.pnlMarkAttendance = new System.Windows.Forms.Panel();
            this.picbxMarkAttendance = new System.Windows.Forms.PictureBox();
            this.lblMarkAttendance = new System.Windows.Forms.Label();
            this.pnlChangeCourseBatch = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnChangeCourseBatch = new System.Windows.Forms.Button();
            this.cmbBatch = new System.Windows.Forms.ComboBox();
            this.cmbCourse = new System.Windows.Forms.ComboBox();
            this.pnlSelectedCourseBatch = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.picbxChangeCourseBatch = new System.Windows.Forms.PictureBox();
            this.lblSelectedCourse = new System.Windows.Forms.Label();
            this.lblSelectedBatch = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxDownload)).BeginInit();
            this.pnlSYNC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxSYNC)).BeginInit();
            this.pnlUploaLearner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxUploadLearner)).BeginInit();
            this.pnlUpdates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxUpdate)).BeginInit();
            this.pnlReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxReports)).BeginInit();
            this.pnlEnrollFingerPrint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxAdmissions)).BeginInit();
            this.pnlMarkAttendance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxMarkAttendance)).BeginInit();
            this.pnlChangeCourseBatch.SuspendLayout();
            this.pnlSelectedCourseBatch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxChangeCourseBatch)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlDownload
            // 
            this.pnlDownload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(124)))), ((int)(((byte)(65)))), ((int)(((byte)(153)))));
            this.pnlDownload.Controls.Add(this.picbxDownload);
            this.pnlDownload.Controls.Add(this.lblDownload);
            this.pnlDownload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlDownload.Location = new System.Drawing.Point(322, 463);
            this.pnlDownload.Name = "pnlDownload";
            this.pnlDownload.Size = new System.Drawing.Size(208, 112);
            this.pnlDownload.TabIndex = 10;
            this.pnlDownload.Click += new System.EventHandler(this.pnlDownload_Click);
            // 
            // picbxDownload
            // 
            this.picbxDownload.Image = global::DalveLor.Properties.Resources.download;
            this.picbxDownload.Location = new System.Drawing.Point(79, 27);
            this.picbxDownload.Name = "picbxDownload";
            this.picbxDownload.Size = new System.Drawing.Size(55, 42);
            this.picbxDownload.TabIndex = 8;
            this.picbxDownload.TabStop = false;
            this.picbxDownload.Click += new System.EventHandler(this.picbxDownload_Click);
            // 
            // lblDownload
            // 
            this.lblDownload.AutoSize = true;
            this.lblDownload.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownload.ForeColor = System.Drawing.Color.White;
            this.lblDownload.Location = new System.Drawing.Point(73, 82);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new System.Drawing.Size(70, 18);
            this.lblDownload.TabIndex = 0;
            this.lblDownload.Text = "Download";
            this.lblDownload.Click += new System.EventHandler(this.lblDownload_Click);
            // 
            // pnlSYNC
            // 
            this.pnlSYNC.BackColor = System.Drawing.Color.Olive;
            this.pnlSYNC.Controls.Add(this.picbxSYNC);
            this.pnlSYNC.Controls.Add(this.lblSYNC);
            this.pnlSYNC.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlSYNC.Location = new System.Drawing.Point(612, 124);
            this.pnlSYNC.Name = "pnlSYNC";
            this.pnlSYNC.Size = new System.Drawing.Size(208, 112);
            this.pnlSYNC.TabIndex = 11;
            this.pnlSYNC.TabStop = true;
            this.pnlSYNC.Click += new System.EventHandler(this.pnlSYNC_Click);
            // 
            // picbxSYNC
            // 
            this.picbxSYNC.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxSYNC.Image = global::DalveLor.Properties.Resources.sync;
            this.picbxSYNC.Location = new System.Drawing.Point(85, 27);
            this.picbxSYNC.Name = "picbxSYNC";
            this.picbxSYNC.Size = new System.Drawing.Size(42, 43);
            this.picbxSYNC.TabIndex = 7;
            this.picbxSYNC.TabStop = false;
            this.picbxSYNC.Click += new System.EventHandler(this.picbxSYNC_Click);
            // 
            // lblSYNC
            // 
            this.lblSYNC.AutoSize = true;
            this.lblSYNC.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSYNC.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSYNC.ForeColor = System.Drawing.Color.White;
            this.lblSYNC.Location = new System.Drawing.Point(61, 79);
            this.lblSYNC.Name = "lblSYNC";
            this.lblSYNC.Size = new System.Drawing.Size(95, 18);
            this.lblSYNC.TabIndex = 0;
            this.lblSYNC.Text = "Master SYNC";
            this.lblSYNC.Click += new System.EventHandler(this.lblSYNC_Click);
            // 
            // pnlUploaLearner
            // 
            this.pnlUploaLearner.BackColor = System.Drawing.Color.Orange;
            this.pnlUploaLearner.Controls.Add(this.picbxUploadLearner);
            this.pnlUploaLearner.Controls.Add(this.lblUploadearner);
            this.pnlUploaLearner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlUploaLearner.Location = new System.Drawing.Point(322, 293);
            this.pnlUploaLearner.Name = "pnlUploaLearner";
            this.pnlUploaLearner.Size = new System.Drawing.Size(208, 112);
            this.pnlUploaLearner.TabIndex = 9;
            this.pnlUploaLearner.Click += new System.EventHandler(this.pnlUploaLearner_Click);
            // 
            // picbxUploadLearner
            // 
            this.picbxUploadLearner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxUploadLearner.Image = global::DalveLor.Properties.Resources.upload;
            this.picbxUploadLearner.Location = new System.Drawing.Point(78, 27);
            this.picbxUploadLearner.Name = "picbxUploadLearner";
            this.picbxUploadLearner.Size = new System.Drawing.Size(55, 49);
            this.picbxUploadLearner.TabIndex = 8;
            this.picbxUploadLearner.TabStop = false;
            this.picbxUploadLearner.Click += new System.EventHandler(this.picbxUploadLearner_Click);
            // 
            // lblUploadearner
            // 
            this.lblUploadearner.AutoSize = true;
            this.lblUploadearner.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUploadearner.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUploadearner.ForeColor = System.Drawing.Color.White;
            this.lblUploadearner.Location = new System.Drawing.Point(78, 82);
            this.lblUploadearner.Name = "lblUploadearner";
            this.lblUploadearner.Size = new System.Drawing.Size(52, 18);
            this.lblUploadearner.TabIndex = 0;
            this.lblUploadearner.Text = "Upload";
            this.lblUploadearner.Click += new System.EventHandler(this.lblUploadearner_Click);
            // 
            // pnlUpdates
            // 
            this.pnlUpdates.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(189)))), ((int)(((byte)(212)))));
            this.pnlUpdates.Controls.Add(this.picbxUpdate);
            this.pnlUpdates.Controls.Add(this.lblUpdate);
            this.pnlUpdates.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlUpdates.Location = new System.Drawing.Point(32, 463);
            this.pnlUpdates.Name = "pnlUpdates";
            this.pnlUpdates.Size = new System.Drawing.Size(208, 112);
            this.pnlUpdates.TabIndex = 8;
            this.pnlUpdates.TabStop = true;
            this.pnlUpdates.Click += new System.EventHandler(this.pnlUpdates_Click);
            // 
            // picbxUpdate
            // 
            this.picbxUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxUpdate.Image = global::DalveLor.Properties.Resources.updates;
            this.picbxUpdate.Location = new System.Drawing.Point(76, 31);
            this.picbxUpdate.Name = "picbxUpdate";
            this.picbxUpdate.Size = new System.Drawing.Size(54, 44);
            this.picbxUpdate.TabIndex = 6;
            this.picbxUpdate.TabStop = false;
            this.picbxUpdate.Click += new System.EventHandler(this.picbxUpdate_Click);
            // 
            // lblUpdate
            // 
            this.lblUpdate.AutoSize = true;
            this.lblUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblUpdate.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdate.ForeColor = System.Drawing.Color.White;
            this.lblUpdate.Location = new System.Drawing.Point(70, 81);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(62, 18);
            this.lblUpdate.TabIndex = 0;
            this.lblUpdate.Text = "Updates";
            this.lblUpdate.Click += new System.EventHandler(this.lblUpdate_Click);
            // 
            // pnlReports
            // 
            this.pnlReports.BackColor = System.Drawing.SystemColors.HotTrack;
            this.pnlReports.Controls.Add(this.picbxReports);
            this.pnlReports.Controls.Add(this.lblReports);
            this.pnlReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlReports.Location = new System.Drawing.Point(322, 127);
            this.pnlReports.Name = "pnlReports";
            this.pnlReports.Size = new System.Drawing.Size(208, 112);
            this.pnlReports.TabIndex = 7;
            this.pnlReports.TabStop = true;
            this.pnlReports.Click += new System.EventHandler(this.pnlReports_Click);
            // 
            // picbxReports
            // 
            this.picbxReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxReports.Image = global::DalveLor.Properties.Resources.reports;
            this.picbxReports.Location = new System.Drawing.Point(75, 33);
            this.picbxReports.Name = "picbxReports";
            this.picbxReports.Size = new System.Drawing.Size(51, 44);
            this.picbxReports.TabIndex = 7;
            this.picbxReports.TabStop = false;
            this.picbxReports.Click += new System.EventHandler(this.picbxReports_Click);
            // 
            // lblReports
            // 
            this.lblReports.AutoSize = true;
            this.lblReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblReports.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReports.ForeColor = System.Drawing.Color.White;
            this.lblReports.Location = new System.Drawing.Point(71, 83);
            this.lblReports.Name = "lblReports";
            this.lblReports.Size = new System.Drawing.Size(58, 18);
            this.lblReports.TabIndex = 0;
            this.lblReports.Text = "Reports";
            this.lblReports.Click += new System.EventHandler(this.lblReports_Click);
            // 
            // pnlEnrollFingerPrint
            // 
            this.pnlEnrollFingerPrint.BackColor = System.Drawing.Color.ForestGreen;
            this.pnlEnrollFingerPrint.Controls.Add(this.picbxAdmissions);
            this.pnlEnrollFingerPrint.Controls.Add(this.lblAdmissions);
            this.pnlEnrollFingerPrint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlEnrollFingerPrint.Location = new System.Drawing.Point(32, 293);
            this.pnlEnrollFingerPrint.Name = "pnlEnrollFingerPrint";
            this.pnlEnrollFingerPrint.Size = new System.Drawing.Size(208, 112);
            this.pnlEnrollFingerPrint.TabIndex = 6;
            this.pnlEnrollFingerPrint.TabStop = true;
            this.pnlEnrollFingerPrint.Click += new System.EventHandler(this.pnlEnrollFingerPrint_Click);
            // 
            // picbxAdmissions
            // 
            this.picbxAdmissions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxAdmissions.Image = global::DalveLor.Properties.Resources.enroll;
            this.picbxAdmissions.Location = new System.Drawing.Point(71, 24);
            this.picbxAdmissions.Name = "picbxAdmissions";
            this.picbxAdmissions.Size = new System.Drawing.Size(62, 57);
            this.picbxAdmissions.TabIndex = 6;
            this.picbxAdmissions.TabStop = false;
            this.picbxAdmissions.Click += new System.EventHandler(this.picbxAdmissions_Click);
            // 
            // lblAdmissions
            // 
            this.lblAdmissions.AutoSize = true;
            this.lblAdmissions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAdmissions.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdmissions.ForeColor = System.Drawing.Color.White;
            this.lblAdmissions.Location = new System.Drawing.Point(44, 83);
            this.lblAdmissions.Name = "lblAdmissions";
            this.lblAdmissions.Size = new System.Drawing.Size(113, 18);
            this.lblAdmissions.TabIndex = 0;
            this.lblAdmissions.Text = "Enroll FingerPrint";
            this.lblAdmissions.Click += new System.EventHandler(this.lblAdmissions_Click);
            // 
            // pnlMarkAttendance
            // 
            this.pnlMarkAttendance.BackColor = System.Drawing.Color.Tomato;
            this.pnlMarkAttendance.Controls.Add(this.picbxMarkAttendance);
            this.pnlMarkAttendance.Controls.Add(this.lblMarkAttendance);
            this.pnlMarkAttendance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlMarkAttendance.Location = new System.Drawing.Point(32, 127);
            this.pnlMarkAttendance.Name = "pnlMarkAttendance";
            this.pnlMarkAttendance.Size = new System.Drawing.Size(208, 112);
            this.pnlMarkAttendance.TabIndex = 12;
            this.pnlMarkAttendance.TabStop = true;
            this.pnlMarkAttendance.Click += new System.EventHandler(this.pnlMarkAttendance_Click);
            // 
            // picbxMarkAttendance
            // 
            this.picbxMarkAttendance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxMarkAttendance.Image = global::DalveLor.Properties.Resources.EnrollFinger1;
            this.picbxMarkAttendance.Location = new System.Drawing.Point(67, 20);
            this.picbxMarkAttendance.Name = "picbxMarkAttendance";
            this.picbxMarkAttendance.Size = new System.Drawing.Size(62, 57);
            this.picbxMarkAttendance.TabIndex = 6;
            this.picbxMarkAttendance.TabStop = false;
            this.picbxMarkAttendance.Click += new System.EventHandler(this.picbxMarkAttendance_Click);
            // 
            // lblMarkAttendance
            // 
            this.lblMarkAttendance.AutoSize = true;
            this.lblMarkAttendance.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMarkAttendance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMarkAttendance.ForeColor = System.Drawing.Color.White;
            this.lblMarkAttendance.Location = new System.Drawing.Point(40, 83);
            this.lblMarkAttendance.Name = "lblMarkAttendance";
            this.lblMarkAttendance.Size = new System.Drawing.Size(119, 18);
            this.lblMarkAttendance.TabIndex = 0;
            this.lblMarkAttendance.Text = "Mark Attendance";
            this.lblMarkAttendance.Click += new System.EventHandler(this.lblMarkAttendance_Click);
            // 
            // pnlChangeCourseBatch
            // 
            this.pnlChangeCourseBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pnlChangeCourseBatch.Controls.Add(this.label12);
            this.pnlChangeCourseBatch.Controls.Add(this.label13);
            this.pnlChangeCourseBatch.Controls.Add(this.btnChangeCourseBatch);
            this.pnlChangeCourseBatch.Controls.Add(this.cmbBatch);
            this.pnlChangeCourseBatch.Controls.Add(this.cmbCourse);
            this.pnlChangeCourseBatch.Location = new System.Drawing.Point(32, 37);
            this.pnlChangeCourseBatch.Name = "pnlChangeCourseBatch";
            this.pnlChangeCourseBatch.Size = new System.Drawing.Size(788, 59);
            this.pnlChangeCourseBatch.TabIndex = 13;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label12.Location = new System.Drawing.Point(4, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 16);
            this.label12.TabIndex = 77;
            this.label12.Text = "Course : ";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label13.Location = new System.Drawing.Point(372, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(59, 16);
            this.label13.TabIndex = 78;
            this.label13.Text = "Batch : ";
            // 
            // btnChangeCourseBatch
            // 
            this.btnChangeCourseBatch.BackColor = System.Drawing.Color.DimGray;
            this.btnChangeCourseBatch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChangeCourseBatch.FlatAppearance.BorderSize = 0;
            this.btnChangeCourseBatch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeCourseBatch.ForeColor = System.Drawing.Color.White;
            this.btnChangeCourseBatch.Location = new System.Drawing.Point(728, 19);
            this.btnChangeCourseBatch.Name = "btnChangeCourseBatch";
            this.btnChangeCourseBatch.Size = new System.Drawing.Size(51, 23);
            this.btnChangeCourseBatch.TabIndex = 76;
            this.btnChangeCourseBatch.Text = "OK";
            this.btnChangeCourseBatch.UseVisualStyleBackColor = false;
            this.btnChangeCourseBatch.Click += new System.EventHandler(this.btnChangeCourseBatch_Click);
            // 
            // cmbBatch
            // 
            this.cmbBatch.BackColor = System.Drawing.Color.White;
            this.cmbBatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBatch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbBatch.ForeColor = System.Drawing.Color.Black;
            this.cmbBatch.FormattingEnabled = true;
            this.cmbBatch.Location = new System.Drawing.Point(432, 20);
            this.cmbBatch.Name = "cmbBatch";
            this.cmbBatch.Size = new System.Drawing.Size(287, 21);
            this.cmbBatch.TabIndex = 75;
            // 
            // cmbCourse
            // 
            this.cmbCourse.BackColor = System.Drawing.Color.White;
            this.cmbCourse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCourse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbCourse.ForeColor = System.Drawing.Color.Black;
            this.cmbCourse.FormattingEnabled = true;
            this.cmbCourse.Location = new System.Drawing.Point(74, 18);
            this.cmbCourse.Name = "cmbCourse";
            this.cmbCourse.Size = new System.Drawing.Size(287, 21);
            this.cmbCourse.TabIndex = 74;
            // 
            // pnlSelectedCourseBatch
            // 
            this.pnlSelectedCourseBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pnlSelectedCourseBatch.Controls.Add(this.label3);
            this.pnlSelectedCourseBatch.Controls.Add(this.picbxChangeCourseBatch);
            this.pnlSelectedCourseBatch.Controls.Add(this.lblSelectedCourse);
            this.pnlSelectedCourseBatch.Controls.Add(this.lblSelectedBatch);
            this.pnlSelectedCourseBatch.Controls.Add(this.label4);
            this.pnlSelectedCourseBatch.Location = new System.Drawing.Point(32, 37);
            this.pnlSelectedCourseBatch.Name = "pnlSelectedCourseBatch";
            this.pnlSelectedCourseBatch.Size = new System.Drawing.Size(788, 59);
            this.pnlSelectedCourseBatch.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(52, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "Course : ";
            // 
            // picbxChangeCourseBatch
            // 
            this.picbxChangeCourseBatch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picbxChangeCourseBatch.Image = global::DalveLor.Properties.Resources.ChangeCourseBatch__2_;
            this.picbxChangeCourseBatch.Location = new System.Drawing.Point(13, 13);
            this.picbxChangeCourseBatch.Name = "picbxChangeCourseBatch";
            this.picbxChangeCourseBatch.Size = new System.Drawing.Size(31, 33);
            this.picbxChangeCourseBatch.TabIndex = 13;
            this.picbxChangeCourseBatch.TabStop = false;
            this.picbxChangeCourseBatch.Click += new System.EventHandler(this.picbxChangeCourseBatch_Click);
            // 
            // lblSelectedCourse
            // 
            this.lblSelectedCourse.AutoSize = true;
            this.lblSelectedCourse.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedCourse.ForeColor = System.Drawing.Color.Black;
            this.lblSelectedCourse.Location = new System.Drawing.Point(119, 8);
            this.lblSelectedCourse.Name = "lblSelectedCourse";
            this.lblSelectedCourse.Size = new System.Drawing.Size(63, 18);
            this.lblSelectedCourse.TabIndex = 2;
            this.lblSelectedCourse.Text = "Course";
            // 
            // lblSelectedBatch
            // 
            this.lblSelectedBatch.AutoSize = true;
            this.lblSelectedBatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedBatch.ForeColor = System.Drawing.Color.Black;
            this.lblSelectedBatch.Location = new System.Drawing.Point(119, 35);
            this.lblSelectedBatch.Name = "lblSelectedBatch";
            this.lblSelectedBatch.Size = new System.Drawing.Size(51, 18);
            this.lblSelectedBatch.TabIndex = 3;
            this.lblSelectedBatch.Text = "Batch";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.Location = new System.Drawing.Point(61, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 16);
            this.label4.TabIndex = 5;
            this.label4.Text = "Batch : ";
            // 
            // FrmNavigate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(852, 600);
            this.Controls.Add(this.pnlMarkAttendance);
            this.Controls.Add(this.pnlDownload);
            this.Controls.Add(this.pnlSYNC);
            this.Controls.Add(this.pnlUploaLearner);
            this.Controls.Add(this.pnlUpdates);
            this.Controls.Add(this.pnlReports);
            this.Controls.Add(this.pnlEnrollFingerPrint);
            this.Controls.Add(this.pnlSelectedCourseBatch);
            this.Controls.Add(this.pnlChangeCourseBatch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmNavigate";
            this.Text = "FrmNavigate";
            this.Load += new System.EventHandler(this.FrmNavigate_Load);
            this.pnlDownload.ResumeLayout(false);
            this.pnlDownload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxDownload)).EndInit();
            this.pnlSYNC.ResumeLayout(false);
            this.pnlSYNC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxSYNC)).EndInit();
            this.pnlUploaLearner.ResumeLayout(false);
            this.pnlUploaLearner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxUploadLearner)).EndInit();
            this.pnlUpdates.ResumeLayout(false);
            this.pnlUpdates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxUpdate)).EndInit();
            this.pnlReports.ResumeLayout(false);
            this.pnlReports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxReports)).EndInit();
            this.pnlEnrollFingerPrint.ResumeLayout(false);
            this.pnlEnrollFingerPrint.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxAdmissions)).EndInit();
            this.pnlMarkAttendance.ResumeLayout(false);
            this.pnlMarkAttendance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxMarkAttendance)).EndInit();
            this.pnlChangeCourseBatch.ResumeLayout(false);
            this.pnlChangeCourseBatch.PerformLayout();
            this.pnlSelectedCourseBatch.ResumeLayout(false);
            this.pnlSelectedCourseBatch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbxChangeCourseBatch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel pnlDownload;
        private System.Windows.Forms.PictureBox picbxDownload;
        private System.Windows.Forms.Label lblDownload;
        public System.Windows.Forms.Panel pnlSYNC;
        private System.Windows.Forms.PictureBox picbxSYNC;
        private System.Windows.Forms.Label lblSYNC;
        public System.Windows.Forms.Panel pnlUploaLearner;
        private System.Windows.Forms.PictureBox picbxUploadLearner;
        private System.Windows.Forms.Label lblUploadearner;
        private System.Windows.Forms.Panel pnlUpdates;
        private System.Windows.Forms.PictureBox picbxUpdate;
        private System.Windows.Forms.Label lblUpdate;
        public System.Windows.Forms.Panel pnlReports;
        private System.Windows.Forms.PictureBox picbxReports;
        private System.Windows.Forms.Label lblReports;
        private System.Windows.Forms.Panel pnlEnrollFingerPrint;
        private System.Windows.Forms.PictureBox picbxAdmissions;
        private System.Windows.Forms.Label lblAdmissions;
        private System.Windows.Forms.Panel pnlMarkAttendance;
        private System.Windows.Forms.PictureBox picbxMarkAttendance;
        private System.Windows.Forms.Label lblMarkAttendance;
        private System.Windows.Forms.Panel pnlChangeCourseBatch;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnChangeCourseBatch;
        private System.Windows.Forms.ComboBox cmbBatch;
        private System.Windows.Forms.ComboBox cmbCourse;
        private System.Windows.Forms.Panel pnlSelectedCourseBatch;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picbxChangeCourseBatch;
        private System.Windows.Forms.Label lblSelectedCourse;
        private System.Windows.Forms.Label lblSelectedBatch;
        private System.Windows.Forms.Label label4;

    }
}
