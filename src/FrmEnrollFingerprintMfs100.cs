/*
 * Windows Forms screen that enrolls fingerprints of learners or employees, driving the scanner
 * through NativeMethods and storing the results through GetMaster. Choosing a person in one of two
 * overlaid lists loads their enrolled fingers into a dictionary keyed by the finger radio button's
 * Tag. Clicking the capture link then runs a blocking sequence: check re-enrollment rules, start a
 * background thread that polls frames until quality is high enough or time runs out, turn the last
 * frame into a Base64 template, reject it if it matches a stored print, insert or update it in the
 * database, and write an image file. Scanner state lives in CurrentStatus and the shared unmanaged
 * frame buffer, so the constructor must open the device and Load must allocate buffers before any
 * capture. A person with exactly one enrolled finger locks the lists, the role switch and the
 * Close button until a second finger is saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using NITGEN.SDK.NBioBSP;
using System.Drawing.Drawing2D;
using MFS100Sample;


namespace DalveLor
{
    public partial class FrmEnrollFingerprintMfs100 : Form
    {
        #region Variable Declaration
        /// <summary>
        /// Scanner lifecycle as this form tracks it: InitDevice moves Nothing or Closed to Opened,
        /// CaptureFingerprint moves Opened or Stopped to Started, the capture thread marks Running
        /// on each frame, and StopFPScanner returns Started or Running to Stopped. Each scanner
        /// method checks this value first, so a call made in the wrong state does nothing on the
        /// device.
        /// </summary>
        enum ScanStatus
        {
            Started,
            Stopped,
            Running,
            Opened,
            Closed,
            Nothing
        };

        /// <summary>
        /// Frame size reported by the scanner in Load; every buffer and bitmap in the capture path
        /// is sized as imageWidth * imageHeight bytes, one byte per pixel.
        /// </summary>
        int imageHeight;
        int imageWidth;
        /// <summary>
        /// Current scanner state, set to Nothing in the constructor and both read and written on
        /// the UI thread and on the capture thread.
        /// </summary>
        ScanStatus CurrentStatus;
        /// <summary>
        /// Grayscale palette built once in Load and assigned to the preview bitmap on every frame,
        /// so that pixel value i shows as gray level i.
        /// </summary>
        ColorPalette pal;
        /// <summary>
        /// Unmanaged buffer that MFS100GetFrame fills on each frame; after a capture it still holds
        /// the accepted frame, which ConvertFpDataToIso reads, so no other capture may start
        /// between those two steps.
        /// </summary>
        IntPtr FinalFrame;
        /// <summary>
        /// Managed staging copy of each frame on its way into the preview bitmap; its fixed size
        /// must be at least imageWidth * imageHeight, or the Marshal.Copy in ImageCallback throws.
        /// </summary>
        byte[] rawdata;
        /// <summary>
        /// Signalled by ImageCallback when its loop ends, or by CaptureFingerprint when no thread
        /// was started; SaveLearner and SaveEmployee block on it. As an AutoResetEvent, each Set
        /// releases one wait and then resets itself.
        /// </summary>
        AutoResetEvent myevent;
        /// <summary>
        /// Outcome of the last capture, written by the capture thread and read by the Save methods
        /// once the wait returns; it is false after a timeout, a frame error or an exception.
        /// </summary>
        bool fpCaptured = false;
        /// <summary>
        /// Preview bitmap reused across the frames of one capture. SaveFingerprintImage clones it
        /// as the stored image, and the Save methods set it to null afterwards, so the next capture
        /// creates a new one.
        /// </summary>
        Bitmap b = null;

        /// <summary>
        /// Set by the constructor from InitDevice; when false, Load skips all setup and Shown
        /// closes the form.
        /// </summary>
        bool isDriversInstalled;
        /// <summary>
        /// Learner currently selected in the list, holding their enrolled fingers keyed by finger
        /// tag; null when no learner is selected. employeeFingerprint plays the same role for the
        /// employee list.
        /// </summary>
        LearnerFingerprint learnerFingerprint;
        EmployeeFingerprint employeeFingerprint;
        private FrmMain frmMain;

        #endregion

        #region Constructor
        /// <summary>
        /// Opens the scanner before the form is shown. UninitDevice runs first and CurrentStatus is
        /// reset to Nothing, so InitDevice's state check lets it open the device even if an earlier
        /// session left it open. Any exception, from InitializeComponent or from the native calls,
        /// leaves isDriversInstalled false, and Shown then closes the form.
        /// </summary>
        public FrmEnrollFingerprintMfs100(FrmMain frmMain)
        {
            try
            {
                InitializeComponent();
                //set to false to ignore InvalidOperationException while updating UI
                Control.CheckForIllegalCrossThreadCalls = false;
                this.frmMain = frmMain;
                UninitDevice();
                CurrentStatus = ScanStatus.Nothing;
                rawdata = new byte[111864];

                // InitDevice shows its own error message when it fails, so only the flag is
                // recorded here.
                if (InitDevice())
                {
                    isDriversInstalled = true;
                }
                else
                {
                    isDriversInstalled = false;
                }
            }
            catch (Exception ex)
            {
                isDriversInstalled = false;
                MessageBox.Show("An error occurred while showing the form.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Each finger radio button's handler relabels the capture link only when that button
        /// becomes checked. The sibling's unchecked event changes nothing, so the link always names
        /// the checked finger, whose Tag the Save methods read.
        /// </summary>
        private void rbLeftLittle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLeftLittle.Checked)
                btnCapture.Text = "Capture Left Little Finger";
        }

        private void rbLeftRing_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLeftRing.Checked)
                btnCapture.Text = "Capture Left Ring Finger";
        }

        #region  Function To Perform Operations Over Scanner

        private void rbLeftMiddle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLeftMiddle.Checked)
                btnCapture.Text = "Capture Left Middle Finger";
        }

        private void rbLeftIndex_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLeftIndex.Checked)
                btnCapture.Text = "Capture Left Index Finger";
        }

        /*-------------------------Initialize Device--------------------------*/

        private bool InitDevice()
        {
            // Opens the device only from Nothing or Closed. From any other state the scanner
            // counts as already open, and true is returned without touching it.
            if (CurrentStatus == ScanStatus.Closed || CurrentStatus == ScanStatus.Nothing)
            {
                // Seven-byte buffer that MFS100Init fills; it is read back below as exactly seven
                // ANSI characters and shown beside the Device Serial No. caption.
                IntPtr deviceInfo = Marshal.AllocHGlobal(7);
                int RetVal = NativeMethods.MFS100Init(deviceInfo);

                // Zero means success; any other value is an error code that GetErrorMsg turns into
                // text.
                if (RetVal == 0)
                {
                    CurrentStatus = ScanStatus.Opened;
                    lblDevice.Text = Marshal.PtrToStringAnsi(deviceInfo, 7);
                    lblDevice.ForeColor = Color.Green;
                    // The buffer is freed on both branches, after the string has been copied out
                    // of it.
                    Marshal.FreeHGlobal(deviceInfo);

                    return true;
                }
                else
                {
                    lblDevice.Text = "";
                    Marshal.FreeHGlobal(deviceInfo);

                    MessageBox.Show("An error occurred while initializing fingerprint scanner.\n\n" + NativeMethods.GetErrorMsg(RetVal), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }
            else
                return true;
        }

        /*-------------------------UnInitialize Device--------------------------*/
        private void UninitDevice()
        {
            // Any exception from MFS100Uninit is swallowed, so the constructor and FormClosing can
            // release the device without checking its state first.
            try
            {
                NativeMethods.MFS100Uninit();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Right index is checked in the designer and the link starts with the matching text; this
        /// handler keeps the two in step after later changes.
        /// </summary>
        private void rbRightIndex_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRightIndex.Checked)
                btnCapture.Text = "Capture Right Index Finger";
        }

        private void rbRightMiddle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRightMiddle.Checked)
                btnCapture.Text = "Capture Right Middle Finger";
        }

        private void rbRightRing_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRightRing.Checked)
                btnCapture.Text = "Capture Right Ring Finger";
        }



        private void rbRightLittle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRightLittle.Checked)
                btnCapture.Text = "Capture Right Little Finger";
        }

        /// <summary>
        /// Sets up the capture buffers once the device dimensions are known, then fills the learner
        /// list. When the device failed to open, nothing is set up and Shown closes the form.
        /// Learner loading has its own try, so a scanner setup error still leaves the list filled.
        /// </summary>
        private void FrmEnrollFingerprint_Load(object sender, EventArgs e)
        {
            if (!isDriversInstalled)
            {
                return;
            }
            try
            {
                //set to false to ignore InvalidOperationException while updating UI
                Control.CheckForIllegalCrossThreadCalls = false;
                imageHeight = NativeMethods.MFS100GetHeight();
                imageWidth = NativeMethods.MFS100GetWidth();
                // One byte per pixel; for example, a 300 x 400 frame gives a 120,000-byte buffer.
                // It is zeroed below so that it holds a blank frame before the first capture.
                FinalFrame = Marshal.AllocHGlobal(imageHeight * imageWidth);

                for (int i = 0; i < imageHeight * imageWidth; i++)
                {
                    Marshal.WriteByte(FinalFrame, i, (byte)0x00);
                }

                // Created unsignalled, so the first WaitOne in a Save method blocks until the
                // capture thread or CaptureFingerprint sets it.
                myevent = new AutoResetEvent(false);

                // A throwaway bitmap of the frame size is made only to obtain a ColorPalette
                // object, since that type has no public constructor; the bitmap is disposed right
                // after.
                Bitmap bmp = new Bitmap(imageWidth, imageHeight, PixelFormat.Format8bppIndexed);
                pal = bmp.Palette;
                bmp.Dispose();
                // Overwrites every entry so that index i maps to gray level i; for example, 0 is
                // black, 128 mid-gray and 255 white.
                for (int i = 0; i < pal.Entries.Length; i++)
                {
                    pal.Entries[i] = Color.FromArgb(255, i, i, i);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while initializing the fingerprint scanner.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                ShowLearners();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Starts with an empty details panel and no selected learner, even though the list has
            // just been filled.
            ClearLearnerDetails();
        }

        /// <summary>
        /// Reloads the learner list for Program.batchId and rebuilds the search suggestions. Each
        /// row holds six subitems: serial number, learner code, name, enrolled-finger count,
        /// learner id and form number. The list has only four columns, so the id at index 4 and the
        /// form number at index 5 are hidden, yet the selection handler and SaveLearner read them
        /// back. Database errors are rethrown for the caller to report.
        /// </summary>
        private void ShowLearners()
        {
            DataTable dt = new DataTable();

            try
            {
                GetMaster gm = new GetMaster();
                dt = gm.GetLearnersForFingerprintEnrollment(Program.batchId);
            }
            catch
            {
                throw;
            }

            lstlearners.Items.Clear();
            txtSearch.AutoCompleteCustomSource.Clear();
            List<string> srList = new List<string>();
            int srno = 1;
            ListViewItem item;

            foreach (DataRow row in dt.Rows)
            {
                item = new ListViewItem(new string[] { srno.ToString(), row["vsLearnerCode"].ToString(), row["vsCertName"].ToString(), row["vsEnrolled"].ToString(), row["pklLearnerId"].ToString(), row["vsFormNo"].ToString() });

                // Row colour follows the enrolled count. "1" gives red, the single-finger case the
                // rest of the form warns about; "0" gives black; any other value, such as "2",
                // gives green.
                if (row["vsEnrolled"].ToString().Equals("1"))
                {
                    foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
                    {
                        lvi.ForeColor = Color.Red;
                    }
                }
                else if (row["vsEnrolled"].ToString().Equals("0"))
                {
                    foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
                    {
                        lvi.ForeColor = Color.Black;
                    }
                }
                else
                {
                    foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
                    {
                        lvi.ForeColor = Color.Green;
                    }
                }

                lstlearners.Items.Add(item);

                // Name and code are both offered as suggestions, matching the search caption "Name
                // / Learner Code".
                srList.Add(row["vsCertName"].ToString());
                srList.Add(row["vsLearnerCode"].ToString());

                srno++;
            }

            // Suggest mode shows a drop-down of matches without filling in the text.
            txtSearch.AutoCompleteMode = AutoCompleteMode.Suggest;
            txtSearch.AutoCompleteSource = AutoCompleteSource.CustomSource;
            txtSearch.AutoCompleteCustomSource.AddRange(srList.ToArray());
        }

        private void rbLeftThumb_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLeftThumb.Checked)
                btnCapture.Text = "Capture Left Thumb";

        }

        private void rbRightThumb_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRightThumb.Checked)
                btnCapture.Text = "Capture Right Thumb";
        }

        /// <summary>
        /// Runs once the form is visible. If the device never opened, the form closes at once.
        /// While a process named LearnerAttendance is running, the user is asked again after each
        /// Yes, so capture only proceeds once that process is gone; No closes the form.
        /// </summary>
        private void FrmEnrollFingerprint_Shown(object sender, EventArgs e)
        {
            if (!isDriversInstalled)
            {
                Close();
                return;
            }

            while (LearnerAttendanceAppRunning())
            {
                if (MessageBox.Show("Learner Attendance System is running on this computer.\n\nIf you run both Bizclient and Learner Attendance System simultaneously, your system may become unstable.\nPlease close Learner Attendance System manually and click YES to start capturing fingerprints..\n\nDo you want to capture fingerprints of learners?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    Close();
                    return;
                }
            }

            lstlearners.Focus();
        }

        private void btnRefreshDevice_Click(object sender, EventArgs e)
        {
            IsDeviceConnected();
        }
        /// <summary>
        /// Copies the file's image into a new bitmap and disposes the one read from disk, so the
        /// photo file is not kept locked while it is displayed.
        /// </summary>
        public Bitmap LoadBitmap(string path)
        {
            using (Bitmap bmp_base = new Bitmap(path))
                return new Bitmap(bmp_base);
        }

        private void SetInitValue()
        {
            NBioAPI.Type.WINDOW_OPTION WinOption = new NBioAPI.Type.WINDOW_OPTION();

            WinOption.WindowStyle = (uint)NBioAPI.Type.WINDOW_STYLE.INVISIBLE;
            WinOption.Option2.FPForeColor[0] = Convert.ToByte("00", 16);
            WinOption.Option2.FPForeColor[1] = Convert.ToByte("00", 16);
            WinOption.Option2.FPForeColor[2] = Convert.ToByte("00", 16);
            WinOption.Option2.FPBackColor[0] = Convert.ToByte("FF", 16);
            WinOption.Option2.FPBackColor[1] = Convert.ToByte("FF", 16);
            WinOption.Option2.FPBackColor[2] = Convert.ToByte("FF", 16);
            WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_FPIMG;
            WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_TOPMOST;
            WinOption.WindowStyle |= (uint)NBioAPI.Type.WINDOW_STYLE.NO_WELCOME;

            WinOption.Option2.DisableFingerForEnroll[0] = 0;
            WinOption.Option2.DisableFingerForEnroll[1] = 0;
            WinOption.Option2.DisableFingerForEnroll[2] = 0;
            WinOption.Option2.DisableFingerForEnroll[3] = 0;
            WinOption.Option2.DisableFingerForEnroll[4] = 0;
            WinOption.Option2.DisableFingerForEnroll[5] = 0;
            WinOption.Option2.DisableFingerForEnroll[6] = 0;
            WinOption.Option2.DisableFingerForEnroll[7] = 0;
            WinOption.Option2.DisableFingerForEnroll[8] = 0;
            WinOption.Option2.DisableFingerForEnroll[9] = 0;

            WinOption.FingerWnd = pbVerify.Handle;

        }

        /// <summary>
        /// The role radio buttons decide which list and which person object the capture is saved
        /// for.
        /// </summary>
        private void btnCapture_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (rbLearner.Checked)
                SaveLearner();
            else
                SaveEmployee();
        }

        /// <summary>
        /// Runs the whole employee enrollment on the UI thread. It validates the selection, locks
        /// the controls, picks the finger, refreshes the enrolled fingers and applies the
        /// re-enrollment rules. It then captures and waits, converts the frame, rejects duplicates,
        /// asks for confirmation, and inserts or updates both the database record and the in-memory
        /// dictionary. Every early return passes through finally, which discards the preview and
        /// re-enables controls according to how many fingers are now enrolled.
        /// </summary>
        private void SaveEmployee()
        {
            string fingerTag = "";
            try
            {
                // An empty list leaves nothing to select, so the details are cleared and no
                // capture starts.
                if (lstEmployee.Items.Count <= 0)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("No employees are available in the list for selection.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Both a list selection and a loaded employeeFingerprint are needed; only the
                // selection handler creates the latter, and a role switch sets it back to null.
                if (lstEmployee.SelectedItems.Count <= 0 || employeeFingerprint == null)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("Please select an employee from the list.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Controls are locked so the person and the finger cannot change during the
                // blocking capture.
                gbxFingers.Enabled = false;
                lstEmployee.Enabled = false;
                pnlPersonRole.Enabled = false;

                // Takes the finger from the checked radio button's Tag, such as "LeftThumb". The
                // tag keys the dictionary, names the image file and is looked up in the database.
                // The typed foreach casts every child of gbxFingers, and the two hand PictureBoxes
                // come last, so the loop must find a checked radio button and break before
                // reaching them.
                foreach (RadioButton rb in gbxFingers.Controls)
                {
                    if (rb.Checked)
                    {
                        fingerTag = rb.Tag.ToString();
                        break;
                    }
                }

                // Reloads the enrolled fingers from the database just before the check, so
                // IsEnrollingAllowed sees the current state rather than what was loaded when the
                // employee was selected.
                try
                {
                    //Check if employee has already this finger enrolled
                    ShowFingersEnrolled(employeeFingerprint.EmployeeId, PersonType.Employee);

                    if (!IsEnrollingAllowed(fingerTag, PersonType.Employee))
                        return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving fingerprint data. Please try again.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                try
                {
                    // CaptureFingerprint returns as soon as it has started the capture thread.
                    // WaitOne then blocks this thread until that thread signals myevent, or until
                    // CaptureFingerprint signals it itself after failing to start.
                    CaptureFingerprint();
                    myevent.WaitOne();

                    // fpCaptured is true only when a frame reached the quality threshold. On every
                    // failing path except a wrong scanner state, a message has already been shown.
                    if (!fpCaptured)
                        return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while capturing fingerprint. Please try again.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                IntPtr dbTemplate;
                int retCode = 0;
                string isoFir;
                // Extracts a template from the accepted frame still held in FinalFrame. On
                // success, dbTemplate points to unmanaged memory holding it and isoFir is its
                // Base64 text; on failure, retCode is non-zero and dbTemplate is zero.
                ConvertFpDataToIso(out dbTemplate, out retCode, out isoFir);

                if (retCode != 0)
                {
                    MessageBox.Show("An error occurred while processing fingerprint data [10351].\n\n" + NativeMethods.GetErrorMsg(retCode), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // CheckDuplicateFingerprint also returns true when stored prints could not be
                // read, so a lookup failure blocks the save just as a real match does.
                if (CheckDuplicateFingerprint(dbTemplate, fingerTag, PersonType.Employee))
                    return;


                // Answering No discards the capture; nothing has been written to the database at
                // this point.
                if (MessageBox.Show("Do you want to save fingerprint?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    pbVerify.Image = null;
                    return;
                }

                FingerprintData fpData = null;
                GetMaster gm = new GetMaster();
                // A tag already in the dictionary means this finger is being re-enrolled, and its
                // FingerprintData, with its finger id and name, is reused. Otherwise the id and
                // display name are fetched by tag for a new record.
                bool isAlreadyEnrolled = employeeFingerprint.fingerprintData.TryGetValue(fingerTag, out fpData);

                if (!isAlreadyEnrolled)
                {
                    try
                    {
                        fpData = new FingerprintData();
                        DataTable dt = gm.GetFingerDetailsByTag(fingerTag);
                        // Uses the first row returned for the tag; an empty result throws here and
                        // is reported as error 10352.
                        fpData.FingerId = Convert.ToInt32(dt.Rows[0]["pklFingerId"]);
                        fpData.Finger = dt.Rows[0]["vsFingerName"].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while processing fingerprint data [10352].\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                fpData.FpData = isoFir;

                try
                {
                    if (!isAlreadyEnrolled)
                    {
                        //this is a new enroll. insert in DB
                        AddFingerprint(fpData, PersonType.Employee);
                        // The database call comes first, so if it throws, the dictionary and
                        // capture date stay unchanged and the catch below reports the error.
                        fpData.CaptureDate = DateTime.Now;
                        employeeFingerprint.fingerprintData.Add(fingerTag, fpData);
                    }
                    else
                    {
                        //this is a re-enroll. update in DB
                        UpdateFingerprint(fpData, PersonType.Employee);
                        fpData.CaptureDate = DateTime.Now;
                        employeeFingerprint.fingerprintData[fingerTag] = fpData;
                    }

                    // The record is already stored, so an image failure only shows a message and
                    // does not undo the save.
                    SaveFingerprintImage(fingerTag, PersonType.Employee);

                    string msg = "Fingerprint is saved successfully!!!";

                    // Exactly one enrolled finger triggers the reminder and keeps the list and
                    // role switch locked below. Saving the first finger gives Count 1 and stays
                    // locked; saving a second gives 2 and unlocks.
                    if (employeeFingerprint.fingerprintData.Count == 1)
                        msg += "\n\nPlease enroll at least one more fingerprint.";

                    MessageBox.Show(msg, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The fingers list is rebuilt from the dictionary, not reloaded from the
                    // database, so the capture dates shown are the local times just assigned.
                    lstFingers.Items.Clear();

                    foreach (KeyValuePair<string, FingerprintData> kvp in employeeFingerprint.fingerprintData)
                    {
                        ListViewItem finger = new ListViewItem(new string[] { kvp.Value.Finger, kvp.Value.CaptureDate.ToString("d-MMM-yyyy h:mm:ss tt"), kvp.Value.IsUploaded ? "Yes" : "No" });
                        lstFingers.Items.Add(finger);
                    }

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
                    // Finds the employee's row by the id in subitem 2, then updates the count in
                    // subitem 3 and the colour, using the same 1 / 0 / other rule as
                    // ShowEmployees.
                    foreach (ListViewItem li in lstEmployee.Items)
                    {
                        if (li.SubItems[2].Text.Equals(employeeFingerprint.EmployeeId.ToString()))
                        {
                            li.SubItems[3].Text = employeeFingerprint.fingerprintData.Count.ToString();

                            if (employeeFingerprint.fingerprintData.Count == 1)
                            {
                                foreach (ListViewItem.ListViewSubItem lvi in li.SubItems)
                                {
                                    lvi.ForeColor = Color.Red;
                                }
                            }
                            else if (employeeFingerprint.fingerprintData.Count == 0)
                            {
                                foreach (ListViewItem.ListViewSubItem lvi in li.SubItems)
                                {
                                    lvi.ForeColor = Color.Black;
                                }
                            }
                            else
                            {
                                foreach (ListViewItem.ListViewSubItem lvi in li.SubItems)
                                {
                                    lvi.ForeColor = Color.Green;
                                }
                            }
                            break;
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while saving fingerprint data.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Dropping b makes ImageCallback create a new bitmap on the next capture, while
                // the preview box is emptied here.
                b = null;
                pbVerify.Image = null;

                // With no employee selected, the controls are simply unlocked; otherwise they stay
                // locked only while exactly one finger is enrolled.
                if (employeeFingerprint != null)
                {
                    gbxFingers.Enabled = true;

                    if (employeeFingerprint.fingerprintData != null
                        && employeeFingerprint.fingerprintData.Count == 1)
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
        /// Same sequence as SaveEmployee, for the selected learner. It locks and unlocks the
        /// learner list, search box and role panel together through EnableLearnerList, and finds
        /// the learner's row by the hidden id in subitem 4.
        /// </summary>
        private void SaveLearner()
        {
            string fingerTag = "";

            try
            {

                if (lstlearners.Items.Count <= 0)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("No learners are available in the list for selection.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // learnerFingerprint is null after ClearLearnerDetails, Show All, a search or a
                // role switch, until a row is selected again.
                if (lstlearners.SelectedItems.Count <= 0 || learnerFingerprint == null)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("Please select a learner from the list.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                gbxFingers.Enabled = false;
                EnableLearnerList(false);

                // Same finger lookup by Tag as in SaveEmployee; it depends on finding the checked
                // radio button before the PictureBoxes in gbxFingers.
                foreach (RadioButton rb in gbxFingers.Controls)
                {
                    if (rb.Checked)
                    {
                        fingerTag = rb.Tag.ToString();
                        break;
                    }
                }

                // Reloading the learner's fingers here replaces
                // learnerFingerprint.fingerprintData, which the rest of this method checks, adds
                // to or updates.
                try
                {
                    //Check if learner has already this finger enrolled
                    ShowFingersEnrolled(learnerFingerprint.LearnerId, PersonType.Learner);

                    if (!IsEnrollingAllowed(fingerTag, PersonType.Learner))
                        return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving fingerprint data. Please try again.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                try
                {
                    // Blocks until the capture thread finishes; meanwhile that thread assigns each
                    // frame to pbVerify.
                    CaptureFingerprint();
                    myevent.WaitOne();

                    if (!fpCaptured)
                        return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while capturing fingerprint. Please try again.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                IntPtr dbTemplate;
                int retCode = 0;
                string isoFir = "";
                // Same conversion as for employees; retCode carries the native error code, which
                // GetErrorMsg turns into text.
                ConvertFpDataToIso(out dbTemplate, out retCode, out isoFir);

                if (retCode != 0)
                {
                    MessageBox.Show("An error occurred while processing fingerprint data [10351].\n\n" + NativeMethods.GetErrorMsg(retCode), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Compares only against the stored prints that GetFPData returns for this learner
                // and this finger's id.
                if (CheckDuplicateFingerprint(dbTemplate, fingerTag, PersonType.Learner))
                    return;


                if (MessageBox.Show("Do you want to save fingerprint?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    pbVerify.Image = null;
                    return;
                }

                FingerprintData fpData = null;
                GetMaster gm = new GetMaster();
                bool isAlreadyEnrolled = learnerFingerprint.fingerprintData.TryGetValue(fingerTag, out fpData);

                if (!isAlreadyEnrolled)
                {
                    try
                    {
                        fpData = new FingerprintData();
                        DataTable dt = gm.GetFingerDetailsByTag(fingerTag);
                        fpData.FingerId = Convert.ToInt32(dt.Rows[0]["pklFingerId"]);
                        fpData.Finger = dt.Rows[0]["vsFingerName"].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while processing fingerprint data [10352].\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                fpData.FpData = isoFir;

                try
                {
                    if (!isAlreadyEnrolled)
                    {
                        //this is a new enroll. insert in DB
                        AddFingerprint(fpData, PersonType.Learner);
                        // Insert for a new finger, update for a re-enrolled one; in both cases the
                        // dictionary changes only after the database call returns.
                        fpData.CaptureDate = DateTime.Now;
                        learnerFingerprint.fingerprintData.Add(fingerTag, fpData);
                    }
                    else
                    {
                        //this is a re-enroll. update in DB
                        UpdateFingerprint(fpData, PersonType.Learner);
                        fpData.CaptureDate = DateTime.Now;
                        learnerFingerprint.fingerprintData[fingerTag] = fpData;
                    }

                    // The image file name combines the learner's form number and the finger tag.
                    SaveFingerprintImage(fingerTag, PersonType.Learner);

                    string msg = "Fingerprint is saved successfully!!!";

                    if (learnerFingerprint.fingerprintData.Count == 1)
                        msg += "\n\nPlease enroll at least one more fingerprint.";

                    MessageBox.Show(msg, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    lstFingers.Items.Clear();

                    foreach (KeyValuePair<string, FingerprintData> kvp in learnerFingerprint.fingerprintData)
                    {
                        ListViewItem finger = new ListViewItem(new string[] { kvp.Value.Finger, kvp.Value.CaptureDate.ToString("d-MMM-yyyy h:mm:ss tt"), kvp.Value.IsUploaded ? "Yes" : "No" });
                        lstFingers.Items.Add(finger);
                    }

                    // EnableLearnerList(false) keeps the list, search box and role switch disabled
                    // while only one finger is enrolled.
                    if (learnerFingerprint.fingerprintData.Count == 1)
                        EnableLearnerList(false);
                    else
                    {
                        EnableLearnerList(true);
                    }
                    foreach (ListViewItem li in lstlearners.Items)
                    {
                        // Learner rows are matched by the hidden learner id in subitem 4; subitem
                        // 3 then gets the new count.
                        if (li.SubItems[4].Text.Equals(learnerFingerprint.LearnerId.ToString()))
                        {
                            li.SubItems[3].Text = learnerFingerprint.fingerprintData.Count.ToString();

                            if (learnerFingerprint.fingerprintData.Count == 1)
                            {
                                foreach (ListViewItem.ListViewSubItem lvi in li.SubItems)
                                {
                                    lvi.ForeColor = Color.Red;
                                }
                            }
                            else if (learnerFingerprint.fingerprintData.Count == 0)
                            {
                                foreach (ListViewItem.ListViewSubItem lvi in li.SubItems)
                                {
                                    lvi.ForeColor = Color.Black;
                                }
                            }
                            else
                            {
                                foreach (ListViewItem.ListViewSubItem lvi in li.SubItems)
                                {
                                    lvi.ForeColor = Color.Green;
                                }
                            }

                            break;
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while saving fingerprint data.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Same cleanup as SaveEmployee: clear the preview, and keep the learner controls
                // locked only if exactly one finger is enrolled.
                b = null;
                pbVerify.Image = null;

                if (learnerFingerprint != null)
                {
                    gbxFingers.Enabled = true;

                    if (learnerFingerprint.fingerprintData != null
                        && learnerFingerprint.fingerprintData.Count == 1)
                        EnableLearnerList(false);
                    else
                        EnableLearnerList(true);
                }
                else
                    EnableLearnerList(true);
            }
        }

        private bool CheckDuplicateFingerprint(NBioAPI.Type.HFIR m_FIR, string fingerTag, PersonType personType)
        {
            bool matched = false;
            uint returnCode = 0;
            NBioAPI fpEngine = new NBioAPI();
            NBioAPI.Type.HFIR dbFIR = null;
            NBioAPI.Type.FIR_PAYLOAD payLoad = new NBioAPI.Type.FIR_PAYLOAD();

            DataTable dtFingerprint = new DataTable();

            try
            {
                GetMaster gm = new GetMaster();
                DataTable dtfinger = gm.GetFingerDetailsByTag(fingerTag);

                if (personType == PersonType.Learner)
                    dtFingerprint = gm.GetFPData(learnerFingerprint.LearnerId, Convert.ToInt32(dtfinger.Rows[0]["pklFingerId"]), personType);
                else
                    dtFingerprint = gm.GetFPData(employeeFingerprint.EmployeeId, Convert.ToInt32(dtfinger.Rows[0]["pklFingerId"]), personType);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while verifying fingerprint data. \n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            foreach (DataRow dr in dtFingerprint.Rows)
            {
                string isoFir = dr["vsFPData"].ToString();
                ConvertIsoStringToFir(isoFir, out returnCode, out dbFIR);

                fpEngine.VerifyMatch(m_FIR, dbFIR, out matched, payLoad);

                if (matched)
                {
                    if (dr["vsPersonRole"].ToString().ToLower().Equals(PersonType.Learner.ToString().ToLower()))
                    {
                        MessageBox.Show("You cannot enroll this fingerprint because it matches with the following learner's fingerprint:\n\nLearner Name: " + dr["vsCertName"].ToString()
                            + "\nLearner Code: " + dr["vsLearnerCode"].ToString()
                            + "\nCourse: " + dr["vsCourseName"].ToString()
                            + "\nBatch: " + dr["vsBatchName"].ToString(), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                        MessageBox.Show("You cannot enroll this fingerprint because it matches with the following employee's fingerprint:\n\nEmployee Name: " + dr["vsCertName"].ToString()
                            + "\nPost: " + dr["vsLearnerCode"].ToString(), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the new template with each stored template returned for this person and finger
        /// id, and reports the first one that scores 15000 or more, naming its owner from the row.
        /// Returns true both for a match and for any error while loading the stored rows, so
        /// callers treat true as "do not save". Returns false when no row matches or none come
        /// back.
        /// </summary>
        private bool CheckDuplicateFingerprint(IntPtr probeTemplate, string fingerTag, PersonType personType)
        {
            int result = 0;

            DataTable dtFingerprint = new DataTable();

            try
            {
                GetMaster gm = new GetMaster();
                // The tag becomes a finger id through the first row of the lookup; an unknown tag
                // throws and lands in the catch below.
                DataTable dtfinger = gm.GetFingerDetailsByTag(fingerTag);

                if (personType == PersonType.Learner)
                    dtFingerprint = gm.GetFPData(learnerFingerprint.LearnerId, Convert.ToInt32(dtfinger.Rows[0]["pklFingerId"]), personType);
                else
                    dtFingerprint = gm.GetFPData(employeeFingerprint.EmployeeId, Convert.ToInt32(dtfinger.Rows[0]["pklFingerId"]), personType);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while verifying fingerprint data. \n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            IntPtr dbTemplate;
            int score = 0;
            string isoFir;

            foreach (DataRow dr in dtFingerprint.Rows)
            {
                isoFir = dr["vsFPData"].ToString();
                // Each stored Base64 string is decoded into a newly allocated unmanaged buffer,
                // which is freed right after the match whatever its result.
                ConvertIsoStringToFpData(isoFir, out dbTemplate);
                score = 0;

                // A non-zero result counts as no match for that row, and the loop moves on. A zero
                // result with a score of 15000 or more counts as the same finger: a score of 16200
                // blocks the save, 9000 does not.
                result = NativeMethods.MFS100MatchISO(probeTemplate, dbTemplate, 20, ref score);
                Marshal.FreeHGlobal(dbTemplate);

                if (result == 0)
                {
                    if (score >= 15000)
                    {
                        // The row's vsPersonRole picks the wording. Learner rows show name, code,
                        // course and batch; other rows show the name and the vsLearnerCode value
                        // under the caption Post.
                        if (dr["vsPersonRole"].ToString().ToLower().Equals(PersonType.Learner.ToString().ToLower()))
                        {
                            MessageBox.Show("You cannot enroll this fingerprint because it matches with the following learner's fingerprint:\n\nLearner Name: " + dr["vsCertName"].ToString()
                                + "\nLearner Code: " + dr["vsLearnerCode"].ToString()
                                + "\nCourse: " + dr["vsCourseName"].ToString()
                                + "\nBatch: " + dr["vsBatchName"].ToString(), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                            MessageBox.Show("You cannot enroll this fingerprint because it matches with the following employee's fingerprint:\n\nEmployee Name: " + dr["vsCertName"].ToString()
                                + "\nPost: " + dr["vsLearnerCode"].ToString(), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Starts scanning and hands frame polling to a background thread, then returns at once. A
        /// start is allowed only from Opened or Stopped. From Nothing, Started or Running, or when
        /// MFS100StartXcan fails, no thread runs, and control falls through to the release at the
        /// end.
        /// </summary>
        private void CaptureFingerprint()
        {
            if (CurrentStatus == ScanStatus.Stopped || CurrentStatus == ScanStatus.Opened)
            {
                int res = NativeMethods.MFS100StartXcan();

                if (res == 0)
                {
                    CurrentStatus = ScanStatus.Started;
                    Thread th = new Thread(ImageCallback);
                    // A background thread, so an unfinished capture does not keep the process
                    // alive once the foreground threads have ended.
                    th.IsBackground = true;
                    th.Start();
                    return;
                }
                else
                    MessageBox.Show("Could not capture the fingerprint.\n\n" + NativeMethods.GetErrorMsg(res), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // No capture thread was started: release the caller's wait with nothing captured.
            fpCaptured = false;
            myevent.Set();
        }

        private bool IsDeviceConnected()
        {
            int RetVal = NativeMethods.MFS100DeviceConnected();

            if (RetVal == 0)
            {
                UninitDevice();
                CurrentStatus = ScanStatus.Nothing;
                InitDevice();
                return true;
            }
            else
            {
                CurrentStatus = ScanStatus.Nothing;
                lblDevice.Text = "No device found.";
                lblDevice.ForeColor = Color.Red;
                MessageBox.Show("No device is found.\n\n" + NativeMethods.GetErrorMsg(RetVal), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Stops scanning only when a scan is Started or Running; in any other state it reports
        /// success without calling the device. After a good capture it runs twice, inside
        /// ImageCallback's loop and again in its finally, and the second call finds Stopped and
        /// does nothing.
        /// </summary>
        private bool StopFPScanner()
        {
            if (CurrentStatus == ScanStatus.Started || CurrentStatus == ScanStatus.Running)
            {
                int res = NativeMethods.MFS100StopXcan();

                // The preview is cleared whenever a stop is attempted. In ImageCallback the
                // accepted frame is drawn again after this call, so the preview still shows it.
                pbVerify.Image = null;

                if (res == 0)
                {
                    CurrentStatus = ScanStatus.Stopped;
                    return true;
                }
                else
                {
                    // On failure the state stays as it was, so a later call tries to stop again.
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Inserts the record under the id of the given person type; the matching person object
        /// must be non-null.
        /// </summary>
        private void AddFingerprint(FingerprintData fpData, PersonType personType)
        {
            GetMaster gm = new GetMaster();

            if (personType == PersonType.Learner)
                gm.AddFingerprint(learnerFingerprint.LearnerId, personType, fpData);
            else
                gm.AddFingerprint(employeeFingerprint.EmployeeId, personType, fpData);
        }

        /// <summary>
        /// Updates the stored record for the given person type, using the same id choice as
        /// AddFingerprint.
        /// </summary>
        private void UpdateFingerprint(FingerprintData fpData, PersonType personType)
        {
            GetMaster gm = new GetMaster();

            if (personType == PersonType.Learner)
                gm.UpdateFingerprint(learnerFingerprint.LearnerId, personType, fpData);
            else
                gm.UpdateFingerprint(employeeFingerprint.EmployeeId, personType, fpData);
        }

        /// <summary>
        /// Runs on the capture thread. It polls a frame about every 100 ms, shows it in the
        /// preview, and stops once the scanner reports quality 55 or more. The accepted frame is
        /// still drawn on that last pass, so both b and FinalFrame hold it when the loop ends.
        /// Whatever the outcome, finally stops the scanner and sets myevent, so the blocked Save
        /// method resumes and reads fpCaptured.
        /// </summary>
        private void ImageCallback()
        {
            int res = 0;
            // Start time for the timeout check inside the loop.
            DateTime st = DateTime.Now;

            fpCaptured = false;

            // b is reused across frames and created only when a Save method has reset it to null.
            if (b == null)
                b = new Bitmap(imageWidth, imageHeight, PixelFormat.Format8bppIndexed);

            try
            {
                while (!fpCaptured)
                {
                    // Each pass, including the sleep, runs under a lock on the form object.
                    lock (this)
                    {
                        TimeSpan span = DateTime.Now.Subtract(st);

                        // On timeout the scanner is stopped, a message is shown and the thread
                        // returns with fpCaptured still false; finally still signals the waiting
                        // caller.
                        if (span.Seconds > 45)
                        {
                            StopFPScanner();
                            MessageBox.Show("Fingerprint capturing is timed out.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        CurrentStatus = ScanStatus.Running;

                        // Any non-zero return ends the capture with an error message and leaves
                        // fpCaptured false.
                        res = NativeMethods.MFS100GetFrame(FinalFrame);

                        if (res != 0)
                        {
                            MessageBox.Show("An error occurred while capturing fingerprint.\n\n" + NativeMethods.GetErrorMsg(res), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        int quality = 0;
                        int nfiq = 0;
                        int retval = 0;

                        // Only quality decides acceptance: 60 ends the loop after this pass, while
                        // 40 keeps polling.
                        NativeMethods.MFS100GetQuality(FinalFrame, ref quality, ref nfiq, ref retval);

                        if (quality >= 55)
                        {
                            fpCaptured = true;
                            StopFPScanner();
                        }

                        // Pixels go from the unmanaged frame to the managed rawdata array and then
                        // into the locked bitmap, width * height bytes each time.
                        Marshal.Copy(FinalFrame, rawdata, 0, imageWidth * imageHeight);

                        // LockBits gives direct write access to the pixel memory; UnlockBits must
                        // follow before the bitmap is drawn.
                        BitmapData data = b.LockBits(new Rectangle(0, 0, imageWidth, imageHeight), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
                        Marshal.Copy(rawdata, 0, data.Scan0, imageWidth * imageHeight);
                        b.UnlockBits(data);

                        b.Palette = pal;
                        b.SetResolution(96, 96);
                        // The same bitmap object is assigned on every frame, and the Refresh calls
                        // force a repaint from this thread.
                        pbVerify.Image = b;
                        pbVerify.Refresh();
                        this.Refresh();
                        Thread.Sleep(100);
                    }
                }
            }
            catch (Exception ex)
            {
                fpCaptured = false;
                MessageBox.Show("An error occurred while capturing fingerprint.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Always releases the scanner and the waiting Save method, whether the capture
                // succeeded, timed out, failed or threw.
                StopFPScanner();
                myevent.Set();
            }
        }

        /// <summary>
        /// Decides whether the chosen finger may be captured for the selected person. A finger not
        /// yet in the dictionary is always allowed. An enrolled one is refused if the database
        /// reports it used for attendance; otherwise it is allowed only if the user answers Yes to
        /// re-enrolling, with wording that says whether it was uploaded. Database errors propagate
        /// to the caller's catch, and the dictionary must have been refreshed by
        /// ShowFingersEnrolled first.
        /// </summary>
        private bool IsEnrollingAllowed(string fingerTag, PersonType personType)
        {
            GetMaster gm = new GetMaster();
            FingerprintData fpData;

            if (personType == PersonType.Learner)
            {
                if (learnerFingerprint.fingerprintData.ContainsKey(fingerTag))
                {
                    fpData = learnerFingerprint.fingerprintData[fingerTag];
                    try
                    {
                        if (gm.IsFingerUsedForAttendance(learnerFingerprint.LearnerId, fingerTag, PersonType.Learner))
                        {
                            MessageBox.Show("You cannot re-enroll " + fpData.Finger + " of the selected learner because it is \nalready used for attendance.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch
                    {
                        throw;
                    }

                    if (fpData.IsUploaded)
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected learner is already enrolled and uploaded." +
                            "\n\nDo you want to re-enroll the same finger?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                        else
                            return true;
                    }
                    else
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected learner is already enrolled but not uploaded." +
                              "\n\nDo you want to re-enroll the same finger?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                // Employee branch applies the same rules against employeeFingerprint and its
                // EmployeeId.
                if (employeeFingerprint.fingerprintData.ContainsKey(fingerTag))
                {
                    fpData = employeeFingerprint.fingerprintData[fingerTag];
                    try
                    {
                        if (gm.IsFingerUsedForAttendance(employeeFingerprint.EmployeeId, fingerTag, PersonType.Employee))
                        {
                            MessageBox.Show("You cannot re-enroll " + fpData.Finger + " of the selected employee because it is \nalready used for attendance.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch
                    {
                        throw;
                    }

                    if (fpData.IsUploaded)
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected employee is already enrolled and uploaded." +
                            "\n\nDo you want to re-enroll the same finger?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                        else
                            return true;
                    }
                    else
                    {
                        if (MessageBox.Show(fpData.Finger + " of the selected employee is already enrolled but not uploaded." +
                              "\n\nDo you want to re-enroll the same finger?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
        /// Extracts a template from FinalFrame into a fixed-size unmanaged buffer and returns the
        /// buffer and its first tempLen bytes as Base64. That Base64 text is what the database
        /// stores and what ConvertIsoStringToFpData decodes again. On failure the buffer is freed,
        /// ISOTemplate is IntPtr.Zero and returnCode holds the native code; on success the caller
        /// owns the buffer.
        /// </summary>
        private void ConvertFpDataToIso(out IntPtr ISOTemplate, out int returnCode, out string isoFir)
        {
            ISOTemplate = Marshal.AllocHGlobal(1566);
            returnCode = 0;
            isoFir = "";
            int tempLen = 0;

            int res = NativeMethods.MFS100ExtractISOTemplate(FinalFrame, ISOTemplate, ref tempLen);

            if (res == 0)
            {
                byte[] templateBytes = new byte[tempLen];
                Marshal.Copy(ISOTemplate, templateBytes, 0, tempLen);
                // Base64FormattingOptions.None keeps the text on one line; every 3 bytes become 4
                // characters, so a 300-byte template gives 400 characters.
                isoFir = Convert.ToBase64String(templateBytes, 0, tempLen, Base64FormattingOptions.None);
            }
            else
            {
                Marshal.FreeHGlobal(ISOTemplate);
                ISOTemplate = IntPtr.Zero;
                returnCode = res;
                isoFir = "";
            }
        }

        /// <summary>
        /// Decodes a stored Base64 template into a new fixed-size unmanaged buffer, which the
        /// caller must free, as CheckDuplicateFingerprint does after each match. Text that is not
        /// valid Base64 makes Convert.FromBase64String throw FormatException.
        /// </summary>
        private void ConvertIsoStringToFpData(string isoFir, out IntPtr dbTemplate)
        {
            dbTemplate = Marshal.AllocHGlobal(111910);
            byte[] tempByte = Convert.FromBase64String(isoFir);
            Marshal.Copy(tempByte, 0, dbTemplate, tempByte.Length);
        }

        private void ConvertFirToIso(NBioAPI.Type.HFIR capturedFIR, out uint returnCode, out string isoFir)
        {
            returnCode = 0;
            isoFir = "";

            NBioAPI.Export.EXPORT_DATA exportData;
            NBioAPI.Export exportEngine = new NBioAPI.Export(new NBioAPI());
            NBioAPI.Type.MINCONV_DATA_TYPE dataType = NBioAPI.Type.MINCONV_DATA_TYPE.MINCONV_TYPE_ANSI;
            uint ret = exportEngine.NBioBSPToFDx(capturedFIR, out exportData, dataType);

            if (ret != NBioAPI.Error.NONE)
            {
                returnCode = ret;
                isoFir = "";
            }
            else
            {
                if (exportData.FingerNum > 0
                    && exportData.SamplesPerFinger > 0)
                {
                    isoFir = Convert.ToBase64String(exportData.FingerData[0].Template[0].Data, 0, exportData.FingerData[0].Template[0].Data.Length, Base64FormattingOptions.None);
                }
            }
        }

        private void ConvertIsoStringToFir(string isoFir, out uint returnCode, out NBioAPI.Type.HFIR processedFIR)
        {
            returnCode = 0;

            byte[] dataBuffer = Convert.FromBase64String(isoFir);
            uint dataSize = (uint)dataBuffer.Length;

            NBioAPI.Export exportEngine = new NBioAPI.Export(new NBioAPI());
            NBioAPI.Type.MINCONV_DATA_TYPE dataType = NBioAPI.Type.MINCONV_DATA_TYPE.MINCONV_TYPE_ANSI;

            returnCode = exportEngine.FDxToNBioBSPEx(dataBuffer, dataSize, dataType, NBioAPI.Type.FIR_PURPOSE.VERIFY, out processedFIR);
        }

        private void SaveFingerprintImage(NBioAPI.Type.HFIR hAudit, string fingerTag, PersonType personType)
        {
            if (personType == PersonType.Learner)
            {
                //Create learner directory if it doesn't exist
                if (!Directory.Exists(Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\" + "Fingerprint"))
                {
                    try
                    {
                        FrmEnrollFingerprintMfs100.CreateFingerprintFolder(Program.courseId, Program.batchId);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while creating directory structure for saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else
            {
                //Create employee directory if it doesn't exist
                if (!Directory.Exists(Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\"))
                {
                    try
                    {
                        FrmEnrollFingerprintMfs100.CreateEmployeeFingerprintFolder();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while creating directory structure for saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            try
            {
                NBioAPI.Export exportEngine = new NBioAPI.Export(new NBioAPI());
                NBioAPI.Export.EXPORT_AUDIT_DATA m_AuditData;
                uint ret = exportEngine.NBioBSPToImage(hAudit, out m_AuditData);

                if (ret != NBioAPI.Error.NONE)
                {
                    MessageBox.Show("An error occurred while saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + NBioAPI.Error.GetErrorDescription(ret) + " [" + ret.ToString() + "]", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                int width = (int)m_AuditData.ImageWidth;
                int height = (int)m_AuditData.ImageHeight;
                byte fingerNum = m_AuditData.FingerNum;
                byte sample_Per_Finger = m_AuditData.SamplesPerFinger;

                if (m_AuditData.FingerNum <= 0
                    || m_AuditData.SamplesPerFinger <= 0)
                {
                    MessageBox.Show("An error occurred while saving fingerprint image [" + fingerNum + "/" + sample_Per_Finger + "]. BizClient will save \nfingerprint data only.\n", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                byte[] imgBuf = m_AuditData.AuditData[0].Image[0].Data;
                Bitmap bmp = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);

                Marshal.Copy(imgBuf, 0, bmpData.Scan0, width * height);
                bmp.UnlockBits(bmpData);

                ColorPalette grayPalette = bmp.Palette;
                for (int i = 0; i < 256; i++)
                {
                    grayPalette.Entries[i] = Color.FromArgb(i, i, i);
                }

                bmp.Palette = grayPalette;
                bmp.SetResolution(96, 96);

                ImageScan imageScan = new ImageScan();

                if (personType == PersonType.Learner)
                    imageScan.CompressImage(bmp, 10, Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\" + "Fingerprint" + "\\" + learnerFingerprint.FormNo + "_" + fingerTag + ".jpg");
                else
                    imageScan.CompressImage(bmp, 10, Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\" + employeeFingerprint.EmployeeId + "_" + fingerTag + ".jpg");
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the last captured preview as an image file under the application folder. Learners
        /// go to StartupPath\courseId\batchId\Fingerprint\FormNo_tag.jpg and employees to
        /// StartupPath\1\Employee\Fingerprint\EmployeeId_tag.jpg; for example, employee 42 with tag
        /// RightThumb gives 42_RightThumb.jpg. Missing folders are created first. Every failure is
        /// shown as a message and swallowed, so the fingerprint data the caller already saved is
        /// unaffected.
        /// </summary>
        private void SaveFingerprintImage(string fingerTag, PersonType personType)
        {
            if (personType == PersonType.Learner)
            {
                //Create learner directory if it doesn't exist
                if (!Directory.Exists(Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\" + "Fingerprint"))
                {
                    try
                    {
                        FrmEnrollFingerprintMfs100.CreateFingerprintFolder(Program.courseId, Program.batchId);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while creating directory structure for saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            else
            {
                //Create employee directory if it doesn't exist
                if (!Directory.Exists(Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\"))
                {
                    try
                    {
                        FrmEnrollFingerprintMfs100.CreateEmployeeFingerprintFolder();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("An error occurred while creating directory structure for saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            try
            {
                ImageScan imageScan = new ImageScan();

                // A clone of b is passed rather than the preview bitmap itself. b must still hold
                // the accepted frame, which is why the Save methods call this before their finally
                // clears it.
                if (personType == PersonType.Learner)
                    imageScan.CompressImage((Bitmap)b.Clone(), 10, Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\" + "Fingerprint" + "\\" + learnerFingerprint.FormNo + "_" + fingerTag + ".jpg");
                else
                    imageScan.CompressImage((Bitmap)b.Clone(), 10, Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\" + employeeFingerprint.EmployeeId + "_" + fingerTag + ".jpg");
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving fingerprint image. BizClient will save \nfingerprint data only.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Loads the newly selected learner into learnerFingerprint and the details panel. If the
        /// current learner has exactly one finger, the change is refused with a warning. A ListView
        /// fires this event once for the deselect and once for the select; on the first, the panel
        /// is cleared and the empty selection does nothing, and on the second the new learner is
        /// loaded.
        /// </summary>
        private void lstlearners_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (learnerFingerprint != null
                && learnerFingerprint.fingerprintData != null
                && learnerFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected learner.\nYou are advised to enroll one more fingerprint.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ClearLearnerDetails();

            if (lstlearners.SelectedIndices.Count > 0)
            {
                try
                {
                    ListViewItem selectedItem = lstlearners.SelectedItems[0];
                    learnerFingerprint = new LearnerFingerprint();
                    // Values come from the row's subitems: 4 is the learner id, 2 the name, 1 the
                    // code and 5 the form number. A non-numeric id throws, and the catch clears
                    // the panel.
                    learnerFingerprint.LearnerId = Convert.ToInt32(selectedItem.SubItems[4].Text);
                    learnerFingerprint.LearnerName = selectedItem.SubItems[2].Text;
                    learnerFingerprint.LearnerCode = selectedItem.SubItems[1].Text;
                    learnerFingerprint.FormNo = selectedItem.SubItems[5].Text;

                    lblName.Text = learnerFingerprint.LearnerName;
                    lblLearnerCode.Text = learnerFingerprint.LearnerCode;

                    // Photo path; for course 3, batch 17 and form number F100 it is
                    // StartupPath\3\17\Photo\F100.jpg. A missing file shows the bundled
                    // placeholder image.
                    string photoFilename = Application.StartupPath + "\\" + Program.courseId + "\\" + Program.batchId + "\\" + "Photo" + "\\" + learnerFingerprint.FormNo + ".jpg";

                    if (System.IO.File.Exists(photoFilename))
                    {
                        picPhoto.Image = LoadBitmap(photoFilename);
                    }
                    else
                    {
                        picPhoto.Image = DalveLor.Properties.Resources.notExists_photo;
                    }

                    // Fills learnerFingerprint.fingerprintData and the fingers list from the
                    // database. A learner with exactly one finger then locks the list, so a second
                    // finger must be enrolled before moving on.
                    ShowFingersEnrolled(learnerFingerprint.LearnerId, PersonType.Learner);

                    if (learnerFingerprint.fingerprintData.Count == 1)
                    {
                        EnableLearnerList(false);
                        MessageBox.Show("You have enrolled only one fingerprint of the selected learner.\nYou are advised to enroll one more fingerprint.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                        EnableLearnerList(true);
                }
                catch (Exception ex)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("Unable to retrieve selected learner's details. Please try again.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Looks for a running process named LearnerAttendance; any error while listing processes
        /// counts as not running, so the form can still open.
        /// </summary>
        private bool LearnerAttendanceAppRunning()
        {
            try
            {
                string processName = "LearnerAttendance";
                Process[] pname = Process.GetProcessesByName(processName);

                if (pname.Length > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the selected person's dictionary and the fingers list with what the database
        /// holds. The matching person object must already exist, because its dictionary is cleared
        /// before rows are added. A null or empty result leaves the dictionary empty and shows one
        /// placeholder line. Each row's vsFingerTag becomes the key, so two rows with the same tag
        /// would make Dictionary.Add throw to the caller.
        /// </summary>
        private void ShowFingersEnrolled(int personId, PersonType personType)
        {
            lstFingers.Items.Clear();

            GetMaster gm = new GetMaster();
            DataTable dt = gm.GetFingersEnrolled(personId, personType);

            if (personType == PersonType.Learner)
                learnerFingerprint.fingerprintData.Clear();
            else
                employeeFingerprint.fingerprintData.Clear();

            if (dt == null || dt.Rows.Count <= 0)
            {
                lstFingers.Items.Add("No fingerprint is enrolled.");
            }
            else
            {
                string fingerTag;
                FingerprintData fpData;
                ListViewItem item;

                foreach (DataRow dr in dt.Rows)
                {
                    fingerTag = dr["vsFingerTag"].ToString();
                    // Parsing is strict: dtCaptureDate goes through Convert.ToDateTime and both
                    // flags through Convert.ToBoolean, so a value that cannot convert throws to
                    // the caller.
                    fpData = new FingerprintData(dr["vsFingerName"].ToString(), Convert.ToInt32(dr["pklFingerId"].ToString()), dr["vsFPData"].ToString(), Convert.ToDateTime(dr["dtCaptureDate"].ToString()), Convert.ToBoolean(dr["bUsedForAttendance"]), Convert.ToBoolean(dr["bUploaded"]));

                    if (personType == PersonType.Learner)
                        learnerFingerprint.fingerprintData.Add(fingerTag, fpData);
                    else
                        employeeFingerprint.fingerprintData.Add(fingerTag, fpData);

                    item = new ListViewItem(new string[] { fpData.Finger, fpData.CaptureDate.ToString("d-MMM-yyyy h:mm:ss tt"), fpData.IsUploaded ? "Yes" : "No" });
                    lstFingers.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Clears the selection and reloads the full learner list for the batch, replacing any
        /// search results.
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
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Empties the details panel and the preview and forgets the selected learner.
        /// employeeFingerprint is left as it is, so an employee selection survives this call.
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
        /// Close is refused while the selected learner, or failing that the selected employee, has
        /// exactly one finger. Otherwise the form closes, and FormClosing releases the device.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (learnerFingerprint != null
                && learnerFingerprint.fingerprintData != null
                && learnerFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected learner.\nYou are advised to enroll one more fingerprint.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (employeeFingerprint != null
                && employeeFingerprint.fingerprintData != null
                && employeeFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected employee.\nYou are advised to enroll one more fingerprint.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                Close();
        }

        /// <summary>
        /// Replaces the learner list with the rows SearchLearners returns for the batch and the
        /// trimmed text; blank text does nothing. Rows carry the same six subitems as in
        /// ShowLearners, so selecting and saving work on search results. A row is coloured green
        /// when vsEnrolled is "yes" in any case, and red otherwise.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearch.Text.Trim().Length <= 0)
                return;

            try
            {
                ClearLearnerDetails();

                GetMaster gm = new GetMaster();
                DataTable dt = gm.SearchLearners(Program.batchId.ToString(), txtSearch.Text.Trim());
                lstlearners.Items.Clear();
                int i = 1;
                ListViewItem item;

                foreach (DataRow row in dt.Rows)
                {
                    item = new ListViewItem(new string[] { i.ToString(), row["vsLearnerCode"].ToString(), row["vsCertName"].ToString(), row["vsEnrolled"].ToString(), row["pklLearnerId"].ToString(), row["vsFormNo"].ToString() });

                    if (row["vsEnrolled"].ToString().ToLower().Equals("yes"))
                        item.ForeColor = Color.Green;
                    else
                        item.ForeColor = Color.Red;

                    lstlearners.Items.Add(item);

                    i++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates StartupPath\courseId, then batchId inside it, then Fingerprint, skipping any
        /// level that exists. Returns true; any IO error is rethrown for SaveFingerprintImage to
        /// report.
        /// </summary>
        public static bool CreateFingerprintFolder(int courseId, int batchId)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "\\" + courseId);
                if (!di.Exists)
                    di.Create();

                di = null;
                di = new DirectoryInfo(Application.StartupPath + "\\" + courseId + "\\" + batchId);
                if (!di.Exists)
                    di.Create();

                di = null;
                di = new DirectoryInfo(Application.StartupPath + "\\" + courseId + "\\" + batchId + "\\" + "Fingerprint");

                if (!di.Exists)
                    di.Create();

                di = null;
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same step-by-step creation for StartupPath\1\Employee\Fingerprint, the one fixed folder
        /// used for all employee images.
        /// </summary>
        public static bool CreateEmployeeFingerprintFolder()
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "\\" + "1");
                if (!di.Exists)
                    di.Create();

                di = null;
                di = new DirectoryInfo(Application.StartupPath + "\\" + "1" + "\\" + "Employee");
                if (!di.Exists)
                    di.Create();

                di = null;
                di = new DirectoryInfo(Application.StartupPath + "\\" + "1" + "\\" + "Employee" + "\\" + "Fingerprint" + "\\");

                if (!di.Exists)
                    di.Create();

                di = null;
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Releases the scanner whichever way the form is closed.
        /// </summary>
        private void FrmEnrollFingerprint_FormClosing(object sender, FormClosingEventArgs e)
        {
            UninitDevice();
        }

        /// <summary>
        /// Locks or unlocks the learner list, search box and role panel together; used to keep the
        /// user on a learner who has only one enrolled finger.
        /// </summary>
        private void EnableLearnerList(bool flag)
        {
            lstlearners.Enabled = flag;
            gbxSearch.Enabled = flag;
            pnlPersonRole.Enabled = flag;
        }

        /// <summary>
        /// Switching roles checks one radio button and unchecks the other, so both handlers run.
        /// rbEmployee's checked branch and rbLearner's unchecked branch leave the same state, and
        /// only the checked handler reloads its list. EnableLearnerControls clears both person
        /// objects on every switch.
        /// </summary>
        private void rbEmployee_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEmployee.Checked)
            {
                EnableLearnerControls(false);

                // The two lists share one location, so z-order together with Visible, set in
                // EnableLearnerControls, decides which one is seen.
                lstEmployee.BringToFront();
                lstlearners.SendToBack();

                try
                {
                    ShowEmployees();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while retrieving employees.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                EnableLearnerControls(true);

                lstEmployee.SendToBack();
                lstlearners.BringToFront();
            }
        }

        /// <summary>
        /// rbLearner is set checked in the designer before this handler is attached, so the first
        /// learner load comes from Load rather than from here.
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
                    MessageBox.Show("An error occurred while retrieving learners.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                lstEmployee.BringToFront();
                lstlearners.SendToBack();

                EnableLearnerControls(false);
            }
        }

        /// <summary>
        /// Reloads the employee list from EmployeeFingerprint.GetEmployeesForFingerprintEnrollment.
        /// Subitems are serial number, name, employee id at index 2 (read by the selection handler
        /// and SaveEmployee) and enrolled count at index 3. Colours follow the learner rule: "1"
        /// red, "0" black, anything else green. Errors are rethrown.
        /// </summary>
        private void ShowEmployees()
        {
            DataTable dt = new DataTable();

            try
            {
                dt = EmployeeFingerprint.GetEmployeesForFingerprintEnrollment();
            }
            catch
            {
                throw;
            }

            lstEmployee.Items.Clear();
            int srno = 1;
            ListViewItem item;

            foreach (DataRow row in dt.Rows)
            {
                item = new ListViewItem(new string[] { srno.ToString(), row["vsName"].ToString(), row["pklemployeeid"].ToString(), row["vsEnrolled"].ToString() });

                if (row["vsEnrolled"].ToString().Equals("1"))
                {
                    foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
                    {
                        lvi.ForeColor = Color.Red;
                    }
                }
                else if (row["vsEnrolled"].ToString().Equals("0"))
                {
                    foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
                    {
                        lvi.ForeColor = Color.Black;
                    }
                }
                else
                {
                    foreach (ListViewItem.ListViewSubItem lvi in item.SubItems)
                    {
                        lvi.ForeColor = Color.Green;
                    }
                }

                lstEmployee.Items.Add(item);

                srno++;
            }
        }

        /// <summary>
        /// Switches the form between learner mode (true) and employee mode (false). Learner search
        /// and details are enabled only for learners, only the active list is visible, both
        /// selections are forgotten, and both lists are unlocked because nobody is selected any
        /// more.
        /// </summary>
        private void EnableLearnerControls(bool flag)
        {
            gbxSearch.Enabled = flag;
            gbxLearnerDetails.Enabled = flag;
            ClearLearnerDetails();
            lstlearners.Visible = flag;
            lstEmployee.Visible = !flag;
            learnerFingerprint = null;
            employeeFingerprint = null;
            lstlearners.Enabled = true;
            lstEmployee.Enabled = true;
        }

        /// <summary>
        /// Employee counterpart of the learner selection handler. It refuses the change while the
        /// current employee has exactly one finger; otherwise it builds employeeFingerprint from
        /// subitem 2 (id) and subitem 1 (name) and loads the fingers. It does not clear the panel
        /// first, so a deselect event with no new selection leaves the previous employee in place.
        /// </summary>
        private void lstEmployee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (employeeFingerprint != null
                && employeeFingerprint.fingerprintData != null
                && employeeFingerprint.fingerprintData.Count == 1)
            {
                MessageBox.Show("You have enrolled only one fingerprint of the selected employee.\nYou are advised to enroll one more fingerprint.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (lstEmployee.SelectedIndices.Count > 0)
            {
                try
                {
                    ListViewItem selectedItem = lstEmployee.SelectedItems[0];
                    employeeFingerprint = new EmployeeFingerprint();
                    employeeFingerprint.EmployeeId = Convert.ToInt32(selectedItem.SubItems[2].Text);
                    employeeFingerprint.EmployeeName = selectedItem.SubItems[1].Text;
                    lblName.Text = employeeFingerprint.EmployeeName;

                    ShowFingersEnrolled(employeeFingerprint.EmployeeId, PersonType.Employee);

                    if (employeeFingerprint.fingerprintData.Count == 1)
                    {
                        pnlPersonRole.Enabled = false;
                        lstEmployee.Enabled = false;
                        MessageBox.Show("You have enrolled only one fingerprint of the selected employee.\nYou are advised to enroll one more fingerprint.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        pnlPersonRole.Enabled = true;
                        lstEmployee.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    ClearLearnerDetails();
                    MessageBox.Show("Unable to retrieve selected employee's details. Please try again.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
