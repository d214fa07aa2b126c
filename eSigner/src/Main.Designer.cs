namespace eSigner
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.miDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpenDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.miSaveDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.imzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miResign = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerifySignature = new System.Windows.Forms.ToolStripMenuItem();
            this.miEncrypt = new System.Windows.Forms.ToolStripMenuItem();
            this.miOK = new System.Windows.Forms.ToolStripMenuItem();
            this.miCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miSignParameters = new System.Windows.Forms.ToolStripMenuItem();
            this.miEncCertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllcertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.köməkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.sbNewDocument = new System.Windows.Forms.ToolStripButton();
            this.sbVerify = new System.Windows.Forms.ToolStripButton();
            this.sbSave = new System.Windows.Forms.ToolStripButton();
            this.sbCopyDoc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.sbAddFile = new System.Windows.Forms.ToolStripButton();
            this.sbDeleteFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.sbSign = new System.Windows.Forms.ToolStripButton();
            this.sbEncrypt = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.sbVerifySignature = new System.Windows.Forms.ToolStripButton();
            this.sbOK = new System.Windows.Forms.ToolStripButton();
            this.sbCancel = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gDocument = new System.Windows.Forms.DataGridView();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.gSignatures = new System.Windows.Forms.DataGridView();
            this.image = new System.Windows.Forms.DataGridViewImageColumn();
            this.signer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.issuer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.signtime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeStamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status_text = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imzanınXassələriToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sertifikataBaxmaqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiSaveCertificate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiErrorProtocol = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.prgr = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.prbStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.bgwVerifyDoc = new System.ComponentModel.BackgroundWorker();
            this.bgwSign = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gDocument)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gSignatures)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDocuments,
            this.imzaToolStripMenuItem,
            this.köməkToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(874, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // miDocuments
            // 
            this.miDocuments.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewDocument,
            this.miOpenDocument,
            this.miSaveDocument,
            this.miCopyDoc,
            this.toolStripSeparator1,
            this.miAddFile,
            this.miDeleteFile,
            this.toolStripMenuItem1,
            this.miExit,
            this.toolStripMenuItem2});
            this.miDocuments.Name = "miDocuments";
            this.miDocuments.Size = new System.Drawing.Size(70, 20);
            this.miDocuments.Text = "eSənədlər";
            // 
            // miNewDocument
            // 
            this.miNewDocument.Image = global::eSigner.Properties.Resources.file;
            this.miNewDocument.Name = "miNewDocument";
            this.miNewDocument.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.miNewDocument.Size = new System.Drawing.Size(210, 22);
            this.miNewDocument.Text = "Yeni sənəd";
            this.miNewDocument.Click += new System.EventHandler(this.miNeüDocument_Click);
            // 
            // miOpenDocument
            // 
            this.miOpenDocument.Image = ((System.Drawing.Image)(resources.GetObject("miOpenDocument.Image")));
            this.miOpenDocument.Name = "miOpenDocument";
            this.miOpenDocument.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.miOpenDocument.Size = new System.Drawing.Size(210, 22);
            this.miOpenDocument.Text = "Sənədi açmaq";
            this.miOpenDocument.Click += new System.EventHandler(this.miOpenDocument_Click);
            // 
            // miSaveDocument
            // 
            this.miSaveDocument.Image = ((System.Drawing.Image)(resources.GetObject("miSaveDocument.Image")));
            this.miSaveDocument.Name = "miSaveDocument";
            this.miSaveDocument.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.miSaveDocument.Size = new System.Drawing.Size(210, 22);
            this.miSaveDocument.Text = "Yadda saxlamaq";
            this.miSaveDocument.Click += new System.EventHandler(this.miSaveDocument_Click);
            // 
            // miCopyDoc
            // 
            this.miCopyDoc.Image = ((System.Drawing.Image)(resources.GetObject("miCopyDoc.Image")));
            this.miCopyDoc.Name = "miCopyDoc";
            this.miCopyDoc.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.miCopyDoc.Size = new System.Drawing.Size(210, 22);
            this.miCopyDoc.Text = "İxrac et";
            this.miCopyDoc.Click += new System.EventHandler(this.miCopyDoc_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(207, 6);
            // 
            // miAddFile
            // 
            this.miAddFile.Image = ((System.Drawing.Image)(resources.GetObject("miAddFile.Image")));
            this.miAddFile.Name = "miAddFile";
            this.miAddFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.miAddFile.Size = new System.Drawing.Size(210, 22);
            this.miAddFile.Text = "Fayl əlavə etmək";
            this.miAddFile.Click += new System.EventHandler(this.miAddFile_Click);
            // 
            // miDeleteFile
            // 
            this.miDeleteFile.Image = ((System.Drawing.Image)(resources.GetObject("miDeleteFile.Image")));
            this.miDeleteFile.Name = "miDeleteFile";
            this.miDeleteFile.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.miDeleteFile.Size = new System.Drawing.Size(210, 22);
            this.miDeleteFile.Text = "Faylı silmək";
            this.miDeleteFile.Click += new System.EventHandler(this.miDeleteFile_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(207, 6);
            // 
            // miExit
            // 
            this.miExit.Image = global::eSigner.Properties.Resources.cancel;
            this.miExit.Name = "miExit";
            this.miExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.miExit.Size = new System.Drawing.Size(210, 22);
            this.miExit.Text = "Çıxış";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(207, 6);
            // 
            // imzaToolStripMenuItem
            // 
            this.imzaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miResign,
            this.miVerifySignature,
            this.miEncrypt,
            this.miOK,
            this.miCancel,
            this.toolStripSeparator2,
            this.miSignParameters,
            this.miEncCertificates,
            this.miAllcertificates,
            this.testToolStripMenuItem});
            this.imzaToolStripMenuItem.Name = "imzaToolStripMenuItem";
            this.imzaToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.imzaToolStripMenuItem.Text = "eİmza";
            // 
            // miResign
            // 
            this.miResign.Image = ((System.Drawing.Image)(resources.GetObject("miResign.Image")));
            this.miResign.Name = "miResign";
            this.miResign.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.miResign.Size = new System.Drawing.Size(265, 22);
            this.miResign.Text = "İmzalamaq";
            this.miResign.Click += new System.EventHandler(this.miResign_Click);
            // 
            // miVerifySignature
            // 
            this.miVerifySignature.Image = global::eSigner.Properties.Resources.verify;
            this.miVerifySignature.Name = "miVerifySignature";
            this.miVerifySignature.Size = new System.Drawing.Size(265, 22);
            this.miVerifySignature.Text = "İmzanı yoxlamaq";
            this.miVerifySignature.Click += new System.EventHandler(this.miVerifySignature_Click);
            // 
            // miEncrypt
            // 
            this.miEncrypt.Image = ((System.Drawing.Image)(resources.GetObject("miEncrypt.Image")));
            this.miEncrypt.Name = "miEncrypt";
            this.miEncrypt.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.miEncrypt.Size = new System.Drawing.Size(265, 22);
            this.miEncrypt.Text = "Şifrləmək";
            this.miEncrypt.Click += new System.EventHandler(this.miEncrypt_Click_1);
            // 
            // miOK
            // 
            this.miOK.Image = global::eSigner.Properties.Resources._1316587975_Thumbs_Up;
            this.miOK.Name = "miOK";
            this.miOK.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.miOK.Size = new System.Drawing.Size(265, 22);
            this.miOK.Text = "Əməliyyatı tamamlamaq";
            // 
            // miCancel
            // 
            this.miCancel.Image = global::eSigner.Properties.Resources._1316588130_button_cancel;
            this.miCancel.Name = "miCancel";
            this.miCancel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.miCancel.Size = new System.Drawing.Size(265, 22);
            this.miCancel.Text = "Əməliyyatdan imtina";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(262, 6);
            // 
            // miSignParameters
            // 
            this.miSignParameters.Image = global::eSigner.Properties.Resources.tools;
            this.miSignParameters.Name = "miSignParameters";
            this.miSignParameters.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.miSignParameters.Size = new System.Drawing.Size(265, 22);
            this.miSignParameters.Text = "İmza parametrləri";
            this.miSignParameters.Click += new System.EventHandler(this.miSignParameters_Click);
            // 
            // miEncCertificates
            // 
            this.miEncCertificates.Image = global::eSigner.Properties.Resources.cert;
            this.miEncCertificates.Name = "miEncCertificates";
            this.miEncCertificates.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.miEncCertificates.Size = new System.Drawing.Size(265, 22);
            this.miEncCertificates.Text = "Şifrləmə sertifikatları siyahısı";
            this.miEncCertificates.Click += new System.EventHandler(this.miEncCertificates_Click);
            // 
            // miAllcertificates
            // 
            this.miAllcertificates.Name = "miAllcertificates";
            this.miAllcertificates.Size = new System.Drawing.Size(265, 22);
            this.miAllcertificates.Text = "Kompüterdə olan bütün sertifikatlar";
            this.miAllcertificates.Click += new System.EventHandler(this.miAllcertificates_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
            this.testToolStripMenuItem.Text = "test";
            this.testToolStripMenuItem.Visible = false;
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // köməkToolStripMenuItem
            // 
            this.köməkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelp,
            this.miAbout});
            this.köməkToolStripMenuItem.Name = "köməkToolStripMenuItem";
            this.köməkToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.köməkToolStripMenuItem.Text = "Kömək";
            // 
            // miHelp
            // 
            this.miHelp.Image = global::eSigner.Properties.Resources.help;
            this.miHelp.Name = "miHelp";
            this.miHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.miHelp.Size = new System.Drawing.Size(130, 22);
            this.miHelp.Text = "Kömək";
            this.miHelp.Click += new System.EventHandler(this.miHelp_Click);
            // 
            // miAbout
            // 
            this.miAbout.Image = global::eSigner.Properties.Resources.about;
            this.miAbout.Name = "miAbout";
            this.miAbout.Size = new System.Drawing.Size(130, 22);
            this.miAbout.Text = "Haqqında";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbNewDocument,
            this.sbVerify,
            this.sbSave,
            this.sbCopyDoc,
            this.toolStripSeparator3,
            this.sbAddFile,
            this.sbDeleteFile,
            this.toolStripSeparator4,
            this.sbSign,
            this.sbEncrypt,
            this.toolStripSeparator5,
            this.sbVerifySignature,
            this.sbOK,
            this.sbCancel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(874, 54);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // sbNewDocument
            // 
            this.sbNewDocument.Image = ((System.Drawing.Image)(resources.GetObject("sbNewDocument.Image")));
            this.sbNewDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbNewDocument.Name = "sbNewDocument";
            this.sbNewDocument.Size = new System.Drawing.Size(67, 51);
            this.sbNewDocument.Text = "Yeni sənəd";
            this.sbNewDocument.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbNewDocument.ToolTipText = "Yeni sənəd\\Düzəliş";
            this.sbNewDocument.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // sbVerify
            // 
            this.sbVerify.Image = ((System.Drawing.Image)(resources.GetObject("sbVerify.Image")));
            this.sbVerify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbVerify.Name = "sbVerify";
            this.sbVerify.Size = new System.Drawing.Size(85, 51);
            this.sbVerify.Text = "Sənədi açmaq";
            this.sbVerify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbVerify.ToolTipText = "Sənədi açmaq(yoxlamaq)";
            this.sbVerify.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // sbSave
            // 
            this.sbSave.Image = ((System.Drawing.Image)(resources.GetObject("sbSave.Image")));
            this.sbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbSave.Name = "sbSave";
            this.sbSave.Size = new System.Drawing.Size(95, 51);
            this.sbSave.Text = "Yadda saxlamaq";
            this.sbSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbSave.Click += new System.EventHandler(this.sbSave_Click);
            // 
            // sbCopyDoc
            // 
            this.sbCopyDoc.Image = ((System.Drawing.Image)(resources.GetObject("sbCopyDoc.Image")));
            this.sbCopyDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbCopyDoc.Name = "sbCopyDoc";
            this.sbCopyDoc.Size = new System.Drawing.Size(78, 51);
            this.sbCopyDoc.Text = "     İxrac et     ";
            this.sbCopyDoc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbCopyDoc.Click += new System.EventHandler(this.sbCopyDoc_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 54);
            // 
            // sbAddFile
            // 
            this.sbAddFile.Image = ((System.Drawing.Image)(resources.GetObject("sbAddFile.Image")));
            this.sbAddFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbAddFile.Name = "sbAddFile";
            this.sbAddFile.Size = new System.Drawing.Size(98, 51);
            this.sbAddFile.Text = "Fayl əlavə etmək";
            this.sbAddFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbAddFile.ToolTipText = "Faylı sənədə əlavə etmək";
            this.sbAddFile.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // sbDeleteFile
            // 
            this.sbDeleteFile.Image = ((System.Drawing.Image)(resources.GetObject("sbDeleteFile.Image")));
            this.sbDeleteFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbDeleteFile.Name = "sbDeleteFile";
            this.sbDeleteFile.Size = new System.Drawing.Size(72, 51);
            this.sbDeleteFile.Text = "Faylı silmək";
            this.sbDeleteFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbDeleteFile.ToolTipText = "Faylı sənəddən çıxarmaq";
            this.sbDeleteFile.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 54);
            // 
            // sbSign
            // 
            this.sbSign.Image = ((System.Drawing.Image)(resources.GetObject("sbSign.Image")));
            this.sbSign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbSign.Name = "sbSign";
            this.sbSign.Size = new System.Drawing.Size(69, 51);
            this.sbSign.Text = "İmzalamaq";
            this.sbSign.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbSign.ToolTipText = "Sənədə imza əlavə etmək";
            this.sbSign.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // sbEncrypt
            // 
            this.sbEncrypt.Image = ((System.Drawing.Image)(resources.GetObject("sbEncrypt.Image")));
            this.sbEncrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbEncrypt.Name = "sbEncrypt";
            this.sbEncrypt.Size = new System.Drawing.Size(60, 51);
            this.sbEncrypt.Text = "Şifrləmək";
            this.sbEncrypt.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbEncrypt.ToolTipText = "Şifrləmək";
            this.sbEncrypt.Click += new System.EventHandler(this.sbEncrypt_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 54);
            // 
            // sbVerifySignature
            // 
            this.sbVerifySignature.Image = global::eSigner.Properties.Resources.verify;
            this.sbVerifySignature.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbVerifySignature.Name = "sbVerifySignature";
            this.sbVerifySignature.Size = new System.Drawing.Size(100, 51);
            this.sbVerifySignature.Text = "İmzanı yoxlamaq";
            this.sbVerifySignature.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.sbVerifySignature.Click += new System.EventHandler(this.sbVerifySignature_Click);
            // 
            // sbOK
            // 
            this.sbOK.Image = ((System.Drawing.Image)(resources.GetObject("sbOK.Image")));
            this.sbOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbOK.Name = "sbOK";
            this.sbOK.Size = new System.Drawing.Size(59, 51);
            this.sbOK.Text = "OK";
            this.sbOK.ToolTipText = "Əməliyyatı tamamlamaq";
            this.sbOK.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // sbCancel
            // 
            this.sbCancel.Image = ((System.Drawing.Image)(resources.GetObject("sbCancel.Image")));
            this.sbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Size = new System.Drawing.Size(77, 36);
            this.sbCancel.Text = "İmtina";
            this.sbCancel.Click += new System.EventHandler(this.sbCancel_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gDocument);
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(5);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gSignatures);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(5);
            this.splitContainer1.Size = new System.Drawing.Size(874, 386);
            this.splitContainer1.SplitterDistance = 229;
            this.splitContainer1.SplitterWidth = 7;
            this.splitContainer1.TabIndex = 8;
            // 
            // gDocument
            // 
            this.gDocument.AllowDrop = true;
            this.gDocument.AllowUserToAddRows = false;
            this.gDocument.AllowUserToDeleteRows = false;
            this.gDocument.AllowUserToResizeRows = false;
            this.gDocument.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gDocument.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gDocument.ColumnHeadersHeight = 26;
            this.gDocument.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gDocument.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.fileName,
            this.size});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gDocument.DefaultCellStyle = dataGridViewCellStyle2;
            this.gDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gDocument.Location = new System.Drawing.Point(5, 35);
            this.gDocument.Margin = new System.Windows.Forms.Padding(2);
            this.gDocument.Name = "gDocument";
            this.gDocument.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gDocument.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gDocument.RowHeadersVisible = false;
            this.gDocument.RowTemplate.Height = 24;
            this.gDocument.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gDocument.ShowEditingIcon = false;
            this.gDocument.Size = new System.Drawing.Size(864, 189);
            this.gDocument.TabIndex = 10;
            this.gDocument.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gDocument_CellDoubleClick);
            this.gDocument.Click += new System.EventHandler(this.gDocument_Click);
            this.gDocument.DragDrop += new System.Windows.Forms.DragEventHandler(this.gDocument_DragDrop);
            this.gDocument.DragEnter += new System.Windows.Forms.DragEventHandler(this.gDocument_DragEnter);
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            this.name.HeaderText = "Fayllın tam adı";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.name.Visible = false;
            this.name.Width = 500;
            // 
            // fileName
            // 
            this.fileName.DataPropertyName = "fileName";
            this.fileName.HeaderText = "Faylın adı";
            this.fileName.Name = "fileName";
            this.fileName.ReadOnly = true;
            this.fileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // size
            // 
            this.size.DataPropertyName = "size";
            this.size.HeaderText = "Ölçüsü(KB)";
            this.size.Name = "size";
            this.size.ReadOnly = true;
            this.size.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.size.Width = 150;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(864, 30);
            this.panel2.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(229, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sənədə daxil olan fayllar";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gSignatures
            // 
            this.gSignatures.AllowUserToAddRows = false;
            this.gSignatures.AllowUserToDeleteRows = false;
            this.gSignatures.AllowUserToResizeRows = false;
            this.gSignatures.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gSignatures.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gSignatures.ColumnHeadersHeight = 26;
            this.gSignatures.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gSignatures.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.image,
            this.signer,
            this.issuer,
            this.signtime,
            this.status,
            this.cert,
            this.timeStamp,
            this.status_text});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gSignatures.DefaultCellStyle = dataGridViewCellStyle5;
            this.gSignatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gSignatures.Location = new System.Drawing.Point(5, 35);
            this.gSignatures.Margin = new System.Windows.Forms.Padding(2);
            this.gSignatures.MultiSelect = false;
            this.gSignatures.Name = "gSignatures";
            this.gSignatures.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gSignatures.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gSignatures.RowHeadersVisible = false;
            this.gSignatures.RowTemplate.Height = 24;
            this.gSignatures.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gSignatures.ShowEditingIcon = false;
            this.gSignatures.Size = new System.Drawing.Size(864, 110);
            this.gSignatures.TabIndex = 9;
            this.gSignatures.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gSignatures_CellClick);
            this.gSignatures.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gSignatures_CellDoubleClick);
            this.gSignatures.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gSignatures_DataError);
            // 
            // image
            // 
            this.image.DataPropertyName = "image";
            this.image.HeaderText = "Status";
            this.image.Name = "image";
            this.image.ReadOnly = true;
            this.image.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.image.Width = 50;
            // 
            // signer
            // 
            this.signer.DataPropertyName = "signer";
            this.signer.HeaderText = "İmza sahibi";
            this.signer.Name = "signer";
            this.signer.ReadOnly = true;
            this.signer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.signer.Width = 250;
            // 
            // issuer
            // 
            this.issuer.DataPropertyName = "issuer";
            this.issuer.HeaderText = "Sertifikasiya mərkəzi";
            this.issuer.Name = "issuer";
            this.issuer.ReadOnly = true;
            this.issuer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.issuer.Width = 250;
            // 
            // signtime
            // 
            this.signtime.DataPropertyName = "signtime";
            this.signtime.HeaderText = "İmzalama tarixi";
            this.signtime.Name = "signtime";
            this.signtime.ReadOnly = true;
            this.signtime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.signtime.Width = 150;
            // 
            // status
            // 
            this.status.DataPropertyName = "status";
            this.status.HeaderText = "İmzanın statusu";
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.status.Visible = false;
            this.status.Width = 250;
            // 
            // cert
            // 
            this.cert.DataPropertyName = "cert";
            this.cert.HeaderText = "cert";
            this.cert.Name = "cert";
            this.cert.ReadOnly = true;
            this.cert.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cert.Visible = false;
            // 
            // timeStamp
            // 
            this.timeStamp.DataPropertyName = "timeStamp";
            this.timeStamp.HeaderText = "Vaxt möhürü";
            this.timeStamp.Name = "timeStamp";
            this.timeStamp.ReadOnly = true;
            this.timeStamp.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // status_text
            // 
            this.status_text.DataPropertyName = "status_text";
            this.status_text.HeaderText = "status_text";
            this.status_text.MinimumWidth = 100;
            this.status_text.Name = "status_text";
            this.status_text.ReadOnly = true;
            this.status_text.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.status_text.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(864, 30);
            this.panel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(254, 30);
            this.label2.TabIndex = 1;
            this.label2.Text = "Sənədə əlavə olunmuş imzalar";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imzanınXassələriToolStripMenuItem,
            this.sertifikataBaxmaqToolStripMenuItem,
            this.cmiSaveCertificate,
            this.cmiErrorProtocol});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(211, 92);
            // 
            // imzanınXassələriToolStripMenuItem
            // 
            this.imzanınXassələriToolStripMenuItem.Name = "imzanınXassələriToolStripMenuItem";
            this.imzanınXassələriToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.imzanınXassələriToolStripMenuItem.Text = "İmzanın xüsusiyyətləri";
            this.imzanınXassələriToolStripMenuItem.Click += new System.EventHandler(this.imzanınXassələriToolStripMenuItem_Click);
            // 
            // sertifikataBaxmaqToolStripMenuItem
            // 
            this.sertifikataBaxmaqToolStripMenuItem.Name = "sertifikataBaxmaqToolStripMenuItem";
            this.sertifikataBaxmaqToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.sertifikataBaxmaqToolStripMenuItem.Text = "Sertifikata baxmaq";
            this.sertifikataBaxmaqToolStripMenuItem.Click += new System.EventHandler(this.sertifikataBaxmaqToolStripMenuItem_Click);
            // 
            // cmiSaveCertificate
            // 
            this.cmiSaveCertificate.Name = "cmiSaveCertificate";
            this.cmiSaveCertificate.Size = new System.Drawing.Size(210, 22);
            this.cmiSaveCertificate.Text = "Sertifikatı yadda saxlamaq";
            this.cmiSaveCertificate.Click += new System.EventHandler(this.cmiSaveCertificate_Click);
            // 
            // cmiErrorProtocol
            // 
            this.cmiErrorProtocol.Name = "cmiErrorProtocol";
            this.cmiErrorProtocol.Size = new System.Drawing.Size(210, 22);
            this.cmiErrorProtocol.Text = "Xətalar protokolu";
            this.cmiErrorProtocol.Visible = false;
            this.cmiErrorProtocol.Click += new System.EventHandler(this.cmiErrorProtocol_Click);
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
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.prgr,
            this.toolStripStatusLabel1,
            this.lbstatus,
            this.prbStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 464);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.statusStrip1.Size = new System.Drawing.Size(874, 22);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // prgr
            // 
            this.prgr.MarqueeAnimationSpeed = 0;
            this.prgr.Name = "prgr";
            this.prgr.Size = new System.Drawing.Size(50, 16);
            this.prgr.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(93, 17);
            this.toolStripStatusLabel1.Text = "Sənədin statusu:";
            // 
            // lbstatus
            // 
            this.lbstatus.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lbstatus.Name = "lbstatus";
            this.lbstatus.Size = new System.Drawing.Size(117, 17);
            this.lbstatus.Text = "toolStripStatusLabel2";
            // 
            // prbStatus
            // 
            this.prbStatus.MarqueeAnimationSpeed = 50;
            this.prbStatus.Name = "prbStatus";
            this.prbStatus.Size = new System.Drawing.Size(150, 16);
            this.prbStatus.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.splitContainer1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 78);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(874, 386);
            this.panel3.TabIndex = 12;
            // 
            // bgwVerifyDoc
            // 
            this.bgwVerifyDoc.WorkerReportsProgress = true;
            this.bgwVerifyDoc.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwVerifyDoc_DoWork);
            this.bgwVerifyDoc.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwVerifyDoc_ProgressChanged);
            this.bgwVerifyDoc.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwVerifyDoc_RunWorkerCompleted);
            // 
            // bgwSign
            // 
            this.bgwSign.WorkerReportsProgress = true;
            this.bgwSign.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSign_DoWork);
            this.bgwSign.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSign_ProgressChanged);
            this.bgwSign.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSign_RunWorkerCompleted);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(874, 486);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(700, 525);
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Signer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Load += new System.EventHandler(this.Main_Load);
            this.Shown += new System.EventHandler(this.Main_Shown);
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gDocument)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gSignatures)).EndInit();
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miDocuments;
        private System.Windows.Forms.ToolStripMenuItem miNewDocument;
        private System.Windows.Forms.ToolStripMenuItem miAddFile;
        private System.Windows.Forms.ToolStripMenuItem miDeleteFile;
        private System.Windows.Forms.ToolStripMenuItem miSaveDocument;
        private System.Windows.Forms.ToolStripMenuItem imzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miSignParameters;
        private System.Windows.Forms.ToolStripMenuItem köməkToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton sbNewDocument;
        private System.Windows.Forms.ToolStripButton sbAddFile;
        private System.Windows.Forms.ToolStripButton sbDeleteFile;
        private System.Windows.Forms.ToolStripButton sbSign;
        private System.Windows.Forms.ToolStripButton sbVerify;
        private System.Windows.Forms.ToolStripMenuItem miOpenDocument;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView gDocument;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView gSignatures;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miResign;
        private System.Windows.Forms.ToolStripButton sbOK;
        private System.Windows.Forms.ToolStripButton sbCancel;
        private System.Windows.Forms.ToolStripMenuItem miAbout;
        private System.Windows.Forms.ToolStripMenuItem miOK;
        private System.Windows.Forms.ToolStripMenuItem miCancel;
        private System.Windows.Forms.ToolStripButton sbSave;
        private System.Windows.Forms.ToolStripButton sbEncrypt;
        private System.Windows.Forms.ToolStripMenuItem miEncrypt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miEncCertificates;
        private System.Windows.Forms.ToolStripMenuItem miCopyDoc;
        private System.Windows.Forms.ToolStripButton sbCopyDoc;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cmiSaveCertificate;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem miAllcertificates;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmiErrorProtocol;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar prgr;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel lbstatus;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripButton sbVerifySignature;
        private System.Windows.Forms.ToolStripMenuItem miVerifySignature;
        private System.Windows.Forms.ToolStripProgressBar prbStatus;
        private System.ComponentModel.BackgroundWorker bgwVerifyDoc;
        private System.ComponentModel.BackgroundWorker bgwSign;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem imzanınXassələriToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sertifikataBaxmaqToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn size;
        private System.Windows.Forms.DataGridViewImageColumn image;
        private System.Windows.Forms.DataGridViewTextBoxColumn signer;
        private System.Windows.Forms.DataGridViewTextBoxColumn issuer;
        private System.Windows.Forms.DataGridViewTextBoxColumn signtime;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn cert;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeStamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn status_text;
    }
}
