/*
 * Main window of a desktop app that creates, opens, saves, signs and verifies container documents
 * held in the shared Globals.EDocument, showing their files, signatures and metadata properties in
 * three list views. Opening, saving and extracting run on a worker thread that is handed, with its
 * argument, to the modal frmProgress dialog through ShowProgress; the workers reach the UI through
 * InvokeVoid or Invoke and close the dialog through HideProgress. After most state changes
 * EnableButtons recomputes which commands are available, and it does nothing while m_Loading is
 * set. Window bounds and the last-used folders are read from Settings at construction and written
 * back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

using DorreTor.eDocLib;
using log4net;
using DorreTor.eDoc.Properties;

namespace DorreTor.eDoc
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region Private fields

		/// <summary>
		/// Path the current document was opened from or last saved to. The empty string means "not
		/// saved yet": GetFileSaveFilename and the Save As rule in EnableButtons compare against ""
		/// and not null, and ClearAll in the constructor makes sure it is "" from the start.
		/// </summary>
		private string			 m_DocumentFilename = null;		// filename of just loaded document

		/// <summary>
		/// Maps a template id to the full path of a local .edot file. FillMenuWithTemplatesNames
		/// fills it, and ResolveTemplate checks it first when an opened document names a template.
		/// If two files share an id, the later one scanned replaces the earlier entry.
		/// </summary>
		private Dictionary<string, string>	m_KnownTemplates	= new Dictionary<string, string>();

		/// <summary>
		/// Last folders used by the open/save dialogs, the add-files dialog and the extract folder
		/// picker. They are loaded in GetDynamicSettings and saved in SaveSettings. When one is
		/// empty or no longer exists, each dialog falls back to the user's Personal folder.
		/// </summary>
		private string			m_EdocumentOpenSaveFolder = null;
		private string			m_AddFilesFolder = null;
		private string			m_DocumentsExtractLocation = null;

		/// <summary>
		/// While true, EnableButtons returns at once, so a rebuild of the document in CreateEDOC or
		/// OpenAsync does not read half-built state. Both methods clear it in their finally blocks.
		/// </summary>
		private bool			m_Loading = false;				// if TRUE than we are loading some edoc
								
		/// <summary>
		/// With DIALOG_TYPE_SAVE, GetFileSaveFilename reuses m_DocumentFilename without a dialog
		/// when one is known. With DIALOG_TYPE_SAVE_AS, the dialog is shown every time, prefilled
		/// with the current name.
		/// </summary>
		private const int		DIALOG_TYPE_SAVE		= 0;	// use stored filename
		private const int		DIALOG_TYPE_SAVE_AS		= 1;	// create new save macro filename

		private const int		DO_NOT_CHECK_OBJECT		= 1;

		#endregion

		#region Windows Forms Designer

		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel DocumentStatus;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.OpenFileDialog ofdOpenEDOC;
		private System.Windows.Forms.ImageList imglstSigSmall;
		private System.Windows.Forms.ImageList imglstSigLarge;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuNewDocument;
		private System.Windows.Forms.ToolStripMenuItem mnuOpenDocument;
		private System.Windows.Forms.ToolStripMenuItem mnuSaveDocument;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;

		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;
		private System.Windows.Forms.ToolStrip toolBar;
		private System.Windows.Forms.ToolStripButton toolstrip_OpenEDoc;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ImageList imglstMisc;
		private System.Windows.Forms.ToolStripMenuItem mnuAddFiles;
		private System.Windows.Forms.ImageList imgLstFilesSmall;
		private System.Windows.Forms.ImageList imgLstFilesLarge;
		private System.Windows.Forms.SaveFileDialog ofdSaveEDOC;
		private System.Windows.Forms.ToolStripSplitButton toolstrip_NewEDoc;
		private System.Windows.Forms.ToolStripMenuItem mnuCreateDefault;
		private System.Windows.Forms.ToolStripButton toolstrip_Sign;
		private System.Windows.Forms.ToolStripButton toolstrip_Verify;
		private System.Windows.Forms.ToolStripButton toolstrip_AddFile;
		private System.Windows.Forms.TabPage tabPage2;
		/// <summary>
		/// Property grid whose BeginEdit and EndEdit events decide which rows may be edited and
		/// write edited values into the document's metadata.
		/// </summary>
		private EditableListView lvDocProperties;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private FullColumnListView lvwSignatures;
		private System.Windows.Forms.ColumnHeader colSigner;
		private System.Windows.Forms.ColumnHeader colVerification;
		private System.Windows.Forms.ColumnHeader colTimestamp;
		private System.Windows.Forms.ToolStrip toolStripSigListMode;
		private System.Windows.Forms.ToolStripButton tsbtnSignatureIcons;
		private System.Windows.Forms.ToolStripButton tsbtnSignaturesDetails;
		private System.Windows.Forms.ToolStripLabel tsbtnSignaturesInformationLabel;
		private System.Windows.Forms.ToolStrip toolStripFileListMode;
		private System.Windows.Forms.ToolStripButton tsbtnFileIcons;
		private System.Windows.Forms.ToolStripButton tsbtnFileDetails;
		private System.Windows.Forms.ToolStripLabel tsbtnFileInformationLabel;
		private FullColumnListView lvwFiles;
		private System.Windows.Forms.ColumnHeader colFileName;
		private System.Windows.Forms.ColumnHeader colFileSize;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.ToolStripMenuItem mnuSignature;
		private System.Windows.Forms.ToolStripMenuItem mnuSign;
		private System.Windows.Forms.ToolStripMenuItem mnuVerify;
		private System.Windows.Forms.ToolStripMenuItem mnuReport;
		private System.Windows.Forms.ImageList imglstPropsSmall;
		private System.Windows.Forms.Panel panelFillMainWin;
		private System.Windows.Forms.ToolStripMenuItem mnuExtractFiles;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolStripButton toolstrip_ExtractFilesButton;
		private System.Windows.Forms.ToolStripMenuItem mnuSaveAsDocument;
		private System.Windows.Forms.ToolTip ttip;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpSystem;
		private System.Windows.Forms.ToolStripMenuItem mnuLicenseAgreement;
		private System.Windows.Forms.ToolStripMenuItem mnuSupport;
		private System.Windows.Forms.ToolStripMenuItem mnuGoToWeb;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mnuSigProps;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripButton toolstrip_Save;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The image lists and the tooltip were created with this.components, so disposing the
			// container releases them. This happens only on the explicit dispose path.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout: menus, toolbar, a Document tab with the file and signature lists,
		/// and a Properties tab. The sample rows added here are removed by ClearAll in the
		/// constructor. The signature image lists use the keys Unknown, Fail, Success and Warning,
		/// matching the ActionStatus names that LoadSignatures uses as ImageKey. imglstMisc
		/// positions 0, 1 and 2 are read by index in EDocSignaturesVerify. Save, Save As, Add,
		/// Extract and the file list start disabled until EnableButtons runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Base", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Core", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Extended", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
				"Property 1",
				"Some information 1"}, 0);
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
				"Property 1",
				"Some information 21"}, 0);
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
				"John Doe",
				"Verified, Ok",
				"2006.06.01 17:55",
				"comment of signer 1..."}, 2);
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
				"Jane Roe",
				"Verified, Error",
				"2006.06.02 15:00",
				"comment of signer 2..."}, 2);
			System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
				"Sutartis Nr 1.doc",
				"330kb"}, 1);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.DocumentStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.imglstSigLarge = new System.Windows.Forms.ImageList(this.components);
			this.imglstSigSmall = new System.Windows.Forms.ImageList(this.components);
			this.imgLstFilesLarge = new System.Windows.Forms.ImageList(this.components);
			this.imgLstFilesSmall = new System.Windows.Forms.ImageList(this.components);
			this.ofdOpenEDOC = new System.Windows.Forms.OpenFileDialog();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNewDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCreateDefault = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOpenDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSaveDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSaveAsDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAddFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExtractFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSignature = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSign = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuVerify = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSigProps = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpSystem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLicenseAgreement = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSupport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuGoToWeb = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.toolstrip_NewEDoc = new System.Windows.Forms.ToolStripSplitButton();
			this.toolstrip_Save = new System.Windows.Forms.ToolStripButton();
			this.toolstrip_OpenEDoc = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolstrip_AddFile = new System.Windows.Forms.ToolStripButton();
			this.toolstrip_ExtractFilesButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolstrip_Sign = new System.Windows.Forms.ToolStripButton();
			this.toolstrip_Verify = new System.Windows.Forms.ToolStripButton();
			this.imglstMisc = new System.Windows.Forms.ImageList(this.components);
			this.ofdSaveEDOC = new System.Windows.Forms.SaveFileDialog();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.lvDocProperties = new EditableListView();
			this.imglstPropsSmall = new System.Windows.Forms.ImageList(this.components);
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lvwSignatures = new FullColumnListView();
			this.colSigner = new System.Windows.Forms.ColumnHeader();
			this.colVerification = new System.Windows.Forms.ColumnHeader();
			this.colTimestamp = new System.Windows.Forms.ColumnHeader();
			this.toolStripSigListMode = new System.Windows.Forms.ToolStrip();
			this.tsbtnSignatureIcons = new System.Windows.Forms.ToolStripButton();
			this.tsbtnSignaturesDetails = new System.Windows.Forms.ToolStripButton();
			this.tsbtnSignaturesInformationLabel = new System.Windows.Forms.ToolStripLabel();
			this.toolStripFileListMode = new System.Windows.Forms.ToolStrip();
			this.tsbtnFileIcons = new System.Windows.Forms.ToolStripButton();
			this.tsbtnFileDetails = new System.Windows.Forms.ToolStripButton();
			this.tsbtnFileInformationLabel = new System.Windows.Forms.ToolStripLabel();
			this.lvwFiles = new FullColumnListView();
			this.colFileName = new System.Windows.Forms.ColumnHeader();
			this.colFileSize = new System.Windows.Forms.ColumnHeader();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.panelFillMainWin = new System.Windows.Forms.Panel();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.ttip = new System.Windows.Forms.ToolTip(this.components);
			this.statusStrip.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.toolStripSigListMode.SuspendLayout();
			this.toolStripFileListMode.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.panelFillMainWin.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.DocumentStatus,
				this.toolStripStatusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 565);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.statusStrip.Size = new System.Drawing.Size(784, 22);
			this.statusStrip.TabIndex = 11;
			this.statusStrip.Text = "statusStrip1";
			// 
			// DocumentStatus
			// 
			this.DocumentStatus.DoubleClickEnabled = true;
			this.DocumentStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.DocumentStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DocumentStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.DocumentStatus.Name = "DocumentStatus";
			this.DocumentStatus.Size = new System.Drawing.Size(0, 17);
			this.DocumentStatus.DoubleClick += new System.EventHandler(this.DocumentStatus_DoubleClick);
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(769, 17);
			this.toolStripStatusLabel.Spring = true;
			this.toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// imglstSigLarge
			// 
			this.imglstSigLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstSigLarge.ImageStream")));
			this.imglstSigLarge.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstSigLarge.Images.SetKeyName(0, "Unknown");
			this.imglstSigLarge.Images.SetKeyName(1, "Fail");
			this.imglstSigLarge.Images.SetKeyName(2, "Success");
			this.imglstSigLarge.Images.SetKeyName(3, "Warning");
			// 
			// imglstSigSmall
			// 
			this.imglstSigSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstSigSmall.ImageStream")));
			this.imglstSigSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstSigSmall.Images.SetKeyName(0, "Unknown");
			this.imglstSigSmall.Images.SetKeyName(1, "Fail");
			this.imglstSigSmall.Images.SetKeyName(2, "Success");
			this.imglstSigSmall.Images.SetKeyName(3, "Warning");
			// 
			// imgLstFilesLarge
			// 
			this.imgLstFilesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstFilesLarge.ImageStream")));
			this.imgLstFilesLarge.TransparentColor = System.Drawing.Color.Transparent;
			this.imgLstFilesLarge.Images.SetKeyName(0, "file_document.ico");
			this.imgLstFilesLarge.Images.SetKeyName(1, "file_web.ico");
			this.imgLstFilesLarge.Images.SetKeyName(2, "file_lock.ico");
			this.imgLstFilesLarge.Images.SetKeyName(3, "file_exclude.ico");
			// 
			// imgLstFilesSmall
			// 
			this.imgLstFilesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstFilesSmall.ImageStream")));
			this.imgLstFilesSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imgLstFilesSmall.Images.SetKeyName(0, "file_document.ico");
			this.imgLstFilesSmall.Images.SetKeyName(1, "file_web.ico");
			this.imgLstFilesSmall.Images.SetKeyName(2, "file_lock.ico");
			this.imgLstFilesSmall.Images.SetKeyName(3, "file_exclude.ico");
			this.imgLstFilesSmall.Images.SetKeyName(4, "app_preferences.ico");
			// 
			// ofdOpenEDOC
			// 
			this.ofdOpenEDOC.DefaultExt = "edoc";
			this.ofdOpenEDOC.ShowReadOnly = true;
			this.ofdOpenEDOC.Title = "Open .edoc document";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.mnuSignature,
				this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(784, 24);
			this.menuStrip1.TabIndex = 14;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuNewDocument,
				this.mnuOpenDocument,
				this.mnuSaveDocument,
				this.mnuSaveAsDocument,
				this.mnuAddFiles,
				this.mnuExtractFiles,
				this.toolStripSeparator1,
				this.mnuExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// mnuNewDocument
			// 
			this.mnuNewDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCreateDefault});
			this.mnuNewDocument.Name = "mnuNewDocument";
			this.mnuNewDocument.ShowShortcutKeys = false;
			this.mnuNewDocument.Size = new System.Drawing.Size(231, 22);
			this.mnuNewDocument.Text = "&New...";
			this.mnuNewDocument.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuNewDocument_Click);
			// 
			// mnuCreateDefault
			// 
			this.mnuCreateDefault.Name = "mnuCreateDefault";
			this.mnuCreateDefault.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this.mnuCreateDefault.Size = new System.Drawing.Size(195, 22);
			this.mnuCreateDefault.Text = "Default Template";
			// 
			// mnuOpenDocument
			// 
			this.mnuOpenDocument.Name = "mnuOpenDocument";
			this.mnuOpenDocument.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.mnuOpenDocument.Size = new System.Drawing.Size(231, 22);
			this.mnuOpenDocument.Text = "&Open";
			this.mnuOpenDocument.Click += new System.EventHandler(this.mnuOpenDocument_Click);
			// 
			// mnuSaveDocument
			// 
			this.mnuSaveDocument.Enabled = false;
			this.mnuSaveDocument.Name = "mnuSaveDocument";
			this.mnuSaveDocument.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.mnuSaveDocument.Size = new System.Drawing.Size(231, 22);
			this.mnuSaveDocument.Text = "&Save";
			this.mnuSaveDocument.Click += new System.EventHandler(this.mnuSaveDocument_Click);
			// 
			// mnuSaveAsDocument
			// 
			this.mnuSaveAsDocument.Enabled = false;
			this.mnuSaveAsDocument.Name = "mnuSaveAsDocument";
			this.mnuSaveAsDocument.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
			this.mnuSaveAsDocument.Size = new System.Drawing.Size(231, 22);
			this.mnuSaveAsDocument.Text = "Sa&ve As...";
			this.mnuSaveAsDocument.Click += new System.EventHandler(this.mnuSaveAsDocument_Click);
			// 
			// mnuAddFiles
			// 
			this.mnuAddFiles.Enabled = false;
			this.mnuAddFiles.Name = "mnuAddFiles";
			this.mnuAddFiles.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
			this.mnuAddFiles.Size = new System.Drawing.Size(231, 22);
			this.mnuAddFiles.Text = "&Add files to document ...";
			this.mnuAddFiles.Click += new System.EventHandler(this.mnuAddFiles_Click);
			// 
			// mnuExtractFiles
			// 
			this.mnuExtractFiles.Enabled = false;
			this.mnuExtractFiles.Name = "mnuExtractFiles";
			this.mnuExtractFiles.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E;
			this.mnuExtractFiles.Size = new System.Drawing.Size(231, 22);
			this.mnuExtractFiles.Text = "&Extract files";
			this.mnuExtractFiles.Click += new System.EventHandler(this.extractFiles_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(228, 6);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
			this.mnuExit.Size = new System.Drawing.Size(231, 22);
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuSignature
			// 
			this.mnuSignature.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuSign,
				this.mnuVerify,
				this.mnuReport,
				this.mnuSigProps});
			this.mnuSignature.Name = "mnuSignature";
			this.mnuSignature.Size = new System.Drawing.Size(65, 20);
			this.mnuSignature.Text = "&Signature";
			// 
			// mnuSign
			// 
			this.mnuSign.Name = "mnuSign";
			this.mnuSign.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.mnuSign.Size = new System.Drawing.Size(208, 22);
			this.mnuSign.Text = "&Create";
			this.mnuSign.Click += new System.EventHandler(this.mnuSign_Click);
			// 
			// mnuVerify
			// 
			this.mnuVerify.Name = "mnuVerify";
			this.mnuVerify.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
			this.mnuVerify.Size = new System.Drawing.Size(208, 22);
			this.mnuVerify.Text = "&Verify";
			this.mnuVerify.Click += new System.EventHandler(this.mnuVerify_Click);
			// 
			// mnuReport
			// 
			this.mnuReport.Name = "mnuReport";
			this.mnuReport.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
			this.mnuReport.Size = new System.Drawing.Size(208, 22);
			this.mnuReport.Text = "View &Report";
			this.mnuReport.Click += new System.EventHandler(this.mnuReport_Click);
			// 
			// mnuSigProps
			// 
			this.mnuSigProps.Name = "mnuSigProps";
			this.mnuSigProps.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I;
			this.mnuSigProps.Size = new System.Drawing.Size(208, 22);
			this.mnuSigProps.Text = "Signature &properties";
			this.mnuSigProps.Click += new System.EventHandler(this.mnuSigProps_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuHelpSystem,
				this.mnuLicenseAgreement,
				this.mnuSupport,
				this.mnuGoToWeb,
				this.mnuAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// mnuHelpSystem
			// 
			this.mnuHelpSystem.Name = "mnuHelpSystem";
			this.mnuHelpSystem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mnuHelpSystem.Size = new System.Drawing.Size(167, 22);
			this.mnuHelpSystem.Text = "&Help System";
			this.mnuHelpSystem.Click += new System.EventHandler(this.mnuHelpSystem_Click);
			// 
			// mnuLicenseAgreement
			// 
			this.mnuLicenseAgreement.Name = "mnuLicenseAgreement";
			this.mnuLicenseAgreement.Size = new System.Drawing.Size(167, 22);
			this.mnuLicenseAgreement.Text = "&License agreement";
			this.mnuLicenseAgreement.Click += new System.EventHandler(this.mnuLicenseAgreement_Click);
			// 
			// mnuSupport
			// 
			this.mnuSupport.Name = "mnuSupport";
			this.mnuSupport.Size = new System.Drawing.Size(167, 22);
			this.mnuSupport.Text = "Technical &support";
			this.mnuSupport.Click += new System.EventHandler(this.mnuSupport_Click);
			// 
			// mnuGoToWeb
			// 
			this.mnuGoToWeb.Name = "mnuGoToWeb";
			this.mnuGoToWeb.Size = new System.Drawing.Size(167, 22);
			this.mnuGoToWeb.Text = "&Go to www.signportal.example";
			this.mnuGoToWeb.Click += new System.EventHandler(this.mnuGoToWeb_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Name = "mnuAbout";
			this.mnuAbout.Size = new System.Drawing.Size(167, 22);
			this.mnuAbout.Text = "&About eDoc Signer";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// toolBar
			// 
			this.toolBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolstrip_NewEDoc,
				this.toolstrip_Save,
				this.toolstrip_OpenEDoc,
				this.toolStripSeparator2,
				this.toolstrip_AddFile,
				this.toolstrip_ExtractFilesButton,
				this.toolStripSeparator3,
				this.toolstrip_Sign,
				this.toolstrip_Verify});
			this.toolBar.Location = new System.Drawing.Point(0, 24);
			this.toolBar.Name = "toolBar";
			this.toolBar.Padding = new System.Windows.Forms.Padding(0);
			this.toolBar.Size = new System.Drawing.Size(784, 25);
			this.toolBar.TabIndex = 15;
			this.toolBar.Text = "toolBar";
			// 
			// toolstrip_NewEDoc
			// 
			this.toolstrip_NewEDoc.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_NewEDoc.Image")));
			this.toolstrip_NewEDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_NewEDoc.Name = "toolstrip_NewEDoc";
			this.toolstrip_NewEDoc.Size = new System.Drawing.Size(87, 22);
			this.toolstrip_NewEDoc.Text = "New eDoc";
			this.toolstrip_NewEDoc.ButtonClick += new System.EventHandler(this.toolstrip_NewEDoc_Click);
			this.toolstrip_NewEDoc.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolstrip_NewEDoc_DropDownItemClicked);
			// 
			// toolstrip_Save
			// 
			this.toolstrip_Save.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_Save.Image")));
			this.toolstrip_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_Save.Name = "toolstrip_Save";
			this.toolstrip_Save.Size = new System.Drawing.Size(51, 22);
			this.toolstrip_Save.Text = "Save";
			this.toolstrip_Save.Click += new System.EventHandler(this.toolstrip_Save_Click);
			// 
			// toolstrip_OpenEDoc
			// 
			this.toolstrip_OpenEDoc.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_OpenEDoc.Image")));
			this.toolstrip_OpenEDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_OpenEDoc.Name = "toolstrip_OpenEDoc";
			this.toolstrip_OpenEDoc.Size = new System.Drawing.Size(80, 22);
			this.toolstrip_OpenEDoc.Text = "Open eDoc";
			this.toolstrip_OpenEDoc.Click += new System.EventHandler(this.toolstrip_OpenEDoc_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolstrip_AddFile
			// 
			this.toolstrip_AddFile.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_AddFile.Image")));
			this.toolstrip_AddFile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_AddFile.Name = "toolstrip_AddFile";
			this.toolstrip_AddFile.Size = new System.Drawing.Size(70, 22);
			this.toolstrip_AddFile.Text = "Add Files";
			this.toolstrip_AddFile.Click += new System.EventHandler(this.toolstrip_AddFile_Click);
			// 
			// toolstrip_ExtractFilesButton
			// 
			this.toolstrip_ExtractFilesButton.Enabled = false;
			this.toolstrip_ExtractFilesButton.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_ExtractFilesButton.Image")));
			this.toolstrip_ExtractFilesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolstrip_ExtractFilesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_ExtractFilesButton.Name = "toolstrip_ExtractFilesButton";
			this.toolstrip_ExtractFilesButton.Size = new System.Drawing.Size(86, 22);
			this.toolstrip_ExtractFilesButton.Text = "Extract Files";
			this.toolstrip_ExtractFilesButton.Click += new System.EventHandler(this.extractFiles_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolstrip_Sign
			// 
			this.toolstrip_Sign.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_Sign.Image")));
			this.toolstrip_Sign.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_Sign.Name = "toolstrip_Sign";
			this.toolstrip_Sign.Size = new System.Drawing.Size(47, 22);
			this.toolstrip_Sign.Text = "Sign";
			this.toolstrip_Sign.Click += new System.EventHandler(this.toolstrip_Sign_Click);
			// 
			// toolstrip_Verify
			// 
			this.toolstrip_Verify.Image = ((System.Drawing.Image)(resources.GetObject("toolstrip_Verify.Image")));
			this.toolstrip_Verify.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolstrip_Verify.Name = "toolstrip_Verify";
			this.toolstrip_Verify.Size = new System.Drawing.Size(55, 22);
			this.toolstrip_Verify.Text = "Verify";
			this.toolstrip_Verify.Click += new System.EventHandler(this.toolstrip_Verify_Click);
			// 
			// imglstMisc
			// 
			this.imglstMisc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstMisc.ImageStream")));
			this.imglstMisc.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstMisc.Images.SetKeyName(0, "cancel.png");
			this.imglstMisc.Images.SetKeyName(1, "apply.png");
			this.imglstMisc.Images.SetKeyName(2, "info.png");
			// 
			// ofdSaveEDOC
			// 
			this.ofdSaveEDOC.DefaultExt = "edoc";
			this.ofdSaveEDOC.FileName = "*.edoc";
			this.ofdSaveEDOC.Filter = "eDoc files (*.edoc)|*.edoc";
			this.ofdSaveEDOC.OverwritePrompt = false;
			this.ofdSaveEDOC.Title = "Save eDoc";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.lvDocProperties);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(766, 476);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Properties";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// lvDocProperties
			// 
			this.lvDocProperties.ActiveControl = null;
			this.lvDocProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDocProperties.Editable = true;
			this.lvDocProperties.FullRowSelect = true;
			this.lvDocProperties.GridLines = true;
			listViewGroup1.Header = "Base";
			listViewGroup1.Name = "Base";
			listViewGroup2.Header = "Core";
			listViewGroup2.Name = "Core";
			listViewGroup3.Header = "Extended";
			listViewGroup3.Name = "Extended";
			this.lvDocProperties.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
				listViewGroup1,
				listViewGroup2,
				listViewGroup3});
			this.lvDocProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvDocProperties.HideSelection = false;
			this.lvDocProperties.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
				listViewItem1,
				listViewItem2});
			this.lvDocProperties.Location = new System.Drawing.Point(3, 3);
			this.lvDocProperties.MinimumSize = new System.Drawing.Size(200, 95);
			this.lvDocProperties.MultiSelect = false;
			this.lvDocProperties.Name = "lvDocProperties";
			this.lvDocProperties.NowEditing = null;
			this.lvDocProperties.Size = new System.Drawing.Size(760, 470);
			this.lvDocProperties.SmallImageList = this.imglstPropsSmall;
			this.lvDocProperties.TabIndex = 10;
			this.lvDocProperties.UseCompatibleStateImageBehavior = false;
			this.lvDocProperties.View = System.Windows.Forms.View.Details;
			this.lvDocProperties.BeginEdit += new EditableListView.EditEventHandler(this.lvDocProperties_BeginEdit);
			this.lvDocProperties.EndEdit += new EditableListView.EditEventHandler(this.lvDocProperties_EndEdit);
			// 
			// imglstPropsSmall
			// 
			this.imglstPropsSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstPropsSmall.ImageStream")));
			this.imglstPropsSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstPropsSmall.Images.SetKeyName(0, "ReadWrite");
			this.imglstPropsSmall.Images.SetKeyName(1, "ReadOnly");
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabPage1.Controls.Add(this.tableLayoutPanel1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(766, 476);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Document";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.lvwSignatures, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.toolStripSigListMode, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.toolStripFileListMode, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lvwFiles, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(200, 142);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(766, 476);
			this.tableLayoutPanel1.TabIndex = 21;
			// 
			// lvwSignatures
			// 
			this.lvwSignatures.BackColor = System.Drawing.SystemColors.Window;
			this.lvwSignatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colSigner,
				this.colVerification,
				this.colTimestamp});
			this.lvwSignatures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwSignatures.FullRowSelect = true;
			this.lvwSignatures.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvwSignatures.HideSelection = false;
			this.lvwSignatures.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
				listViewItem3,
				listViewItem4});
			this.lvwSignatures.LargeImageList = this.imglstSigLarge;
			this.lvwSignatures.Location = new System.Drawing.Point(3, 266);
			this.lvwSignatures.MinimumSize = new System.Drawing.Size(200, 47);
			this.lvwSignatures.Name = "lvwSignatures";
			this.lvwSignatures.Size = new System.Drawing.Size(760, 207);
			this.lvwSignatures.SmallImageList = this.imglstSigSmall;
			this.lvwSignatures.TabIndex = 26;
			this.lvwSignatures.UseCompatibleStateImageBehavior = false;
			this.lvwSignatures.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwSignatures_ItemSelectionChanged);
			this.lvwSignatures.DoubleClick += new System.EventHandler(this.lvwSignatures_DoubleClick);
			// 
			// colSigner
			// 
			this.colSigner.Tag = "colSigner";
			this.colSigner.Text = "Signer";
			this.colSigner.Width = 265;
			// 
			// colVerification
			// 
			this.colVerification.Tag = "colVerification";
			this.colVerification.Text = "Verification";
			this.colVerification.Width = 112;
			// 
			// colTimestamp
			// 
			this.colTimestamp.Tag = "colTimestamp";
			this.colTimestamp.Text = "Timestamp";
			this.colTimestamp.Width = 121;
			// 
			// toolStripSigListMode
			// 
			this.toolStripSigListMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.toolStripSigListMode.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripSigListMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsbtnSignatureIcons,
				this.tsbtnSignaturesDetails,
				this.tsbtnSignaturesInformationLabel});
			this.toolStripSigListMode.Location = new System.Drawing.Point(0, 238);
			this.toolStripSigListMode.Name = "toolStripSigListMode";
			this.toolStripSigListMode.Size = new System.Drawing.Size(766, 25);
			this.toolStripSigListMode.TabIndex = 25;
			this.toolStripSigListMode.Text = "toolStrip3";
			// 
			// tsbtnSignatureIcons
			// 
			this.tsbtnSignatureIcons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnSignatureIcons.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnSignatureIcons.Image")));
			this.tsbtnSignatureIcons.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnSignatureIcons.Name = "tsbtnSignatureIcons";
			this.tsbtnSignatureIcons.Size = new System.Drawing.Size(23, 22);
			this.tsbtnSignatureIcons.ToolTipText = "Show signatures list as icons";
			this.tsbtnSignatureIcons.Click += new System.EventHandler(this.tsbtnSignatureIcons_Click);
			// 
			// tsbtnSignaturesDetails
			// 
			this.tsbtnSignaturesDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnSignaturesDetails.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnSignaturesDetails.Image")));
			this.tsbtnSignaturesDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnSignaturesDetails.Name = "tsbtnSignaturesDetails";
			this.tsbtnSignaturesDetails.Size = new System.Drawing.Size(23, 22);
			this.tsbtnSignaturesDetails.ToolTipText = "Show signatures list in details";
			this.tsbtnSignaturesDetails.Click += new System.EventHandler(this.tsbtnSignaturesDetails_Click);
			// 
			// tsbtnSignaturesInformationLabel
			// 
			this.tsbtnSignaturesInformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbtnSignaturesInformationLabel.ForeColor = System.Drawing.Color.SteelBlue;
			this.tsbtnSignaturesInformationLabel.Name = "tsbtnSignaturesInformationLabel";
			this.tsbtnSignaturesInformationLabel.Size = new System.Drawing.Size(84, 22);
			this.tsbtnSignaturesInformationLabel.Text = "Signatures (0)";
			// 
			// toolStripFileListMode
			// 
			this.toolStripFileListMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.toolStripFileListMode.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripFileListMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsbtnFileIcons,
				this.tsbtnFileDetails,
				this.tsbtnFileInformationLabel});
			this.toolStripFileListMode.Location = new System.Drawing.Point(0, 0);
			this.toolStripFileListMode.Name = "toolStripFileListMode";
			this.toolStripFileListMode.Size = new System.Drawing.Size(766, 25);
			this.toolStripFileListMode.TabIndex = 23;
			this.toolStripFileListMode.Text = "toolStrip2";
			// 
			// tsbtnFileIcons
			// 
			this.tsbtnFileIcons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnFileIcons.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnFileIcons.Image")));
			this.tsbtnFileIcons.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnFileIcons.Name = "tsbtnFileIcons";
			this.tsbtnFileIcons.Size = new System.Drawing.Size(23, 22);
			this.tsbtnFileIcons.ToolTipText = "Show files list as icons";
			this.tsbtnFileIcons.Click += new System.EventHandler(this.tsbtnFileIcons_Click);
			// 
			// tsbtnFileDetails
			// 
			this.tsbtnFileDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbtnFileDetails.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnFileDetails.Image")));
			this.tsbtnFileDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbtnFileDetails.Name = "tsbtnFileDetails";
			this.tsbtnFileDetails.Size = new System.Drawing.Size(23, 22);
			this.tsbtnFileDetails.ToolTipText = "Show files list in details";
			this.tsbtnFileDetails.Click += new System.EventHandler(this.tsbtnFileDetails_Click);
			// 
			// tsbtnFileInformationLabel
			// 
			this.tsbtnFileInformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tsbtnFileInformationLabel.ForeColor = System.Drawing.Color.SteelBlue;
			this.tsbtnFileInformationLabel.Name = "tsbtnFileInformationLabel";
			this.tsbtnFileInformationLabel.Size = new System.Drawing.Size(51, 22);
			this.tsbtnFileInformationLabel.Text = "Files (0)";
			// 
			// lvwFiles
			// 
			this.lvwFiles.AllowDrop = true;
			this.lvwFiles.BackColor = System.Drawing.SystemColors.Window;
			this.lvwFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colFileName,
				this.colFileSize});
			this.lvwFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwFiles.Enabled = false;
			this.lvwFiles.FullRowSelect = true;
			this.lvwFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvwFiles.HideSelection = false;
			this.lvwFiles.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
				listViewItem5});
			this.lvwFiles.LargeImageList = this.imgLstFilesLarge;
			this.lvwFiles.Location = new System.Drawing.Point(3, 28);
			this.lvwFiles.MinimumSize = new System.Drawing.Size(200, 47);
			this.lvwFiles.Name = "lvwFiles";
			this.lvwFiles.Size = new System.Drawing.Size(760, 207);
			this.lvwFiles.SmallImageList = this.imgLstFilesSmall;
			this.lvwFiles.TabIndex = 24;
			this.lvwFiles.UseCompatibleStateImageBehavior = false;
			this.lvwFiles.View = System.Windows.Forms.View.Details;
			this.lvwFiles.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwFiles_ItemSelectionChanged);
			this.lvwFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvwFiles_DragDrop);
			this.lvwFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvwFiles_DragEnter);
			this.lvwFiles.DoubleClick += new System.EventHandler(this.lvwFiles_DoubleClick);
			this.lvwFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwFiles_KeyDown);
			// 
			// colFileName
			// 
			this.colFileName.Tag = "colFileName";
			this.colFileName.Text = "File name";
			this.colFileName.Width = 376;
			// 
			// colFileSize
			// 
			this.colFileSize.Tag = "colFileSize";
			this.colFileSize.Text = "Size (KB)";
			this.colFileSize.Width = 98;
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.tabPage1);
			this.tabMain.Controls.Add(this.tabPage2);
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.HotTrack = true;
			this.tabMain.Location = new System.Drawing.Point(5, 9);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(774, 502);
			this.tabMain.TabIndex = 12;
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			// 
			// panelFillMainWin
			// 
			this.panelFillMainWin.Controls.Add(this.tabMain);
			this.panelFillMainWin.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFillMainWin.Location = new System.Drawing.Point(0, 49);
			this.panelFillMainWin.Name = "panelFillMainWin";
			this.panelFillMainWin.Padding = new System.Windows.Forms.Padding(5, 9, 5, 5);
			this.panelFillMainWin.Size = new System.Drawing.Size(784, 516);
			this.panelFillMainWin.TabIndex = 16;
			// 
			// frmMain
			// 
			this.AllowDrop = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(784, 587);
			this.Controls.Add(this.panelFillMainWin);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStrip1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("simatokenicon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 333);
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "eDoc Signer Technical Preview";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Move += new System.EventHandler(this.frmMain_Move);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.toolStripSigListMode.ResumeLayout(false);
			this.toolStripSigListMode.PerformLayout();
			this.toolStripFileListMode.ResumeLayout(false);
			this.toolStripFileListMode.PerformLayout();
			this.tabMain.ResumeLayout(false);
			this.panelFillMainWin.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Constructors, destructors
		/// <summary>
		/// Constructor for main window.
		/// </summary>
		public frmMain(string fileName)
		{
			//
			// Required for Windows Forms Designer support
			//
			Splash.Start();			
			RunOnStartup.InstallApplication();
			InitializeComponent();
			// This must follow InitializeComponent because it adds items to the toolbar and menu
			// drop-downs. It must also run before any document is opened, so that ResolveTemplate
			// can find local templates by id in m_KnownTemplates.
			FillMenuWithTemplatesNames();
			// Removes the designer's sample rows and resets the status bar, so the window starts
			// with no document.
			ClearAll();

			//
			// Localize
			//
			Globals.Main = this;
			// Localization replaces the designer texts; the About item and the window title are
			// then overwritten with the application name.
			Util.LocalizeForm(this, ttip);
			mnuAbout.Text = Util.SafeFormat(Strings.frmMain_mnuAbout, Globals.AppName);
			Text = Globals.AppName;
					
			// Restores size, location and folders before the first EnableButtons, which depends on
			// the document state only.
			GetDynamicSettings();
			EnableButtons();
			
			ShowFilesSignaturesCount();
			
			Splash.CanHide();

			// A command-line argument ending in .edot creates a new document from that template.
			// One ending in .edoc is opened. Any other name is ignored, and the EndsWith test is
			// case-sensitive, so "X.EDOC" is ignored. A full template path survives the
			// Path.Combine in CreateEDocObject unchanged.
			if (!String.IsNullOrEmpty(fileName))
			{
				if (fileName.EndsWith(".edot"))
				{
					CreateEDOC(fileName);
				}
				else if (fileName.EndsWith(".edoc"))
				{
					OpenEDocFile(fileName);
				}
			}
		}

		private void GetDynamicSettings()
		{
			// The stored size is clamped. A size below MinimumSize becomes 500x333. A size larger
			// than the working area reverts to the setting's default value. For example, a stored
			// 300x200 becomes 500x333, and 3000x2000 on a 1920x1040 working area becomes the
			// default.
			Size size = Settings.Default.MainWindowSize;
			if (size.Width < MinimumSize.Width || size.Height < MinimumSize.Height)
				Settings.Default.MainWindowSize = size = this.MinimumSize;
			Rectangle rect = Screen.GetWorkingArea(this);
			if (size.Width > rect.Width || size.Height > rect.Height)
				size = (Size) Settings.Default.GetDefaultValue("MainWindowSize", true);
			Settings.Default.MainWindowSize = Size = size;

			Point loc = Settings.Default.MainWindowLocation;
			// If the stored location fails the bounds test, the window is centred using the
			// working-area width and height. For example, a 784x587 window on a 1920x1040 area
			// goes to (568, 226), since 453/2 truncates to 226.
			if (!(loc.X >= rect.Left && loc.Y >= rect.Top && loc.X + size.Width <= rect.Right) ||
				loc.Y + size.Height > rect.Bottom)
			{
				loc.X = (rect.Width - size.Width) / 2;
				loc.Y = (rect.Height - size.Height) / 2;
			}
			// The corrected size and location are written back into Settings, so SaveSettings
			// persists the adjusted values and not the bad ones.
			Location = Settings.Default.MainWindowLocation = loc;

			// These may be null or empty here; each dialog replaces a missing or nonexistent
			// folder with the Personal folder when it is next shown.
			m_EdocumentOpenSaveFolder = DorreTor.eDoc.Properties.Settings.Default.EDocumentsOpenSaveFolder;
			m_AddFilesFolder = DorreTor.eDoc.Properties.Settings.Default.AddFilesFolder;
			m_DocumentsExtractLocation = DorreTor.eDoc.Properties.Settings.Default.DocumentsExtractLocation;
		}

		/// <summary>
		/// Create new document.
		/// </summary>
		/// <param name="templateName">Template name or null if we must
		/// create empty document.</param>
		private void CreateEDOC(string templateName)
		{
			// Any property edit still open is discarded, so no editor writes into the document
			// that is about to be closed.
			lvDocProperties.CancelEdit();

			//
			// Prompt for saving document.
			//
			if (Globals.EDocument != null && Globals.EDocument.Dirty)
			{
				// Yes saves first and abandons creation if the save dialog is cancelled or the
				// save fails. No drops the changes. Cancel leaves everything as it is.
				DialogResult res = MessageBox.Show(this,
					Strings.Create_SaveCurrent, Strings.Create_Title, 
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (res == DialogResult.Cancel)
					return;
				if (res == DialogResult.Yes)
				{
					if (!SaveEDOC(DIALOG_TYPE_SAVE, true))
						return;		// cancel if saving fails
				}
			}

			try
			{
				// The flag suppresses EnableButtons during the rebuild, for example the calls from
				// AddFileToFilesList. The finally block clears it and then runs EnableButtons once
				// on the finished state.
				m_Loading = true;
				
				//
				// Close eDocument object.
				//
				m_DocumentFilename = "";				
				// The previous document is closed before the global is replaced, so only one
				// document is open at a time.
				if (Globals.EDocument != null)
				{
					Globals.EDocument.Close();
					Globals.EDocument = null;
				}

				//
				// Instantiate eDocument object.
				//
				CreateEDocObject(templateName);

				//Populating status bar by newly created document data.
				statusStrip.Items[0].Text = Strings.DocumentNotSaved;
				SetStatusForTemplate();

				LoadEDocComponents();
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing or unreadable template, is reported, and ClearAll
				// returns the window to the no-document state, including closing and nulling
				// Globals.EDocument.
				Errors.Handle(this, Strings.Error_Create, ex);
				ClearAll();
			}
			finally
			{
				m_Loading = false;
				EnableButtons();
			}
		}

		/// <summary>
		/// Shows the template description in the second status slot. The default template is
		/// matched by id (compared case-sensitively) and shown with the localized default text. If
		/// CustomTemplate is null, the slot keeps its current text.
		/// </summary>
		private void SetStatusForTemplate()
		{
			if (Globals.EDocument.CustomTemplate != null)
			{
				if (string.Compare(EDocument.DefaultTemplate.id, Globals.EDocument.CustomTemplate.id) == 0)
				{
					statusStrip.Items[1].Text = Util.SafeFormat(Strings.TemplateDescriptionStatusBar,
					                                            Strings.TemplateDescriptionDefault);
				}
				else
				{
					statusStrip.Items[1].Text = Util.SafeFormat(Strings.TemplateDescriptionStatusBar,
					                                            Globals.EDocument.CustomTemplate.info.description);
				}
			}
		}

	    private void CreateEDocObject(string templateName)
	    {
            // Each document gets its own OpenXMLStorageProvider instance.
            OpenXMLStorageProvider provider = new OpenXMLStorageProvider();

            // A null or empty name, which includes the "" tag of the default menu item, builds a
            // document without a template.
            if (String.IsNullOrEmpty(templateName))
            {
                Globals.EDocument = new EDocument(provider);
                return;
            }

            // A relative name is resolved under TemplateFolder. Menu tags are full paths from
            // FileInfo.FullName, so Path.Combine returns them unchanged.
            string path = Path.Combine(Settings.Default.TemplateFolder, templateName);
            if (!File.Exists(path))
            {
                // This exception reaches CreateEDOC's catch block, which reports it and clears the
                // window.
                throw new EDocException(EDocMessages.EMU_Template_Missing, path);
            }

			EdocTemplate template;
            // Any I/O or parse failure while reading the template becomes a single Template_Bad
            // error naming the path.
            try
            {
            	using (Stream s = new FileStream(path, FileMode.Open, FileAccess.Read))
            	{
            		template = eDocUtil.LoadTemplate(s);
            	}
            }
            catch
            {
                throw new EDocException(EDocMessages.EMU_Template_Bad, path);
            }

			Globals.EDocument = new EDocument(provider, template);
	    }


		/// <summary>
		/// Returns the window to the no-document state. It works whether or not a document is
		/// loaded, and it is used at startup and after failed create or open attempts.
		/// </summary>
		private void ClearAll()
		{
			m_DocumentFilename = "";

			if (Globals.EDocument != null)
				Globals.EDocument.Close();
			Globals.EDocument = null;

			ClearLists();

			ShowFilesSignaturesCount();

			statusStrip.Items[0].Text = Strings.NoDocumentLoaded;
			statusStrip.Items[1].Text = "";

			statusStrip.Items[0].ImageIndex = -1;
		}     
		#endregion

		#region Document manipulation

		private void OpenEDOC()
		{
			lvDocProperties.CancelEdit();

			//
			// Prompt for saving document.
			//
			if (Globals.EDocument != null && Globals.EDocument.Dirty)
			{
				// The same save prompt as CreateEDOC: Cancel or a failed save stops the open, and
				// No discards the changes.
				DialogResult res = MessageBox.Show(this,
					Strings.OpenFile_SaveCurrent, Strings.OpenFile_Title, 
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (res == DialogResult.Cancel)
					return;
				if (res == DialogResult.Yes)
					if (!SaveEDOC(DIALOG_TYPE_SAVE, true)) 
						return;		// cancel if saving fails
			}

			//
			// Setup dialog box.
			//
			ofdOpenEDOC.Filter		= Strings.OpenFile_Filter;
			ofdOpenEDOC.FileName	= "";
			ofdOpenEDOC.Title		= Strings.OpenFile_Title;

			if(string.IsNullOrEmpty(m_EdocumentOpenSaveFolder) || !Directory.Exists(m_EdocumentOpenSaveFolder))
			{
				m_EdocumentOpenSaveFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			// An InitialDirectory the dialog rejects is ignored, and the dialog opens in its own
			// default folder.
			try
			{
				ofdOpenEDOC.InitialDirectory = m_EdocumentOpenSaveFolder;
			}
			catch
			{
			}

			if (ofdOpenEDOC.ShowDialog(this) == DialogResult.OK)
			{
				// The folder is taken from the process current directory, which the file dialog
				// moves to the chosen file's folder because RestoreDirectory is not set.
				m_EdocumentOpenSaveFolder = Directory.GetCurrentDirectory();
				OpenEDocFile(ofdOpenEDOC.FileName);
			}
		}

		/// <summary>
		/// Adds one file to an unsigned document; it does nothing when there is no document or the
		/// document is signed. AddFile returning false is reported as an already-added name.
		/// Exceptions are reported with the filename and do not escape. The list view is not
		/// refreshed here; callers run LoadEdocFiles once after the batch.
		/// </summary>
		private void AddFileToEDOC(string filename)
		{
			if (Globals.EDocument == null || Globals.EDocument.Signed)
				return;
			try 
			{
				if (!Globals.EDocument.AddFile(filename))
				{
					var msg = string.Format(Strings.FileAlreadyAdded, Path.GetFileName(filename));
					MessageBox.Show(this, msg, Strings.FileAlreadyAdded_Title,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch(Exception ex)
			{
				Errors.Handle(this, Strings.Error_Add_Title, 
					Strings.Error_Add_Msg, filename, ex.Message);
			}
			EnableButtons();
		}

		/// <summary>
		/// Returns false when there is no document, the document is signed, or the dialog is
		/// cancelled. Otherwise it returns true after trying every chosen file, even if some of
		/// them failed.
		/// </summary>
		private bool ShowAddFilesDialog()
		{
			if (Globals.EDocument == null || Globals.EDocument.Signed)
				return false;
			
			//
			// Setup dialog box.
			//
			ofdOpenEDOC.Filter		= Strings.AddFiles_Filter;
			ofdOpenEDOC.Multiselect	= true;
			ofdOpenEDOC.FileName	= "";
			ofdOpenEDOC.Title		= Strings.AddFiles_Title;

			if(string.IsNullOrEmpty(m_AddFilesFolder) || !Directory.Exists(m_AddFilesFolder))
			{
				m_AddFilesFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			try
			{
				ofdOpenEDOC.InitialDirectory = m_AddFilesFolder;
			}
			catch
			{
			}

			try
			{
				// A stored index the dialog rejects is ignored, and the dialog keeps its current
				// filter.
				ofdOpenEDOC.FilterIndex = Settings.Default.AddFilesFilterIndex;
			}
			catch
			{
				//if AddFileFilterIndex has a invalid value, FilterIndex property will throw an exception 
			}
			
			if (ofdOpenEDOC.ShowDialog(this) != DialogResult.OK)
				return false;

			// Remembers the chosen filter so the next add-files dialog opens with the same file
			// type.
			DorreTor.eDoc.Properties.Settings.Default.AddFilesFilterIndex = ofdOpenEDOC.FilterIndex;
            // Add files
            foreach (string file in ofdOpenEDOC.FileNames)
            {
                // Files are added one at a time, so a failing file is reported and the rest are
                // still added.
                AddFileToEDOC(file);
            }

            //
            // Update lists.
            //
            m_AddFilesFolder = Directory.GetCurrentDirectory();
            // Rebuilds the whole file list and both icon lists once, after the batch.
            LoadEdocFiles();
            return true;
		}

		/// <summary>
		/// Returns the target path, or "" when the user cancels; callers treat "" as "do not save".
		/// For example, with a document opened from C:\a\x.edoc, Save returns that path at once,
		/// while Save As shows the dialog prefilled with it and starting in C:\a.
		/// </summary>
		private string GetFileSaveFilename(int saveDialogType)
		{
			if (m_DocumentFilename != "" && saveDialogType == DIALOG_TYPE_SAVE)
				return m_DocumentFilename;

			ofdSaveEDOC.Filter = Strings.SaveFile_Filter;
			ofdSaveEDOC.DefaultExt = "edoc";
			ofdSaveEDOC.CreatePrompt = false;
			// Enables the overwrite question that the designer setting turned off, because the
			// user may pick an existing file here.
			ofdSaveEDOC.OverwritePrompt = true;
			ofdSaveEDOC.Title = Strings.SaveFile_Title;

			if(string.IsNullOrEmpty(m_EdocumentOpenSaveFolder) || !Directory.Exists(m_EdocumentOpenSaveFolder))
			{
				m_EdocumentOpenSaveFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			try
			{
				ofdSaveEDOC.InitialDirectory = m_EdocumentOpenSaveFolder;
			}
			catch
			{
			}
			
			// Save on a never-saved document starts with an empty name; Save As prefills the
			// current name.
			if (saveDialogType == DIALOG_TYPE_SAVE)
			{
				ofdSaveEDOC.FileName = "";
			}
			else
			{
				ofdSaveEDOC.FileName = m_DocumentFilename;
				if (!String.IsNullOrEmpty(m_DocumentFilename))
					ofdSaveEDOC.InitialDirectory = Directory.GetParent(m_DocumentFilename).ToString();
			}

			// Only Cancel counts as an abort; any other result uses the chosen file name.
			if (ofdSaveEDOC.ShowDialog(this) == DialogResult.Cancel)
				return "";

			m_EdocumentOpenSaveFolder = Directory.GetCurrentDirectory();
			return ofdSaveEDOC.FileName;
		}

		/// <summary>
		/// Result of the last SaveAsync. The worker thread writes it, and SaveEDOC reads it after
		/// the modal progress dialog returns.
		/// </summary>
		private bool m_SavedOk;

		/// <summary>
		/// Runs on the save worker thread, so every UI change goes through InvokeVoid.
		/// m_DocumentFilename is updated only after Save succeeds, so a failed Save As keeps the
		/// old name. A file-in-use error is recognized by searching the exception text and gets its
		/// own message.
		/// </summary>
		private void SaveAsync(object objNewName)
		{
			m_SavedOk = false;
			try
			{
				string newName = (string) objNewName;
				InvokeVoid(delegate { this.UseWaitCursor = true; });
				Globals.EDocument.Save(newName);
				m_DocumentFilename = newName;
				InvokeVoid(DocSaved);
				m_SavedOk = true;
			}
			catch (Exception ex)
			{
				if (ex.ToString().Contains("used by another process"))
					Errors.Handle(this, Strings.Error_Save_Title, Strings.Error_Save_FileInUse);
				else
					Errors.Handle(this, Strings.Error_Save_Title, ex);
				m_SavedOk = false;
			}
			finally
			{
				// Closing the progress dialog ends the ShowDialog call in ShowProgress, so
				// SaveEDOC can return m_SavedOk. The wait cursor and command states are restored
				// after that.
				InvokeVoid(HideProgress);
				InvokeVoid(delegate { this.UseWaitCursor = false; });
				InvokeVoid(EnableButtons);
			}
		}

		/// <summary>
		/// Runs on the UI thread after a successful save. It rebuilds the properties list from the
		/// document and shows the new file name.
		/// </summary>
		private void DocSaved()
		{
			LoadEdocMetadata();
			statusStrip.Items[0].Text = Path.GetFileName(m_DocumentFilename);
		}

		/// <summary>
		/// Asks for a target, then saves on a worker thread behind the modal progress dialog. It
		/// returns false if the name dialog was cancelled or the save failed.
		/// </summary>
		private bool SaveEDOC(int saveDialogType, bool wait)
		{
			string newName = GetFileSaveFilename(saveDialogType);
			if (newName == "")
				return false;

			Thread t = new Thread(SaveAsync);
			ShowProgress(Strings.SavingFile_Title, 
				Util.SafeFormat(Strings.SavingFile_Msg, newName), t, newName);
			return m_SavedOk;
		}

		/// <summary>
		/// Rebuilds the files, signatures and properties views in that order from
		/// Globals.EDocument, which must not be null here.
		/// </summary>
		private void LoadEDocComponents()
		{
			LoadEdocFiles();
			LoadSignatures();
			LoadEdocMetadata();
		}
		#endregion

        #region Multithreading
        /// <summary>
        /// Raised through RaiseProgressChanged from the extraction worker thread, so its handlers
        /// run on that thread.
        /// </summary>
        internal event EventHandler<ProgressEventArgs> ProgressChanged;

		/// <summary>
		/// Runs f synchronously on the UI thread. It returns quietly if the form is disposed or
		/// being disposed, including when Invoke fails for that reason; any other exception is
		/// rethrown to the worker.
		/// </summary>
		private void InvokeVoid(VoidFunc f)
		{
			if (this.IsDisposed || this.Disposing)
				return;
			try
			{
				this.Invoke(f);
			}
			catch
			{
				if (this.IsDisposed || this.Disposing)
					return;
				throw;
			}
		}

		delegate void VoidFunc();

		/// <summary>
		/// Closes any progress dialog still open, then blocks in ShowDialog until HideProgress
		/// closes the new one. Globals.Progress holds the single active dialog.
		/// </summary>
		void ShowProgress(string title, string msg, Thread t, object threadParam)
		{
			if (Globals.Progress != null)
				InvokeVoid(HideProgress);
			Globals.Progress = new frmProgress(title, msg, t, threadParam);
			Globals.Progress.ShowDialog(this);
		}

		/// <summary>
		/// Expects Globals.Progress to be set. It is called on the UI thread, usually through
		/// InvokeVoid from a worker's finally block.
		/// </summary>
		void HideProgress()
		{
			Globals.Progress.Close();
			Globals.Progress = null;
		}

		/// <summary>
		/// Runs on the open worker thread. The file name is stored first, so a failure followed by
		/// ClearAll resets it. ResolveTemplate is attached only for the Open call, so a missing
		/// template can prompt for a download during loading.
		/// </summary>
		void OpenAsync(object fileName)
		{
			try
			{
				m_DocumentFilename = (string)fileName;
				m_Loading = true;
				this.UseWaitCursor = true;
				if (Globals.EDocument != null)
					Globals.EDocument.Close();
				Globals.EDocument = new EDocument(new OpenXMLStorageProvider());
				Globals.EDocument.ResolveTemplate += new EventHandler<ResolveTemplateEventArgs>(ResolveTemplate);
				Globals.EDocument.Open(m_DocumentFilename);
				// Removing a newly created delegate works because delegate equality compares the
				// target and the method, not the instance.
				Globals.EDocument.ResolveTemplate -= new EventHandler<ResolveTemplateEventArgs>(ResolveTemplate);
				InvokeVoid(DocLoaded);
			}
			catch (Exception ex)
			{
				// The splash screen is hidden first so the error message is not covered.
				Splash.MustHide();
				Globals.EDocument = null;
				Errors.Handle(this, Strings.Error_Open, ex);
				InvokeVoid(ClearAll);
			}
			finally
			{
				// EnableButtons runs before HideProgress, so the commands are already correct when
				// the modal dialog closes.
				m_Loading = false;
				InvokeVoid(EnableButtons);
				InvokeVoid(HideProgress);
				this.UseWaitCursor = false;
			}
		}

		/// <summary>
		/// Runs on the UI thread after a successful open. Versions are compared as strings: "1.00"
		/// and "0.9" sort before "1.01" and trigger the warning, while "1.1" sorts after it and
		/// does not.
		/// </summary>
		private void DocLoaded()
		{
			LoadEDocComponents();
			statusStrip.Items[0].Text = Path.GetFileName(m_DocumentFilename);

			SetStatusForTemplate();

			if (Globals.EDocument.Version.CompareTo("1.01") < 0)
			{
				MessageBox.Show(
						Strings.OldVersion, Strings.OldVersion_Title,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void OpenEDocFile(string fileName)
		{
			// An empty name is ignored. Otherwise the call blocks behind the modal progress dialog
			// until OpenAsync closes it.
			if (fileName == "")
				return;
			Thread t = new Thread(OpenAsync);
			this.UseWaitCursor = true;
			ShowProgress(Strings.OpeningFile_Title, 
				Util.SafeFormat(Strings.OpeningFile_Msg, fileName), t, fileName);
		}

		delegate DialogResult ShowMessagePtr(string msg, string title,
			MessageBoxButtons buttons, MessageBoxIcon icon);

		/// <summary>
		/// Can be called from any thread. Off the UI thread it re-invokes itself there through
		/// Invoke and returns the user's answer. It hides the splash screen first so the box stays
		/// visible. ResolveTemplate uses it from the open worker.
		/// </summary>
		DialogResult ShowMessage(string msg, string title,
			MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Splash.MustHide();
			if (InvokeRequired)
				return (DialogResult) Invoke(new ShowMessagePtr(ShowMessage),
					msg, title, buttons, icon);
			return MessageBox.Show(this, msg, title, buttons, icon);
		}

		/// <summary>
		/// Finds the template an opened document needs, trying sources in order: one already
		/// supplied, a local file known by id, a cached copy in TemplateCacheFolder, and finally a
		/// download from e.uri after the user agrees. A read failure at each local step falls
		/// through to the next. If the user declines or the download fails, e.template stays null.
		/// </summary>
		private void ResolveTemplate(object source, ResolveTemplateEventArgs e)
		{
			if (e.template != null)
				return;

			// check if we already have the template on disk
			if (m_KnownTemplates.ContainsKey(e.id))
			{
				try
				{
					using (Stream s = new FileStream(m_KnownTemplates[e.id], FileMode.Open, FileAccess.Read))
					{
						e.template = eDocUtil.LoadTemplate(s);
					}
					return;
				}
				catch { }
			}

			// The cache folder is created on first use, so the path below can be written.
			if(!Directory.Exists(Settings.Default.TemplateCacheFolder))
				Directory.CreateDirectory(Settings.Default.TemplateCacheFolder);
			// The cache file name is the id passed through Util.MakeValidFileName, plus ".edot".
			string path = Path.Combine(Settings.Default.TemplateCacheFolder, Util.MakeValidFileName(e.id) + ".edot");
			if (File.Exists(path))
			{
				try
				{
					using (Stream s = new FileStream(path, FileMode.Open, FileAccess.Read))
					{
						e.template = eDocUtil.LoadTemplate(s);
					}
					return;
				}
				catch { }
			}

			string msg = Util.SafeFormat(Strings.DownloadTemplate_Question, e.id, e.uri);
			DialogResult ans = ShowMessage(msg, Strings.DownloadTemplate_Title, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (ans != DialogResult.Yes)
				return;		// user vetoes

			// download remote template
			try
			{
				Uri uri = new Uri(e.uri);
				WebRequest req = WebRequest.Create(uri);
				// No credentials go to the template server. If the default proxy bypasses this
				// address, the request goes direct. Otherwise a new proxy for the same address is
				// used with the current user's default network credentials.
				req.Credentials = null;
				IWebProxy proxy = WebRequest.DefaultWebProxy;
				if (proxy == null || proxy.IsBypassed(uri))
				{
					req.Proxy = null;
				}
				else
				{
					Uri proxiedUri = proxy.GetProxy(uri);
					WebProxy myProxy = new WebProxy(proxiedUri);
					myProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
					req.Proxy = myProxy;
				}

				using (Stream s = req.GetResponse().GetResponseStream())
				{
					// FileMode.Create replaces any earlier cached copy with the downloaded bytes.
					using (Stream output = new FileStream(path, FileMode.Create, FileAccess.Write))
					{
						Util.CopyStream(s, output);
					}
				}
				// The template is parsed from the cached file, not the response stream, so later
				// opens read the same bytes through the cache step.
				using (Stream s = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					e.template = eDocUtil.LoadTemplate(s);
				}
			}
			catch
			{
				// Any failure here, such as a bad URI, a network error or a parse error, is shown
				// as information, and the template stays unresolved.
				msg = Util.SafeFormat(Strings.DownloadTemplate_Error, e.id, e.uri);
				ShowMessage(msg, Strings.DownloadTemplate_Title, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		#endregion

		/// <summary>
		/// The single rule table for command availability, based on whether a document is loaded,
		/// its signed state, its file and signature counts, its metadata validity and its
		/// verification report. It does nothing while m_Loading is set.
		/// </summary>
		private void EnableButtons()
		{
			//
			// Invoked when document is loaded.
			//
			if (m_Loading)
				return;

			// When metadata verification fails, the Properties tab title gets a trailing " *" to
			// point the user at it.
			bool inputOk = ValidateAllProperties();
			if (!inputOk)
			{
				tabPage2.Text = Strings.frmMain_tabPage2 + " *";
			}
			else
			{
				tabPage2.Text = Strings.frmMain_tabPage2;
			}

			lvwFiles.Enabled		// some document loaded
							   = (Globals.EDocument != null);

			// Verify needs a loaded document with at least one signature.
			toolstrip_Verify.Enabled = mnuVerify.Enabled
									 = (Globals.EDocument != null) &&
									   Globals.EDocument.Signatures != null &&
									   Globals.EDocument.Signatures.Count > 0;

			// Save needs a document with valid metadata. Save As also needs a known filename, so a
			// new unsaved document offers Save (which opens the dialog) but not Save As.
			mnuSaveDocument.Enabled = toolstrip_Save.Enabled
									= (Globals.EDocument != null) && inputOk;
			mnuSaveAsDocument.Enabled = (Globals.EDocument != null) && (m_DocumentFilename != "") && inputOk;

			// Adding files and editing properties are allowed only on an unsigned document.
			mnuAddFiles.Enabled	= toolstrip_AddFile.Enabled
								= lvDocProperties.Editable
								= (Globals.EDocument != null) &&		// some document loaded
								  !Globals.EDocument.Signed;			// and not signed

			// Signature properties need a signed document with either exactly one signature or
			// exactly one selected row, the same targets the double-click handler accepts.
			mnuSigProps.Enabled = Globals.EDocument != null && Globals.EDocument.Signed &&
				(Globals.EDocument.Signatures.Count == 1 || lvwSignatures.SelectedItems.Count == 1);

			// Signing needs at least one file, valid metadata, and the document's own CanSign
			// approval.
			mnuSign.Enabled = toolstrip_Sign.Enabled
							= (Globals.EDocument != null) &&		// some document loaded
							  Globals.EDocument.Files.Count > 0 &&	// and contains some signable sections
							  inputOk && Globals.EDocument.CanSign();

			// The report command is available only after a verification report exists.
			mnuReport.Enabled = (Globals.EDocument != null) &&		// some document loaded
								(Globals.EDocument.VerificationReport != null);		// and document is verified

		}

		#region Files & signatures list manipulation
		
		/// <summary>
		/// Appends one file row. The icon index equals the current row count because LoadEdocFiles
		/// clears both image lists together with the list. For example, the third file gets index
		/// 2, and its icons are appended at position 2.
		/// </summary>
		private void AddFileToFilesList(FileSection sect)
		{
			// add new item to document files list
			SHFileInfo info = new SHFileInfo();		// helper class for getting file icons
			int image_index = lvwFiles.Items.Count;

			string filename = sect.Name;
			string ext = Path.GetExtension(filename);		// get filename extensions
			// An extensionless name uses "." to get the shell's generic file icon.
			if (String.IsNullOrEmpty(ext))
				ext = ".";

			Icon smallIcon = info.GetFileAssociatedIcon(ext, SHFileInfo.eIconSize.SIZE_SMALLICON);
			Icon largeIcon = info.GetFileAssociatedIcon(ext, SHFileInfo.eIconSize.SIZE_LARGEICON);
			// If either icon is missing for the extension, both are replaced by the generic pair,
			// so the small and large lists stay the same length.
			if(smallIcon == null || largeIcon == null)
			{
				smallIcon = info.GetFileAssociatedIcon(".", SHFileInfo.eIconSize.SIZE_SMALLICON);
				largeIcon = info.GetFileAssociatedIcon(".", SHFileInfo.eIconSize.SIZE_LARGEICON);
			}

			if (smallIcon != null && largeIcon != null)
			{
				imgLstFilesSmall.Images.Add(smallIcon);
				imgLstFilesLarge.Images.Add(largeIcon);
			}
			else
			{
				// With no icons at all, nothing is appended and the row shows no image.
				image_index = -1;
			}

			ListViewItem item = new FileListViewItem(sect, image_index);
			lvwFiles.Items.Add(item);
			ShowFilesSignaturesCount();
			EnableButtons();
		}

		/// <summary>
		/// A file row that keeps its FileSection, so open, extract and delete act on the section
		/// itself and not on the displayed name. The size column is rounded up to whole KB: 0 bytes
		/// shows 0, 1 to 1024 bytes show 1, and 1025 bytes show 2.
		/// </summary>
		private class FileListViewItem : ListViewItem
		{
			internal FileSection m_Section;
			internal FileListViewItem(FileSection section, int iconIndex) : base((section).Name, iconIndex)
			{
				m_Section = section;
				this.SubItems.Add(((section.Size + 1023) / 1024).ToString());
			}
		}
		
		private void ClearLists()
		{
			lvwFiles.Items.Clear();
			lvwSignatures.Items.Clear();
			lvDocProperties.Items.Clear();
		}

		/// <summary>
		/// Updates the two strip labels, for example "Files (3)" and "Signatures (1)", from the
		/// current row counts.
		/// </summary>
		void ShowFilesSignaturesCount()
		{
			int fileCount = 0;
			int sigCount = 0;
			if (lvwFiles.Items != null && lvwSignatures.Items != null)
			{
				fileCount = lvwFiles.Items.Count;
				sigCount = lvwSignatures.Items.Count;
			}
			this.tsbtnFileInformationLabel.Text = String.Format("{0} ({1})", Strings.frmMain_tsbtnFileInformationLabel,
				fileCount);
			this.tsbtnSignaturesInformationLabel.Text = String.Format("{0} ({1})", Strings.frmMain_tsbtnSignaturesInformationLabel,
				sigCount);
		}

		/// <summary>
		/// Rows built here have no TemplateProperty tag, so lvDocProperties_BeginEdit cancels any
		/// attempt to edit them.
		/// </summary>
		private ListViewItem MakeReadonlyListItem(string name, string subItem, ListViewGroup grp)
		{
			ListViewItem item = new ListViewItem(name);
			item.ImageKey = "ReadOnly";
			item.Tag = 1;		// signal to EditableListView that this is read-only item
			ListViewItem.ListViewSubItem si = new ListViewItem.ListViewSubItem(item, subItem);
			item.SubItems.Add(si);
			item.Group = grp;
			return item;
		}
		
		/// <summary>
		/// Rebuilds the properties tab. The first group describes the template; id, URL and
		/// organization are shown only for a non-default template. Then each template section
		/// becomes a group with one row per property. Editable rows get a hidden TextBox, or a
		/// drop-down-only ComboBox when choices are defined, registered with AddEditor.
		/// </summary>
		private void LoadEdocMetadata()
		{
			bool color = false;
			lvDocProperties.Items.Clear();
			lvDocProperties.Groups.Clear();
			// Editors from the previous document are dropped before new ones are registered.
			lvDocProperties.ClearEditors();

			EdocTemplate template = Globals.EDocument.CustomTemplate;
			// Here the default template is matched by a case-insensitive id comparison.
			bool isDefaultTemplate = String.Compare(template.id, EDocument.DefaultTemplate.id, true) == 0;
			ListViewGroup grp = lvDocProperties.Groups.Add(Strings.TemplateInformation, Strings.TemplateInformation);
			ListViewItem item = MakeReadonlyListItem(Strings.TemplateDescription,
				isDefaultTemplate ? Strings.TemplateDescriptionDefault : template.info.description, grp);
			lvDocProperties.Items.Add(item);
			if (!isDefaultTemplate)
			{
				item = MakeReadonlyListItem(Strings.TemplateId, template.id, grp);
				lvDocProperties.Items.Add(item);
				item = MakeReadonlyListItem(Strings.TemplateUrl, template.url, grp);
				lvDocProperties.Items.Add(item);
				item = MakeReadonlyListItem(Strings.TemplateOrganization, template.info.organization, grp);
				lvDocProperties.Items.Add(item);
			}
			item = MakeReadonlyListItem(Strings.TemplateVersion, template.info.version, grp);
			lvDocProperties.Items.Add(item);

		    foreach (EdocTemplate tmpl in Globals.EDocument.Templates)
			{
			    // The sections named "core" and "base" (any case) get localized group names. Their
			    // row labels come from a resource key, for example section "Core" and property
			    // "last modified" give "CoreProperty_last_modified". Other sections use their raw
			    // name and the property's own description.
			    if ("core".Equals(tmpl.sectionName.ToLower()) || "base".Equals(tmpl.sectionName.ToLower()))
			    {
			        lvDocProperties.Groups.Add(Util.Localize(tmpl.sectionName),
			                                   Util.Localize(tmpl.sectionName));
			    }
			    else
			    {
			        lvDocProperties.Groups.Add(tmpl.sectionName, tmpl.sectionName);
			    }
			    foreach (TemplateProperty prop in tmpl.properties)
				{
					// add new item to document properties list
					string description = prop.description;
					if ("core".Equals(tmpl.sectionName.ToLower()) || "base".Equals(tmpl.sectionName.ToLower()))
					{
						description = tmpl.sectionName + @"Property_" + prop.name.Replace(' ', '_');
						description = Util.Localize(description);
					}
					ListViewItem property = new ListViewItem(description);
					lvDocProperties.Items.Add(property);
					property.Tag = prop;

					string value = Globals.EDocument.GetMetadataValue(prop.name);

					DateTime dt;
					// Values in the stored timestamp form, with dashes between the time parts and
					// a two-digit offset, are parsed into local time and shown in the current
					// culture. Any other value is shown as stored.
					if (DateTime.TryParseExact(value, "yyyy-MM-dd\\THH-mm-sszz", DateTimeFormatInfo.InvariantInfo,
						DateTimeStyles.None, out dt))
					{
						value = dt.ToString();
					}

					if (prop.@readonly)
					{
						property.ImageKey = "ReadOnly";
					}
					else
					{
						property.ImageKey = "ReadWrite";
						Control editor = null;
						if (prop.choice != null)
						{
							// it's a combo box
							ComboBox combo = new ComboBox();
							editor = combo;
							foreach (string s in prop.choice.value)
								combo.Items.Add(s);
							combo.DropDownStyle = ComboBoxStyle.DropDownList;
						}
						else
						{
							// it's a text box
							editor = new TextBox();
						}
						// common part
						editor.Visible = false;
						// The editor starts with the displayed text, which may be the reformatted
						// timestamp and not the stored string.
						editor.Text = value;
						lvDocProperties.Controls.Add(editor);
						lvDocProperties.AddEditor(property, editor);
					}

					// construct value column
					if (!prop.IsValid(value))
						property.ForeColor = Color.Red;
					property.SubItems.Add(new ListViewItem.ListViewSubItem {Text = value});

					// alternate row background colors
					if (color)
						property.BackColor = Color.WhiteSmoke;
					// Row shading alternates across all property rows, continuing from one section
					// group into the next.
					color = !color;

					// put the property into its section group
					property.Group = lvDocProperties.Groups[Util.Localize(tmpl.sectionName)];
				}
			}
			// The first column is fitted to its content, and the value column takes the remaining
			// width.
			lvDocProperties.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			lvDocProperties.Columns[1].Width = lvDocProperties.Width - lvDocProperties.Columns[0].Width;
		}

		/// <summary>
		/// Clears the rows and both icon lists together, so icon indexes restart at 0 for
		/// AddFileToFilesList.
		/// </summary>
		private void LoadEdocFiles()
		{
			lvwFiles.Items.Clear();
			imgLstFilesSmall.Images.Clear();
			imgLstFilesLarge.Images.Clear();

			foreach(FileSection section in Globals.EDocument.Files)
			{
				AddFileToFilesList(section);
			}
			ShowFilesSignaturesCount();
		}

		/// <summary>
		/// Rebuilds the signature list. A signature without a verification report shows as Unknown.
		/// The status name doubles as the image key and as the "SigStatus_" resource suffix. The
		/// Tag holds the section Id that the signature properties dialog receives.
		/// </summary>
		public void LoadSignatures()
		{
			lvwSignatures.Items.Clear();
			foreach(SignatureSection sect in Globals.EDocument.Signatures)
			{
				ActionStatus stat = ActionStatus.Unknown;
				if (sect.VerificationReport != null)
					stat = sect.VerificationReport.Status;

                ListViewItem item = new ListViewItem(sect.Name);
				item.ImageKey = stat.ToString();
				lvwSignatures.Items.Add(item);
				item.Tag = sect.Id;

				item.SubItems.Add(Util.Localize("SigStatus_" + stat));
				if (sect.TimeStamp != null)
					item.SubItems.Add(sect.TimeStamp.Time.ToLocalTime().ToString());
				else
					item.SubItems.Add(Util.LocalizeLibraryMessage("timestamp_absent"));
			}
			ShowFilesSignaturesCount();
		}
		#endregion

		#region Document templates

		/// <summary>
		/// The default item has Tag "", which CreateEDOC treats as "no template". Each top-level
		/// .edot in TemplateFolder that loads is added twice, to the toolbar split button and to
		/// File &gt; New, with its full path as Tag, and is recorded by id. Files that fail to load
		/// are skipped.
		/// </summary>
		private void FillMenuWithTemplatesNames()
		{
			mnuCreateDefault.Text = Strings.DefaultTemplateName;
			mnuCreateDefault.Tag = "";

			if (!Directory.Exists(Settings.Default.TemplateFolder))
				return;

			FileInfo[] files = new DirectoryInfo(Settings.Default.TemplateFolder)
				.GetFiles("*.edot", SearchOption.TopDirectoryOnly);
			int w = 100;
			foreach (FileInfo fi in files)
			{
				try
				{
					EdocTemplate t;
					using (FileStream templateStream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read))
					{
						t = eDocUtil.LoadTemplate(templateStream);
					}

					// Menu items: Mono raises DropDownItemClicked for no ToolStripButton in a drop-down.
					ToolStripMenuItem button = new ToolStripMenuItem(t.info.description);
					button.Tag = fi.FullName;
					toolstrip_NewEDoc.DropDownItems.Add(button);
					button.Width = (int) Util.MeasureString(this.toolBar, button.Text).Width;
					w = Math.Max(w, button.Width);
					
					button = new ToolStripMenuItem(t.info.description);
					button.Tag = fi.FullName;
					mnuNewDocument.DropDownItems.Add(button);
					
					m_KnownTemplates[t.id] = fi.FullName;
				}
				catch {}
			}
		}
		#endregion
		
		#region Signature Verification

		/// <summary>
		/// Runs the modal verification dialog and then reads the document's VerificationReport to
		/// set the status-bar icon: Fail uses imglstMisc[0], Success [1] and Warning [2]. Unknown
		/// leaves the current image in place. The signature list is then reloaded to show the
		/// per-signature results.
		/// </summary>
		private void EDocSignaturesVerify()
		{
			//
			// Verify all signatures.
			//
			frmVerificationProgress worker = new frmVerificationProgress();
			worker.ShowDialog(this);

			switch (Globals.EDocument.VerificationReport.Status)
			{
				case ActionStatus.Fail:
					statusStrip.Items[0].Image = imglstMisc.Images[0];
					break;
				case ActionStatus.Success:
					statusStrip.Items[0].Image = imglstMisc.Images[1];
					break;
				case ActionStatus.Unknown:
					break;
				case ActionStatus.Warning:
					statusStrip.Items[0].Image = imglstMisc.Images[2];
					break;
			}

			LoadSignatures();
		}

		#endregion

		#region Signature creation

		/// <summary>
		/// The wizard receives the template's signature definitions. The signature list and command
		/// states are refreshed whatever the wizard's outcome, and exceptions are reported here.
		/// </summary>
		private void AddSignature()
		{
			try
			{
				frmSigningWizard worker = new frmSigningWizard(Globals.EDocument.CustomTemplate.signatures);
				worker.ShowDialog(this);
				LoadSignatures();	// refresh signature list
				EnableButtons();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.Error_Sign, ex);
			}
		}
		#endregion

		#region Toolbutton Events

        /// <summary>
        /// The view buttons only switch the list's display mode and move focus back to the list.
        /// </summary>
        private void tsbtnFileDetails_Click(object sender, EventArgs e)
        {
            this.lvwFiles.View = View.Details;
            this.lvwFiles.Focus();
        }

        private void tsbtnFileIcons_Click(object sender, EventArgs e)
        {
            this.lvwFiles.View = View.LargeIcon;
            this.lvwFiles.Focus();
        }

		private void tsbtnSignatureIcons_Click(object sender, EventArgs e)
		{
			this.lvwSignatures.View = View.LargeIcon;
			this.lvwSignatures.Focus();
		}

		private void tsbtnSignaturesDetails_Click(object sender, EventArgs e)
		{
			this.lvwSignatures.View = View.Details;
            this.lvwSignatures.Focus();
		}
		#endregion

		#region Menu Events

		/// <summary>
		/// Accepting the open edit before Close lets frmMain_FormClosing see the change through the
		/// Dirty check.
		/// </summary>
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.lvDocProperties.AcceptEdit();
			this.Close();
		}

		private void mnuAddFiles_Click(object sender, System.EventArgs e)
		{
			ShowAddFilesDialog();
		}

		private void mnuOpenDocument_Click(object sender, EventArgs e)
		{
			// Commands first accept any property edit in progress, so the document holds the
			// edited value before it is opened over, saved, signed or verified.
			this.lvDocProperties.AcceptEdit();
			OpenEDOC();
		}

		/// <summary>
		/// Fires for the submenu's items. Their Tag is "" for the default template or a template's
		/// full path.
		/// </summary>
		private void mnuNewDocument_Click(object sender, ToolStripItemClickedEventArgs e)
		{
			this.lvDocProperties.AcceptEdit();
			CreateEDOC(e.ClickedItem.Tag.ToString());
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			try 
			{

				frmAbout frmAbout1 = new frmAbout();
				frmAbout1.ShowDialog();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuSaveDocument_Click(object sender, EventArgs e)
		{
			try
			{
				lvDocProperties.AcceptEdit();
				// The save result is not needed here; failures are already reported inside
				// SaveAsync.
				SaveEDOC(DIALOG_TYPE_SAVE, false);
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuReport_Click(object sender, EventArgs e)
		{
			try
			{
				lvDocProperties.AcceptEdit();
				ShowReport();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuSign_Click(object sender, EventArgs e)
		{
			try
			{
				lvDocProperties.AcceptEdit();
				AddSignature();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuVerify_Click(object sender, EventArgs e)
		{
			try
			{
				lvDocProperties.AcceptEdit();
				VerifySignature();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		#endregion

		#region Toolstrip Events

		private void toolstrip_NewEDoc_Click(object sender, EventArgs e)
		{
			lvDocProperties.AcceptEdit();
			// The button part of the split button creates a document without a template; its
			// drop-down items go to the handler below.
			CreateEDOC(null);
		}

		private void toolstrip_NewEDoc_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			lvDocProperties.AcceptEdit();
			CreateEDOC(e.ClickedItem.Tag.ToString());
		}

		private void toolstrip_OpenEDoc_Click(object sender, EventArgs e)
		{
			lvDocProperties.AcceptEdit();
			OpenEDOC();
		}

		private void toolstrip_Sign_Click(object sender, EventArgs e)
		{
			lvDocProperties.AcceptEdit();
			AddSignature();
		}

		private void toolstrip_Verify_Click(object sender, EventArgs e)
		{
			lvDocProperties.AcceptEdit();
			VerifySignature();
		}

		private void toolstrip_AddFile_Click(object sender, EventArgs e)
		{
			lvDocProperties.AcceptEdit();
			ShowAddFilesDialog();
		}

		#endregion

		#region File Listview Events

		/// <summary>
		/// The first dropped path decides the mode. If it is an .edoc, the user is asked to open
		/// it, with the same save prompt as OpenEDOC, and the remaining paths are ignored.
		/// Otherwise every non-.edoc path is added, and the list is rebuilt once.
		/// </summary>
		private void lvwFiles_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					if ((e.Effect == DragDropEffects.Copy) || (e.Effect == DragDropEffects.Move))
					{
						string[] data = (string[])e.Data.GetData(DataFormats.FileDrop);

						// if one of objects is .edoc then call open edoc, but not save it
						if (Path.GetExtension(data[0]).ToLower() == ".edoc")
						{
							string msg = String.Format(Strings.Drag_Edoc, data[0]);
							DialogResult reply = MessageBox.Show(this, msg, Strings.Drag_Edoc_Title, 
								MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							if (reply == DialogResult.Yes)
							{
								// Prompt for saving document, as OpenEDOC does.
								if (Globals.EDocument != null && Globals.EDocument.Dirty)
								{
									DialogResult res = MessageBox.Show(this,
										Strings.OpenFile_SaveCurrent, Strings.OpenFile_Title,
										MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
									if (res == DialogResult.Cancel || (res == DialogResult.Yes && !SaveEDOC(DIALOG_TYPE_SAVE, true)))
										return;
								}
								OpenEDocFile(data[0]);
							}

							return;
						}

						//
						// Else: Add files.
						//
						foreach (string file in data)
						{
							if (Path.GetExtension(file).ToLower() != ".edoc")
								AddFileToEDOC(file);
						}
						LoadEdocFiles();
					}
				}
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
			finally
			{
				EnableButtons();
			}
		}

		/// <summary>
		/// A drop is allowed when an unsigned document is loaded, or when the first dropped path is
		/// an .edoc to open.
		/// </summary>
		private void lvwFiles_DragEnter(object sender, DragEventArgs e)
		{
			string[] data = (string[])e.Data.GetData(DataFormats.FileDrop);

			if (e.Data.GetDataPresent(DataFormats.FileDrop) &&
				(!(Globals.EDocument == null || Globals.EDocument.Signed) ||	// if some document loaded and is not signed
				 Path.GetExtension(data[0]).ToLower() == ".edoc"))				// or the extension is edoc
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// A single signature opens even if it is not selected; otherwise exactly one row must be
		/// selected. The row Tag carries the section Id set in LoadSignatures.
		/// </summary>
		private void lvwSignatures_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				ListViewItem tgt = null;

				if (lvwSignatures.Items.Count == 1)
					tgt = lvwSignatures.Items[0];
				else if (lvwSignatures.SelectedItems.Count == 1)
					tgt = lvwSignatures.SelectedItems[0];
				else
					return;

				frmSignatureProperties frm = new frmSignatureProperties(Convert.ToString(tgt.Tag));
				frm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.ShowSigProps_Title, ex);
			}
		}

		/// <summary>
		/// Writes the selected section out through GetSectionFile and opens the returned path with
		/// the shell "open" verb. If Execute returns false, a message shows that path.
		/// </summary>
		private void lvwFiles_DoubleClick(object sender, EventArgs e)
		{
			try
			{
                FileListViewItem tgt = (FileListViewItem)lvwFiles.SelectedItems[0];
                string tempStreamFile = Globals.EDocument.GetSectionFile(tgt.m_Section);
                Shell shell = new Shell();
                shell.Verb = "open";
                shell.Path = tempStreamFile;
                if (!shell.Execute())
                {
                    string msg = String.Format(Strings.DblClickErr_Msg, tempStreamFile);
                    MessageBox.Show(this, 
                        msg, Strings.DblClickErr_Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void lvwFiles_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Delete)
				{
					DeleteFile();
				}
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

	    /// <summary>
	    /// Refuses with an error when there is no document or the document is signed. Each selected
	    /// file is confirmed in turn, and answering No stops the remaining deletions. After each
	    /// removal the previous row, or the first row when index 0 was removed, is selected. For
	    /// example, deleting index 2 of 5 selects index 1.
	    /// </summary>
	    private void DeleteFile()
	    {
	        if (Globals.EDocument == null || Globals.EDocument.Signed)
	        {
	            MessageBox.Show(this, Strings.CantDeleteFile_Signed,
	                            Strings.DeleteFile_Title, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
	            return;
	        }

	        if (lvwFiles.SelectedItems.Count == 0)
	        {
	            return;
	        }

	        foreach(FileListViewItem lvi in lvwFiles.SelectedItems)
	        {
                //
                // Confirm first and last chance.
                //
                string msg = string.Format(Strings.DeleteFiles_AreYouSure, lvi.Text);
                if (DialogResult.No ==
                    MessageBox.Show(this, msg, Strings.DeleteFile_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    break;

	            try
	            {
	                // Delete file.
                    Globals.EDocument.DeleteFile(lvi.m_Section);

	                // Remove list item and select next one to avoid confusion in case a user presses the Delete again
	                int selectedIndex = lvi.Index;
	                lvwFiles.Items.Remove(lvi);
	                if (lvwFiles.Items.Count > 0)
	                {
	                    if (selectedIndex > 0) selectedIndex--;
                        lvwFiles.Items[selectedIndex].Selected = true;
	                    lvwFiles.Focus();
	                }
	            }
	            catch (Exception ex)
	            {
	                Errors.Handle(this, Strings.Error_Delete, ex);
	            }
	        }

            // The counts and command states are updated once, after the loop.
            ShowFilesSignaturesCount();
	        EnableButtons();
	    }

	    #endregion

		#region Other Events

		private void ShowReport()
		{
			//
			// When verification report is saved, show it.
			//
			frmReport rep = new frmReport();
			rep.ShowDialog();
		}

		/// <summary>
		/// Cancel keeps the window open. Yes saves first and keeps the window open if the save
		/// dialog is cancelled or the save fails. Settings are saved even when closing is
		/// cancelled.
		/// </summary>
		private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				if (Globals.EDocument != null && Globals.EDocument.Dirty)
				{
					DialogResult res = MessageBox.Show(this, 
						Strings.Exit_SaveCurrent,
						Strings.Exit_Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (res == DialogResult.Cancel)
					{
						e.Cancel = true;
					}
					else if (res == DialogResult.Yes)
					{
						if (!SaveEDOC(DIALOG_TYPE_SAVE, true))
							e.Cancel = true;
					}
				}
				SaveSettings();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// Size and location are already placed into Settings by the Resize and Move handlers; this
		/// also stores the three folders and writes everything out.
		/// </summary>
		private void SaveSettings()
		{
			DorreTor.eDoc.Properties.Settings.Default.EDocumentsOpenSaveFolder = m_EdocumentOpenSaveFolder;
			DorreTor.eDoc.Properties.Settings.Default.AddFilesFolder = m_AddFilesFolder;
			DorreTor.eDoc.Properties.Settings.Default.DocumentsExtractLocation = m_DocumentsExtractLocation;

			DorreTor.eDoc.Properties.Settings.Default.Save();
		}

		#endregion

		/// <summary>
		/// Double-clicking the document status label opens the report once one exists.
		/// </summary>
		private void DocumentStatus_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if (Globals.EDocument.VerificationReport != null) ShowReport();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// A document with unsaved changes is saved first, and verification is skipped if that save
		/// does not complete. When a report already exists, answering No shows it and does not
		/// verify again.
		/// </summary>
		private void VerifySignature()
		{
			if (Globals.EDocument == null)
				return;

			if (Globals.EDocument.Dirty)
			{
				if (!SaveEDOC(DIALOG_TYPE_SAVE, true))
					return;
			}

			if (Globals.EDocument.VerificationReport != null)
			{
				if (DialogResult.No ==
					MessageBox.Show(this, Strings.Verify_Already, 
						Strings.Verification_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					ShowReport();
					return;
				}
			}

			EDocSignaturesVerify();
			EnableButtons();
		}
		
		#region Document properties manipulation

		/// <summary>
		/// Edits are cancelled for a missing or signed document, for rows without a
		/// TemplateProperty tag (the template information rows), and for read-only properties.
		/// </summary>
		private void lvDocProperties_BeginEdit(object source, EditableListView.EditEventArgs args)
		{
			try
			{
				if (Globals.EDocument == null || Globals.EDocument.Signed)
				{
					args.CancelEdit = true;
					return;
				}

				TemplateProperty prop = args.EditItem.Tag as TemplateProperty;
				if (prop == null || prop.@readonly)
					args.CancelEdit = true;
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// Writes the accepted value into the document metadata, colours the row by the property's
		/// own check, refreshes the tab marker and command states, and cancels the edit if any step
		/// throws.
		/// </summary>
		private void lvDocProperties_EndEdit(object source, EditableListView.EditEventArgs args)
		{
			//
			// When property item is successfully edited, update value in datagrid.
			//
			if (!args.CancelEdit)
			{
				try
				{
					TemplateProperty prop = args.EditItem.Tag as TemplateProperty;
					if (prop == null)
					{
						args.CancelEdit = true;
						return;
					}
					Globals.EDocument.SetMetadataValue(prop.name, args.Value);
					
                    if (prop.IsValid(args.Value))
                    {
                        args.EditItem.ForeColor = Color.Black;
                    }
                    else
                    {
                        args.EditItem.ForeColor = Color.Red;
                    }
                    if (ValidateAllProperties())
                    {
                        tabPage2.Text = Strings.frmMain_tabPage2;
                    }
                    else
                    {
                        tabPage2.Text = Strings.frmMain_tabPage2 + " *";
                    }
                    EnableButtons();
				}
				catch
				{
					args.CancelEdit = true;
				}
			}
		}

		/// <summary>
		/// With no document, the properties count as valid, so the tab is not marked. A metadata
		/// check that ends in Fail or throws makes them invalid; Warning and Success count as
		/// valid.
		/// </summary>
		private bool ValidateAllProperties()
		{
			if (Globals.EDocument == null)
				return true;
			try
			{
				ActionResult rep = Globals.EDocument.VerifyMetadata();
				return rep.Status != ActionStatus.Fail;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Size and location are recorded only in the Normal window state, so maximized or
		/// minimized bounds are not restored at the next start.
		/// </summary>
		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			try
			{
				if (WindowState == FormWindowState.Normal)
					DorreTor.eDoc.Properties.Settings.Default.MainWindowSize = Size;
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void frmMain_Move(object sender, System.EventArgs e)
		{
			try
			{
				if (WindowState == FormWindowState.Normal)
					DorreTor.eDoc.Properties.Settings.Default.MainWindowLocation = Location;
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// The destination folder is chosen before the selection is checked. The selected sections
		/// are copied into a plain list before the worker starts, so the worker does not read the
		/// ListView.
		/// </summary>
		private void extractFiles_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (!SelectExtractFolder())
				{
					return;
				}

                ListView.SelectedListViewItemCollection fileItemsToExtract = lvwFiles.SelectedItems;
				if (fileItemsToExtract.Count == 0)
				{
					return;
				}

				List<FileSection> sect = new List<FileSection>();
				foreach(FileListViewItem lvi in fileItemsToExtract)
				{
					sect.Add(lvi.m_Section);
				}
				
				Thread t = new Thread(ExtractFilesAsync);
				ShowProgress(Strings.Extracting_Title, Strings.Extracting_Title, t, sect);
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// Runs on the extract worker. It reports the file count as the maximum, then a message and
		/// a single step per file. An exception stops the remaining files and is reported, and the
		/// progress dialog is closed in any case.
		/// </summary>
		void ExtractFilesAsync(object objSections)
		{
			try
			{
				List<FileSection> sect = (List<FileSection>) objSections;
				RaiseProgressChanged(new ProgressMaxChangedEventArgs(sect.Count));
				foreach (FileSection section in sect)
				{
					RaiseProgressChanged(new ProgressMessageEventArgs(
						Util.SafeFormat(Strings.Extracting_Msg, section.Name)));
					SaveExtractedFile(section);
					RaiseProgressChanged(new ProgressValueChangedEventArgs());
				}
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.Extracting_Title, ex);
			}
			finally
			{
				InvokeVoid(HideProgress);
			}
		}

		delegate string GetExtractTargetPtr(FileSection sect);

		/// <summary>
		/// Runs on the UI thread through Invoke because it may show message boxes. The target is
		/// the extract folder plus the file-name part of the section name; for example, C:\out with
		/// "docs\a.pdf" gives C:\out\a.pdf. It returns null to skip the file when the target equals
		/// the section's Reference path (exact string match) or when the user declines to
		/// overwrite.
		/// </summary>
		private string GetExtractTarget(FileSection sect)
		{
			string fullFilePath = Path.Combine(m_DocumentsExtractLocation, Path.GetFileName(sect.Name));

			if(fullFilePath.Equals(sect.Reference))
			{
				MessageBox.Show(this, Strings.Error_TryingToOverwriteSourceDocument, Strings.FileExtract, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			if (File.Exists(fullFilePath))
			{
				DialogResult answer = MessageBox.Show(this, String.Format(Strings.Error_FileAlreadyExistOverwrite, fullFilePath),
													  Strings.FileExtract, 
													  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(answer == DialogResult.No)
				{
					return null;
				}
			}
			return fullFilePath;
		}

		/// <summary>
		/// Returns false when the file is skipped or an IOException occurs. Other exceptions reach
		/// ExtractFilesAsync. FileMode.Create truncates an existing target, which the user has
		/// already agreed to overwrite.
		/// </summary>
		private bool SaveExtractedFile(FileSection sect)
		{
			// filename can be null if destination file already exists and map marked that user wants to keep it
			object resultFilename = this.Invoke(
				new GetExtractTargetPtr(GetExtractTarget),
				sect);

			if (resultFilename == null)
				return false;

			string fullFilePath = (string)resultFilename;

			// Write file
			try
			{
				using (Stream output = new FileStream(fullFilePath, FileMode.Create, FileAccess.Write))
				{
					using (Stream s = Globals.EDocument.GetSectionStream(sect))
					{
						Util.CopyStream(s, output);
					}
				}
			}
			catch (IOException ex)
			{
				Errors.Handle(this, Strings.Error_Save_Title, Strings.Error_Save, ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false if the folder dialog is cancelled. Otherwise it stores the chosen folder
		/// for this and later extractions.
		/// </summary>
		private bool SelectExtractFolder()
		{
			folderBrowserDialog1.Description = Strings.frmMain_SelectDestinationFolder;
			folderBrowserDialog1.ShowNewFolderButton = true;

            if (string.IsNullOrEmpty(m_DocumentsExtractLocation) || !Directory.Exists(m_DocumentsExtractLocation))
            {
                m_DocumentsExtractLocation = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            try
            {
                folderBrowserDialog1.SelectedPath = m_DocumentsExtractLocation;
            }
            catch
            {
            }

            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
			
			m_DocumentsExtractLocation = folderBrowserDialog1.SelectedPath;
			return true;
		}

		/// <summary>
		/// Extraction is available only on the Document tab, with at least one file selected.
		/// </summary>
		private void ChangeExtractFileMenuState()
		{
			if (lvwFiles.SelectedItems != null && lvwFiles.SelectedItems.Count > 0 && tabMain.SelectedIndex == 0)
			{
				mnuExtractFiles.Enabled = true;
				toolstrip_ExtractFilesButton.Enabled = true;
			}
			else
			{
				mnuExtractFiles.Enabled = false;
				toolstrip_ExtractFilesButton.Enabled = false;
			}
		}


		private void lvwFiles_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			try
			{
				ChangeExtractFileMenuState();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuSaveAsDocument_Click(object sender, EventArgs e)
		{
			try
			{
				lvDocProperties.AcceptEdit();
				SaveEDOC(DIALOG_TYPE_SAVE_AS, false);
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// Opens the address from the GoToAddress setting with Shell and no explicit verb.
		/// </summary>
		private void mnuGoToWeb_Click(object sender, EventArgs e)
		{
			try
			{
				Shell shell = new Shell();

                shell.Path = DorreTor.eDoc.Properties.Settings.Default.GoToAddress;
	            shell.Execute();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuLicenseAgreement_Click(object sender, EventArgs e)
		{
			try
			{
				frmText ft = new frmText("eula.rtf", false);
				ft.ShowDialog();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void mnuSupport_Click(object sender, EventArgs e)
		{
			try
			{
				frmSupport fs = new frmSupport();
				fs.ShowDialog();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}
		
		/// <summary>
		/// Switching to the Properties tab focuses the grid, and the extract commands are
		/// re-checked because they depend on the tab.
		/// </summary>
		private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.tabMain.SelectedIndex == 1)
				{
					lvDocProperties.Focus();
				}
				ChangeExtractFileMenuState();
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// Handlers run synchronously on the calling thread, which is the extract worker.
		/// </summary>
		private void RaiseProgressChanged(ProgressEventArgs args)
		{
			if (ProgressChanged != null)
			{
				ProgressChanged(this, args);
			}
		}

		/// <summary>
		/// Uses the same target rule as lvwSignatures_DoubleClick: the only signature, or the
		/// single selected one.
		/// </summary>
		private void mnuSigProps_Click(object sender, EventArgs e)
		{
			try
			{
				ListViewItem tgt = null;

				if (lvwSignatures.Items.Count == 1)
					tgt = lvwSignatures.Items[0];
				else if (lvwSignatures.SelectedItems.Count == 1)
					tgt = lvwSignatures.SelectedItems[0];
				else
					return;

				frmSignatureProperties frm = new frmSignatureProperties(Convert.ToString(tgt.Tag));
				frm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.ShowSigProps_Title, ex);
			}
		}

		/// <summary>
		/// Applies only the count rule; EnableButtons also requires the document to be signed.
		/// </summary>
		private void lvwSignatures_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			try
			{
				mnuSigProps.Enabled = lvwSignatures.Items.Count == 1 || lvwSignatures.SelectedItems.Count == 1;
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		private void toolstrip_Save_Click(object sender, EventArgs e)
		{
			try
			{
				lvDocProperties.AcceptEdit();
				SaveEDOC(DIALOG_TYPE_SAVE, false);
			}
			catch (Exception ex)
			{
				Errors.Handle(this, Strings.UnexpectedError_Title, ex);
			}
		}

		/// <summary>
		/// The help file named by Globals.HelpName is opened from the folder that holds the
		/// executable.
		/// </summary>
		private void mnuHelpSystem_Click(object sender, EventArgs e)
		{
			Shell shell = new Shell();
			shell.Path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Globals.HelpName);
			shell.Verb = "open";
			shell.Execute();
		}

		/// <summary>
		/// Commits any pending edit; then, if no document is loaded at this point (none from the
		/// command line, or that open failed), a new document without a template is created.
		/// </summary>
		private void frmMain_Load(object sender, EventArgs e)
		{
			lvDocProperties.AcceptEdit();
			// A document given on the command line is already open.
			if (Globals.EDocument == null)
				CreateEDOC(null);
		}
	}
}
