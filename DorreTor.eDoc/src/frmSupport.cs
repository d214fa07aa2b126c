using System.Windows.Forms;

namespace DorreTor.eDoc
{
    /// <summary>
    /// Technical support contacts; every text comes from Strings.
    /// </summary>
    public partial class frmSupport : Form
    {
        public frmSupport()
        {
            InitializeComponent();
            Util.LocalizeForm(this);
            Text = Strings.frmMain_mnuSupport.Replace("&", "");
        }
    }
}
