namespace DalveLor
{
    partial class FrmUploadFpData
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

        private void InitializeComponent()
        {
            this.btnCloseLog = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.expPanelFormUploadLog = new System.Windows.Forms.Panel();
            this.LogList = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblReadyToUpload = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbEmployee = new System.Windows.Forms.RadioButton();
            this.rbLearner = new System.Windows.Forms.RadioButton();
            this.btnUpload = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.expPanelFormUploadLog.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCloseLog
            // 
            this.btnCloseLog.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnCloseLog.FlatAppearance.BorderSize = 0;
            this.btnCloseLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseLog.Location = new System.Drawing.Point(580, 4);
            this.btnCloseLog.Name = "btnCloseLog";
            this.btnCloseLog.Size = new System.Drawing.Size(89, 26);
            this.btnCloseLog.TabIndex = 566;
            this.btnCloseLog.Text = "Close Log";
            this.btnCloseLog.UseVisualStyleBackColor = false;
            this.btnCloseLog.Visible = false;
            this.btnCloseLog.Click += new System.EventHandler(this.btnCloseLog_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(580, 575);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(89, 26);
            this.btnClose.TabIndex = 565;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label8.Location = new System.Drawing.Point(11, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(220, 26);
            this.label8.TabIndex = 560;
            this.label8.Text = "Upload Fingerprints";
            // 
            // expPanelFormUploadLog
            // 
            this.expPanelFormUploadLog.Controls.Add(this.LogList);
            this.expPanelFormUploadLog.Location = new System.Drawing.Point(12, 36);
            this.expPanelFormUploadLog.Name = "expPanelFormUploadLog";
            this.expPanelFormUploadLog.Size = new System.Drawing.Size(657, 30);
            this.expPanelFormUploadLog.TabIndex = 563;
            this.expPanelFormUploadLog.Visible = false;
            // 
            // LogList
            // 
            this.LogList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName});
            this.LogList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogList.GridLines = true;
            this.LogList.Location = new System.Drawing.Point(0, 0);
            this.LogList.Name = "LogList";
            this.LogList.Size = new System.Drawing.Size(657, 30);
            this.LogList.TabIndex = 29;
            this.LogList.UseCompatibleStateImageBehavior = false;
            this.LogList.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Upload Log";
            this.colName.Width = 792;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(106, 447);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(0, 11);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 567;
            this.progressBar1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.Controls.Add(this.lblReadyToUpload);
            this.panel1.Location = new System.Drawing.Point(38, 161);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 51);
            this.panel1.TabIndex = 562;
            // 
            // lblReadyToUpload
            // 
            this.lblReadyToUpload.AutoSize = true;
            this.lblReadyToUpload.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReadyToUpload.ForeColor = System.Drawing.Color.White;
            this.lblReadyToUpload.Location = new System.Drawing.Point(87, 13);
            this.lblReadyToUpload.Name = "lblReadyToUpload";
            this.lblReadyToUpload.Size = new System.Drawing.Size(379, 25);
            this.lblReadyToUpload.TabIndex = 413;
            this.lblReadyToUpload.Text = "Ready to upload fingerprint data : ";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel3.Controls.Add(this.groupBox3);
            this.panel3.Controls.Add(this.btnUpload);
            this.panel3.Location = new System.Drawing.Point(38, 212);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(600, 161);
            this.panel3.TabIndex = 564;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbEmployee);
            this.groupBox3.Controls.Add(this.rbLearner);
            this.groupBox3.Location = new System.Drawing.Point(196, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(209, 51);
            this.groupBox3.TabIndex = 536;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Upload attendance data for";
            // 
            // rbEmployee
            // 
            this.rbEmployee.AutoSize = true;
            this.rbEmployee.Location = new System.Drawing.Point(117, 19);
            this.rbEmployee.Name = "rbEmployee";
            this.rbEmployee.Size = new System.Drawing.Size(71, 17);
            this.rbEmployee.TabIndex = 222;
            this.rbEmployee.TabStop = true;
            this.rbEmployee.Text = "Employee";
            this.rbEmployee.UseVisualStyleBackColor = true;
            this.rbEmployee.CheckedChanged += new System.EventHandler(this.rbEmployee_CheckedChanged);
            // 
            // rbLearner
            // 
            this.rbLearner.AutoSize = true;
            this.rbLearner.Checked = true;
            this.rbLearner.Location = new System.Drawing.Point(25, 19);
            this.rbLearner.Name = "rbLearner";
            this.rbLearner.Size = new System.Drawing.Size(66, 17);
            this.rbLearner.TabIndex = 221;
            this.rbLearner.TabStop = true;
            this.rbLearner.Text = "Learners";
            this.rbLearner.UseVisualStyleBackColor = true;
            this.rbLearner.CheckedChanged += new System.EventHandler(this.rbLearner_CheckedChanged);
            // 
            // btnUpload
            // 
            this.btnUpload.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnUpload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpload.FlatAppearance.BorderSize = 0;
            this.btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpload.Location = new System.Drawing.Point(191, 110);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(218, 26);
            this.btnUpload.TabIndex = 534;
            this.btnUpload.Text = "Upload Fingerprints";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(33, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(345, 23);
            this.label1.TabIndex = 561;
            this.label1.Text = "Upload status of new admission(s)";
            // 
            // FrmUploadFpData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(681, 613);
            this.Controls.Add(this.btnCloseLog);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.expPanelFormUploadLog);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUploadFpData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmUploadFpData";
            this.Load += new System.EventHandler(this.FrmUploadFpData_Load);
            this.Shown += new System.EventHandler(this.FrmUploadFpData_Shown);
            this.expPanelFormUploadLog.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCloseLog;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel expPanelFormUploadLog;
        public System.Windows.Forms.ListView LogList;
        private System.Windows.Forms.ColumnHeader colName;
        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblReadyToUpload;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.RadioButton rbEmployee;
        private System.Windows.Forms.RadioButton rbLearner;
    }
}
