using DorreTor.eDocLib;
namespace DorreTor.eDoc
{
    partial class frmSigningWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSigningWizard));
            this.panelStepTimestamp = new System.Windows.Forms.Panel();
            this.tableTimestamp = new System.Windows.Forms.TableLayoutPanel();
            this.picTimestamp = new System.Windows.Forms.PictureBox();
            this.lblTimestampOptions = new System.Windows.Forms.Label();
            this.certListTsa = new DorreTor.eDoc.CertificateList();
            this.tableSigType = new System.Windows.Forms.TableLayoutPanel();
            this.grpSigLevel = new System.Windows.Forms.GroupBox();
            this.rbVerified = new System.Windows.Forms.RadioButton();
            this.rbTimestamped = new System.Windows.Forms.RadioButton();
            this.rbBasic = new System.Windows.Forms.RadioButton();
            this.lvSigProps = new EditableListView();
            this.picType = new System.Windows.Forms.PictureBox();
            this.labelSignatureType = new System.Windows.Forms.Label();
            this.grpSigType = new System.Windows.Forms.GroupBox();
            this.lblSigProperties = new System.Windows.Forms.Label();
            this.panelStepSigType = new System.Windows.Forms.Panel();
            this.panelStepProgress = new System.Windows.Forms.Panel();
            this.tabLayCreating = new System.Windows.Forms.TableLayoutPanel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.imglstSmallIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnStart = new System.Windows.Forms.Button();
            this.btnDetailsOrInterrupt = new System.Windows.Forms.Button();
            this.lvReview = new System.Windows.Forms.ListView();
            this.colPropName = new System.Windows.Forms.ColumnHeader();
            this.colPropValue = new System.Windows.Forms.ColumnHeader();
            this.lblCreatingSignature = new System.Windows.Forms.Label();
            this.picCreating = new System.Windows.Forms.PictureBox();
            this.tableSelectCert = new System.Windows.Forms.TableLayoutPanel();
            this.picSelectCert = new System.Windows.Forms.PictureBox();
            this.labelSelectCertificate = new System.Windows.Forms.Label();
            this.certListSign = new DorreTor.eDoc.CertificateList();
            this.panelStepSelectCert = new System.Windows.Forms.Panel();
            this.imglstPropsSmall = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.ttip = new System.Windows.Forms.ToolTip(this.components);
            this.panelStepTimestamp.SuspendLayout();
            this.tableTimestamp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTimestamp)).BeginInit();
            this.tableSigType.SuspendLayout();
            this.grpSigLevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picType)).BeginInit();
            this.panelStepSigType.SuspendLayout();
            this.panelStepProgress.SuspendLayout();
            this.tabLayCreating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCreating)).BeginInit();
            this.tableSelectCert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectCert)).BeginInit();
            this.panelStepSelectCert.SuspendLayout();
            this.tableLayoutButtons.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelStepTimestamp
            // 
            this.panelStepTimestamp.Controls.Add(this.tableTimestamp);
            this.panelStepTimestamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStepTimestamp.Location = new System.Drawing.Point(15, 9);
            this.panelStepTimestamp.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.panelStepTimestamp.Name = "panelStepTimestamp";
            this.panelStepTimestamp.Size = new System.Drawing.Size(631, 413);
            this.panelStepTimestamp.TabIndex = 18;
            this.panelStepTimestamp.Visible = false;
            // 
            // tableTimestamp
            // 
            this.tableTimestamp.ColumnCount = 2;
            this.tableTimestamp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableTimestamp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableTimestamp.Controls.Add(this.picTimestamp, 0, 0);
            this.tableTimestamp.Controls.Add(this.lblTimestampOptions, 1, 0);
            this.tableTimestamp.Controls.Add(this.certListTsa, 0, 3);
            this.tableTimestamp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableTimestamp.Location = new System.Drawing.Point(0, 0);
            this.tableTimestamp.Name = "tableTimestamp";
            this.tableTimestamp.RowCount = 4;
            this.tableTimestamp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableTimestamp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableTimestamp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableTimestamp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableTimestamp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableTimestamp.Size = new System.Drawing.Size(631, 413);
            this.tableTimestamp.TabIndex = 28;
            // 
            // picTimestamp
            // 
            this.picTimestamp.Image = ((System.Drawing.Image)(resources.GetObject("picTimestamp.Image")));
            this.picTimestamp.Location = new System.Drawing.Point(3, 3);
            this.picTimestamp.Name = "picTimestamp";
            this.picTimestamp.Size = new System.Drawing.Size(48, 48);
            this.picTimestamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTimestamp.TabIndex = 27;
            this.picTimestamp.TabStop = false;
            // 
            // lblTimestampOptions
            // 
            this.lblTimestampOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTimestampOptions.AutoSize = true;
            this.lblTimestampOptions.Font = new System.Drawing.Font("Tahoma", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.lblTimestampOptions.Location = new System.Drawing.Point(57, 33);
            this.lblTimestampOptions.Margin = new System.Windows.Forms.Padding(3);
            this.lblTimestampOptions.Name = "lblTimestampOptions";
            this.lblTimestampOptions.Size = new System.Drawing.Size(133, 18);
            this.lblTimestampOptions.TabIndex = 13;
            this.lblTimestampOptions.Text = "Timestamp options";
            this.lblTimestampOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // certListTsa
            // 
            this.certListTsa.ButtonText = "Select other";
            this.tableTimestamp.SetColumnSpan(this.certListTsa, 2);
            this.certListTsa.CurrentCert = null;
            this.certListTsa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certListTsa.Location = new System.Drawing.Point(3, 64);
            this.certListTsa.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.certListTsa.Name = "certListTsa";
            this.certListTsa.Size = new System.Drawing.Size(625, 346);
            this.certListTsa.StoreLocation = System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser;
            this.certListTsa.StoreName = System.Security.Cryptography.X509Certificates.StoreName.My;
            this.certListTsa.TabIndex = 28;
            this.certListTsa.RefreshClicked += new System.EventHandler(this.certListTsa_RefreshClicked);
            this.certListTsa.SelectionChanged += new System.EventHandler(this.certListTsa_SelectionChanged);
            this.certListTsa.RefreshFinished += new System.EventHandler(this.certListTsa_RefreshFinished);
            // 
            // tableSigType
            // 
            this.tableSigType.ColumnCount = 3;
            this.tableSigType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableSigType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableSigType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableSigType.Controls.Add(this.grpSigLevel, 2, 1);
            this.tableSigType.Controls.Add(this.lvSigProps, 1, 3);
            this.tableSigType.Controls.Add(this.picType, 0, 0);
            this.tableSigType.Controls.Add(this.labelSignatureType, 1, 0);
            this.tableSigType.Controls.Add(this.grpSigType, 1, 1);
            this.tableSigType.Controls.Add(this.lblSigProperties, 1, 2);
            this.tableSigType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableSigType.Location = new System.Drawing.Point(0, 0);
            this.tableSigType.Margin = new System.Windows.Forms.Padding(0);
            this.tableSigType.Name = "tableSigType";
            this.tableSigType.RowCount = 4;
            this.tableSigType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSigType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSigType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSigType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSigType.Size = new System.Drawing.Size(631, 413);
            this.tableSigType.TabIndex = 28;
            // 
            // grpSigLevel
            // 
            this.grpSigLevel.BackColor = System.Drawing.SystemColors.Control;
            this.grpSigLevel.Controls.Add(this.rbVerified);
            this.grpSigLevel.Controls.Add(this.rbTimestamped);
            this.grpSigLevel.Controls.Add(this.rbBasic);
            this.grpSigLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSigLevel.Location = new System.Drawing.Point(345, 57);
            this.grpSigLevel.Name = "grpSigLevel";
            this.grpSigLevel.Size = new System.Drawing.Size(283, 122);
            this.grpSigLevel.TabIndex = 2;
            this.grpSigLevel.TabStop = false;
            this.grpSigLevel.Text = "Signature level";
            // 
            // rbVerified
            // 
            this.rbVerified.AutoSize = true;
            this.rbVerified.Location = new System.Drawing.Point(20, 77);
            this.rbVerified.Name = "rbVerified";
            this.rbVerified.Size = new System.Drawing.Size(61, 17);
            this.rbVerified.TabIndex = 2;
            this.rbVerified.TabStop = true;
            this.rbVerified.Tag = "Verified";
            this.rbVerified.Text = "&Verified";
            this.rbVerified.UseVisualStyleBackColor = true;
            this.rbVerified.CheckedChanged += new System.EventHandler(this.rbLevel_CheckedChanged);
            // 
            // rbTimestamped
            // 
            this.rbTimestamped.AutoSize = true;
            this.rbTimestamped.Location = new System.Drawing.Point(20, 51);
            this.rbTimestamped.Name = "rbTimestamped";
            this.rbTimestamped.Size = new System.Drawing.Size(88, 17);
            this.rbTimestamped.TabIndex = 1;
            this.rbTimestamped.TabStop = true;
            this.rbTimestamped.Tag = "Timestamped";
            this.rbTimestamped.Text = "&Timestamped";
            this.rbTimestamped.UseVisualStyleBackColor = true;
            this.rbTimestamped.CheckedChanged += new System.EventHandler(this.rbLevel_CheckedChanged);
            // 
            // rbBasic
            // 
            this.rbBasic.AutoSize = true;
            this.rbBasic.Checked = true;
            this.rbBasic.Location = new System.Drawing.Point(20, 25);
            this.rbBasic.Name = "rbBasic";
            this.rbBasic.Size = new System.Drawing.Size(49, 17);
            this.rbBasic.TabIndex = 0;
            this.rbBasic.TabStop = true;
            this.rbBasic.Tag = "Basic";
            this.rbBasic.Text = "&Basic";
            this.rbBasic.UseVisualStyleBackColor = true;
            this.rbBasic.CheckedChanged += new System.EventHandler(this.rbLevel_CheckedChanged);
            // 
            // lvSigProps
            // 
            this.lvSigProps.ActiveControl = null;
            this.tableSigType.SetColumnSpan(this.lvSigProps, 2);
            this.lvSigProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSigProps.Editable = true;
            this.lvSigProps.FullRowSelect = true;
            this.lvSigProps.GridLines = true;
            this.lvSigProps.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvSigProps.Location = new System.Drawing.Point(57, 208);
            this.lvSigProps.Name = "lvSigProps";
            this.lvSigProps.NowEditing = null;
            this.lvSigProps.Size = new System.Drawing.Size(571, 202);
            this.lvSigProps.TabIndex = 3;
            this.lvSigProps.UseCompatibleStateImageBehavior = false;
            this.lvSigProps.View = System.Windows.Forms.View.Details;
            this.lvSigProps.BeginEdit += new EditableListView.EditEventHandler(this.lvSigProps_BeginEdit);
            this.lvSigProps.EndEdit += new EditableListView.EditEventHandler(this.lvSigProps_EndEdit);
            // 
            // picType
            // 
            this.picType.Image = ((System.Drawing.Image)(resources.GetObject("picType.Image")));
            this.picType.Location = new System.Drawing.Point(3, 3);
            this.picType.Name = "picType";
            this.picType.Size = new System.Drawing.Size(48, 48);
            this.picType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picType.TabIndex = 27;
            this.picType.TabStop = false;
            // 
            // labelSignatureType
            // 
            this.labelSignatureType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSignatureType.AutoSize = true;
            this.tableSigType.SetColumnSpan(this.labelSignatureType, 2);
            this.labelSignatureType.Font = new System.Drawing.Font("Tahoma", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelSignatureType.Location = new System.Drawing.Point(64, 26);
            this.labelSignatureType.Margin = new System.Windows.Forms.Padding(10, 0, 0, 10);
            this.labelSignatureType.Name = "labelSignatureType";
            this.labelSignatureType.Size = new System.Drawing.Size(130, 18);
            this.labelSignatureType.TabIndex = 0;
            this.labelSignatureType.Text = "labelSignatureType";
            this.labelSignatureType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpSigType
            // 
            this.grpSigType.BackColor = System.Drawing.SystemColors.Control;
            this.grpSigType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSigType.Location = new System.Drawing.Point(57, 57);
            this.grpSigType.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.grpSigType.Name = "grpSigType";
            this.grpSigType.Size = new System.Drawing.Size(275, 122);
            this.grpSigType.TabIndex = 1;
            this.grpSigType.TabStop = false;
            this.grpSigType.Text = "Signature Type";
            // 
            // lblSigProperties
            // 
            this.lblSigProperties.AutoSize = true;
            this.lblSigProperties.Location = new System.Drawing.Point(57, 192);
            this.lblSigProperties.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblSigProperties.Name = "lblSigProperties";
            this.lblSigProperties.Size = new System.Drawing.Size(105, 13);
            this.lblSigProperties.TabIndex = 31;
            this.lblSigProperties.Text = "Signature properties";
            // 
            // panelStepSigType
            // 
            this.panelStepSigType.AutoScroll = true;
            this.panelStepSigType.Controls.Add(this.tableSigType);
            this.panelStepSigType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStepSigType.Location = new System.Drawing.Point(15, 9);
            this.panelStepSigType.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.panelStepSigType.Name = "panelStepSigType";
            this.panelStepSigType.Size = new System.Drawing.Size(631, 413);
            this.panelStepSigType.TabIndex = 0;
            this.panelStepSigType.Visible = false;
            // 
            // panelStepProgress
            // 
            this.panelStepProgress.Controls.Add(this.tabLayCreating);
            this.panelStepProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStepProgress.Location = new System.Drawing.Point(15, 9);
            this.panelStepProgress.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.panelStepProgress.Name = "panelStepProgress";
            this.panelStepProgress.Size = new System.Drawing.Size(631, 413);
            this.panelStepProgress.TabIndex = 15;
            this.panelStepProgress.Visible = false;
            // 
            // tabLayCreating
            // 
            this.tabLayCreating.ColumnCount = 3;
            this.tabLayCreating.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tabLayCreating.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabLayCreating.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tabLayCreating.Controls.Add(this.progressBar, 1, 3);
            this.tabLayCreating.Controls.Add(this.lblStatus, 1, 4);
            this.tabLayCreating.Controls.Add(this.btnStart, 1, 2);
            this.tabLayCreating.Controls.Add(this.btnDetailsOrInterrupt, 2, 4);
            this.tabLayCreating.Controls.Add(this.lvReview, 1, 1);
            this.tabLayCreating.Controls.Add(this.lblCreatingSignature, 1, 0);
            this.tabLayCreating.Controls.Add(this.picCreating, 0, 0);
            this.tabLayCreating.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLayCreating.Location = new System.Drawing.Point(0, 0);
            this.tabLayCreating.Name = "tabLayCreating";
            this.tabLayCreating.RowCount = 7;
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tabLayCreating.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tabLayCreating.Size = new System.Drawing.Size(631, 413);
            this.tabLayCreating.TabIndex = 38;
            // 
            // progressBar
            // 
            this.tabLayCreating.SetColumnSpan(this.progressBar, 2);
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Location = new System.Drawing.Point(57, 346);
            this.progressBar.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.progressBar.Maximum = 7;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(571, 25);
            this.progressBar.TabIndex = 34;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.lblStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatus.ImageIndex = 4;
            this.lblStatus.ImageList = this.imglstSmallIcons;
            this.lblStatus.Location = new System.Drawing.Point(57, 384);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(216, 18);
            this.lblStatus.TabIndex = 27;
            this.lblStatus.Text = "     Status: Creating signature...";
            this.lblStatus.Visible = false;
            // 
            // imglstSmallIcons
            // 
            this.imglstSmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstSmallIcons.ImageStream")));
            this.imglstSmallIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstSmallIcons.Images.SetKeyName(0, "Success");
            this.imglstSmallIcons.Images.SetKeyName(1, "Warning");
            this.imglstSmallIcons.Images.SetKeyName(2, "Fail");
            this.imglstSmallIcons.Images.SetKeyName(3, "Start");
            this.imglstSmallIcons.Images.SetKeyName(4, "Unknown");
            // 
            // btnStart
            // 
            this.btnStart.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tabLayCreating.SetColumnSpan(this.btnStart, 2);
            this.btnStart.Location = new System.Drawing.Point(295, 311);
            this.btnStart.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(95, 25);
            this.btnStart.TabIndex = 37;
            this.btnStart.Text = "Sign";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnDetailsOrInterrupt
            // 
            this.btnDetailsOrInterrupt.Location = new System.Drawing.Point(533, 384);
            this.btnDetailsOrInterrupt.Name = "btnDetailsOrInterrupt";
            this.btnDetailsOrInterrupt.Size = new System.Drawing.Size(95, 26);
            this.btnDetailsOrInterrupt.TabIndex = 39;
            this.btnDetailsOrInterrupt.Text = "Details";
            this.btnDetailsOrInterrupt.UseVisualStyleBackColor = true;
            this.btnDetailsOrInterrupt.Visible = false;
            this.btnDetailsOrInterrupt.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // lvReview
            // 
            this.lvReview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPropName,
            this.colPropValue});
            this.tabLayCreating.SetColumnSpan(this.lvReview, 2);
            this.lvReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvReview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvReview.Location = new System.Drawing.Point(57, 57);
            this.lvReview.Name = "lvReview";
            this.lvReview.Size = new System.Drawing.Size(571, 241);
            this.lvReview.TabIndex = 38;
            this.lvReview.TabStop = false;
            this.lvReview.UseCompatibleStateImageBehavior = false;
            this.lvReview.View = System.Windows.Forms.View.Details;
            // 
            // colPropName
            // 
            this.colPropName.Tag = "colPropName";
            this.colPropName.Text = "Name";
            this.colPropName.Width = 100;
            // 
            // colPropValue
            // 
            this.colPropValue.Tag = "colPropValue";
            this.colPropValue.Text = "Value";
            this.colPropValue.Width = 100;
            // 
            // lblCreatingSignature
            // 
            this.lblCreatingSignature.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCreatingSignature.AutoSize = true;
            this.lblCreatingSignature.Font = new System.Drawing.Font("Tahoma", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.lblCreatingSignature.Location = new System.Drawing.Point(57, 26);
            this.lblCreatingSignature.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.lblCreatingSignature.Name = "lblCreatingSignature";
            this.lblCreatingSignature.Size = new System.Drawing.Size(121, 18);
            this.lblCreatingSignature.TabIndex = 37;
            this.lblCreatingSignature.Text = "CreatingSignature";
            this.lblCreatingSignature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCreating
            // 
            this.picCreating.Image = ((System.Drawing.Image)(resources.GetObject("picCreating.Image")));
            this.picCreating.Location = new System.Drawing.Point(3, 3);
            this.picCreating.Name = "picCreating";
            this.picCreating.Size = new System.Drawing.Size(48, 48);
            this.picCreating.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCreating.TabIndex = 26;
            this.picCreating.TabStop = false;
            // 
            // tableSelectCert
            // 
            this.tableSelectCert.ColumnCount = 2;
            this.tableSelectCert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableSelectCert.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableSelectCert.Controls.Add(this.picSelectCert, 0, 0);
            this.tableSelectCert.Controls.Add(this.labelSelectCertificate, 1, 0);
            this.tableSelectCert.Controls.Add(this.certListSign, 0, 1);
            this.tableSelectCert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableSelectCert.Location = new System.Drawing.Point(0, 0);
            this.tableSelectCert.Name = "tableSelectCert";
            this.tableSelectCert.RowCount = 2;
            this.tableSelectCert.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSelectCert.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableSelectCert.Size = new System.Drawing.Size(631, 413);
            this.tableSelectCert.TabIndex = 28;
            // 
            // picSelectCert
            // 
            this.picSelectCert.Image = ((System.Drawing.Image)(resources.GetObject("picSelectCert.Image")));
            this.picSelectCert.Location = new System.Drawing.Point(3, 3);
            this.picSelectCert.Name = "picSelectCert";
            this.picSelectCert.Size = new System.Drawing.Size(48, 48);
            this.picSelectCert.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSelectCert.TabIndex = 27;
            this.picSelectCert.TabStop = false;
            // 
            // labelSelectCertificate
            // 
            this.labelSelectCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSelectCertificate.AutoSize = true;
            this.labelSelectCertificate.Font = new System.Drawing.Font("Tahoma", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelSelectCertificate.Location = new System.Drawing.Point(59, 36);
            this.labelSelectCertificate.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelSelectCertificate.Name = "labelSelectCertificate";
            this.labelSelectCertificate.Size = new System.Drawing.Size(138, 18);
            this.labelSelectCertificate.TabIndex = 13;
            this.labelSelectCertificate.Text = "labelSelectCertificate";
            this.labelSelectCertificate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // certListSign
            // 
            this.certListSign.ButtonText = "Fill list";
            this.tableSelectCert.SetColumnSpan(this.certListSign, 2);
            this.certListSign.CurrentCert = null;
            this.certListSign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.certListSign.Location = new System.Drawing.Point(3, 64);
            this.certListSign.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.certListSign.Name = "certListSign";
            this.certListSign.Size = new System.Drawing.Size(625, 346);
            this.certListSign.StoreLocation = System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser;
            this.certListSign.StoreName = System.Security.Cryptography.X509Certificates.StoreName.My;
            this.certListSign.TabIndex = 28;
            this.certListSign.RefreshClicked += new System.EventHandler(this.certListSign_RefreshClicked);
            this.certListSign.SelectionChanged += new System.EventHandler(this.certListSign_SelectionChanged);
            this.certListSign.RefreshFinished += new System.EventHandler(this.certListSign_RefreshFinished);
            // 
            // panelStepSelectCert
            // 
            this.panelStepSelectCert.Controls.Add(this.tableSelectCert);
            this.panelStepSelectCert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStepSelectCert.Location = new System.Drawing.Point(15, 9);
            this.panelStepSelectCert.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.panelStepSelectCert.Name = "panelStepSelectCert";
            this.panelStepSelectCert.Size = new System.Drawing.Size(631, 413);
            this.panelStepSelectCert.TabIndex = 15;
            this.panelStepSelectCert.Visible = false;
            // 
            // imglstPropsSmall
            // 
            this.imglstPropsSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstPropsSmall.ImageStream")));
            this.imglstPropsSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstPropsSmall.Images.SetKeyName(0, "ReadWrite");
            this.imglstPropsSmall.Images.SetKeyName(1, "ReadOnly");
            // 
            // tableLayoutButtons
            // 
            this.tableLayoutButtons.AutoSize = true;
            this.tableLayoutButtons.ColumnCount = 4;
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutButtons.Controls.Add(this.btnCancel, 3, 0);
            this.tableLayoutButtons.Controls.Add(this.btnNext, 2, 0);
            this.tableLayoutButtons.Controls.Add(this.btnBack, 1, 0);
            this.tableLayoutButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutButtons.Location = new System.Drawing.Point(0, 10);
            this.tableLayoutButtons.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutButtons.Name = "tableLayoutButtons";
            this.tableLayoutButtons.RowCount = 1;
            this.tableLayoutButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutButtons.Size = new System.Drawing.Size(631, 31);
            this.tableLayoutButtons.TabIndex = 16;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.Location = new System.Drawing.Point(533, 3);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnNext.Location = new System.Drawing.Point(412, 3);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(95, 25);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "&Next >>";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnBack.Location = new System.Drawing.Point(311, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(95, 25);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "<< &Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.AutoSize = true;
            this.panelButtons.Controls.Add(this.tableLayoutButtons);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(15, 422);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.panelButtons.Size = new System.Drawing.Size(631, 51);
            this.panelButtons.TabIndex = 17;
            // 
            // frmSigningWizard
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(661, 473);
            this.Controls.Add(this.panelStepProgress);
            this.Controls.Add(this.panelStepSigType);
            this.Controls.Add(this.panelStepTimestamp);
            this.Controls.Add(this.panelStepSelectCert);
            this.Controls.Add(this.panelButtons);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("simatokenicon")));
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.Name = "frmSigningWizard";
            this.Padding = new System.Windows.Forms.Padding(15, 9, 15, 0);
            this.ShowInTaskbar = false;
            this.Text = "frmSigningWizard";
            this.panelStepTimestamp.ResumeLayout(false);
            this.tableTimestamp.ResumeLayout(false);
            this.tableTimestamp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTimestamp)).EndInit();
            this.tableSigType.ResumeLayout(false);
            this.tableSigType.PerformLayout();
            this.grpSigLevel.ResumeLayout(false);
            this.grpSigLevel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picType)).EndInit();
            this.panelStepSigType.ResumeLayout(false);
            this.panelStepProgress.ResumeLayout(false);
            this.tabLayCreating.ResumeLayout(false);
            this.tabLayCreating.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCreating)).EndInit();
            this.tableSelectCert.ResumeLayout(false);
            this.tableSelectCert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectCert)).EndInit();
            this.panelStepSelectCert.ResumeLayout(false);
            this.tableLayoutButtons.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelStepSigType;
        private System.Windows.Forms.GroupBox grpSigType;
        private System.Windows.Forms.Label labelSignatureType;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Panel panelStepSelectCert;
        private System.Windows.Forms.Panel panelStepProgress;
        private System.Windows.Forms.Label labelSelectCertificate;
        private System.Windows.Forms.ToolTip ttip;
        private System.Windows.Forms.ImageList imglstSmallIcons;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.PictureBox picCreating;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblCreatingSignature;
        private System.Windows.Forms.PictureBox picSelectCert;
        private System.Windows.Forms.PictureBox picType;
        private System.Windows.Forms.ImageList imglstPropsSmall;
        private System.Windows.Forms.TableLayoutPanel tableLayoutButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.TableLayoutPanel tableSigType;
        private System.Windows.Forms.TableLayoutPanel tableSelectCert;
        private System.Windows.Forms.TableLayoutPanel tabLayCreating;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panelStepTimestamp;
        private System.Windows.Forms.TableLayoutPanel tableTimestamp;
        private System.Windows.Forms.PictureBox picTimestamp;
        private System.Windows.Forms.Label lblTimestampOptions;
        private EditableListView lvSigProps;
        private System.Windows.Forms.GroupBox grpSigLevel;
        private System.Windows.Forms.RadioButton rbVerified;
        private System.Windows.Forms.RadioButton rbTimestamped;
        private System.Windows.Forms.RadioButton rbBasic;
        private DorreTor.eDoc.CertificateList certListSign;
        private DorreTor.eDoc.CertificateList certListTsa;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ListView lvReview;
        private System.Windows.Forms.ColumnHeader colPropName;
        private System.Windows.Forms.ColumnHeader colPropValue;
        private System.Windows.Forms.Button btnDetailsOrInterrupt;
        private System.Windows.Forms.Label lblSigProperties;
    }
}
