/*
 * Sends the typed user name and password as JSON to the server's login endpoint. On a 200 reply,
 * it turns the single JSON object returned into a one-row DataTable and passes it, with the
 * credentials, to GetMaster for local storage. The dialog returns OK only when that storage call
 * reports success. Every failure shows a message and leaves the dialog open for another try, and
 * Cancel or Escape closes it with Cancel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace DalveLor
{
    /// <summary>Registers this installation's center: the server answers a login with its center, which is stored; returns OK.</summary>
    public class FrmLogin : Form
    {
        TextBox txtUserName;
        TextBox txtPassword;

        public FrmLogin()
        {
            Text = Program.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 140);

            Label lblUserName = new Label { Text = "User name:", Left = 20, Top = 23, Width = 80 };
            txtUserName = new TextBox { Name = "txtUserName", Left = 100, Top = 20, Width = 180 };
            Label lblPassword = new Label { Text = "Password:", Left = 20, Top = 58, Width = 80 };
            txtPassword = new TextBox { Name = "txtPassword", Left = 100, Top = 55, Width = 180, UseSystemPasswordChar = true };
            Button btnOk = new Button { Name = "btnOk", Text = "OK", Left = 110, Top = 100, Width = 80 };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 200, Top = 100, Width = 80, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblUserName, txtUserName, lblPassword, txtPassword, btnOk, btnCancel });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                RestClient rClient = new RestClient();
                // The base address is concatenated directly, so it must end with a slash for the
                // path to end in /login.
                rClient.EndPoint = Program.restAPIUrl + "login";
                rClient.Method = HttpVerb.POST;
                rClient.PostData = JsonConvert.SerializeObject(new { userName = txtUserName.Text, password = txtPassword.Text });
                string result = rClient.MakeRequest();
                // RestClient does not throw on HTTP error statuses, so the code is checked here.
                // Any status other than exactly 200, including other 2xx codes, counts as a
                // failure.
                if (rClient.statusCode != 200)
                {
                    MessageBox.Show("Login failed.\n\n" + rClient.statusMessage, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Wrapping the body in brackets makes a one-element array, which the DataTable
                // converter of Json.NET needs. For example, {"id":5} becomes a table with one
                // column, id, and one row.
                DataTable dtLogin = JsonConvert.DeserializeObject<DataTable>("[" + result + "]");
                if (new GetMaster().InsertUpdateLoginDetails(txtUserName.Text, txtPassword.Text, dtLogin))
                    DialogResult = DialogResult.OK;
                else
                    MessageBox.Show("The center could not be registered.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Network failures with no response, malformed JSON and storage exceptions all
                // land here without closing the dialog.
                MessageBox.Show("An error occurred while logging in.\n\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
