using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace eSigner
{
    /// <summary>
    /// Proqram haqqında
    /// </summary>
    class AboutBox1 : Form
    {
        private Label labelProductName;
        private Label labelVersion;
        private Label labelCopyright;
        private TextBox textBoxDescription;
        private Button okButton;

        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.Text = "Haqqında " + Main.ProjectCaption;
            this.labelProductName.Text = Main.ProjectCaption;
            this.labelVersion.Text = "Versiya " + assembly.GetName().Version.ToString();
            this.labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
            this.textBoxDescription.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description;
        }

        /// <summary>
        /// The OK button is both the accept and the cancel button and returns Cancel, so Enter and
        /// Esc both close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.textBoxDescription = new TextBox();
            this.okButton = new Button();
            this.SuspendLayout();
            this.labelProductName.Location = new Point(12, 12);
            this.labelProductName.Size = new Size(390, 17);
            this.labelProductName.Font = new Font(this.Font, FontStyle.Bold);
            this.labelVersion.Location = new Point(12, 35);
            this.labelVersion.Size = new Size(390, 17);
            this.labelCopyright.Location = new Point(12, 58);
            this.labelCopyright.Size = new Size(390, 17);
            this.textBoxDescription.Location = new Point(12, 84);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new Size(390, 80);
            this.textBoxDescription.TabStop = false;
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Location = new Point(327, 174);
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "&OK";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new Size(414, 209);
            this.Controls.AddRange(new Control[] { this.labelProductName, this.labelVersion, this.labelCopyright, this.textBoxDescription, this.okButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
