using System.Windows.Forms;

namespace DalveLor
{
    /// <summary>The main window.</summary>
    public class FrmMain : Form
    {
        public FrmMain()
        {
            Text = Program.Title;
            ClientSize = new System.Drawing.Size(1000, 700);
        }
    }
}
