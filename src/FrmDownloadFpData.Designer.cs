namespace DalveLor
{
    partial class FrmDownloadFpData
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
            this.label8 = new System.Windows.Forms.Label();
            this.pnlPersonRole = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.rbEmployee = new System.Windows.Forms.RadioButton();
            this.rbLearner = new System.Windows.Forms.RadioButton();
            this.pnlRange = new System.Windows.Forms.Panel();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lnkSelect = new System.Windows.Forms.LinkLabel();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.lstlearners = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDownLoad = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.prgDownload = new System.Windows.Forms.ProgressBar();
            this.lstEmployees = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.LogList = new System.Windows.Forms.ListView();
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.pnlPersonRole.SuspendLayout();
            this.pnlRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label8.Location = new System.Drawing.Point(2, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(238, 26);
            this.label8.TabIndex = 409;
            this.label8.Text = "Download Fingerprint";
            // 
            // pnlPersonRole
            // 
            this.pnlPersonRole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPersonRole.Controls.Add(this.label1);
            this.pnlPersonRole.Controls.Add(this.rbEmployee);
            this.pnlPersonRole.Controls.Add(this.rbLearner);
            this.pnlPersonRole.Location = new System.Drawing.Point(7, 53);
            this.pnlPersonRole.Name = "pnlPersonRole";
            this.pnlPersonRole.Size = new System.Drawing.Size(408, 38);
            this.pnlPersonRole.TabIndex = 410;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(172, 15);
            this.label1.TabIndex = 222;
            this.label1.Text = "Download Fingerprints of:";
            // 
            // rbEmployee
            // 
            this.rbEmployee.AutoSize = true;
            this.rbEmployee.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbEmployee.Location = new System.Drawing.Point(293, 9);
            this.rbEmployee.Name = "rbEmployee";
            this.rbEmployee.Size = new System.Drawing.Size(95, 19);
            this.rbEmployee.TabIndex = 1;
            this.rbEmployee.TabStop = true;
            this.rbEmployee.Text = "Employees";
            this.rbEmployee.UseVisualStyleBackColor = true;
            this.rbEmployee.CheckedChanged += new System.EventHandler(this.rbEmployee_CheckedChanged);
            // 
            // rbLearner
            // 
            this.rbLearner.AutoSize = true;
            this.rbLearner.Checked = true;
            this.rbLearner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbLearner.Location = new System.Drawing.Point(196, 9);
            this.rbLearner.Name = "rbLearner";
            this.rbLearner.Size = new System.Drawing.Size(82, 19);
            this.rbLearner.TabIndex = 0;
            this.rbLearner.TabStop = true;
            this.rbLearner.Text = "Learners";
            this.rbLearner.UseVisualStyleBackColor = true;
            this.rbLearner.CheckedChanged += new System.EventHandler(this.rbLearner_CheckedChanged);
            // 
            // pnlRange
            // 
            this.pnlRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRange.Controls.Add(this.chkSelectAll);
            this.pnlRange.Controls.Add(this.label2);
            this.pnlRange.Controls.Add(this.lnkSelect);
            this.pnlRange.Controls.Add(this.txtFrom);
            this.pnlRange.Controls.Add(this.label4);
            this.pnlRange.Controls.Add(this.txtTo);
            this.pnlRange.Location = new System.Drawing.Point(7, 97);
            this.pnlRange.Name = "pnlRange";
            this.pnlRange.Size = new System.Drawing.Size(408, 38);
            this.pnlRange.TabIndex = 411;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSelectAll.Location = new System.Drawing.Point(266, 11);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(136, 17);
            this.chkSelectAll.TabIndex = 221;
            this.chkSelectAll.Text = "Select/Deselect All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(5, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 15);
            this.label2.TabIndex = 218;
            this.label2.Text = "Select From:";
            // 
            // lnkSelect
            // 
            this.lnkSelect.AutoSize = true;
            this.lnkSelect.BackColor = System.Drawing.Color.Transparent;
            this.lnkSelect.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lnkSelect.Location = new System.Drawing.Point(223, 13);
            this.lnkSelect.Name = "lnkSelect";
            this.lnkSelect.Size = new System.Drawing.Size(37, 13);
            this.lnkSelect.TabIndex = 220;
            this.lnkSelect.TabStop = true;
            this.lnkSelect.Text = "Select";
            this.lnkSelect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelect_LinkClicked);
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(98, 9);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(40, 20);
            this.txtFrom.TabIndex = 216;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(144, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 15);
            this.label4.TabIndex = 219;
            this.label4.Text = "To:";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(177, 10);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(40, 20);
            this.txtTo.TabIndex = 217;
            // 
            // lstlearners
            // 
            this.lstlearners.CheckBoxes = true;
            this.lstlearners.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader5});
            this.lstlearners.FullRowSelect = true;
            this.lstlearners.GridLines = true;
            this.lstlearners.Location = new System.Drawing.Point(7, 144);
            this.lstlearners.MultiSelect = false;
            this.lstlearners.Name = "lstlearners";
            this.lstlearners.ShowItemToolTips = true;
            this.lstlearners.Size = new System.Drawing.Size(408, 464);
            this.lstlearners.TabIndex = 424;
            this.lstlearners.UseCompatibleStateImageBehavior = false;
            this.lstlearners.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sr No.";
            this.columnHeader1.Width = 45;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Learner Code";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Learner Name";
            this.columnHeader5.Width = 211;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(589, 53);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 26);
            this.btnClose.TabIndex = 429;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnDownLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownLoad.FlatAppearance.BorderSize = 0;
            this.btnDownLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownLoad.Location = new System.Drawing.Point(424, 53);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(138, 26);
            this.btnDownLoad.TabIndex = 428;
            this.btnDownLoad.Text = "Download";
            this.btnDownLoad.UseVisualStyleBackColor = false;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.Color.Blue;
            this.lblMessage.Location = new System.Drawing.Point(421, 97);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(60, 13);
            this.lblMessage.TabIndex = 432;
            this.lblMessage.Text = "lblMessage";
            this.lblMessage.Visible = false;
            // 
            // prgDownload
            // 
            this.prgDownload.Location = new System.Drawing.Point(421, 113);
            this.prgDownload.Name = "prgDownload";
            this.prgDownload.Size = new System.Drawing.Size(264, 21);
            this.prgDownload.TabIndex = 433;
            this.prgDownload.Visible = false;
            // 
            // lstEmployees
            // 
            this.lstEmployees.CheckBoxes = true;
            this.lstEmployees.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader9});
            this.lstEmployees.FullRowSelect = true;
            this.lstEmployees.GridLines = true;
            this.lstEmployees.Location = new System.Drawing.Point(7, 144);
            this.lstEmployees.MultiSelect = false;
            this.lstEmployees.Name = "lstEmployees";
            this.lstEmployees.ShowItemToolTips = true;
            this.lstEmployees.Size = new System.Drawing.Size(408, 464);
            this.lstEmployees.TabIndex = 434;
            this.lstEmployees.UseCompatibleStateImageBehavior = false;
            this.lstEmployees.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Sr No.";
            this.columnHeader3.Width = 45;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Employee Name";
            this.columnHeader4.Width = 200;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "EmployeeId";
            this.columnHeader9.Width = 100;
            // 
            // LogList
            // 
            this.LogList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8});
            this.LogList.GridLines = true;
            this.LogList.Location = new System.Drawing.Point(421, 144);
            this.LogList.Name = "LogList";
            this.LogList.ShowItemToolTips = true;
            this.LogList.Size = new System.Drawing.Size(264, 462);
            this.LogList.TabIndex = 435;
            this.LogList.UseCompatibleStateImageBehavior = false;
            this.LogList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Download Log";
            this.columnHeader8.Width = 300;
            // 
            // FrmDownloadFpData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(687, 618);
            this.Controls.Add(this.LogList);
            this.Controls.Add(this.prgDownload);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDownLoad);
            this.Controls.Add(this.pnlRange);
            this.Controls.Add(this.pnlPersonRole);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lstlearners);
            this.Controls.Add(this.lstEmployees);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDownloadFpData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download Fingerprint Data";
            this.Load += new System.EventHandler(this.FrmDownloadFpData_Load);
            this.Shown += new System.EventHandler(this.FrmDownloadFpData_Shown);
            this.pnlPersonRole.ResumeLayout(false);
            this.pnlPersonRole.PerformLayout();
            this.pnlRange.ResumeLayout(false);
            this.pnlRange.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlPersonRole;
        private System.Windows.Forms.RadioButton rbEmployee;
        private System.Windows.Forms.RadioButton rbLearner;
        private System.Windows.Forms.Panel pnlRange;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel lnkSelect;
        private System.Windows.Forms.TextBox txtFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.ListView lstlearners;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDownLoad;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar prgDownload;
        private System.Windows.Forms.ListView lstEmployees;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ListView LogList;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
    }
}
