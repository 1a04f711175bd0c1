/*
 * Downloads a driver file, chosen by process bitness, from an address in the app settings into the
 * startup folder, with a progress bar. The constructor only builds the controls, and the download
 * starts once the form is first shown. Two completion handlers then run in the order they were
 * added. The first deletes the partial file on error. The second reports any error and sets
 * DialogResult to OK or Abort, which closes the dialog when it is shown modally.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace DalveLor
{
    /// <summary>
    /// Downloads the scanner driver file for a 32-bit (ptrSize 4) or 64-bit (ptrSize 8) process
    /// into the program's folder, from the address in App.config.
    /// </summary>
    public class FrmDownloadFile : Form
    {
        readonly int ptrSize;
        ProgressBar progress;
        Label lblStatus;

        public FrmDownloadFile(int ptrSize)
        {
            this.ptrSize = ptrSize;
            Text = Program.Title + " - Download driver";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(360, 90);
            lblStatus = new Label { Left = 15, Top = 15, Width = 330, Text = "Downloading..." };
            progress = new ProgressBar { Left = 15, Top = 45, Width = 330 };
            Controls.AddRange(new Control[] { lblStatus, progress });
            Shown += FrmDownloadFile_Shown;
        }

        private void FrmDownloadFile_Shown(object sender, EventArgs e)
        {
            // Only 8 selects the 64-bit key, and 4 or any other value selects the 32-bit one.
            string url = ConfigurationManager.AppSettings[ptrSize == 8 ? "driverUrl64" : "driverUrl32"];
            // The saved name is the last path segment. For example, an address ending in
            // /files/drv64.zip saves as drv64.zip beside the program. A query string is dropped,
            // since LocalPath excludes it.
            string file = Path.Combine(Application.StartupPath, Path.GetFileName(new Uri(url).LocalPath));
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (s, args) => progress.Value = args.ProgressPercentage;
            // A failed download leaves no part of a driver file behind.
            client.DownloadFileCompleted += (s, args) => { if (args.Error != null) File.Delete(file); };
            client.DownloadFileCompleted += Client_DownloadFileCompleted;
            client.DownloadFileAsync(new Uri(url), file);
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show("The driver file could not be downloaded.\n\n" + e.Error.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
