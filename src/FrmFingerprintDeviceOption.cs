/*
 * Lets the user pick one of two fingerprint scanners and stores the choice as a string in the
 * shared Program.FingerPrintDevice. OK writes the value and returns OK, while Cancel or Escape
 * closes the dialog without touching it.
 */
using System;
using System.Windows.Forms;

namespace DalveLor
{
    /// <summary>Picks the fingerprint scanner: sets Program.FingerPrintDevice and returns OK.</summary>
    public class FrmFingerprintDeviceOption : Form
    {
        RadioButton rbNitgen;
        RadioButton rbMfs100;

        public FrmFingerprintDeviceOption()
        {
            Text = Program.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 140);

            Label lblDevice = new Label { Text = "Select the fingerprint scanner:", Left = 20, Top = 15, Width = 260 };
            // The first option is preselected unless the stored value is exactly the second
            // option's text, so a null or unknown value, as before any choice was made, checks the
            // first button. Both buttons share one container and so stay mutually exclusive.
            rbNitgen = new RadioButton { Name = "rbNitgen", Text = "NITGEN", Left = 30, Top = 40, Width = 240, Checked = Program.FingerPrintDevice != "MFS100" };
            rbMfs100 = new RadioButton { Name = "rbMfs100", Text = "MFS100", Left = 30, Top = 65, Width = 240, Checked = Program.FingerPrintDevice == "MFS100" };
            Button btnOk = new Button { Name = "btnOk", Text = "OK", Left = 110, Top = 100, Width = 80 };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 200, Top = 100, Width = 80, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblDevice, rbNitgen, rbMfs100, btnOk, btnCancel });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Program.FingerPrintDevice = rbMfs100.Checked ? "MFS100" : "NITGEN";
            DialogResult = DialogResult.OK;
        }
    }
}
