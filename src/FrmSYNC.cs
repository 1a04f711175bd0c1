/*
 * Shows a waiting screen and, once the screen is displayed, pulls master data from a REST service
 * on a second thread and stores it locally. FrmSYNC_Shown paints the waiting state and starts a
 * thread that runs Sync. Sync makes five GET requests in turn, passes each successful result to
 * one GetMaster instance, and collects the names of the lists that were not saved. It then uses
 * Invoke to show success, partial or failure text on the UI thread and to enable the Close button.
 * The designer leaves that button disabled, so it can only be used after Sync has reported.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Newtonsoft.Json;

namespace DalveLor
{
    public partial class FrmSYNC : Form
    {
        /// <summary>
        /// Set only by the constructor that takes a FrmMain. It stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private FrmMain frmMaster = null;

        public FrmSYNC()
        {
            InitializeComponent();
            // Sync shows its result through Invoke. The setting is static, so it applies to every
            // control in the process.
            Control.CheckForIllegalCrossThreadCalls = false;
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one sets the cross-thread flag before
        /// InitializeComponent. The flag is static and not tied to any control, so the order has no
        /// effect on it.
        /// </summary>
        public FrmSYNC(FrmMain frmMaster)
        {
            this.frmMaster = frmMaster;
            
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
        }
        /// <summary>
        /// Fetches five master lists in a fixed order (courses, batch shifts, states, districts,
        /// talukas) and passes each to GetMaster. A failed request is reported but does not stop
        /// the ones after it, and makes the run partial. An exception skips every later step.
        /// </summary>
        private void Sync()
        {
            // One instance serves all five store calls that follow.
            GetMaster _getMaster = new GetMaster();
            DataTable dtCourses = null;
            DataTable dtBatch = null;
            DataTable dtStates = null;
            DataTable dtDistricts = null;
            DataTable dtTalukas = null;
            string strMsg = "";
            try
            {
                //Insert or update course details
                RestClient restclient_courses = new RestClient();
                // The base URL and the resource name are joined with nothing added between them,
                // so Program.restAPIUrl must already end with whatever separator the service
                // expects.
                restclient_courses.EndPoint = Program.restAPIUrl + "courses";
                restclient_courses.Method = HttpVerb.GET;
                string response = "";
                Boolean coursesSaved = false;
                // Only the course and batch requests are filtered by Program.centerId in the query
                // string. States, districts and talukas are requested without arguments.
                response = restclient_courses.MakeRequest("?centerId=" + Program.centerId);
                // Each request branches the same way. A 200 goes on to the store call. A 404 and
                // any other code show different messages, but both leave the saved flag false, and
                // the next request still runs.
                if (restclient_courses.statusCode == 200)
                {
                    // Newtonsoft turns a JSON array of objects into a DataTable with one column
                    // per property. The saved flag takes whatever the store method returns, so
                    // even a 200 response can still end up listed as not synchronized.
                    dtCourses = JsonConvert.DeserializeObject<DataTable>(response);
                    coursesSaved = _getMaster.InsertUpdateCourseDetails(dtCourses);
                }
                else if (restclient_courses.statusCode == 404)
                {
                    MessageBox.Show("Authorized course details not found.  Please check in your SOLAR login and make sure that you are authorized for at least one course.\n  If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    coursesSaved = false;
                }
                else
                {
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while fetching course details. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    coursesSaved = false;
                }

                //Insert or update batch details
                RestClient restclient_batch = new RestClient();
                restclient_batch.EndPoint = Program.restAPIUrl + "batches/shift";
                restclient_batch.Method = HttpVerb.GET;
                Boolean batchesSaved = false;
                string response_batch = "";
                response_batch = restclient_batch.MakeRequest("?centerId=" + Program.centerId);
                if (restclient_batch.statusCode == 200)
                {
                    dtBatch = JsonConvert.DeserializeObject<DataTable>(response_batch);
                    batchesSaved = _getMaster.InsertUpdateBatchWithShiftDetails(dtBatch);
                }
                else if (restclient_batch.statusCode == 404)
                {
                    MessageBox.Show("Batch shift details not found.  Please check in your SOLAR login and make sure that you are authorized for at least one course and their batches.\n  If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    batchesSaved = false;
                }
                else
                {
                    batchesSaved = false;
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while fetching batch details. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                }

                //Insert or update state details
                RestClient restclient_states = new RestClient();
                restclient_states.EndPoint = Program.restAPIUrl + "states";
                restclient_states.Method = HttpVerb.GET;
                Boolean statesSaved = false;
                string response_state = "";
                response_state = restclient_states.MakeRequest();
                if (restclient_states.statusCode == 200)
                {
                    dtStates = JsonConvert.DeserializeObject<DataTable>(response_state);
                    statesSaved = _getMaster.InsertUpdateStates(dtStates);
                }
                else if (restclient_states.statusCode == 404)
                {
                    MessageBox.Show("State details not found.  Please check in your SOLAR login and make sure that state details are mapped\n  If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    statesSaved = false;
                }
                else
                {
                    statesSaved = false;
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while fetching State details. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                }

                //Insert or update district details
                RestClient restclient_districts = new RestClient();
                restclient_districts.EndPoint = Program.restAPIUrl + "districts";
                restclient_districts.Method = HttpVerb.GET;
                string response_district = "";
                Boolean districtsSaved = false;
                response_district = restclient_districts.MakeRequest();
                if (restclient_districts.statusCode == 200)
                {
                    dtDistricts = JsonConvert.DeserializeObject<DataTable>(response_district);
                    districtsSaved = _getMaster.InsertUpdateDistricts(dtDistricts);
                }
                else if (restclient_districts.statusCode == 404)
                {
                    MessageBox.Show("District details not found.  Please check in your SOLAR login and make sure that district details are mapped\n  If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    districtsSaved = false;
                }
                else
                {
                    districtsSaved = false;
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while fetching District details. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                }

                //Insert or update taluka details
                RestClient restclient_talukas = new RestClient();
                restclient_talukas.EndPoint = Program.restAPIUrl + "talukas";
                restclient_talukas.Method = HttpVerb.GET;
                string response_taluka = "";
                Boolean talukasSaved = false;
                response_taluka = restclient_talukas.MakeRequest();
                if (restclient_talukas.statusCode == 200)
                {
                    dtTalukas = JsonConvert.DeserializeObject<DataTable>(response_taluka);
                    talukasSaved = _getMaster.InsertUpdateTalukas(dtTalukas);
                }
                else if (restclient_talukas.statusCode == 404)
                {
                    MessageBox.Show("Taluka details not found.  Please check in your SOLAR login and make sure that taluka details are mapped\n  If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                    talukasSaved = false;
                }
                else
                {
                    talukasSaved = false;
                    MessageBox.Show("Sorry, Encountered technical connectivity issue with server while fetching Taluka details. Please wait for some time and try once again with proper internet connection. \n If problem persists, please raise support ticket to communicate your problem to technical team for further action.", Program.Title);
                }

                // Each list that was not fetched or not stored is named in the message.
                strMsg = (coursesSaved ? "" : " Courses") + (batchesSaved ? "" : " Batches") + (statesSaved ? "" : " States")
                    + (districtsSaved ? "" : " Districts") + (talukasSaved ? "" : " Talukas");
                // For example, if only courses and states were saved, strMsg is " Batches
                // Districts Talukas". The line below then makes it "Not synchronized: Batches
                // Districts Talukas". An empty strMsg means all five lists were saved.
                if (strMsg != "")
                    strMsg = "Not synchronized:" + strMsg;

                // The controls belong to the UI thread, so the result is shown there.
                Invoke((MethodInvoker)delegate
                {
                    // Invoke blocks the worker until this delegate has run on the UI thread. The
                    // delegate reads the strMsg captured from the code above.
                    if (strMsg == "")
                    {

                        lblMsg.Text = "Data synchronization successfully completed";
                        // Only the success branch moves the label to x = 145. The partial branch
                        // leaves it at the designer position, x = 88.
                        lblMsg.Location = new System.Drawing.Point(145, 15);
                        picBxCheckingUpdate.Visible = false;
                        lblMsg.ForeColor = System.Drawing.Color.Green;
                        btnSyncClose.Enabled = true;
                        // Update and Refresh force an immediate repaint instead of waiting for the
                        // next paint message.
                        picBxCheckingUpdate.Update();
                        picBxCheckingUpdate.Refresh();

                    }
                    else
                    {
                        // Both the partial and the success outcome keep a green headline. The list
                        // of lists that were not synchronized goes in the second label.
                        lblMsg.Text = "Data synchronization partially done";
                        // The designer hides lblMessage and gives it placeholder text. It is
                        // revealed only here and in the failure branch, where it carries strMsg or
                        // the exception message.
                        lblMessage.Visible = true;
                        lblMessage.Text = strMsg;
                        lblMsg.ForeColor = System.Drawing.Color.Green;
                        lblMessage.Refresh();
                        picBxCheckingUpdate.Visible = false;
                        btnSyncClose.Enabled = true;
                    }
                });
            }
            catch (Exception ex)
            {
                // Any exception from a request, deserialisation or local store lands here, and
                // its message is shown. No exception escapes the worker thread, also when the
                // form was closed meanwhile.
                if (!IsHandleCreated) return;
                // Only the exception's Message is shown, not its type or stack trace. As in the
                // other outcomes, the Close button is enabled at the end.
                Invoke((MethodInvoker)delegate
                {
                    lblMsg.Text = "Data synchronization failed";
                    lblMessage.Visible = true;
                    lblMessage.Text = ex.Message;
                    lblMsg.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Refresh();
                    picBxCheckingUpdate.Visible = false;
                    btnSyncClose.Enabled = true;
                });
            }
            
        }
        private void FrmSYNC_Shown(object sender, EventArgs e)
        {
            // Refresh and Update repaint at once, so the waiting text and the image are visible
            // before the worker thread starts.
            lblMsg.Text = "Synchronizing BizClient for Domain Skilling courses, please wait...";
            lblMsg.Refresh();
            lblMsg.Update();
            picBxCheckingUpdate.Enabled = true;
            picBxCheckingUpdate.Visible = true;
            picBxCheckingUpdate.Update();
            picBxCheckingUpdate.Refresh();

            // Repeated here, whichever constructor was used.
            Control.CheckForIllegalCrossThreadCalls = false;
            // A thread created with default settings is a foreground thread. The process therefore
            // keeps running until Sync returns, even if every form has been closed.
            System.Threading.Thread SyncUpdate = new System.Threading.Thread(Sync);
            SyncUpdate.Start();
            
        }

        /// <summary>
        /// Replaces the designer caption "SYNC" with Program.Title.
        /// </summary>
        private void FrmSYNC_Load(object sender, EventArgs e)
        {
            this.Text = Program.Title;
        }

        /// <summary>
        /// This button can only be clicked once Sync has enabled it through one of its Invoke
        /// calls.
        /// </summary>
        private void btnSyncClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
