/*
 * A borderless window downloads either the learners of the current batch or the employees of the
 * current center from a REST service, lists them, and passes the resulting table to GetMaster for
 * saving. The two radio buttons choose the mode, and the download button sends the click to the
 * matching download method. Both methods share the progress bar, the two message labels and the
 * download button. Each method disables the button when it starts and re-enables it on every exit
 * path, including errors. The load handler must run before a learner download, because it is what
 * sets the batch ID used in the request URL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DalveLor
{
    class frmDownloadData : Form
    {
        #region::Designer Declarations....
        private System.Windows.Forms.ListView listViewLearners;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader Gender;
        private System.Windows.Forms.Button btnDownLoad;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ProgressBar pgrsbrDownload;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlPersonRole;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbEmployee;
        private System.Windows.Forms.RadioButton rbLearner;
        private ListView listViewEmployee;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are released through the
            // base class's own disposal of the form's control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region: :Source Code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both list views get the same location and size, so which one the user sees depends only
        /// on visibility and z-order. The employee list and the progress bar start hidden, and the
        /// Learners radio starts checked, so the form opens in learner mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewLearners = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.Gender = new System.Windows.Forms.ColumnHeader();
            this.btnDownLoad = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pgrsbrDownload = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlPersonRole = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.rbEmployee = new System.Windows.Forms.RadioButton();
            this.rbLearner = new System.Windows.Forms.RadioButton();
            this.listViewEmployee = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.pnlPersonRole.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewLearners
            // 
            this.listViewLearners.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader5,
            this.Gender});
            this.listViewLearners.FullRowSelect = true;
            this.listViewLearners.GridLines = true;
            this.listViewLearners.Location = new System.Drawing.Point(14, 189);
            this.listViewLearners.MultiSelect = false;
            this.listViewLearners.Name = "listViewLearners";
            this.listViewLearners.Size = new System.Drawing.Size(645, 361);
            this.listViewLearners.TabIndex = 423;
            this.listViewLearners.UseCompatibleStateImageBehavior = false;
            this.listViewLearners.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Tag = "Numeric";
            this.columnHeader1.Text = "Sr No.";
            this.columnHeader1.Width = 45;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Learner UUID";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Learner Name";
            this.columnHeader5.Width = 220;
            // 
            // Gender
            // 
            this.Gender.Text = "Gender";
            this.Gender.Width = 80;
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.BackColor = System.Drawing.Color.Gray;
            this.btnDownLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownLoad.FlatAppearance.BorderSize = 0;
            this.btnDownLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownLoad.ForeColor = System.Drawing.Color.White;
            this.btnDownLoad.Location = new System.Drawing.Point(103, 74);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(453, 27);
            this.btnDownLoad.TabIndex = 425;
            this.btnDownLoad.Text = "Click here to Download data";
            this.btnDownLoad.UseVisualStyleBackColor = false;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(573, 74);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(86, 26);
            this.btnClose.TabIndex = 548;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pgrsbrDownload
            // 
            this.pgrsbrDownload.Location = new System.Drawing.Point(103, 133);
            this.pgrsbrDownload.Name = "pgrsbrDownload";
            this.pgrsbrDownload.Size = new System.Drawing.Size(453, 23);
            this.pgrsbrDownload.TabIndex = 426;
            this.pgrsbrDownload.Visible = false;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblMessage.Location = new System.Drawing.Point(109, 163);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(11, 13);
            this.lblMessage.TabIndex = 429;
            this.lblMessage.Text = ".";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblMsg.Location = new System.Drawing.Point(109, 111);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(11, 13);
            this.lblMsg.TabIndex = 428;
            this.lblMsg.Text = ".";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label8.Location = new System.Drawing.Point(4, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(158, 25);
            this.label8.TabIndex = 545;
            this.label8.Text = "Download Data";
            // 
            // pnlPersonRole
            // 
            this.pnlPersonRole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPersonRole.Controls.Add(this.label1);
            this.pnlPersonRole.Controls.Add(this.rbEmployee);
            this.pnlPersonRole.Controls.Add(this.rbLearner);
            this.pnlPersonRole.Location = new System.Drawing.Point(103, 30);
            this.pnlPersonRole.Name = "pnlPersonRole";
            this.pnlPersonRole.Size = new System.Drawing.Size(453, 38);
            this.pnlPersonRole.TabIndex = 546;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(25, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 15);
            this.label1.TabIndex = 222;
            this.label1.Text = "Download Data";
            // 
            // rbEmployee
            // 
            this.rbEmployee.AutoSize = true;
            this.rbEmployee.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbEmployee.Location = new System.Drawing.Point(308, 9);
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
            this.rbLearner.Location = new System.Drawing.Point(192, 9);
            this.rbLearner.Name = "rbLearner";
            this.rbLearner.Size = new System.Drawing.Size(82, 19);
            this.rbLearner.TabIndex = 0;
            this.rbLearner.TabStop = true;
            this.rbLearner.Text = "Learners";
            this.rbLearner.UseVisualStyleBackColor = true;
            this.rbLearner.CheckedChanged += new System.EventHandler(this.rbLearner_CheckedChanged);
            // 
            // listViewEmployee
            // 
            this.listViewEmployee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader7});
            this.listViewEmployee.FullRowSelect = true;
            this.listViewEmployee.GridLines = true;
            this.listViewEmployee.Location = new System.Drawing.Point(14, 189);
            this.listViewEmployee.MultiSelect = false;
            this.listViewEmployee.Name = "listViewEmployee";
            this.listViewEmployee.Size = new System.Drawing.Size(645, 361);
            this.listViewEmployee.TabIndex = 547;
            this.listViewEmployee.UseCompatibleStateImageBehavior = false;
            this.listViewEmployee.View = System.Windows.Forms.View.Details;
            this.listViewEmployee.Visible = false;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Tag = "Numeric";
            this.columnHeader3.Text = "Sr No.";
            this.columnHeader3.Width = 45;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "EmployeeId";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Employee Name";
            this.columnHeader6.Width = 220;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Gender";
            this.columnHeader7.Width = 80;
            // 
            // frmDownloadData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(675, 589);
            this.Controls.Add(this.pnlPersonRole);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.pgrsbrDownload);
            this.Controls.Add(this.btnDownLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.listViewLearners);
            this.Controls.Add(this.listViewEmployee);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmDownloadData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmDownloadData";
            this.Load += new System.EventHandler(this.frmDownloadData_Load);
            this.pnlPersonRole.ResumeLayout(false);
            this.pnlPersonRole.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region::Global Declarations
        /// <summary>
        /// Copied from Program.batchId on load and used both in the learners URL and in the save
        /// call.
        /// </summary>
        int batchID = 0;
        int courseId = 0;
        #endregion

        #region ::Instances Creation....
        /// <summary>
        /// Set only by the one-argument constructor; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        FrmMain frmMaster = null;
        #endregion

        #region ::Constructors....
        public frmDownloadData()
        {
            InitializeComponent();
        }

        public frmDownloadData(FrmMain frmMaster)
        {
            this.frmMaster = frmMaster;
            // This is a process-wide static setting, so it affects every control in the
            // application, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
        }
        #endregion

        #region ::Methods
        /// <summary>
        /// Batch, course and title are read when the form loads, so changes made to Program after
        /// that are not seen until the form is reopened.
        /// </summary>
        private void frmDownloadData_Load(object sender, EventArgs e)
        {
            // With no batch chosen, batch 0 is requested.
            batchID = Program.batchId;
            courseId = Program.courseId;
            this.Text = Program.Title;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resets the learner list and shows progress, GETs the batch's learners, and fills one row
        /// per record numbered from 1. It then hands the table to UpdateInsertLearnerData, using
        /// its return as the count of learners that could not be saved.
        /// </summary>
        public void DownloadLearnerData()
        {
            listViewLearners.Items.Clear();
            GetMaster objMst = new GetMaster();
            lblMsg.Visible = true;
            pgrsbrDownload.Value = 0;
            pgrsbrDownload.Visible = true;
            lblMessage.Text = "";
            btnDownLoad.Enabled = false;
            lblMsg.Text = "Connecting...............";
            // The request below runs on the UI thread. Pumping messages first lets the
            // "Connecting" text and the disabled button paint before the form blocks.
            Application.DoEvents();
            lblMsg.Refresh();
            try
            {

                RestClient objR = new RestClient();
                // The parts are joined with no separator added, so the base URL must already end
                // with its own slash; for example, batch 12 gives base + "batches/12/learners".
                objR.EndPoint = Program.restAPIUrl + "batches/" + batchID + "/learners";
                objR.Method = HttpVerb.GET;
                var json = objR.MakeRequest();
                // Any status other than 200 counts as failure. The UI is restored here because
                // this early return skips the catch block below.
                if (objR.statusCode != 200)
                {
                    MessageBox.Show(objR.statusMessage, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    lblMsg.Text = "";
                    lblMsg.Visible = false;
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                    lblMessage.Text = "";
                    return;
                }
                // The JSON is expected to be an array of objects; Newtonsoft builds one DataTable
                // column per property name. A parse error goes to the outer catch.
                DataTable dtLearners = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(json);

                // The empty case stops before the list or saving step, and the button is
                // re-enabled so the user can retry.
                if (dtLearners.Rows.Count == 0)
                {
                    lblMessage.Text = "Learner not found for selected batch.";
                    lblMsg.Visible = false;
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                    return;
                }


                pgrsbrDownload.Value = 0;
                // With 3 rows the maximum is 3, and the loop moves Value through 1, 2 and 3.
                pgrsbrDownload.Maximum = dtLearners.Rows.Count;
                listViewLearners.Items.Clear();
                listViewLearners.BeginUpdate();
                listViewLearners.Columns[0].ImageIndex = 0;
                // The count is shown before the list is filled, so it reflects rows received, not
                // rows saved.
                lblMessage.Text = dtLearners.Rows.Count.ToString() + " Learner data downloaded successfully.";
                for (int rowNo = 0; rowNo < dtLearners.Rows.Count;
                    rowNo++)
                {
                    ListViewItem lvItem = new ListViewItem();
                    // The first column shows a running number, so row 0 appears as "1".
                    lvItem.Text = Convert.ToString(rowNo + 1);

                    ListViewItem.ListViewSubItem subItemName = new ListViewItem.ListViewSubItem();
                    // Indexing a missing column throws, so a response without certName,
                    // learnerUUID or gender ends in the outer catch with the list partly filled.
                    subItemName.Text = dtLearners.Rows[rowNo]["certName"].ToString();

                    ListViewItem.ListViewSubItem subUUID = new ListViewItem.ListViewSubItem();
                    subUUID.Text = dtLearners.Rows[rowNo]["learnerUUID"].ToString();

                    ListViewItem.ListViewSubItem subGender = new ListViewItem.ListViewSubItem();
                    subGender.Text = dtLearners.Rows[rowNo]["gender"].ToString();

                    // Sub-items are added in column order, UUID then name then gender, which is
                    // not the order they are built above.
                    lvItem.SubItems.Add(subUUID);
                    lvItem.SubItems.Add(subItemName);
                    lvItem.SubItems.Add(subGender);
                    listViewLearners.Items.Add(lvItem);
                    pgrsbrDownload.Value += 1;

                    listViewLearners.EndUpdate();



                }

                lblMsg.Text = "Updating learner data..Please wait..";
                lblMsg.Refresh();
                // This inner try lets a save failure give its own message while the downloaded
                // rows stay in the list.
                try
                {
                    // The progress bar is passed by reference so the save routine can drive it.
                    // The batch ID goes with the table.
                    int icnt = objMst.UpdateInsertLearnerData(dtLearners, ref pgrsbrDownload, batchID);
                    if (icnt > 0)
                    {
                        // A positive return does not stop the flow; the form still finishes with
                        // "Downloading completed".
                        MessageBox.Show(icnt + " Learners' data could not be saved.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    pgrsbrDownload.Visible = false;
                    lblMsg.Text = "";
                    lblMsg.Refresh();
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                    lblMsg.Text = "Downloading completed...";
                    lblMsg.Refresh();

                }
                catch (Exception exx)
                {
                    MessageBox.Show("Problem in updating learner data.Kindly try after sometime.\n" + exx.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    lblMsg.Text = "";
                    lblMsg.Refresh();
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // This catches request, parse and missing-column errors. It clears both labels and
                // hides the progress bar, leaving any rows already added in place.
                MessageBox.Show("Unsuccessful learner data downloading.\nKindly try after sometime.\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                lblMsg.Text = "";
                lblMsg.Visible = false;
                btnDownLoad.Enabled = true;
                pgrsbrDownload.Visible = false;
                lblMessage.Text = "";
            }
        }

        /// <summary>
        /// Mirrors DownloadLearnerData for employees, with the URL keyed by Program.centerId
        /// instead of the batch. It reads the name, employeeId and gender columns and saves through
        /// SaveEmployeeData, which takes no batch ID.
        /// </summary>
        public void DownloadEmployeeData()
        {
            listViewEmployee.Items.Clear();
            GetMaster objMst = new GetMaster();
            lblMsg.Visible = true;
            pgrsbrDownload.Value = 0;
            pgrsbrDownload.Visible = true;
            lblMessage.Text = "";
            btnDownLoad.Enabled = false;
            lblMsg.Text = "Connecting...............";
            Application.DoEvents();
            lblMsg.Refresh();
            try
            {


                RestClient objR = new RestClient();
                // For example, center 5 gives base + "center/5/employees"; as with learners, the
                // base must supply its own trailing slash.
                objR.EndPoint = Program.restAPIUrl + "center/" + Program.centerId + "/employees";
                objR.Method = HttpVerb.GET;

                var json = objR.MakeRequest();
                if (objR.statusCode != 200)
                {
                    MessageBox.Show(objR.statusMessage, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    lblMsg.Text = "";
                    lblMsg.Visible = false;
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                    lblMessage.Text = "";
                    return;
                }
                // As with learners, property names in the JSON become the columns read below. A
                // parse failure lands in the outer catch.
                DataTable dtEmployees = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(json);

                if (dtEmployees.Rows.Count == 0)
                {
                    lblMessage.Text = "Employee not found for center.";
                    lblMsg.Visible = false;
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                    return;
                }


                pgrsbrDownload.Value = 0;
                pgrsbrDownload.Maximum = dtEmployees.Rows.Count;
                listViewEmployee.Items.Clear();
                listViewEmployee.BeginUpdate();
                listViewEmployee.Columns[0].ImageIndex = 0;
                lblMessage.Text = dtEmployees.Rows.Count.ToString() + " Employee data downloaded successfully.";
                for (int rowNo = 0; rowNo < dtEmployees.Rows.Count;
                    rowNo++)
                {
                    ListViewItem lvItem = new ListViewItem();
                    lvItem.Text = Convert.ToString(rowNo + 1);

                    ListViewItem.ListViewSubItem subItemName = new ListViewItem.ListViewSubItem();
                    subItemName.Text = dtEmployees.Rows[rowNo]["name"].ToString();

                    ListViewItem.ListViewSubItem subUUID = new ListViewItem.ListViewSubItem();
                    subUUID.Text = dtEmployees.Rows[rowNo]["employeeId"].ToString();

                    ListViewItem.ListViewSubItem subGender = new ListViewItem.ListViewSubItem();
                    subGender.Text = dtEmployees.Rows[rowNo]["gender"].ToString();

                    // The employee ID fills the second column and the name the third, matching the
                    // column headers.
                    lvItem.SubItems.Add(subUUID);
                    lvItem.SubItems.Add(subItemName);
                    lvItem.SubItems.Add(subGender);
                    listViewEmployee.Items.Add(lvItem);
                    pgrsbrDownload.Value += 1;

                    listViewEmployee.EndUpdate();



                }

                lblMsg.Text = "Updating employee data..Please wait..";
                lblMsg.Refresh();
                try
                {
                    // Its return is treated as the number of employees that could not be saved,
                    // and a positive count only triggers the notice below.
                    int icnt = objMst.SaveEmployeeData(dtEmployees, ref pgrsbrDownload);

                    if (icnt > 0)
                    {
                        MessageBox.Show(icnt + " Employee' data could not be saved.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    pgrsbrDownload.Visible = false;
                    lblMsg.Text = "";
                    lblMsg.Refresh();
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                    lblMsg.Text = "Downloading completed...";
                    lblMsg.Refresh();

                }
                catch (Exception exx)
                {
                    MessageBox.Show("Problem in updating employee data.Kindly try after sometime.\n" + exx.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    lblMsg.Text = "";
                    lblMsg.Refresh();
                    btnDownLoad.Enabled = true;
                    pgrsbrDownload.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unsuccessful employee data downloading.\nKindly try after sometime.\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                lblMsg.Text = "";
                lblMsg.Visible = false;
                btnDownLoad.Enabled = true;
                pgrsbrDownload.Visible = false;
                lblMessage.Text = "";
            }
        }
        #endregion

        /// <summary>
        /// Radio buttons inside one panel are mutually exclusive, so at most one of these two calls
        /// runs per click.
        /// </summary>
        private void btnDownLoad_Click(object sender, EventArgs e)
        {
            if (rbLearner.Checked)
            {
                DownloadLearnerData();
            }
            if (rbEmployee.Checked)
            {
                DownloadEmployeeData();
            }
        }

        /// <summary>
        /// Reads both radio states instead of the sender, so it gives the same result as the
        /// employee handler. Switching fires both handlers, one for the button being unchecked and
        /// one for the button being checked, and the second call repeats the first.
        /// </summary>
        private void rbLearner_CheckedChanged(object sender, EventArgs e)
        {
            lblMsg.Text = "";
            lblMessage.Text = "";
            lblMsg.Refresh();
            btnDownLoad.Enabled = true;
            pgrsbrDownload.Visible = false;
            if (rbLearner.Checked)
            {
                listViewLearners.BringToFront();
                listViewEmployee.SendToBack();
                listViewLearners.Visible = true;
                listViewEmployee.Visible = false;
                // The hidden list is emptied, so switching back shows an empty list until the next
                // download.
                listViewEmployee.Items.Clear();
            }
            else if (rbEmployee.Checked)
            {
                listViewEmployee.BringToFront();
                listViewLearners.SendToBack();
                listViewEmployee.Visible = true;
                listViewLearners.Visible = false;
                listViewLearners.Items.Clear();
            }
        }

        /// <summary>
        /// Identical to the learner handler, so whichever of the two fires, the visible list
        /// matches whichever radio is currently checked.
        /// </summary>
        private void rbEmployee_CheckedChanged(object sender, EventArgs e)
        {
            lblMsg.Text = "";
            lblMessage.Text = "";
            lblMsg.Refresh();
            btnDownLoad.Enabled = true;
            // Switching modes also hides the progress bar and re-enables the download button.
            pgrsbrDownload.Visible = false;
            if (rbLearner.Checked)
            {
                listViewLearners.BringToFront();
                listViewEmployee.SendToBack();
                listViewLearners.Visible = true;
                listViewEmployee.Visible = false;
                listViewEmployee.Items.Clear();
            }
            else if (rbEmployee.Checked)
            {
                listViewEmployee.BringToFront();
                listViewLearners.SendToBack();
                listViewEmployee.Visible = true;
                listViewLearners.Visible = false;
                listViewLearners.Items.Clear();
            }
        }
    }
}
