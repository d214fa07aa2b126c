/*
 * Shows the verification results for one signature of an EDocument as rows in a three-column grid:
 * a status icon, a property name and a value. The constructor that takes a document and index
 * calls InitializeComponent first and then InitializeForm. InitializeForm adds columns to the
 * designer's empty table, fills rows from the signature's report, certificate, signing time and
 * time stamp, and finally binds the table to the grid. GetImageByStatus turns status values into
 * icons, and the static Get...StatusText helpers turn them into text. GetActionDetailsMessage maps
 * report messages to text, and the Resize handler lays out the column widths and the splitter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DorreTor.eDocLib;

namespace eSigner
{
    public class SignatureDetails : System.Windows.Forms.Form
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button bView;
        /// <summary>
        /// Holds dataTable1, which the designer creates with no columns; InitializeForm adds them
        /// at run time.
        /// </summary>
        private System.Data.DataSet dsProperties;
        private System.Data.DataTable dataTable1;
        /// <summary>
        /// Its three designer columns bind by DataPropertyName to IMG, PROPERTY_NAME and
        /// PROPERTY_VALUE, so those table column names must stay in step with InitializeForm.
        /// </summary>
        private System.Windows.Forms.DataGridView gProperties;
        /// <summary>
        /// Loaded from the form's resources; GetImageByStatus reads only indexes 0 and 1.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridViewImageColumn IMG;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_PROPERTY_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_PROPERTY_VALUE;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds only the designer layout. InitializeForm is not called and no DataSource is set,
        /// so the grid has no rows.
        /// </summary>
        public SignatureDetails()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// signatureIndex is used without a range check for every lookup into document.Signatures.
        /// </summary>
        public SignatureDetails(EDocument document, int signatureIndex)
        {
          
            // 
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because it uses dsProperties, gProperties and
            // imageList1, which are created there.
            InitializeForm(document, signatureIndex);
            // The designer client width is 507, so this changes the size and raises Resize, which
            // runs SignatureDetails_Resize to set the column widths.
            Width = 600;
        }

        private void InitializeForm(EDocument document, int signatureIndex)
        {
            // The names match the grid columns' DataPropertyName values, so the bound rows fill
            // the three designer columns.
            dsProperties.Tables[0].Columns.Add("IMG", typeof(System.Drawing.Image));
            dsProperties.Tables[0].Columns.Add("PROPERTY_NAME", typeof(string));
            dsProperties.Tables[0].Columns.Add("PROPERTY_VALUE", typeof(string));

            DataTable dt = dsProperties.Tables[0];

            // A null image is stored in the table as DBNull. Setting NullValue to null makes such
            // cells blank instead of showing the grid's default missing-image picture.
            gProperties.Columns["IMG"].DefaultCellStyle.NullValue = null;

            // Only this first row takes its icon from the report's overall status; the owner,
            // issuer and signing time rows below always get the success icon.
            string signatureStatusText = GetSignatureStatusText(document.Signatures[signatureIndex].VerificationReport.Status);
            dt.Rows.Add(new Object[] { GetImageByStatus(document.Signatures[signatureIndex].VerificationReport.Status), "İmzanın statusu", signatureStatusText });
            dt.Rows.Add(new Object[] { GetImageByStatus(ActionStatus.Success), "İmza sahibi", document.Signatures[signatureIndex].SigningCertificate.Subject });
            dt.Rows.Add(new Object[] { GetImageByStatus(ActionStatus.Success), "Sertifikasiya mərkəzi", document.Signatures[signatureIndex].SigningCertificate.Issuer });
            // SigningTime is formatted as it is, with no local-time conversion, unlike the time
            // stamp below.
            dt.Rows.Add(new Object[] { GetImageByStatus(ActionStatus.Success), "İmzalama tarixi", document.Signatures[signatureIndex].SigningTime.ToString() });

            // The time stamp row is shown for every level except Basic; when no time stamp is
            // present the row still appears with the "none" text and the success icon.
            if (document.Signatures[signatureIndex].SigOptions.Level != SignatureLevel.Basic)
            {
                string timeStampTime = "Vaxt möhürü yoxdur";
                if (document.Signatures[signatureIndex].TimeStamp != null)
                {
                    DateTime dtimeStampTime = document.Signatures[signatureIndex].TimeStamp.Time;
                    // ToLocalTime treats an Unspecified Kind as UTC and leaves a Local Kind
                    // unchanged, so the shown time depends on the Kind the library sets.
                    dtimeStampTime = dtimeStampTime.ToLocalTime();
                    timeStampTime = dtimeStampTime.ToString();
                }

                dt.Rows.Add(new Object[] { GetImageByStatus(ActionStatus.Success), "Vaxt möhürü", timeStampTime });
            }
            
            // Adds rows in report order, one for each step whose Action matches a case. Steps with
            // any other action add no row.
            for (int i=0; i < document.Signatures[signatureIndex].VerificationReport.Details.Count; ++i)
            {
                
                switch(document.Signatures[signatureIndex].VerificationReport.Details[i].Action)
                {
                    case EDocActions.CertificateChecking:
                        // The icon comes from the step's own Status, while the text comes from
                        // GetActionDetailsMessage, so the two are derived separately.
                        dt.Rows.Add(new Object[] { GetImageByStatus(document.Signatures[signatureIndex].VerificationReport.Details[i].Status), "Sertifikatın yoxlanılması", GetActionDetailsMessage(document.Signatures[signatureIndex].VerificationReport.Details[i]) });
                        break;
                    case EDocActions.SignatureTimeValueChecking:
                        // The time value check row is hidden for Basic signatures, matching
                        // the time stamp row above.
                        if (document.Signatures[signatureIndex].SigOptions.Level != SignatureLevel.Basic)
                        {
                            dt.Rows.Add(new Object[] { GetImageByStatus(document.Signatures[signatureIndex].VerificationReport.Details[i].Status), "Vaxt möhürü tamlığının yoxlanılması", GetActionDetailsMessage(document.Signatures[signatureIndex].VerificationReport.Details[i]) });
                        }
                        break;
                    case EDocActions.CertificateChainChecking:
                        dt.Rows.Add(new Object[] { GetImageByStatus(document.Signatures[signatureIndex].VerificationReport.Details[i].Status), "Sertifikat zənciri statusunun yoxlanılması", GetActionDetailsMessage(document.Signatures[signatureIndex].VerificationReport.Details[i]) });
                        break;
                    case EDocActions.CertificateOnlineCheckByOCSP:
                        dt.Rows.Add(new Object[] { GetImageByStatus(document.Signatures[signatureIndex].VerificationReport.Details[i].Status), "Sertifikat statusunun onlayn yoxlanılması", GetActionDetailsMessage(document.Signatures[signatureIndex].VerificationReport.Details[i]) });
                        break;
                }
            }
            
            // Binding happens last, after the columns exist and all rows are added, so the grid is
            // filled from the complete table.
            gProperties.DataSource = dsProperties.Tables[0];
        }

        /// <summary>
        /// Returns fixed text for each known message. For CertValidationError and OCSPError it
        /// returns the result's own ToString text. SignatureTimeValueVerificationSuccess and any
        /// message not listed return the success text from GetStatusText.
        /// </summary>
        private string GetActionDetailsMessage(ActionStep ActionDetails)
        {
            switch (ActionDetails.Result.Message)
            {
                case EDocMessages.CertUsageCheckError:
                    return "Sertifikatın təyinatı düzgün deyil"; 
                case EDocMessages.CertChainFail:
                    return "Sertifikat zəncirinin tamlığı pozulmuşdur"; 
                case EDocMessages.RootCertNotCorrect:
                    return "Kök sertifikatın həqiqiliyi təsdiqlənmədi"; 
                case EDocMessages.CertChainFail_2:
                    return "Kök sertifikatın həqiqiliyi təsdiqlənmədi_2"; 
                case EDocMessages.CertValidationError:
                    // The text comes from the Result object itself rather than from a fixed label.
                    return ActionDetails.Result.ToString(); 
                case EDocMessages.Incorrect_OCSP_URL:
                    return "OCSP server URL səhvdir"; 
                case EDocMessages.OCSPError:
                    return ActionDetails.Result.ToString(); 
                case EDocMessages.CertificateRevoked:
                    return "Sertifikat ləğv edilib"; 
                case EDocMessages.CertificateNotFound:
                    return "Sertifikat haqqında məlumat tapılmadı"; 
                case EDocMessages.TimeStampNotFound:
                    return "Vaxt möhürü tapılmadı"; 
                case EDocMessages.TimeStampDataVerificationError:
                    return "Vaxt möhürünün tamlığı pozulmuşdur"; 
                case EDocMessages.SignatureTimeValueVerificationSuccess:
                    return GetStatusText(ActionStatus.Success); 
                default:
                    // The default also covers new message values, which therefore show the success
                    // text whatever the step's Status is.
                    return GetStatusText(ActionStatus.Success); 
            }       
                
        }

        /// <summary>
        /// Index 0 is the success icon and index 1 is used for both Warning and Fail, so images 2
        /// and 3 in the list are never shown here. Any other status gives null, which the grid
        /// shows blank.
        /// </summary>
        private Image GetImageByStatus(ActionStatus status)
        {
            Image img = null;
            // Checks run in order Success, Warning, Fail, and the final branch returns null for
            // any other value.
            if (status == ActionStatus.Success)
            {
                img = imageList1.Images[0];
            }
            else if (status == ActionStatus.Warning)
            {
                img = imageList1.Images[1];
            }
            else if (status == ActionStatus.Fail)
            {
                img = imageList1.Images[1];
            }
            else
            {
                img = null;
            }
            return img;
        } 

        /// <summary>
        /// Warning and Fail share the same text; any other status gives an empty string.
        /// </summary>
        public static string GetDocStatusText(ActionStatus status)
        {
            if (status == ActionStatus.Success)
            {
                return "Sənədin tamlığı təsdiqlənmişdir";
            }
            else if (status == ActionStatus.Warning)
            {
                return "Sənədin tamlığı təsdiqini tapmamışdır";
            }
            else if (status == ActionStatus.Fail)
            {
                return "Sənədin tamlığı təsdiqini tapmamışdır";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Warning and Fail share the same text; any other status gives an empty string.
        /// </summary>
        public static string GetSignatureStatusText(ActionStatus status)
        {
            if (status == ActionStatus.Success)
            {
                return "İmzanın həqiqiliyi təsdiqlənmişdir";
            }
            else if (status == ActionStatus.Warning)
            {
                return "İmzanın həqiqiliyi təsdiqini tapmamışdır";
            }
            else if (status == ActionStatus.Fail)
            {
                return "İmzanın həqiqiliyi təsdiqini tapmamışdır";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Warning and Fail share the failure text; any other status gives an empty string.
        /// </summary>
        public static string GetStatusText(ActionStatus status)
        {
            if (status == ActionStatus.Success)
            {
                return "Müvəffəqiyyətlə";
            }
            else if (status == ActionStatus.Warning)
            {
                return "Müvəffəqiyyətsiz";
            }
            else if (status == ActionStatus.Fail)
            {
                return "Müvəffəqiyyətsiz";
            }
            else
            {
                return "";
            }
        }

        private string GetCertificateChainCheckMessage(ActionStep ActionDetails)
        { 
            return GetStatusText(ActionStatus.Success);
        }

        private void bView_Click(object sender, EventArgs e)
        {
            // Only closes the form; nothing is returned to the caller.
            this.Close();
        }

        /// <summary>
        /// The first two columns are fixed at 30 and 300 pixels. The third takes the rest of the
        /// grid's client width minus 340, so 10 pixels are left spare; for example, a client width
        /// of 580 gives 240. The form is FixedDialog, so this runs mainly when Width is set in the
        /// constructor.
        /// </summary>
        private void SignatureDetails_Resize(object sender, EventArgs e)
        {
            gProperties.Columns[0].Width = 30;
            gProperties.Columns[1].Width = 300;
            // A client width below 340 would make this value negative.
            gProperties.Columns[2].Width = gProperties.ClientSize.Width - 340;
            // Keeps the bottom panel about 50 pixels tall for the close button, matching
            // Panel2MinSize. For example, a container height of 350 puts the splitter at 300.
            splitContainer1.SplitterDistance = splitContainer1.Height - 50;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components holds imageList1, which was created with that container. The controls
            // themselves are disposed through base.Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignatureDetails));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gProperties = new System.Windows.Forms.DataGridView();
            this.IMG = new System.Windows.Forms.DataGridViewImageColumn();
            this.C_PROPERTY_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_PROPERTY_VALUE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bView = new System.Windows.Forms.Button();
            this.dsProperties = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gProperties);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(5);
            this.splitContainer1.Panel1MinSize = 20;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.bView);
            this.splitContainer1.Panel2MinSize = 50;
            this.splitContainer1.Size = new System.Drawing.Size(507, 350);
            this.splitContainer1.SplitterDistance = 299;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // gProperties
            // 
            this.gProperties.AllowDrop = true;
            this.gProperties.AllowUserToAddRows = false;
            this.gProperties.AllowUserToDeleteRows = false;
            this.gProperties.AllowUserToResizeRows = false;
            this.gProperties.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gProperties.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gProperties.ColumnHeadersHeight = 26;
            this.gProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gProperties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IMG,
            this.C_PROPERTY_NAME,
            this.C_PROPERTY_VALUE});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gProperties.DefaultCellStyle = dataGridViewCellStyle2;
            this.gProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gProperties.Location = new System.Drawing.Point(5, 5);
            this.gProperties.Margin = new System.Windows.Forms.Padding(2);
            this.gProperties.MultiSelect = false;
            this.gProperties.Name = "gProperties";
            this.gProperties.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gProperties.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gProperties.RowHeadersVisible = false;
            this.gProperties.RowTemplate.Height = 24;
            this.gProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gProperties.ShowEditingIcon = false;
            this.gProperties.Size = new System.Drawing.Size(497, 289);
            this.gProperties.TabIndex = 11;
            // 
            // IMG
            // 
            this.IMG.DataPropertyName = "IMG";
            this.IMG.HeaderText = "";
            this.IMG.Name = "IMG";
            this.IMG.ReadOnly = true;
            // 
            // C_PROPERTY_NAME
            // 
            this.C_PROPERTY_NAME.DataPropertyName = "PROPERTY_NAME";
            this.C_PROPERTY_NAME.HeaderText = "Adı";
            this.C_PROPERTY_NAME.Name = "C_PROPERTY_NAME";
            this.C_PROPERTY_NAME.ReadOnly = true;
            this.C_PROPERTY_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // C_PROPERTY_VALUE
            // 
            this.C_PROPERTY_VALUE.DataPropertyName = "PROPERTY_VALUE";
            this.C_PROPERTY_VALUE.HeaderText = "Qiyməti";
            this.C_PROPERTY_VALUE.Name = "C_PROPERTY_VALUE";
            this.C_PROPERTY_VALUE.ReadOnly = true;
            this.C_PROPERTY_VALUE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bView
            // 
            this.bView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bView.Location = new System.Drawing.Point(393, 18);
            this.bView.Margin = new System.Windows.Forms.Padding(2);
            this.bView.Name = "bView";
            this.bView.Size = new System.Drawing.Size(100, 25);
            this.bView.TabIndex = 3;
            this.bView.Text = "Bağlamaq";
            this.bView.UseVisualStyleBackColor = true;
            this.bView.Click += new System.EventHandler(this.bView_Click);
            // 
            // dsProperties
            // 
            this.dsProperties.DataSetName = "NewDataSet";
            this.dsProperties.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.TableName = "Table1";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "verify.gif");
            this.imageList1.Images.SetKeyName(1, "1316588130_button_cancel.png");
            this.imageList1.Images.SetKeyName(2, "warning.png");
            this.imageList1.Images.SetKeyName(3, "aD5eu.png");
            // 
            // SignatureDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 350);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignatureDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "İmzanın xüsusiyyətləri";
            this.Resize += new System.EventHandler(this.SignatureDetails_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
