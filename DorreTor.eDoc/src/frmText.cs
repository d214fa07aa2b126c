/*
 * Shows a read-only rich-text document loaded from a named resource, with a logo and a Close
 * button, and opens links clicked in the text through Shell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorreTor.eDoc
{
    public class frmText : Form
    {
        private TableLayoutPanel tableLayout;
        private RichTextBox rtbEula;
        private PictureBox pictureBox1;
        private Button btnCancel;
        private IContainer components = null;

        /// <summary>
        /// If the resource cannot be loaded the exception is discarded and the box stays empty;
        /// small shrinks the window to 500 by 350.
        /// </summary>
        public frmText(string resourceName, bool small)
        {
            InitializeComponent();

            Util.LocalizeForm(this);

            //Setting the form title
            Text = Globals.AppName;

            //Loading the rich text box with the license agreement.
            try
            {
                rtbEula.Rtf = Util.GetResource(resourceName);
            }
            catch { }

            if (small)
            {
                Width = 500;
                Height = 350;
            }
        }

        #region GUI Event Handler's Methods

        /// <summary>
        /// Any colon in the link text counts as a scheme, so only text without one gets the prefix
        /// before Shell runs it.
        /// </summary>
        private void rtbEula_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            string path = e.LinkText;

            // A link with no scheme (www.example.org) gets http://; mailto: and ftp:// links stay.
            if (!path.Contains(":"))
                path = "http://" + path;

            Shell sh = new Shell();
            sh.Path = path;
            sh.Execute();
        }	
	
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Close is both the form's CancelButton and a Cancel result button, so Esc or a click ends
        /// the dialog with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmText));
            this.tableLayout = new TableLayoutPanel();
            this.rtbEula = new RichTextBox();
            this.pictureBox1 = new PictureBox();
            this.btnCancel = new Button();
            this.tableLayout.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 2;
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayout.Controls.Add(this.rtbEula, 0, 0);
            this.tableLayout.Controls.Add(this.pictureBox1, 0, 1);
            this.tableLayout.Controls.Add(this.btnCancel, 1, 1);
            this.tableLayout.Dock = DockStyle.Fill;
            this.tableLayout.Location = new Point(0, 0);
            this.tableLayout.Margin = new Padding(2);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.Padding = new Padding(8);
            this.tableLayout.RowCount = 2;
            this.tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayout.RowStyles.Add(new RowStyle());
            this.tableLayout.Size = new Size(517, 327);
            this.tableLayout.TabIndex = 0;
            // 
            // rtbEula
            // 
            this.tableLayout.SetColumnSpan(this.rtbEula, 2);
            this.rtbEula.Dock = DockStyle.Fill;
            this.rtbEula.Location = new Point(10, 10);
            this.rtbEula.Margin = new Padding(2);
            this.rtbEula.Name = "rtbEula";
            this.rtbEula.ReadOnly = true;
            this.rtbEula.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtbEula.Size = new Size(497, 223);
            this.rtbEula.TabIndex = 0;
            this.rtbEula.Text = "";
            this.rtbEula.LinkClicked += new LinkClickedEventHandler(this.rtbEula_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.pictureBox1.Image = global::DorreTor.eDoc.Properties.Resources.e_imza_icon3;
            this.pictureBox1.Location = new Point(10, 237);
            this.pictureBox1.Margin = new Padding(2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Padding = new Padding(0, 8, 0, 0);
            this.pictureBox1.Size = new Size(246, 80);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(411, 291);
            this.btnCancel.Margin = new Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(96, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmText
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(517, 327);
            this.Controls.Add(this.tableLayout);
            this.Font = new Font("Tahoma", 8.25F);
            this.Icon = ((Icon)(resources.GetObject("simatokenicon")));
            this.Margin = new Padding(2);
            this.Name = "frmText";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmLicense";
            this.tableLayout.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
