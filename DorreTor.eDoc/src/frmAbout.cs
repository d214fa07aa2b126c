using System;
using System.IO;
using System.Windows.Forms;

namespace DorreTor.eDoc
{
    /// <summary>
    /// Program name, version, copyright and the link to the licence agreement.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            Util.LocalizeForm(this);
            Text = Util.SafeFormat(Text, Globals.AppName);
            lblAppDescription.Text = Util.SafeFormat(lblAppDescription.Text, Globals.AppName, Globals.AssemblyVersion);
            lblCopyright.Text = Util.SafeFormat(lblCopyright.Text, Globals.Copyright);
            // The build date is the time the program file was written.
            lblLastUpdate.Text = Util.SafeFormat(lblLastUpdate.Text,
                File.GetLastWriteTime(Application.ExecutablePath).ToShortDateString());
        }

        private void linkLicenseAgreement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                frmText ft = new frmText("eula.rtf", false);
                ft.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Errors.Handle(this, Strings.UnexpectedError_Title, ex);
            }
        }
    }
}
