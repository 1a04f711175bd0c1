/*
 * Checks whether a newer build of this program exists and, if the user agrees, downloads the
 * update package and hands over to an updater. Load resets the screen and starts a five-second
 * timer. The first tick runs the version check on the UI thread, comparing the executing
 * assembly's version with the one the REST service returns, and then shows either a download
 * button or a message. The download button stops related programs, then starts a worker thread
 * that picks the normal or beta package URL and starts an asynchronous download. The progress and
 * completion handlers drive the bar and, on success, launch updater.exe and exit. The fields
 * oldVersion, newVersion, errMsg and webClient carry state between these steps.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.ServiceProcess;
using System.Diagnostics;

namespace DalveLor
{
    public class FrmUpdate : Form
    {
        #region Global Variable Declarations
        /// <summary>
        /// Owns the timer and tooltip, so disposing the form through Dispose also releases them.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblCheckingUpdates;
        private System.Windows.Forms.Panel pnlUpdatingBizClient;
        private System.Windows.Forms.Panel expPnlCheckingUpdate;
        private System.Windows.Forms.Button btnBizClientUpdateClose;
        public System.Windows.Forms.PictureBox picBxCheckingUpdate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblNewVersion;
        private System.Windows.Forms.Label lblCurrentVersion;
        private System.Windows.Forms.Button btnDownloadBizClientUpdate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblReceivedinKBs;
        private System.Windows.Forms.ProgressBar pbBizClientUpdate;
        private System.Windows.Forms.Label lblTotalSizeinKBs;
        private System.Windows.Forms.Label lblPercentCompleted;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
        
        /// <summary>
        /// Null when the form is built with the parameterless constructor.
        /// </summary>
        private FrmMain frmMaster = null;

        public static bool isUpdateAvailable = false;
        public string oldVersion = "";
        public string newVersion = "";
        /// <summary>
        /// A non-empty value means the check failed, and the tick handler shows it in place of the
        /// up-to-date text.
        /// </summary>
        string errMsg = "";

        /// <summary>
        /// Holds the server's version reply as a one-row table whose "version" column is read.
        /// </summary>
        public DataTable dtVersionDetails = new DataTable();
        public DataTable dtIsBetaCenter = new DataTable();

        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Both panels are 719x219; the download panel stays hidden and the Close button disabled
        /// until code below changes them, and the timer fires every 5000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblCheckingUpdates = new System.Windows.Forms.Label();
            this.pnlUpdatingBizClient = new System.Windows.Forms.Panel();
            this.lblTotalSizeinKBs = new System.Windows.Forms.Label();
            this.lblPercentCompleted = new System.Windows.Forms.Label();
            this.lblReceivedinKBs = new System.Windows.Forms.Label();
            this.pbBizClientUpdate = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.expPnlCheckingUpdate = new System.Windows.Forms.Panel();
            this.lblNewVersion = new System.Windows.Forms.Label();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.btnDownloadBizClientUpdate = new System.Windows.Forms.Button();
            this.picBxCheckingUpdate = new System.Windows.Forms.PictureBox();
            this.btnBizClientUpdateClose = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlUpdatingBizClient.SuspendLayout();
            this.expPnlCheckingUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBxCheckingUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.Color.DimGray;
            this.lblDescription.Location = new System.Drawing.Point(445, 343);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(0, 16);
            this.lblDescription.TabIndex = 430;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.ForeColor = System.Drawing.Color.DimGray;
            this.lblMsg.Location = new System.Drawing.Point(211, 248);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 16);
            this.lblMsg.TabIndex = 431;
            // 
            // lblCheckingUpdates
            // 
            this.lblCheckingUpdates.AutoSize = true;
            this.lblCheckingUpdates.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckingUpdates.ForeColor = System.Drawing.Color.DimGray;
            this.lblCheckingUpdates.Location = new System.Drawing.Point(110, 64);
            this.lblCheckingUpdates.Name = "lblCheckingUpdates";
            this.lblCheckingUpdates.Size = new System.Drawing.Size(323, 25);
            this.lblCheckingUpdates.TabIndex = 447;
            this.lblCheckingUpdates.Text = "Checking for updates....Wait!";
            // 
            // pnlUpdatingBizClient
            // 
            this.pnlUpdatingBizClient.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlUpdatingBizClient.Controls.Add(this.lblTotalSizeinKBs);
            this.pnlUpdatingBizClient.Controls.Add(this.lblPercentCompleted);
            this.pnlUpdatingBizClient.Controls.Add(this.lblReceivedinKBs);
            this.pnlUpdatingBizClient.Controls.Add(this.pbBizClientUpdate);
            this.pnlUpdatingBizClient.Controls.Add(this.label5);
            this.pnlUpdatingBizClient.Controls.Add(this.label3);
            this.pnlUpdatingBizClient.Controls.Add(this.lblMsg);
            this.pnlUpdatingBizClient.Location = new System.Drawing.Point(61, 230);
            this.pnlUpdatingBizClient.Name = "pnlUpdatingBizClient";
            this.pnlUpdatingBizClient.Size = new System.Drawing.Size(719, 219);
            this.pnlUpdatingBizClient.TabIndex = 448;
            this.pnlUpdatingBizClient.Visible = false;
            // 
            // lblTotalSizeinKBs
            // 
            this.lblTotalSizeinKBs.AutoSize = true;
            this.lblTotalSizeinKBs.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalSizeinKBs.ForeColor = System.Drawing.Color.Blue;
            this.lblTotalSizeinKBs.Location = new System.Drawing.Point(526, 139);
            this.lblTotalSizeinKBs.Name = "lblTotalSizeinKBs";
            this.lblTotalSizeinKBs.Size = new System.Drawing.Size(76, 13);
            this.lblTotalSizeinKBs.TabIndex = 453;
            this.lblTotalSizeinKBs.Text = "Total Size : ";
            // 
            // lblPercentCompleted
            // 
            this.lblPercentCompleted.AutoSize = true;
            this.lblPercentCompleted.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentCompleted.ForeColor = System.Drawing.Color.Blue;
            this.lblPercentCompleted.Location = new System.Drawing.Point(325, 139);
            this.lblPercentCompleted.Name = "lblPercentCompleted";
            this.lblPercentCompleted.Size = new System.Drawing.Size(105, 13);
            this.lblPercentCompleted.TabIndex = 452;
            this.lblPercentCompleted.Text = "Downloaded: 0%";
            // 
            // lblReceivedinKBs
            // 
            this.lblReceivedinKBs.AutoSize = true;
            this.lblReceivedinKBs.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReceivedinKBs.ForeColor = System.Drawing.Color.Blue;
            this.lblReceivedinKBs.Location = new System.Drawing.Point(114, 139);
            this.lblReceivedinKBs.Name = "lblReceivedinKBs";
            this.lblReceivedinKBs.Size = new System.Drawing.Size(72, 13);
            this.lblReceivedinKBs.TabIndex = 451;
            this.lblReceivedinKBs.Text = "Received : ";
            // 
            // pbBizClientUpdate
            // 
            this.pbBizClientUpdate.BackColor = System.Drawing.Color.Green;
            this.pbBizClientUpdate.Location = new System.Drawing.Point(117, 115);
            this.pbBizClientUpdate.Name = "pbBizClientUpdate";
            this.pbBizClientUpdate.Size = new System.Drawing.Size(507, 17);
            this.pbBizClientUpdate.TabIndex = 450;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Location = new System.Drawing.Point(114, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(365, 16);
            this.label5.TabIndex = 449;
            this.label5.Text = "BizClient update is being downloaded and installed.....";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Location = new System.Drawing.Point(112, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(185, 18);
            this.label3.TabIndex = 448;
            this.label3.Text = "Updating BizClient...";
            // 
            // expPnlCheckingUpdate
            // 
            this.expPnlCheckingUpdate.BackColor = System.Drawing.Color.Gainsboro;
            this.expPnlCheckingUpdate.Controls.Add(this.lblNewVersion);
            this.expPnlCheckingUpdate.Controls.Add(this.lblCurrentVersion);
            this.expPnlCheckingUpdate.Controls.Add(this.btnDownloadBizClientUpdate);
            this.expPnlCheckingUpdate.Controls.Add(this.picBxCheckingUpdate);
            this.expPnlCheckingUpdate.Controls.Add(this.lblCheckingUpdates);
            this.expPnlCheckingUpdate.Location = new System.Drawing.Point(61, 12);
            this.expPnlCheckingUpdate.Name = "expPnlCheckingUpdate";
            this.expPnlCheckingUpdate.Size = new System.Drawing.Size(719, 219);
            this.expPnlCheckingUpdate.TabIndex = 448;
            // 
            // lblNewVersion
            // 
            this.lblNewVersion.AutoSize = true;
            this.lblNewVersion.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewVersion.ForeColor = System.Drawing.Color.Blue;
            this.lblNewVersion.Location = new System.Drawing.Point(112, 156);
            this.lblNewVersion.Name = "lblNewVersion";
            this.lblNewVersion.Size = new System.Drawing.Size(15, 18);
            this.lblNewVersion.TabIndex = 452;
            this.lblNewVersion.Text = "-";
            this.lblNewVersion.Visible = false;
            // 
            // lblCurrentVersion
            // 
            this.lblCurrentVersion.AutoSize = true;
            this.lblCurrentVersion.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentVersion.ForeColor = System.Drawing.Color.Blue;
            this.lblCurrentVersion.Location = new System.Drawing.Point(112, 117);
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            this.lblCurrentVersion.Size = new System.Drawing.Size(15, 18);
            this.lblCurrentVersion.TabIndex = 451;
            this.lblCurrentVersion.Text = "-";
            this.lblCurrentVersion.Visible = false;
            // 
            // btnDownloadBizClientUpdate
            // 
            this.btnDownloadBizClientUpdate.BackColor = System.Drawing.Color.Maroon;
            this.btnDownloadBizClientUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownloadBizClientUpdate.FlatAppearance.BorderSize = 0;
            this.btnDownloadBizClientUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownloadBizClientUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownloadBizClientUpdate.ForeColor = System.Drawing.Color.White;
            this.btnDownloadBizClientUpdate.Location = new System.Drawing.Point(470, 186);
            this.btnDownloadBizClientUpdate.Name = "btnDownloadBizClientUpdate";
            this.btnDownloadBizClientUpdate.Size = new System.Drawing.Size(230, 26);
            this.btnDownloadBizClientUpdate.TabIndex = 450;
            this.btnDownloadBizClientUpdate.Text = "Download and update BizClient";
            this.btnDownloadBizClientUpdate.UseVisualStyleBackColor = false;
            this.btnDownloadBizClientUpdate.Visible = false;
            this.btnDownloadBizClientUpdate.Click += new System.EventHandler(this.btnDownloadBizClientUpdate_Click);
            // 
            // picBxCheckingUpdate
            // 
            this.picBxCheckingUpdate.Image = global::DalveLor.Properties.Resources.Update;
            this.picBxCheckingUpdate.Location = new System.Drawing.Point(34, 25);
            this.picBxCheckingUpdate.Name = "picBxCheckingUpdate";
            this.picBxCheckingUpdate.Size = new System.Drawing.Size(64, 68);
            this.picBxCheckingUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBxCheckingUpdate.TabIndex = 448;
            this.picBxCheckingUpdate.TabStop = false;
            // 
            // btnBizClientUpdateClose
            // 
            this.btnBizClientUpdateClose.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnBizClientUpdateClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBizClientUpdateClose.Enabled = false;
            this.btnBizClientUpdateClose.FlatAppearance.BorderSize = 0;
            this.btnBizClientUpdateClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBizClientUpdateClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBizClientUpdateClose.Location = new System.Drawing.Point(705, 515);
            this.btnBizClientUpdateClose.Name = "btnBizClientUpdateClose";
            this.btnBizClientUpdateClose.Size = new System.Drawing.Size(75, 26);
            this.btnBizClientUpdateClose.TabIndex = 449;
            this.btnBizClientUpdateClose.Text = "Close";
            this.btnBizClientUpdateClose.UseVisualStyleBackColor = false;
            this.btnBizClientUpdateClose.Click += new System.EventHandler(this.btnBizClientUpdateClose_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(852, 662);
            this.Controls.Add(this.expPnlCheckingUpdate);
            this.Controls.Add(this.btnBizClientUpdateClose);
            this.Controls.Add(this.pnlUpdatingBizClient);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FrmUpdate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BizClient Update";
            this.Load += new System.EventHandler(this.FrmUpdate_Load);
            this.Shown += new System.EventHandler(this.FrmUpdate_Shown);
            this.pnlUpdatingBizClient.ResumeLayout(false);
            this.pnlUpdatingBizClient.PerformLayout();
            this.expPnlCheckingUpdate.ResumeLayout(false);
            this.expPnlCheckingUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBxCheckingUpdate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        public FrmUpdate(FrmMain frmMaster)
        {
            this.frmMaster = frmMaster;
            // Turns off the WinForms check on control access from other threads; it is static, so
            // it applies to every control, not only this form's.
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
        }

        public FrmUpdate()
        {
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
        }

        private void btnBizClientUpdate_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The timer is disabled first, so each Load leads to exactly one check, about five seconds
        /// after the form loads. Any exception is swallowed and leaves the "Checking" text in
        /// place.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                timer1.Enabled = false;

                // On this branch the Close button stays disabled, so the form offers only the
                // download button.
                if (CheckForBizClientNewVersion())
                {
                    btnDownloadBizClientUpdate.Visible = true;
                    picBxCheckingUpdate.Visible = false;
                    lblCurrentVersion.Visible = true;
                    lblNewVersion.Visible = true;

                    lblCheckingUpdates.Text = "BizClient new version is available.";
                    lblCurrentVersion.Text = "Current Version: " + oldVersion;
                    lblNewVersion.Text = "New Version: " + newVersion;
                }
                else
                {
                    picBxCheckingUpdate.Visible = false;

                    // A whitespace-only errMsg counts as no error.
                    if (errMsg.Trim().Length > 0)
                    {
                        lblCheckingUpdates.Text = errMsg;
                    }
                    else
                    {
                        lblCheckingUpdates.Text = "BizClient is up to date.\nThere are no updates available for this installation.";
                    }

                    btnBizClientUpdateClose.Enabled = true;
                    btnBizClientUpdateClose.Refresh();

                }
            }
            catch
            {
            }

        }

        public bool CheckForBizClientNewVersion()
        {
            try
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.Version ver1 = assembly.GetName().Version;
                oldVersion = ver1.ToString();

                // With no connectivity the version service is never called.
                if (checkInternetStatus() == false)
                {
                    errMsg = "Internet connenction is not available.";
                    return false;
                }

                try
                {
                    RestClient rClient = new RestClient();
                    rClient.EndPoint = Program.restAPIUrl + "version";
                    rClient.Method = HttpVerb.GET;
                    string result = rClient.MakeRequest();

                    string json = "[" + result + "]";

                    // de-serialize json data into data table
                    dtVersionDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(json);

                    newVersion = dtVersionDetails.Rows[0]["version"].ToString();
                }
                catch(Exception ex)
                {
                    // Application.Exit does not stop this method, so execution continues below
                    // with newVersion unchanged. If it is still empty, Convert.ToInt64("") throws
                    // and the outer catch sets errMsg.
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while getting new version details. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }

                string[] oldVer;
                string[] newVer;

                oldVer = oldVersion.Split('.');
                newVer = newVersion.Split('.');

                if (Convert.ToInt64(newVer[0]) > Convert.ToInt64(oldVer[0]))
                {
                    return true;
                }
                else if (Convert.ToInt64(newVer[0]) < Convert.ToInt64(oldVer[0]))
                {
                    return false;
                }

                if (Convert.ToInt64(newVer[1]) > Convert.ToInt64(oldVer[1]))
                {
                    return true;
                }
                else if (Convert.ToInt64(newVer[1]) < Convert.ToInt64(oldVer[1]))
                {
                    return false;
                }

                if (Convert.ToInt64(newVer[2]) > Convert.ToInt64(oldVer[2]))
                {
                    return true;
                }
                else if (Convert.ToInt64(newVer[2]) < Convert.ToInt64(oldVer[2]))
                {
                    return false;
                }

                // A version with fewer than four dotted parts throws an index exception at the
                // first missing part that is reached, and the outer catch turns it into errMsg.
                if (Convert.ToInt64(newVer[3]) > Convert.ToInt64(oldVer[3]))
                {
                    return true;
                }
                else if (Convert.ToInt64(newVer[3]) < Convert.ToInt64(oldVer[3]))
                {
                    return false;
                }
                // All four parts are equal, so the installed build is current.
                return false;

            }
            catch (Exception ex)
            {
                // Not knowing the new version is not being up to date: the reason is shown.
                errMsg = "BizClient could not check for a new version.\n" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sends a GET to the "internetCheckUrl" app setting and returns true only for 200 OK.
        /// GetResponse throws WebException for error statuses and unreachable hosts; that is shown
        /// in a message box and the method returns false. Other exceptions, such as the one from a
        /// missing setting, propagate to the caller's outer catch.
        /// </summary>
        private bool checkInternetStatus()
        {
            bool isInternetConnected = false;
            try
            {
                HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["internetCheckUrl"]);
                HttpWebResponse webResp = (HttpWebResponse)webreq.GetResponse();
                if (webResp.StatusCode == HttpStatusCode.OK)
                {
                    isInternetConnected = true;
                }
                webResp.Close();
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return isInternetConnected;
        }

        /// <summary>
        /// The timer is disabled so no pending tick runs the check again after Close.
        /// </summary>
        private void btnBizClientUpdateClose_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            Close();
        }

        /// <summary>
        /// Both buttons are disabled first, so the user cannot start a second download or close the
        /// form mid-download. The process kill and the service stop run synchronously on the UI
        /// thread before the worker starts, and their results are ignored.
        /// </summary>
        public void btnDownloadBizClientUpdate_Click(object sender, EventArgs e)
        {
            pnlUpdatingBizClient.Visible = true;
            btnDownloadBizClientUpdate.Enabled = false;
            btnBizClientUpdateClose.Enabled = false;
           
            CloseLearnerAttendanceSystem();
            StopAttendanceUploadService();

            // A foreground thread by default; it ends once DownloadFileAsync has started the
            // transfer.
            System.Threading.Thread workthread = new System.Threading.Thread(UpdateBizClient);
            workthread.Start();
        }

        /// <summary>
        /// Kept as a field so the client stays referenced while the asynchronous download runs
        /// after the worker thread ends.
        /// </summary>
        WebClient webClient;
       
        /// <summary>
        /// Runs on the worker thread, so control access and Close go through Invoke.
        /// </summary>
        public void UpdateBizClient()
        {
            try
            {
                Invoke((MethodInvoker)delegate { pbBizClientUpdate.Value = 0; });
                webClient = new WebClient();
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);

                string url = "";
                string urlBeta = "";
                url = System.Configuration.ConfigurationManager.AppSettings["updateUrl"];
                urlBeta = System.Configuration.ConfigurationManager.AppSettings["updateBetaUrl"];

                // The same fresh GUID is appended as a query string to both URLs, so each run
                // requests a URL that no cache has seen before.
                string guid1 = Guid.NewGuid().ToString();

                url = url + "?" + guid1;
                urlBeta = urlBeta + "?" + guid1;

                RestClient rClient = new RestClient();
                // Asks the REST service whether this center gets beta packages; the center id
                // appears both in the path and in the query.
                rClient.EndPoint = Program.restAPIUrl + Program.centerId + "/betaCenter";
                rClient.Method = HttpVerb.GET;
                string result = rClient.MakeRequest("?centerId=" + Program.centerId);

                string json = "[" + result + "]";

                // de-serialize json data into data table
                dtIsBetaCenter = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(json);

                bool isBetaCenter = false;

                // Example: a reply of {"result":true} becomes [{"result":true}] and yields true,
                // so the beta URL is used. A missing column or a non-boolean value throws into the
                // catch.
                isBetaCenter = Convert.ToBoolean(dtIsBetaCenter.Rows[0]["result"]);
                

                if (isBetaCenter)
                {
                    // Both branches write to the same BizClientUpdate.zip in the startup folder.
                    // DownloadFileAsync returns at once, and ProgressChanged and Completed report
                    // the outcome.
                    webClient.DownloadFileAsync(new System.Uri(urlBeta), Application.StartupPath + @"\BizClientUpdate.zip");
                }
                else
                {
                    webClient.DownloadFileAsync(new System.Uri(url), Application.StartupPath + @"\BizClientUpdate.zip");
                }


            }
            catch (Exception ex)
            {
                // Close is marshalled to the UI thread because this catch runs on the worker
                // thread.
                MessageBox.Show("Error!!! while updating BizClient. Please try updating BizClient later.\n\n" + ex.Message);
                Invoke((MethodInvoker)Close);
            }

           
        }

        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // WebClient raises its events on a pool thread here: the controls are set on the UI thread.
            if (InvokeRequired) { Invoke(new DownloadProgressChangedEventHandler(ProgressChanged), sender, e); return; }
            // ProgressPercentage is 0–100, matching the bar's default range.
            pbBizClientUpdate.Value = e.ProgressPercentage;
            pbBizClientUpdate.Refresh();

            // Bytes are divided by 1024 twice to give MB. Example: 5,242,880 bytes gives "5.0".
            lblTotalSizeinKBs.Text = "Total Size : " + String.Format("{0:0.0}", e.TotalBytesToReceive / 1024f / 1024f) + " MB";

            lblReceivedinKBs.Refresh();
            // Unlike the total, this value is not rounded. Example: 1,000,000 bytes shows about
            // 0.9536743.
            lblReceivedinKBs.Text = "Rceived : " + Convert.ToString(e.BytesReceived / 1024f / 1024f) + " MB";

            lblPercentCompleted.Refresh();
            // Reads back the bar value set above, so the label and the bar always agree.
            lblPercentCompleted.Text = "Downloaded : " + pbBizClientUpdate.Value.ToString() + "%";
            lblPercentCompleted.Refresh();
        }

        void Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (InvokeRequired) { Invoke(new AsyncCompletedEventHandler(Completed), sender, e); return; }
            // Only a whole package is installed, whether or not its size was known beforehand.
            if (e.Error == null && !e.Cancelled)
            {
                try
                {
                    // The updater must sit beside the executable; if it is missing, Process.Start
                    // throws and the catch re-enables Close.
                    string fileName = Application.StartupPath + @"\updater.exe";
                            
                    System.Diagnostics.Process.Start(fileName);
                    Program.ExitApp();

                    this.DialogResult = DialogResult.OK;
                    btnBizClientUpdateClose.Enabled = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error!!! while updating BizClient. Please try updating BizClient later.\n\n" + ex.Message, Program.Title);
                    btnBizClientUpdateClose.Enabled = true;
                }
            }
            else
            {
                // An error or a cancelled download also leaves BizClientUpdate.zip uninstalled.
                this.DialogResult = DialogResult.Cancel;
                MessageBox.Show("Update failed....  It is recommended to run this software with 'Administrator' rights and make sure that user has full rights in BizClient installed folder. \n  Also, sometimes due to Antivirus or Firewall or Proxy Server settings, your computer cannot be connected over internet to any external website. \n  So, please take support from your system administrator to allow internet access to selected websites. \n\n  If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
            }
        }

        /// <summary>
        /// The timer is turned off while the screen is reset and then turned on, so the first tick
        /// comes a full interval after Load.
        /// </summary>
        private void FrmUpdate_Load(object sender, EventArgs e)
        {
            timer1.Enabled = false; 
            picBxCheckingUpdate.Visible = true;
            lblCheckingUpdates.Text = "Checking for updates....Wait!";
            lblCheckingUpdates.Refresh();
            pnlUpdatingBizClient.Visible = false;

            timer1.Enabled = true;
        }

        /// <summary>
        /// Kills every process named "LearnerAttendance" and returns whether any were found. If a
        /// Kill throws, for example because the process already exited, the remaining processes in
        /// the array are not killed and the method returns false.
        /// </summary>
        private bool CloseLearnerAttendanceSystem()
        {
            Process[] localByName = null;
            try
            {

                localByName = Process.GetProcessesByName("LearnerAttendance");
                if (localByName.Length > 0)
                {
                    foreach (Process proc in localByName)
                    {
                        proc.Kill();
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Matches the service name exactly and only stops it when it is running. Stop sends the
        /// request without waiting for the Stopped state, and errors such as missing rights are
        /// swallowed.
        /// </summary>
        private void StopAttendanceUploadService()
        { 
            try
            {
                ServiceController[] services = ServiceController.GetServices();

                foreach (ServiceController sc in services)
                {
                    if (sc.ServiceName == "CenterAttendance")
                    {
                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            sc.Stop();
                        }
                    }
                }
            }
            catch
            {
            }
        }


        private void FrmUpdate_Shown(object sender, EventArgs e)
        {
           
        }

    }
}
