/*
 * Embeds the dashboard form, given this window, as a borderless child filling the client area.
 * TopLevel is cleared first because a top-level form cannot be added to Controls.
 */
using System.Windows.Forms;

namespace DalveLor
{
    /// <summary>The main window: the dashboard (FrmNavigate) is its content.</summary>
    public class FrmMain : Form
    {
        public FrmMain()
        {
            Text = Program.Title;
            ClientSize = new System.Drawing.Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            FrmNavigate navigate = new FrmNavigate(this);
            navigate.TopLevel = false;
            navigate.FormBorderStyle = FormBorderStyle.None;
            navigate.Dock = DockStyle.Fill;
            Controls.Add(navigate);
            navigate.Show();
        }
    }
}
