/*
 * Runs the main window of a document-signing tool. The files of the current document live in
 * dtFiles and its signatures in dtSignatures, each bound to one of the two grids. An EDocument is
 * rebuilt from the file list whenever signing or saving needs one, and editing the list closes and
 * drops the current document. Opening goes through OpenDocument, which first decrypts the
 * encrypted extensions, and then through OpenSignatureDocument, which tries the library format and
 * falls back to the older package reader. Verification runs on bgwVerifyDoc, whose handlers swap
 * copies of dtSignatures into the grid and set the status bar, and PrepareMenu must follow any
 * change so the buttons track the row counts. Encryption builds packages in Document, Resources
 * and Content folders relative to the current directory, which several methods first set to
 * AppPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.IO.Packaging;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Xceed.Zip;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Cms;
using System.Net;
using System.Data.Sql;
using DorreTor.eDocLib;

namespace eSigner
{
    public partial class Main : Form
    {
        public System.Data.DataTable dt;
        /// <summary>
        /// Mode code that picks the signing, saving and encryption paths. It is 2 after the file
        /// list is edited, 3 after a package is signed, 5 after an older package is opened, 6 or 7
        /// after encryption without or with a prior signature, and 1 after FinishPackaging.
        /// SignPackage, FinishPackaging, SaveEGizli and EncryptPackage switch on it.
        /// </summary>
        public int SignType;


        /// <summary>
        /// Set by ExtractPackageParts and Decrypt to the package they read inside a using block, so
        /// after they return it refers to a package that has already been disposed.
        /// </summary>
        public static Package cPackage;
        public static int SignKind;
        /// <summary>
        /// Caption passed to the message boxes this form shows.
        /// </summary>
        public const string ProjectCaption = "VELDARA-eSigner";

        /// <summary>
        /// Set by SignAllParts from the result of VerifySignatures on the freshly signed package.
        /// </summary>
        public string SignResult = "";
        /// <summary>
        /// Texts for message boxes and for the two grid captions; label1 and label2 get a row count
        /// appended to the caption texts, as in "caption (3)".
        /// </summary>
        private static string msGeneralError = "Xəta baş verdi. Zəhmət olmasa əməliyyatı yenidən icra edin";
        private static string msDocumentNotSigned = "Cari sənəddə heç bir imza aşkarlanmamışdır";
        private static string msInvalidSignature = "Sənədə əlavə edilmiş imza etibarlı deyil";
        private static string msDocumentisDamaged = "Sənəd zədələnmişdir. Əməliyyat dayandırılır";
        private static string msChangeDocument = "Sənədə edilən düzəliş əməliyyatının " +
        "nəticəsində sənədə qoyulmuş imzalar qüvvəsini itirəcəkdir. Davam etmək istəyirsinizmi?";
        private static string mscrPrivateKeyNotFound = "Seçilmiş sertifikata uyğun gizli açar tapılmadı. Gizli açarı məlum olan sertifikat seçin";
        private static string msFilesCaption = "Sənədə daxil olan fayllar";
        private string msDocumentSavedWithoutSign = "Sənəd müvəffəqiyyətlə yadda saxlanıldı.\r\nSənədə heç bir imza əlavə olunmayıb";
        private string msDocumentSavedWithSign = "Sənəd müvəffəqiyyətlə yadda saxlanıldı.";
        private string msErrDocumentSaved = "Sənədin saxlanılmasında xəta baş verdi. Əməliyyatı bir də təkrar edin";
        private string msDocumentCopied = "Seçilmiş fayllar müvəffəqiyyətlə ixrac edildi";
        private string msErrDocumentNotCopied = "Faylların ixrac edilməsində xəta baş verdi.";
        private string msSignedDocumentSaved = "İmzalanmış sənəd müvəffəqiyyətlə saxlanıldı. Sənədə {x} fayl əlavə olunub";
        private string msDocumentSigned = "Sənəd müvəffəqiyyətlə imzalandı. İmzalanmış sənədi yadda saxlamaq üçün 'Əməliyyatı tamamlamaq' düyməsini basın";
        private string msDocumentSaved2 = "Sənəd müvəffəqiyyətlə saxlanıldı. sənədə heç bir imza əlavə olnmayıb.";
        private string msSignaturesCaption = "Sənədə əlavə olunmuş imzalar";
        private static string _targetDirectory = "Target";
        private static string _packageFilename = "myPackage.package";
        /// <summary>
        /// Relationship types that link the package root to the document part and the document part
        /// to each resource part. CreatePackage and CreateEcryptionPackage write them, and
        /// ExtractPackageParts and Decrypt look parts up by the same strings, so writer and reader
        /// must use identical values.
        /// </summary>
        private static string _samplePackageRelationshipType = "http://schemas.microsoft.com/opc/2006/06/sample/document";
        private static string _sampleResourceRelationshipType = "http://schemas.microsoft.com/xps/2005/06/required-resource";
        /// <summary>
        /// Library document that is open or being built. It is set to null by ClearForm, AddFile
        /// and DeleteFile, and CreateEdoc rebuilds it from the grid rows when it is null, so an
        /// opened document keeps its signatures until the list is edited.
        /// </summary>
        private DorreTor.eDocLib.EDocument document; 
        /// <summary>
        /// File list bound to gDocument, with the columns fileName (shown), name (full path,
        /// hidden) and size in KB; the column names match the grid's DataPropertyName values.
        /// </summary>
        private System.Data.DataTable dtFiles;
        /// <summary>
        /// Signature rows filled by ShowSignatures and DisplaySignatures. During verification the
        /// grid is bound to copies of this table instead, so the worker thread never rewrites rows
        /// the grid is painting.
        /// </summary>
        private System.Data.DataTable dtSignatures;

        /// <summary>
        /// File name handed to the X509Certificate2 constructor in Encrypt and EncryptPackage to
        /// load the recipient certificate.
        /// </summary>
        public static string EncCerName = "";

        /// <summary>
        /// Subject and serial that GetDecrCertificate matches against the personal store; both must
        /// be equal for a certificate to be picked.
        /// </summary>
        public static string DecrCerSubject = "";
        public static string DecrCerSerial = "";

        public static string SignCerSubject = "";
        public static string SignCerSerial = "";

        /// <summary>
        /// Directory of the executable, set in both constructors; CopyDocument, CreatePackage and
        /// others make it the current directory before they use relative Document, Resources and
        /// Content paths.
        /// </summary>
        public static string AppPath = ""; 

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(HandleRef hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends message 11 to the window with wParam 1 to enable or 0 to disable, and lParam zero.
        /// </summary>
        private static void EnableRepaint(HandleRef handle, bool enable)
        {
            SendMessage(handle, 11, new IntPtr(enable ? 1 : 0), IntPtr.Zero);
        }

        /// <summary>
        /// InitializeForm must run before ResizeForm, NewDocument and PrepareMenu, because they
        /// read dtFiles, dtSignatures and documentExtractPath, which it creates. NewDocument takes
        /// its no-question branch here, since document is null and the file list is empty.
        /// </summary>
        public Main()
        {
            InitializeComponent();
            InitializeForm();
            ResizeForm();
            AppPath = Path.GetDirectoryName(Application.ExecutablePath);
       
            NewDocument();
            SignType = 0;      
            PrepareMenu();
        }
        /// <summary>
        /// Opens a document given at start-up: the name is stored in documentToOpenOnShow and
        /// opened by Main_Load once the form exists, and SignType keeps its default of 0.
        /// </summary>
        public Main(string fileName)
        {
            InitializeComponent();
            InitializeForm();
            ResizeForm();
            AppPath = Path.GetDirectoryName(Application.ExecutablePath);
            documentToOpenOnShow = fileName;
            NewDocument();           
            PrepareMenu();
        }
        private void DoExit()
        {
           
        }

        /// <summary>
        /// States shown in the status strip by SetDocumentStatus.
        /// </summary>
        private enum EDocumentStatus
        {
            None,
            New,
            IsSigning,
            Verifing,
            VerifiedSuccessfully,
            VerifiedWithVarnings,
            VerifiedWithError
        }

        /// <summary>
        /// Hides the status caption first; only the three verified states show it again, with
        /// SignStatus as the status text. Verifing changes the text and progress bar but leaves the
        /// caption text unchanged, and Refresh repaints at once so the change is visible before any
        /// long work that follows on the UI thread.
        /// </summary>
        private void SetDocumentStatus(EDocumentStatus documentStatus, string SignStatus = "")
        {
            toolStripStatusLabel1.Visible = false;
            switch (documentStatus)
            {
                case EDocumentStatus.None:
                    toolStripStatusLabel1.Text = "S";
                    this.lbstatus.Text = "";
                    this.prbStatus.Visible = false;
                    break;
                case EDocumentStatus.New:
                    this.toolStripStatusLabel1.Text = "Sənədin statusu";
                    this.lbstatus.Text = "";
                    this.prbStatus.Visible = false;
                    break;
                case EDocumentStatus.IsSigning:
                    this.toolStripStatusLabel1.Text = "Sənədin statusu";
                    this.lbstatus.Text = "İmzalanır";
                    this.prbStatus.Visible = true;
                    break;
                case EDocumentStatus.Verifing:
                    this.lbstatus.Text = "Yoxlanılır";
                    this.prbStatus.Visible = true;
                    break;
                case EDocumentStatus.VerifiedSuccessfully:
                    this.toolStripStatusLabel1.Text = "Sənədin statusu: ";
                    this.toolStripStatusLabel1.Visible = true;
                    this.lbstatus.Text = SignStatus;
                    this.prbStatus.Visible = false;
                    break;
                case EDocumentStatus.VerifiedWithVarnings:
                    this.toolStripStatusLabel1.Text = "İmzanın statusu: ";
                    this.toolStripStatusLabel1.Visible = true;
                    this.lbstatus.Text = SignStatus;
                    this.prbStatus.Visible = false;
                    break;
                case EDocumentStatus.VerifiedWithError:
                    this.toolStripStatusLabel1.Text = "İmzanın statusu: ";
                    this.toolStripStatusLabel1.Visible = true;
                    this.lbstatus.Text = SignStatus;
                    this.prbStatus.Visible = false;
                    break;
                default:
                    break;
            }
            this.Refresh();

        }

        /// <summary>
        /// Decides the format by trying it: a file the library opens counts as edtEImza, and any
        /// exception from Open makes it edtOldEImza, the package format read through
        /// System.IO.Packaging. The probe document is closed in finally either way, so the real
        /// open happens later in OpenEdoc or OpenOldImza.
        /// </summary>
        private ESignerDocumentType GetDocumentType(string fileName)
        {
            DorreTor.eDocLib.OpenXMLStorageProvider p = new DorreTor.eDocLib.OpenXMLStorageProvider();
            DorreTor.eDocLib.EDocument document = new DorreTor.eDocLib.EDocument(p);
            try
            {
                document.Open(fileName);
                return ESignerDocumentType.edtEImza;
            }
            catch
            {
                return ESignerDocumentType.edtOldEImza;
            }
            finally
            {
                document.Close();
            }
        }  

        /// <summary>
        /// Scans the current user's personal store once and compares serial numbers as exact
        /// strings. Each out value keeps the last certificate that matched, or null if none
        /// matched; callers that pass the same serial twice get the same certificate in both.
        /// </summary>
        private void LoadCertificatesBySerialNumber(string authCertificateSerialNumber, string signCertificateSerialNumber, out X509Certificate2 authCertificate, out X509Certificate2 signCertificate)
        {
            // Create certificate store
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            authCertificate = null;
            signCertificate = null;
            foreach (X509Certificate2 row in store.Certificates)
            {
                if (row.SerialNumber == authCertificateSerialNumber)
                {
                    authCertificate = row;
                }

                if (row.SerialNumber == signCertificateSerialNumber)
                {
                    signCertificate = row;
                }
            }
        }        
        /// <summary>
        /// Shares the document grid's client width evenly among its visible columns; for example,
        /// 864 pixels with the two visible columns gives (864 - 5) / 2 = 429 each. The signature
        /// grid gives the image, signtime and timeStamp columns a fixed 400 pixels in total and
        /// splits the rest between signer and issuer, e.g. (864 - 400 - 5) / 2 = 229.
        /// </summary>
        private void ResizeForm()
        {
            int count = GetGridVisibleColumnCount(gDocument);
            for (int i = 0; i < gDocument.ColumnCount; i++)
            {
                if (gDocument.Columns[i].Visible)
                {
                    gDocument.Columns[i].Width = Math.Max(gDocument.Columns[i].MinimumWidth, (gDocument.ClientSize.Width - 5) / count);
                }
            }

            count = GetGridVisibleColumnCount(gSignatures) - 1;
            gSignatures.Columns["image"].Width = 100;
            gSignatures.Columns["signtime"].Width = 150;
            gSignatures.Columns["timeStamp"].Width = 150;
            // a minimized window has no client width left for them
            gSignatures.Columns["signer"].Width = Math.Max(gSignatures.Columns["signer"].MinimumWidth, (gSignatures.ClientSize.Width - 400 - 5) / 2);
            gSignatures.Columns["issuer"].Width = Math.Max(gSignatures.Columns["issuer"].MinimumWidth, (gSignatures.ClientSize.Width - 400 - 5) / 2);
        }

        #region -- Form events
        /// <summary>
        /// Builds both tables with column names equal to the grid columns' DataPropertyName, so
        /// binding maps them without generated columns, then sets the captions, creates the
        /// extraction folder under the user temp path, and registers one certificate authority with
        /// its timestamp service address in the library's shared configuration.
        /// </summary>
        private void InitializeForm()
        {
            dtFiles = new DataTable();
            dtFiles.Columns.Add("fileName", typeof(string));
            dtFiles.Columns.Add("name", typeof(string));
            dtFiles.Columns.Add("size", typeof(string));
            gDocument.DataSource = dtFiles;

            dtSignatures = new DataTable();
            dtSignatures.Columns.Add("image", typeof(System.Drawing.Image));
            dtSignatures.Columns.Add("signer", typeof(string));
            dtSignatures.Columns.Add("issuer", typeof(string));
            dtSignatures.Columns.Add("signtime", typeof(DateTime));
            dtSignatures.Columns.Add("cert", typeof(string));
            dtSignatures.Columns.Add("timeStamp", typeof(DateTime));
            dtSignatures.Columns.Add("status_text", typeof(string));
            // An empty image cell then paints nothing instead of the grid's default placeholder
            // picture.
            gSignatures.Columns["image"].DefaultCellStyle.NullValue = null;   
            // Mono converts an unverified row's DBNull image to Image when painting and throws
            gSignatures.CellFormatting += (s, e) => { if (e.Value == DBNull.Value) e.Value = null; };
            gSignatures.DataSource = dtSignatures;

            label1.Text = msFilesCaption;
            label2.Text = msSignaturesCaption;
            
            // Path.GetTempPath ends with a separator, so this yields a subfolder of the temp
            // directory, itself ending in a backslash that later concatenations rely on.
            documentExtractPath = Path.GetTempPath() + "VELDARA-eSigner\\";
            Directory.CreateDirectory(documentExtractPath);

            EdocLibConfig.Instance.Authorities.Add(new DorreTor.eDocLib.Configuration.EDocLibAuthorityConfig("CN=ARMB BSXM, OU=Bank Sertifikat Xidmətləri Mərkəzi, O=Azərbaycan Respublikasının Mərkəzi Bankı, C=AZ", "http://tsa.cbar.az"));
            eSignerDocumentType = ESignerDocumentType.edtEImza;
        }

        /// <summary>
        /// Resets all per-document state: closes the library document, removes the temp copy made
        /// by SaveEdoc, deletes the current extraction folder, clears the working folders, empties
        /// both tables and sets the status to New. ClearFolder throws on a folder that does not
        /// exist, so Document, Resources and Content must exist in the current directory.
        /// </summary>
        private void ClearForm()
        {
            if (document != null)
            {
                document.Close();
                document = null;
            }
            // an edit drops the document (AddFile, DeleteFile), so its temp copy is checked on its own
            if (System.IO.File.Exists("temp/" + tmpDocumentFileName))
            {
                File.Delete("temp/" + tmpDocumentFileName);
            }
            eSignerDocumentType = ESignerDocumentType.edtEImza;            
            label1.Text = msFilesCaption;
            label2.Text = msSignaturesCaption;

            DeleteFolder(currentDocFolder);
            ClearFolder("Document");
            ClearFolder("Resources");
            ClearFolder("Content");
            dtFiles.Clear();
            dtSignatures.Clear();
            // Verification leaves the grid bound to a copy; rebinding to the emptied table makes
            // the grid show the cleared state.
            gSignatures.DataSource = dtSignatures;
            SetDocumentStatus(EDocumentStatus.New, "");
            signed = false;
            documentStatus = "";

        }
        private void SetToolstripButtonsEnabled()
        {
        }

        /// <summary>
        /// Each chosen file goes through AddFile on its own, so each one closes the document and
        /// refreshes the menu.
        /// </summary>
        private void AddFileWithDialog()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.RestoreDirectory = true;
            dialog.Title = "Faylların sənədə əlavə olunması";
            DialogResult result = dialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {                
                for (int i = 0; i < dialog.FileNames.Count<string>(); i++)
                {
                    AddFile(dialog.FileNames[i]);
                }
            }
        }
        /// <summary>
        /// A file added from disk shows its full path in both the display and the path column; see
        /// AddFileToList.
        /// </summary>
        private void AddFile(string fileName)
        {
            try
            {
                AddFileToList("", fileName);
                // Marks the list as edited, which makes SignPackage take its first-signing branch.
                SignType = 2;
                // the list is the document now: CreateEdoc builds it again from the list
                document?.Close();
                document = null;
                PrepareMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Size in kilobytes rounded to two places, e.g. 1536 bytes gives 1.5 and 1000 bytes gives
        /// 0.98; the value is stored in a string column, so its text follows the current culture.
        /// </summary>
        private double GetFileSize(string fileName)
        {
            FileInfo file = new FileInfo(fileName);
            double sizeInKb = file.Length / 1024.0;
            double sizeInKbRounded = Math.Round(sizeInKb, 2);
            
            return sizeInKbRounded;
        }
        /// <summary>
        /// The grid columns are not sortable, so the selected grid row index is also the row index
        /// in dtFiles. A row added by Rows.Add is removed at once by Delete, so the count used for
        /// the caption is already reduced. With no row selected, SelectedRows[0] throws and the
        /// catch shows the message.
        /// </summary>
        private void DeleteFile()
        {
            if (MessageBox.Show("Faylı silməyə əminsinizmi ?", ProjectCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    dtFiles.Rows[gDocument.SelectedRows[0].Index].Delete();
                    if (dtFiles.Rows.Count == 0)
                    {
                        label1.Text = msFilesCaption;
                    }
                    else
                    {
                        label1.Text = msFilesCaption + " (" + dtFiles.Rows.Count.ToString() + ")";
                    }
                    SignType = 2; //sənədə edit edilib və bu onu göstərir ki, imza əlavə etmək lazımdır
                    document?.Close();
                    document = null;
                    PrepareMenu();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }       

        /// <summary>
        /// Derives every toolbar state from the row counts, then copies it to the matching menu
        /// item. Adding files is possible only while the signature grid is empty, and deleting also
        /// needs a selected row, so a signed document's file list stays fixed. OK and Cancel are
        /// hidden here in every case.
        /// </summary>
        private void PrepareMenu()
        {
            sbNewDocument.Enabled = true;
            sbVerify.Enabled = true;
            sbSave.Enabled = dtFiles.Rows.Count > 0;
            sbCopyDoc.Enabled = gDocument.SelectedRows.Count > 0;
            sbAddFile.Enabled = gSignatures.Rows.Count == 0;
            sbDeleteFile.Enabled = dtFiles.Rows.Count > 0 & gDocument.SelectedRows.Count > 0 & gSignatures.Rows.Count == 0;
            sbVerifySignature.Enabled = dtSignatures.Rows.Count > 0;
            sbSign.Enabled = dtFiles.Rows.Count > 0;
            sbEncrypt.Enabled = dtFiles.Rows.Count > 0;
            sbOK.Visible = false;
            sbCancel.Visible = false;

            #region -- Menu item Tools --
            miNewDocument.Enabled = sbNewDocument.Enabled;
            miOpenDocument.Enabled = sbVerify.Enabled;
            miSaveDocument.Enabled = sbSave.Enabled;
            miCopyDoc.Enabled = sbCopyDoc.Enabled;
            miAddFile.Enabled = sbAddFile.Enabled;
            miDeleteFile.Enabled = sbDeleteFile.Enabled;
            miVerifySignature.Enabled = sbVerifySignature.Enabled;
            miEncrypt.Enabled = sbEncrypt.Enabled;
            miResign.Enabled = sbSign.Enabled;
            miOK.Visible = false;
            miCancel.Visible = false;

            #endregion         

        }

        /// <summary>
        /// Makes AppPath the current directory, then copies each selected row's full path into the
        /// chosen folder, overwriting files of the same name. The result of the folder dialog is
        /// not checked, and any failed copy stops the loop and shows the error message.
        /// </summary>
        private void CopyDocument()
        {
            try
            {
                Directory.SetCurrentDirectory(AppPath);
                FolderBrowserDialog folder = new FolderBrowserDialog();
                folder.ShowDialog();
                string targetPath = folder.SelectedPath;
                int selectedRows = gDocument.Rows.GetRowCount(DataGridViewElementStates.Selected);
                for (int i = 0; i < selectedRows; i++)
                {
                    string sourceFileName = gDocument.SelectedRows[i].Cells["name"].Value.ToString();
                    File.Copy(sourceFileName, targetPath + "\\" + Path.GetFileName(sourceFileName), true);
                }
                MessageBox.Show(msDocumentCopied, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show(msErrDocumentNotCopied, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #endregion

        #region -- Auto Methods ---
        /// <summary>
        /// With an empty package name the full path is shown. Otherwise the display is
        /// "package\file", e.g. "a.eimza\report.pdf", while the hidden column keeps the extracted
        /// file's full path that copying and opening use.
        /// </summary>
        private void AddFileToList(string signatureFileName, string fileName)
        {
            if (signatureFileName == "")
            {
                dtFiles.Rows.Add(fileName, fileName, GetFileSize(fileName));
            }
            else
            {
                dtFiles.Rows.Add(Path.GetFileName(signatureFileName) + "\\" + Path.GetFileName(fileName), fileName, GetFileSize(fileName));
            }
            label1.Text = msFilesCaption + " (" + dtFiles.Rows.Count.ToString() + ")";
        }
        /// <summary>
        /// Asks before discarding only when there is unsaved work: a dirty library document, or no
        /// document but a non-empty file list. Encrypted (edtGizli) and edtNone types skip the
        /// question. On No it returns with everything unchanged, which is why OpenDocument checks
        /// the grid afterwards.
        /// </summary>
        private void NewDocument()
        {
            if ((eSignerDocumentType != ESignerDocumentType.edtNone) && (eSignerDocumentType != ESignerDocumentType.edtGizli) && ((document != null && document.Dirty) || (document == null && dtFiles.Rows.Count > 0)))
            {
                if (MessageBox.Show("Cari sənəd yadda saxlanılmayıb. Davam etmək istəyirsinizmi ?", ProjectCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ClearForm();
                    PrepareMenu();
                }
                else
                {
                    return;
                }
            }
            else
            {
                ClearForm();
                PrepareMenu();
            }
        }

        /// <summary>
        /// Routes through the toolbar handler so the menu and the button share one switch on the
        /// document type.
        /// </summary>
        private void SaveDocument()
        {
            sbSave_Click(sbSave, EventArgs.Empty);
        }
        /// <summary>
        /// Lists every file under the Resources subfolder of the extracted package. A missing
        /// folder or any other error is swallowed, which leaves the list empty or partly filled.
        /// </summary>
        public void DisplayExtractedFiles(string fileName, string folderPath)
        {
            try
            {
                string[] Files = Directory.GetFiles(folderPath + "Resources\\", "*.*", SearchOption.AllDirectories);
                for (int i = 0; i < Files.Count<string>(); i++)
                {
                    AddFileToList(fileName, Files[i]);
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds a fresh library document in the document field: a single .edoc name is opened,
        /// anything else is added file by file. The document is then signed with the given
        /// certificates. Success and Warning both count as signed: the document is saved to
        /// edocDestination, closed, and the saved bytes are returned. Any other status closes it
        /// and throws with the result text.
        /// </summary>
        private byte[] SignFiles(IEnumerable<string> fileNames, string edocDestination, X509Certificate2 signCertificate, X509Certificate2 authCertificate, bool listenToProgress = true)
        {
            // Create all necessary settings
            DorreTor.eDocLib.SignatureOptions options = new DorreTor.eDocLib.SignatureOptions();
            DorreTor.eDocLib.SignatureProperties properties = new DorreTor.eDocLib.SignatureProperties(DorreTor.eDocLib.SignatureType.SpecificationVersion);

            // Set signing and TSA certificates
            options.SigningCertificate = signCertificate;
            options.TsaCertificate = authCertificate;

            // Create eDoc document
            DorreTor.eDocLib.OpenXMLStorageProvider sp = new DorreTor.eDocLib.OpenXMLStorageProvider();
            document = new DorreTor.eDocLib.EDocument(sp);

            if (listenToProgress)
            {
            }

            // Fill document with needed files
            if (fileNames.Count() == 1 && fileNames.First().EndsWith(".edoc"))
            {
                // If one .edoc file is provided - open it
                var edocFile = fileNames.First();
                document.Open(edocFile);
            }
            else
            {
                // Otherwise create new document and fill it with passed files
                foreach (var fileName in fileNames)
                {
                    document.AddFile(fileName);
                }
            }

            // Sign document
            DorreTor.eDocLib.ActionResult result = document.Sign(options, properties);

            // Check if document was signed and save it
            if (result.Status == DorreTor.eDocLib.ActionStatus.Success || result.Status == DorreTor.eDocLib.ActionStatus.Warning)
            {
                document.Save(edocDestination);
                document.Close();
                FileInfo edocFileInfo = new FileInfo(edocDestination);
                return File.ReadAllBytes(edocDestination);
            }
            else
            {
                // Otherwise show error
                document.Close();
                throw new Exception(result.ToString());
            }
        }

        /// <summary>
        /// Does nothing when a document already exists, so an opened document keeps its signatures.
        /// Otherwise it adds the full paths from the hidden name column, in grid order.
        /// </summary>
        private void CreateEdoc()
        {
            if (document != null)
            {
                return;
            }
            DorreTor.eDocLib.OpenXMLStorageProvider p = new DorreTor.eDocLib.OpenXMLStorageProvider();            
            document = new DorreTor.eDocLib.EDocument(p);
            for (int i = 0; i < gDocument.Rows.Count; i++)
            {
                document.AddFile(gDocument.Rows[i].Cells["name"].Value.ToString());
            }
        }

        /// <summary>
        /// The filter offers the plain and the two encrypted extensions; OpenDocument chooses the
        /// path by extension.
        /// </summary>
        private void OpenDocumentWithDialog()
        {
            OpenFileDialog f = new OpenFileDialog();
            f.RestoreDirectory = true;
            f.Title = "Elektron sənədin açılması";
            f.Filter = "Elektron sənəd (*.eimza;*.gizli;*.eimza_g)|*.eimza;*.gizli;*.eimza_g";
            if (f.ShowDialog() == DialogResult.OK)
            {
                OpenDocument(f.FileName);
            }
        }

        /// <summary>
        /// Static because the static helpers ExtractPackageParts, GetTempDocFolderByFileName and
        /// Decrypt read and set them. currentDocFolder is the extraction folder of the open
        /// document and ends with a separator when set by those helpers.
        /// </summary>
        private static string documentExtractPath;
        private static string currentDocFolder;       

        private string tmpFolderName;
        /// <summary>
        /// Random name of the copy SaveEdoc writes under the relative temp folder and reopens;
        /// ClearForm deletes it.
        /// </summary>
        private string tmpDocumentFileName;
        /// <summary>
        /// Set by the file constructor and cleared by Main_Load after one open.
        /// </summary>
        private string documentToOpenOnShow;
        /// <summary>
        /// Set by bgwSign_ProgressChanged from the progress codes SignEdoc reports; the sign button
        /// verifies only when it is true.
        /// </summary>
        private bool signed;
        /// <summary>
        /// Status text derived from VerifyAll's result; bgwVerifyDoc_RunWorkerCompleted shows it
        /// when the document has signatures.
        /// </summary>
        private string documentStatus;

        /// <summary>
        /// Format of the current document: edtEImza is the library format, edtOldEImza the older
        /// package read with System.IO.Packaging, and edtGizli is set while an encrypted package is
        /// saved. sbSave_Click and NewDocument switch on it.
        /// </summary>
        private enum ESignerDocumentType
        {
            edtNone,
            edtEImza,
            edtOldEImza,
            edtGizli
        }

        private ESignerDocumentType eSignerDocumentType;

        /// <summary>
        /// CreateDirectory does nothing for an existing folder, so every call can return the path
        /// ready to use.
        /// </summary>
        private static string GetTempDocFolder()
        {
            Directory.CreateDirectory(documentExtractPath + "Document\\");
            return documentExtractPath + "Document\\";
        }
        /// <summary>
        /// Removes any stale folder of the same name and returns its path without creating it. If
        /// the deletion throws, for instance on a locked file, it retries with five random
        /// characters appended, e.g. "a.eimza" becomes something like "a.eimzaQ3x9k".
        /// </summary>
        private static string GetTempDocFolderByFileName(string fileName)
        {
            string path = "";
            path = GetTempDocFolder() + fileName + "\\";
            try
            {
                if (Directory.Exists(path))
                {
                    DeleteFolder(path);
                }
                return path;
            }
            catch
            {
                return GetTempDocFolderByFileName(fileName + RandomStringStatic(5));
            }
        }
        /// <summary>
        /// NewDocument may be declined; the grid then still has rows and the method stops before
        /// touching the folders. The subfolders are created before Decrypt runs, because its
        /// ClearFolder call throws on a missing folder. For encrypted extensions, the path returned
        /// by Decrypt is opened only if that file exists.
        /// </summary>
        private void OpenDocument(string fileName)
        {
            NewDocument();
            gSignatures.ContextMenuStrip = null;
            imzanınXassələriToolStripMenuItem.Visible = false;
            if (gDocument.Rows.Count > 0)
            {
                return;
            }
            
            currentDocFolder = GetTempDocFolderByFileName(Path.GetFileName(fileName)); ;
            CreateDir(currentDocFolder);
            CreateDir(currentDocFolder + "Document");
            CreateDir(currentDocFolder + "Resources");
            CreateDir(currentDocFolder + "Content");

            if (Path.GetExtension(fileName) == ".gizli" | Path.GetExtension(fileName) == ".eimza_g")
            {
                string fn = Decrypt(fileName);
                if (File.Exists(fn))
                {
                    OpenSignatureDocument(fn);
                }
            }
            else
            {
                OpenSignatureDocument(fileName);
            }
            PrepareMenu();            
        }

        /// <summary>
        /// GetDocumentType opens the file once as a probe; the chosen reader then opens it again.
        /// </summary>
        private void OpenSignatureDocument(string fileName)
        {
            eSignerDocumentType = GetDocumentType(fileName);

            if (eSignerDocumentType == ESignerDocumentType.edtOldEImza)
            {
                OpenOldImza(fileName);
            }
            else if (eSignerDocumentType == ESignerDocumentType.edtEImza)
            {
                OpenEdoc(fileName);
            }
        }
        /// <summary>
        /// Opens the file through the library, keeping it in the document field for its signatures,
        /// and also unzips the same file so the contained files can be listed from EDoc\Documents.
        /// Any failure is swallowed. Rows without status icons are then shown at once, and
        /// VerifyDocument starts the background check that fills them in.
        /// </summary>
        private void OpenEdoc(string fileName)
        { 
            try
            {
                DorreTor.eDocLib.OpenXMLStorageProvider sp = new DorreTor.eDocLib.OpenXMLStorageProvider();
                document = new DorreTor.eDocLib.EDocument(sp);               
                document.Open(fileName);
                string f = Path.GetFileName(fileName);
                currentDocFolder = documentExtractPath + "\\Document\\" + f;
                DeleteFolder(currentDocFolder);
                QuickZip.Unzip(fileName, currentDocFolder, true, true, true, new string[] { "*" });
                
                string[] Files = Directory.GetFiles(currentDocFolder + "\\EDoc\\Documents", "*.*", SearchOption.AllDirectories);
                for (int i = 0; i < Files.Count<string>(); i++)
                {
                    // the zip entries hold the part names escaped; the files take the documents' own names
                    string name = Path.Combine(Path.GetDirectoryName(Files[i]), Uri.UnescapeDataString(Path.GetFileName(Files[i])));
                    if (name != Files[i]) File.Move(Files[i], name);
                    AddFileToList(f, name);
                }
            }
            catch (Exception)
            {
            }
            ShowSignatures(false);
            VerifyDocument();
        }

        /// <summary>
        /// Only the library format is verified here; for edtOldEImza this method changes nothing.
        /// </summary>
        private void VerifyDocument()
        {
            if (eSignerDocumentType == ESignerDocumentType.edtEImza)
            {                
                // the worker refills dtSignatures: the grid shows a copy meanwhile
                gSignatures.DataSource = dtSignatures.Copy();
                bgwVerifyDoc.RunWorkerAsync();
            }
            else if (eSignerDocumentType == ESignerDocumentType.edtOldEImza)
            {

            }
        }

        /// <summary>
        /// Extracts the package into its own temp folder and lists its resources. The caption count
        /// and the context menu follow the signature grid's row count. SignType 5 makes SignPackage
        /// re-sign instead of building a new package.
        /// </summary>
        private void OpenOldImza(string fileName)
        {
            string fn = "";
            Directory.SetCurrentDirectory(AppPath);

            fn = fileName;
            if (System.IO.File.Exists(fn))
            {
                string extractedFolder = ExtractPackageParts(fn);
                if (extractedFolder != "")
                {
                    DisplayExtractedFiles(fileName, extractedFolder);
                }

                if (gSignatures.Rows.Count == 0)
                {
                    label2.Text = msSignaturesCaption;
                }
                else
                {
                    label2.Text = msSignaturesCaption + " (" + gSignatures.Rows.Count.ToString() + ")";
                }
                if (gSignatures.Rows.Count > 0)
                {
                    gSignatures.ContextMenuStrip = contextMenuStrip1;
                }
            }
            SignType = 5;
            PrepareMenu();
        }
        /// <summary>
        /// Copies only after OK: each selected row's full path goes into the chosen folder and
        /// overwrites a file of the same name. The first failing copy stops the loop and shows the
        /// error message.
        /// </summary>
        private void CopyEdoc()
        {
            try
            {
                FolderBrowserDialog folder = new FolderBrowserDialog();
                if (folder.ShowDialog() == DialogResult.OK)
                {                   
                    for (int i = 0; i < gDocument.Rows.Count; i++)
                    {
                        if (gDocument.Rows[i].Selected)
                        {
                            string sourceFileName = gDocument.Rows[i].Cells["name"].Value.ToString();
                            File.Copy(sourceFileName, folder.SelectedPath + "\\" + Path.GetFileName(sourceFileName), true);
                        }
                    }
                    MessageBox.Show(msDocumentCopied, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                MessageBox.Show(msErrDocumentNotCopied, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Looks up the certificate by the saved serial for both the signing and the timestamp
        /// role, and asks through CertificateForm only if that fails, in which case the form's
        /// signature level replaces Timestamped. Missing certificates end the method silently. A
        /// second signature whose certificate has the same serial and issuer is refused. Progress 1
        /// before signing and 0 on refusal or error drive the signed flag, and a Warning result
        /// counts as signed.
        /// </summary>
        private void SignEdoc()
        {
            try
            {
                X509Certificate2 signCertificateInfo = null;
                X509Certificate2 authCertificateInfo = null;
                SignatureLevel signatureLevel = SignatureLevel.Timestamped;
                LoadCertificatesBySerialNumber(Settings1.Default.signcerserial, Settings1.Default.signcerserial, out authCertificateInfo, out signCertificateInfo);

                if (signCertificateInfo == null || authCertificateInfo == null)
                {
                    CertificateForm frm = CertificateForm.GetCertificate(this, 1); // context = SIGNING
                    if (frm != null)
                    {
                        LoadCertificatesBySerialNumber(frm.AuthCertificateSerial, frm.SignCertificateSerial, out authCertificateInfo, out signCertificateInfo);
                        signatureLevel = frm.SignatureLevel;
                    }
                }
                if (signCertificateInfo == null || authCertificateInfo == null)
                {
                    return;
                }

                for (int i = 0; i < document.Signatures.Count; i++)
                {
                    if (document.Signatures[i].SigningCertificate.SerialNumber == signCertificateInfo.SerialNumber & document.Signatures[i].SigningCertificate.Issuer == signCertificateInfo.Issuer)
                    {
                        MessageBox.Show("Bir sertifikat ilə sənədi yalnız bir dəfə imzalamaq olar", ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        bgwSign.ReportProgress(0);
                        return;
                    }
                }

                bgwSign.ReportProgress(1);
                DorreTor.eDocLib.SignatureOptions options = new DorreTor.eDocLib.SignatureOptions();
                DorreTor.eDocLib.SignatureProperties properties = new DorreTor.eDocLib.SignatureProperties(DorreTor.eDocLib.SignatureType.SpecificationVersion);
                options.SigningCertificate = signCertificateInfo;
                options.TsaCertificate = authCertificateInfo;
                options.Level = signatureLevel;

                DorreTor.eDocLib.ActionResult result = document.Sign(options, properties);

                if (result.Status == ActionStatus.Success || result.Status == ActionStatus.Warning)
                {
                }
                else
                {
                    throw new Exception(result.ToString());                    
                }
            }
            catch (Exception er)
            {                
                bgwSign.ReportProgress(0);
                MessageBox.Show(er.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Passes the current row index as a signature index; this works because ShowSignatures
        /// adds rows in document.Signatures order and the grid cannot be sorted.
        /// </summary>
        private void ShowSignatureDetails()
        {
            if (gSignatures.SelectedRows.Count == 0) return;
            SignatureDetails form = new SignatureDetails(document, gSignatures.CurrentRow.Index);
            form.Width = this.Width - 30;
            form.Height = this.Height - 30;
            form.ShowDialog();
        }

        /// <summary>
        /// Writes the row's base64 certificate text to a fixed temp file name, which each view
        /// overwrites, and opens it with the desktop's handler for .cer files. Errors are
        /// swallowed.
        /// </summary>
        private void ShowSigningCertificate()
        {
            try
            {
                string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zmwgp.cer");
                System.IO.File.WriteAllText(filePath, gSignatures.Rows[gSignatures.CurrentRow.Index].Cells["cert"].Value.ToString());
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = filePath;
                UseDesktopOpener(p);
                p.Start();
            }
            catch(Exception)
            { 
            }
        }

        /// <summary>
        /// With verify, runs VerifyAll and then maps each signature's report: Success gets image 0,
        /// and Warning and Fail both get image 1 and the same text. Timestamps are converted to
        /// local time and stay null when absent, which stores DBNull in the DateTime column. The
        /// cert column keeps the base64 DER export that the certificate menu items read back. With
        /// verify true it runs on the worker thread and writes only to dtSignatures, not to the
        /// bound copy.
        /// </summary>
        private void ShowSignatures(bool verify)
        {            
            System.Drawing.Image img = null;
            if (verify)
            {
                var docVerifyResult = document.VerifyAll();
                documentStatus = SignatureDetails.GetDocStatusText(docVerifyResult.Status);
            }
            dtSignatures.Clear();
            for (int i = 0; i < document.Signatures.Count; i++)
            {
                string status_text = "";
                if (verify)
                {                   
                    if (document.Signatures[i].VerificationReport.Status == DorreTor.eDocLib.ActionStatus.Success)
                    {
                        img = imageList1.Images[0];
                        status_text = "Yararlı";
                    }
                    else if (document.Signatures[i].VerificationReport.Status == DorreTor.eDocLib.ActionStatus.Warning)
                    {
                        img = imageList1.Images[1];
                        status_text = "Yararsız";
                    }
                    else if (document.Signatures[i].VerificationReport.Status == DorreTor.eDocLib.ActionStatus.Fail)
                    {
                        img = imageList1.Images[1];
                        status_text = "Yararsız";
                    }
                }
                DateTime? timestamp = null;
                if (document.Signatures[i].TimeStamp != null)
                {
                    DateTime orginal = document.Signatures[i].TimeStamp.Time;
                    timestamp = orginal.ToLocalTime();
                }
                dtSignatures.Rows.Add(img, document.Signatures[i].SigningCertificate.Subject, document.Signatures[i].SigningCertificate.Issuer,
                    document.Signatures[i].SigningTime, Convert.ToBase64String(document.Signatures[i].SigningCertificate.Export(X509ContentType.Cert)), timestamp, status_text);
            }
        }

        /// <summary>
        /// Starts the verification worker without first binding the grid to a copy as
        /// VerifyDocument does.
        /// </summary>
        public void VerifyEdoc()
        {
            bgwVerifyDoc.RunWorkerAsync();
        }
        /// <summary>
        /// An empty name asks where to save: the document is built from the list if needed, saved,
        /// closed and the form is reset, and any error shows the save-failure message. A given name
        /// saves there and also under a random name in the relative temp folder, then reopens from
        /// that copy. The document therefore stays open after the save, and exceptions in this
        /// branch reach the caller.
        /// </summary>
        private void SaveEdoc(string fileName)
        {
            if (fileName == "")
            { 
                try
                {
                    SaveFileDialog f = new SaveFileDialog();
                    f.Title = "Elektron sənədin saxlanılması";
                    f.Filter = "elektron sənəd (*.eimza)|*.eimza";
                    string msg = "";
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        if (document == null)
                        {
                            CreateEdoc();
                        }
                        if (document.Signatures.Count > 0)
                        {
                            msg = msDocumentSavedWithSign;
                        }
                        else
                        {
                            msg = msDocumentSavedWithoutSign;
                        }
                        document.Save(f.FileName);
                        document.Close();
                        MessageBox.Show(msg, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        NewDocument();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(msErrDocumentSaved, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                CreateEdoc();
                document.Save(fileName);
                tmpDocumentFileName = RandomString(10);
                document.Save("temp\\" + tmpDocumentFileName);
                document.Close();
                document.Open("temp\\" + tmpDocumentFileName);
            }

                
            
        }
        

        /// <summary>
        /// Needs the encrypted package written by CreateEcryptionPackage. It is copied, overwriting
        /// the target, to the chosen path, and then the form is reset.
        /// </summary>
        private void SaveEGizli()
        {
            if (!File.Exists("Document/sPackageEn.eimza"))
            {
                return;
            }
            string EN = "";
            switch (SignType)
            {
                case 3:
                    EN = "*.eimza";
                    break;
                case 6:
                    EN = "*.gizli";
                    break;
                case 7:
                    EN = "*.eimza_g";
                    break;
                default:
                    break;
            }
            SaveFileDialog f = new SaveFileDialog();
            f.Title = "Elektron sənədin saxlanılması";
            f.Filter = "elektron sənəd (*.gizli)|*.gizli";
            if (f.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    File.Copy("Document\\sPackageEn.eimza", f.FileName, true);

                    string[] Files;
                    Files = Directory.GetFiles("Document/");
                    NewDocument();
                    PrepareMenu();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        //---------------------------------------------------------------------------------
        private void CreateDir(string path)
        {
            DirectoryInfo myDIR = new DirectoryInfo(path);
            myDIR.Create();
        }

        /// <summary>
        /// An empty path is ignored, and a null one fails the Exists check, so both leave the disk
        /// untouched; otherwise the folder is removed with its contents.
        /// </summary>
        private static void DeleteFolder(string folderPath)
        {
            if (folderPath == "") 
            {
                return;
            }           
            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath, true);
            }
        }

        #endregion

        #region -- Do Package --
        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, e.g. 10000 bytes are written as 4096,
        /// 4096 and 1808. Neither stream is closed here.
        /// </summary>
        private static void CopyStream(Stream source, Stream target)
        {
            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
                target.Write(buf, 0, bytesRead);
        }

        /// <summary>
        /// Removes the current extraction folder; errors such as a file still open in a viewer are
        /// ignored so closing goes on.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                DeleteFolder(currentDocFolder);
            }
            catch
            { 
            }
           
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            AddFileWithDialog();            
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            DeleteFile();
        }            

        /// <summary>
        /// A click can change the selection, which decides whether export and delete are enabled.
        /// </summary>
        private void gDocument_Click(object sender, EventArgs e)
        {
            PrepareMenu();
        }

        /// <summary>
        /// Opens the start-up file once the form exists and clears the name so it is not opened
        /// again.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(documentToOpenOnShow))
            {
                OpenDocument(documentToOpenOnShow);
                documentToOpenOnShow = "";
            }
        }

        /// <summary>
        /// Opens the file at the row's full path with its default program.
        /// </summary>
        private void gDocument_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {            
            string fPath = gDocument.Rows[gDocument.CurrentRow.Index].Cells["name"].Value.ToString();
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = fPath;
            p.Start();
        }

        private void miAddFile_Click(object sender, EventArgs e)
        {
            AddFileWithDialog();
        }

        private void miDeleteFile_Click(object sender, EventArgs e)
        {
            DeleteFile();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            NewDocument();
        }

        private void miNeüDocument_Click(object sender, EventArgs e)
        {
            NewDocument();
        }
       
        /// <summary>
        /// Marks the document as library format, builds it from the file list if there is none,
        /// signs it on the UI thread, and then verifies it if the signed flag is set.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            eSignerDocumentType = ESignerDocumentType.edtEImza;
            CreateEdoc();
            SignEdoc();
            if (signed)
            {
                VerifyDocument();
            }        
            eSignerDocumentType = ESignerDocumentType.edtEImza;
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            OpenDocumentWithDialog();
        }

        /// <summary>
        /// The help file name is relative, so it is resolved against the current directory, which
        /// other methods set to AppPath.
        /// </summary>
        private void miHelp_Click(object sender, EventArgs e)
        {
            string path = "eSigner_AZ.chm";
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = path;
            UseDesktopOpener(p);
            p.Start();
        }

        // Mono's shell execute opens no document; the desktop's opener does
        private static void UseDesktopOpener(System.Diagnostics.Process p)
        {
            // On Unix the file name is quoted as one argument to xdg-open; on other platforms
            // StartInfo stays as the caller set it.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                p.StartInfo = new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + p.StartInfo.FileName + "\"") { UseShellExecute = false };
        }

        /// <summary>
        /// Accepts any drag; DragDrop decides whether it is used.
        /// </summary>
        private void gDocument_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Dropped files are ignored while adding is disabled, that is while the document has
        /// signatures. Each dropped path goes through AddFile.
        /// </summary>
        private void gDocument_DragDrop(object sender, DragEventArgs e)
        {
            if (!sbAddFile.Enabled) return;
            string[] s = (string[])e.Data.GetData(DataFormats.FileDrop, false);            
            foreach (string fileName in s)
            {
                AddFile(fileName);
            }            
        }

        private void gSignatures_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The menu item signs through the older package path in SignPackage, while the toolbar
        /// sign button uses the library path.
        /// </summary>
        private void miResign_Click(object sender, EventArgs e)
        {
            SignPackage();
        }

        private void sbVerifySignature_Click(object sender, EventArgs e)
        {
            VerifyDocument();
        }

        private void miVerifySignature_Click(object sender, EventArgs e)
        {
            VerifyDocument();
        }

        /// <summary>
        /// The OK button saves the finished package through FinishPackaging; PrepareMenu keeps the
        /// button hidden.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            FinishPackaging();
        }

        private void miSaveDocument_Click(object sender, EventArgs e)
        {
            SaveDocument();            
        }

        private void miOpenDocument_Click(object sender, EventArgs e)
        {
            OpenDocumentWithDialog();
        }

        #endregion

        /// <summary>
        /// Library documents save through SaveEdoc with a dialog, encrypted ones through
        /// SaveEGizli. Any other type, including the older package format, saves nothing here.
        /// </summary>
        private void sbSave_Click(object sender, EventArgs e)
        {
            switch (eSignerDocumentType)
            {
                case ESignerDocumentType.edtEImza:
                    SaveEdoc("");
                    break;
                case ESignerDocumentType.edtGizli:
                    SaveEGizli();
                    break;
                default:
                    break;
            }
        }

        private void sbCancel_Click(object sender, EventArgs e)
        {
            NewDocument();
        }

        private void miEncrypt_Click(object sender, EventArgs e)
        {
            UserCertificates crt = new UserCertificates(this);
            if (crt.ShowDialog() == DialogResult.OK)
            {
                Encrypt();
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            PrgrStop();
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            Encrypt();
        }
        
        private void miSignParameters_Click(object sender, EventArgs e)
        {
            SettingsForm f = new SettingsForm();
            f.ShowDialog();                       
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            AboutBox1 f = new AboutBox1();
            f.ShowDialog();
        }

        /// <summary>
        /// Encrypt reads Document\sPackage.eimza relative to the current directory, so a package
        /// must already be there. SignType becomes 6 after the attempt, whether or not encryption
        /// succeeded.
        /// </summary>
        private void miEncrypt_Click_1(object sender, EventArgs e)
        {
            UserCertificates cer = new UserCertificates(this);
            if (cer.ShowDialog() == DialogResult.OK)
            {
                Encrypt();
                SignType = 6;
            }
        }

        /// <summary>
        /// Recreates the three working folders in the current directory. It then writes the
        /// document to AppPath\Document\sPackage.eimza, which is the same file Encrypt reads only
        /// when the current directory is AppPath. Next it creates the empty Content\document.xml
        /// that CreateEcryptionPackage packs as its document part. The type is switched to edtGizli
        /// only for the save and set back afterwards.
        /// </summary>
        private void sbEncrypt_Click(object sender, EventArgs e)
        {
            if (Directory.Exists("Document"))
            {
                DeleteFolder("Document");
            }
            if (Directory.Exists("Resources"))
            {
                DeleteFolder("Resources");
            }
            if (Directory.Exists("Content"))
            {
                DeleteFolder("Content");
            }

            Directory.CreateDirectory("Document");
            Directory.CreateDirectory("Resources");            
            Directory.CreateDirectory("Content");

            ClearFolder("Document");
            ClearFolder("Resources");
            ClearFolder("Content"); 

            SaveEdoc(AppPath + "\\Document\\sPackage.eimza");
            File.Create("Content\\document.xml").Close();
            EncryptPackage();
            if (File.Exists("Document/sPackageEn.eimza"))
            {
                eSignerDocumentType = ESignerDocumentType.edtGizli;
                SaveEGizli();
            }
            eSignerDocumentType = ESignerDocumentType.edtEImza;            
        }

        /// <summary>
        /// Runs the encryption packaging in a fixed absolute folder, which it makes the current
        /// directory, and saves only if a plain package exists there.
        /// </summary>
        private void sbEncrypt_Click2(object sender, EventArgs e)
        {         
            currentDocFolder = @"D:\edoc\";
            Directory.SetCurrentDirectory(currentDocFolder);
            Directory.CreateDirectory("Document");
            Directory.CreateDirectory("Resources");
            Directory.CreateDirectory("Content");
            File.Create("Content\\document.xml").Close();
            EncryptPackage();
            eSignerDocumentType = ESignerDocumentType.edtGizli;
            if (File.Exists("Document\\sPackage.eimza"))
            {
                SaveEGizli();
            }
        }

        private void miEncCertificates_Click(object sender, EventArgs e)
        {
            UserCertificates cer = new UserCertificates(this);
            cer.ShowDialog();
        }

        private void gDocument_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void miCopyDoc_Click(object sender, EventArgs e)
        {
            CopyEdoc();
        }

        private void sbCopyDoc_Click(object sender, EventArgs e)
        {
            CopyEdoc();
        }

        private void cmiSaveCertificate_Click(object sender, EventArgs e)
        {
            AddCertificate();
        }

        /// <summary>
        /// Opens the certificate form with context 0; the returned form is not used.
        /// </summary>
        private void miAllcertificates_Click(object sender, EventArgs e)
        {
            CertificateForm.GetCertificate(this, 0);
        }

        /// <summary>
        /// Downloads a revocation list from a fixed address and parses it with X509CrlParser; the
        /// parsed list is not kept.
        /// </summary>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = "http://pki.example/root.crl";

            WebClient wc = new WebClient();
            byte[] crl = wc.DownloadData(new Uri(path));

            Org.BouncyCastle.X509.X509CrlParser parser = new Org.BouncyCastle.X509.X509CrlParser();
            parser.ReadCrl(crl);
        }

        /// <summary>
        /// Decodes the selected row's base64 certificate, parses it as an ASN.1 certificate
        /// structure, and passes an X509Certificate2 built from the same bytes to
        /// CValidator.CehckCertificateForm with mode 1.
        /// </summary>
        private void cmiErrorProtocol_Click(object sender, EventArgs e)
        {
            byte[] certData = Convert.FromBase64String(gSignatures.Rows[gSignatures.CurrentRow.Index].Cells["cert"].Value.ToString());
            MemoryStream ms = new MemoryStream(certData);
            X509CertificateStructure CertificateStructure = X509CertificateStructure.GetInstance(new Asn1InputStream(ms).ReadObject());

            Org.BouncyCastle.X509.X509Certificate bouncyCertificate = new Org.BouncyCastle.X509.X509Certificate(CertificateStructure);

            X509Certificate2 x509Cert1 = new X509Certificate2(certData);

            CValidator.CehckCertificateForm(x509Cert1, 1);
        }

        private void Main_Resize(object sender, EventArgs e)
        {
            ResizeForm();
        }

        /// <summary>
        /// Returns the text between the first "CN=" and the next comma, or the end of the string,
        /// e.g. "CN=Signer, O=Org, C=AZ" gives "Signer". A subject without "CN=" gives i1 = -1, and
        /// IndexOf then throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetCN(string Subject)
        {
            int i1 = Subject.IndexOf("CN="); 
            int i = Subject.IndexOf(",", i1);          
            if (i == -1)
            {
                i = Subject.Length;
            }
            string str = Subject.Substring(i1 + 3, i - i1 - 3);
            return str;
        }
        private void PrgrStop()
        {
            prgr.Maximum = 0;
            prgr.Value = 0;
        }

        /// <summary>
        /// Returns an index into imageList1: 0 when the signature verifies and the validator
        /// returns no rows, 1 when the signature does not verify, 2 when it verifies but the
        /// validator reports problems. These line up with the image keys verify.gif, the cancel
        /// picture and warning.png.
        /// </summary>
        public static int CheckPackageSignatures(PackageDigitalSignature sig)
        {
            int sta = 0;
            bool fileIsIntact =
            sig.Verify(sig.Signer) == VerifyResult.Success;
            if (!fileIsIntact)
            {sta = 1;}
            else { 
                X509Certificate2 signer = new X509Certificate2(sig.Signer);
                DataTable dt = CValidator.CheckCertificateCompletely(signer);
                if (dt.Rows.Count > 0) sta = 2;
            }
            
            return sta;
        }        
        //---------------------------------------------------------------------------------

        public void DisplaySignatures(PackageDigitalSignatureManager dsm)
        {
            ReadOnlyCollection<PackageDigitalSignature> signatures = dsm.Signatures;
            for (int i = 0; i < signatures.Count; i++)
            {
                int ResSt = CheckPackageSignatures(signatures[i]);
                dtSignatures.Rows.Add(imageList1.Images[ResSt], signatures[i].Signer.Subject, signatures[i].Signer.Issuer, signatures[i].SigningTime,
                    Convert.ToBase64String(signatures[i].Signer.Export(X509ContentType.Cert)));
            }
        }           
        //---------------------------------------------------------------------------------
        public void FinishPackaging()
        {
            string EN = "";
            switch (SignType)
            {
                case 3:
                    EN = "*.eimza";
                    break;
                case 6:
                    EN = "*.gizli";
                    break;
                case 7:
                    EN = "*.eimza_g";
                    break;
                default:
                    break;
            }
            SaveFileDialog f = new SaveFileDialog();
            f.Title = "Elektron sənədin saxlanılması";
            f.Filter = "elektron sənəd (" + EN + ")|" + EN;
            if (f.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    File.Copy("Document\\sPackage.eimza", f.FileName, true);

                    string[] Files;
                    Files = Directory.GetFiles("Document\\");
                    foreach (string s in Files)
                    {
                        File.Delete(s);
                    }
                    NewDocument();                  
                    SignType = 1;
                    PrepareMenu();
                }
                catch
                { 
                    MessageBox.Show(msErrDocumentSaved, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
        }
        //---------------------------------------------------------------------------------
        private void CreatePackage3(bool sign, X509Certificate2 x509)
        {
            Directory.SetCurrentDirectory(AppPath);
            Uri documentPartUri = new Uri(currentDocFolder + "\\Content\\Document.xml", UriKind.Relative);
            Uri resourcePartUri = null;
            string filename = currentDocFolder + "\\Document\\sPackage.eimza";

            for (int i = 0; i < gDocument.Rows.Count; i++)
            {
                string TempFilePath = currentDocFolder + "\\Resources";
                File.Copy(gDocument.Rows[i].Cells[0].Value.ToString(), TempFilePath + "\\" + Path.GetFileName(gDocument.Rows[i].Cells[0].Value.ToString()), true);
            }
            PackUriHelper.CreatePartUri(documentPartUri);
            using (Package package = Package.Open(filename, FileMode.Create))
            {
                PackagePart documentPart =
                    package.CreatePart(PackUriHelper.CreatePartUri(documentPartUri), System.Net.Mime.MediaTypeNames.Text.Xml);
                using (FileStream fileStream = new FileStream(documentPartUri.ToString(), FileMode.Open, FileAccess.Read))
                {
                    CopyStream(fileStream, documentPart.GetStream());
                }
                package.CreateRelationship(documentPart.Uri, TargetMode.Internal, _samplePackageRelationshipType);
                    string[] Files = Directory.GetFiles(currentDocFolder + "\\Resources\\", "*.*", SearchOption.AllDirectories);
                    for (int i = 0; i < Files.Count<string>(); i++)
                    {
                        string fName = Path.GetFileName(Files[i]);
                            resourcePartUri = new Uri(currentDocFolder + "\\Resources\\" + fName, UriKind.Relative);
                            PackUriHelper.CreatePartUri(resourcePartUri);
                            PackagePart resourcePart =
                            package.CreatePart(PackUriHelper.CreatePartUri(resourcePartUri), System.Net.Mime.MediaTypeNames.Image.Jpeg);
                            using (FileStream fileStream = new FileStream(resourcePartUri.ToString(), FileMode.Open, FileAccess.Read))
                            {
                                CopyStream(fileStream, resourcePart.GetStream());
                            }
                            documentPart.CreateRelationship(new Uri(currentDocFolder + "/Resources/" + fName, UriKind.Relative),
                            TargetMode.Internal, _sampleResourceRelationshipType);
                    }                   
                
                package.Flush();
                if (sign == true)
                {
                    SignAllParts(package, x509);
                }
                string[] Files2;
                Files2 = Directory.GetFiles(currentDocFolder + "Resources\\");
                foreach (string s in Files2)
                {
                    File.Delete(s);
                }

            }
        }
        //---------------------------------------------------------------------------------
        private void CreatePackage(bool sign, X509Certificate2 x509)
        {
            Directory.SetCurrentDirectory(AppPath);
            Uri documentPartUri = new Uri("Content/Document.xml", UriKind.Relative);
            Uri resourcePartUri = null;
            ClearFolder("Resources\\");
            ClearFolder("Document\\");
            File.Create("Content\\document.xml").Close();
            string filename = "Document\\sPackage.eimza";

            for (int i = 0; i < gDocument.Rows.Count; i++)
            {
                string TempFilePath = AppPath + "\\Resources";
                File.Copy(gDocument.Rows[i].Cells[0].Value.ToString(), TempFilePath + "\\" + Path.GetFileName(gDocument.Rows[i].Cells[0].Value.ToString()), true);
            }
            PackUriHelper.CreatePartUri(documentPartUri);
            using (Package package = Package.Open(filename, FileMode.Create))
            {
                PackagePart documentPart =
                    package.CreatePart(PackUriHelper.CreatePartUri(documentPartUri), System.Net.Mime.MediaTypeNames.Text.Xml);
                using (FileStream fileStream = new FileStream(documentPartUri.ToString(), FileMode.Open, FileAccess.Read))
                {
                    CopyStream(fileStream, documentPart.GetStream());
                }
                package.CreateRelationship(documentPart.Uri, TargetMode.Internal, _samplePackageRelationshipType);
                string[] Files = Directory.GetFiles("Resources/", "*.*", SearchOption.AllDirectories);
                for (int i = 0; i < Files.Count<string>(); i++)
                {
                    string fName = Path.GetFileName(Files[i]);
                    resourcePartUri = new Uri("Resources/" + fName, UriKind.Relative);
                    PackUriHelper.CreatePartUri(resourcePartUri);
                    PackagePart resourcePart =
                    package.CreatePart(PackUriHelper.CreatePartUri(resourcePartUri), System.Net.Mime.MediaTypeNames.Image.Jpeg);

                    using (FileStream fileStream = new FileStream(resourcePartUri.ToString(), FileMode.Open, FileAccess.Read))
                    {
                        CopyStream(fileStream, resourcePart.GetStream());
                    }
                    documentPart.CreateRelationship(new Uri("../Resources/" + fName, UriKind.Relative),
                    TargetMode.Internal, _sampleResourceRelationshipType);
                }

                package.Flush();
                if (sign == true)
                {
                    SignAllParts(package, x509);
                }
                string[] Files2;
                Files2 = Directory.GetFiles("Resources/");
                foreach (string s in Files2)
                {
                    File.Delete(s);
                }
            }
        }
        //---------------------------------------------------------------------------------
        private void CreateEcryptionPackage()
        {
           Directory.SetCurrentDirectory(AppPath);
            // Part names with '/' as Windows makes them; Mono would keep a backslash in the name
            Uri documentPartUri = new Uri("Content/Document.xml", UriKind.Relative);
            Uri resourcePartUri = null;            
            string filename = "Document\\sPackageEn.eimza";
            PackUriHelper.CreatePartUri(documentPartUri);
            using (Package package = Package.Open(filename, FileMode.Create))
            {
                PackagePart documentPart = package.CreatePart(PackUriHelper.CreatePartUri(documentPartUri), System.Net.Mime.MediaTypeNames.Text.Xml);
                using (FileStream fileStream = new FileStream(documentPartUri.ToString(), FileMode.Open, FileAccess.Read))
                {
                    CopyStream(fileStream, documentPart.GetStream());
                }
                package.CreateRelationship(documentPart.Uri, TargetMode.Internal, _samplePackageRelationshipType);
                resourcePartUri = new Uri("Resources/" + "sPackage.enc", UriKind.Relative);
                PackUriHelper.CreatePartUri(resourcePartUri);
                PackagePart resourcePart =
                package.CreatePart(PackUriHelper.CreatePartUri(resourcePartUri), System.Net.Mime.MediaTypeNames.Image.Jpeg);

                using (FileStream fileStream = new FileStream(resourcePartUri.ToString(), FileMode.Open, FileAccess.Read))
                {
                    CopyStream(fileStream, resourcePart.GetStream());
                }
                documentPart.CreateRelationship(new Uri("../Resources/" + "sPackage.enc", UriKind.Relative),
                TargetMode.Internal, _sampleResourceRelationshipType);

                resourcePartUri = new Uri("Resources/" + "SessionKey.xml", UriKind.Relative);
                PackUriHelper.CreatePartUri(resourcePartUri);
                PackagePart resourcePart2 =
                package.CreatePart(PackUriHelper.CreatePartUri(resourcePartUri), System.Net.Mime.MediaTypeNames.Image.Jpeg);

                using (FileStream fileStream = new FileStream(resourcePartUri.ToString(), FileMode.Open, FileAccess.Read))
                {
                    CopyStream(fileStream, resourcePart2.GetStream());
                }
                documentPart.CreateRelationship(new Uri("../Resources/" + "SessionKey.xml", UriKind.Relative),
                TargetMode.Internal, _sampleResourceRelationshipType);

                package.Flush();

                File.Delete("Resources/sPackage.enc");
                File.Delete("Resources/SessionKey.xml");
            }
        }
        //---------------------------------------------------------------------------------
        private void AddCertificate()
        {
            string path = UserCertificates.GetCertificateFolder() + "\\" + GetCN(gSignatures.Rows[gSignatures.CurrentRow.Index].Cells["signer"].Value.ToString()) + ".cer";            
            // DER bytes: Mono reads no bare base64 certificate file
            File.WriteAllBytes(path, Convert.FromBase64String(gSignatures.Rows[gSignatures.CurrentRow.Index].Cells["cert"].Value.ToString()));
        }
        //---------------------------------------------------------------------------------
        public X509Certificate2 GetDefaultSignCertificate()
        {
            X509Certificate2 cert = null;
            // Create certificate store
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 row in store.Certificates)
            {
                if (row.Subject == Settings1.Default.signcersubject &
                    row.SerialNumber == Settings1.Default.signcerserial)
                {
                    cert = row;
                }
            }

            if (cert == null)
            {
                CertificateForm crt = new CertificateForm(1);
                crt.Width = this.Width - 30;
                crt.Height = this.Height - 30;
                if (crt.ShowDialog() == DialogResult.OK)
                {
                    cert = GetDecrCertificate();
                }
            }

            return cert;
        }
        //---------------------------------------------------------------------------------
        private static void ClearFolder(string FolderName)
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);

            foreach (FileInfo fi in dir.GetFiles())
            {
                fi.Delete();
            }

            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                ClearFolder(di.FullName);
                di.Delete(true);
            }
        }
        //---------------------------------------------------------------------------------
        private static string ExtractPackageParts(string packageFilename)
        {

            string packageName = Path.GetFileName(packageFilename);
            currentDocFolder = GetTempDocFolder() + packageName + "\\";
           
            DeleteFolder(currentDocFolder);
            DirectoryInfo myDIR = new DirectoryInfo(currentDocFolder);
            myDIR = Directory.CreateDirectory(currentDocFolder);
            string tempPackename = "sPackage.eimza";
            string TempPackFullPath = currentDocFolder + tempPackename;
            File.Copy(packageFilename, TempPackFullPath);
            try
            { 
            using (Package package = Package.Open(TempPackFullPath, FileMode.Open, FileAccess.Read))
            {
                cPackage = package;
                PackagePart documentPart = null;
                PackagePart resourcePart = null;
                foreach (PackageRelationship relationship in package.GetRelationshipsByType(_samplePackageRelationshipType))
                {
                    documentPart = package.GetPart(relationship.TargetUri);
                    ExtractPart(documentPart, TempPackFullPath);
                }
                Uri resourcePartUri = null;
                foreach (PackageRelationship relationship in
                documentPart.GetRelationshipsByType(_sampleResourceRelationshipType))
                {
                    resourcePartUri = PackUriHelper.ResolvePartUri(documentPart.Uri, relationship.TargetUri);
                    resourcePart = package.GetPart(resourcePartUri);
                    ExtractPart(resourcePart, TempPackFullPath);
                }                
                return currentDocFolder;
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(msDocumentisDamaged + ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        //---------------------------------------------------------------------------------
        private static void ExtractPart(PackagePart packagePart, string packageFilename)
        {
            String stripped = packagePart.Uri.ToString().TrimStart(new char[] { '/' });
            Uri relUri = new Uri(stripped, UriKind.Relative);
            Uri outputPath = new Uri(new Uri(packageFilename, UriKind.Absolute), relUri);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(outputPath.LocalPath));
            using (FileStream outputStream = new FileStream(outputPath.LocalPath, FileMode.Create))
            {
                CopyStream(packagePart.GetStream(), outputStream);
            }
        }
        //---------------------------------------------------------------------------------
        public static bool IsPackageSigned(Package pk)
        {
            PackageDigitalSignatureManager packageSigMgr2 = new PackageDigitalSignatureManager(pk);
            if (!packageSigMgr2.IsSigned)
            {
                return false;
            }
            else return true;
        }
        //---------------------------------------------------------------------------------
        private static bool ValidateSignatures(Package package)
        {
            if (package == null)
                throw new ArgumentNullException("ValidateSignatures(package)");

            PackageDigitalSignatureManager packageSigMgr = new PackageDigitalSignatureManager(package);

            foreach (PackageDigitalSignature dsig in packageSigMgr.Signatures)
            {
                if (PackageDigitalSignatureManager.VerifyCertificate(dsig.Signer) != X509ChainStatusFlags.NoError)
                {
                }
            }

            if (!packageSigMgr.IsSigned)
                return false;

            VerifyResult result = packageSigMgr.VerifySignatures(true);

            if (result != VerifyResult.Success)
                return false;
            Program.main.DisplaySignatures(packageSigMgr);
            return true;
        }
        //---------------------------------------------------------------------------------
        private void SignAllParts(Package package, X509Certificate2 x509)
        {
            if (package == null)
              throw new ArgumentNullException("SignAllParts(package)");
            PackageDigitalSignatureManager packageSigMgr = new PackageDigitalSignatureManager(package);
            packageSigMgr.CertificateOption = CertificateEmbeddingOption.InSignaturePart;
            List<Uri> partsList = new List<Uri>();
            foreach (PackagePart part in package.GetParts())
            {
                partsList.Add(part.Uri);
            }
            partsList.Add(PackUriHelper.GetRelationshipPartUri(new Uri("/", UriKind.RelativeOrAbsolute)));
            try
            {
                packageSigMgr.Sign(partsList, x509);

                for (int i = 0; i < packageSigMgr.Signatures.Count; i++)
                {
                    packageSigMgr.Signatures[i].Verify();
                }
                VerifyResult result1 = packageSigMgr.VerifySignatures(true);
                if(result1 != VerifyResult.Success)
                SignResult = "İmza etibarsızdır";
                else if (result1 == VerifyResult.Success)
                SignResult = "İmza etibarlıdır";



                DisplaySignatures(packageSigMgr);
            }
            catch (CryptographicException ex)
            {
                if (ex.Message == "Keyset does not exist\r\n")
                {
                    MessageBox.Show(mscrPrivateKeyNotFound, Main.ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                else
                    throw; // the caller keeps the package unsigned and says so
            }
        }
        //---------------------------------------------------------------------------------
        private void ReSignAllParts(string fpack)
        {

            X509Certificate2 cert = GetDefaultSignCertificate();
            if (CValidator.CehckCertificateForm(cert, 0))
            {                
                Package package = Package.Open(fpack);
                if (package == null)
                    throw new ArgumentNullException("SignAllParts(package)");
                PackageDigitalSignatureManager packageSigMgr = new PackageDigitalSignatureManager(package);
                packageSigMgr.CertificateOption = CertificateEmbeddingOption.InSignaturePart;
                List<Uri> partsList = new List<Uri>();
                foreach (PackagePart part in package.GetParts())
                {
                    partsList.Add(part.Uri);
                }
                partsList.Add(PackUriHelper.GetRelationshipPartUri(packageSigMgr.SignatureOrigin));
                partsList.Add(PackUriHelper.GetRelationshipPartUri(new Uri("/", UriKind.RelativeOrAbsolute)));
                try
                {
                    packageSigMgr.Sign(partsList, cert);

                    for (int i = 0; i < packageSigMgr.Signatures.Count; i++)
                    {
                        packageSigMgr.Signatures[i].Verify();
                    }
                    DisplaySignatures(packageSigMgr);
                }
                catch (CryptographicException ex)
                {
                    if (ex.Message == "Keyset does not exist\r\n")
                    {
                        MessageBox.Show(mscrPrivateKeyNotFound, Main.ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                    else
                        MessageBox.Show(ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                package.Flush();
                package.Close();
            }
        }       
        //---------------- ENCRYPTION -------------------------------------------------
        static byte[] encryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");
            // Create an RijndaelManaged object
            // with the specified key and IV.
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            StreamWriter swEncrypt = null;
            RijndaelManaged aesAlg = null;
            try
            {
                aesAlg = new RijndaelManaged();
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                // Create the streams used for encryption.
                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                swEncrypt = new StreamWriter(csEncrypt);

                //Write all data to the stream.
                swEncrypt.Write(plainText);
            }
            finally
            {
                // Clean things up.
                // Close the streams.
                if (swEncrypt != null)
                    swEncrypt.Close();
                if (csEncrypt != null)
                    csEncrypt.Close();
                if (msEncrypt != null)
                    msEncrypt.Close();
                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }
            // Return the encrypted bytes from the memory stream.
            return msEncrypt.ToArray();
        } 
        //----------
        static string decryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("Key");

            // Declare the string used to hold
            // the decrypted text.
            MemoryStream msDecrypt = null;
            CryptoStream csDecrypt = null;
            StreamReader srDecrypt = null;
            RijndaelManaged aesAlg = null;
            string plaintext = null;
            try
            {
                // Create an RijndaelManaged object
                // with the specified key and IV.
                aesAlg = new RijndaelManaged();
                aesAlg.Key = Key;
                aesAlg.IV = IV;
                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                // Create the streams used for decryption.
                msDecrypt = new MemoryStream(cipherText);
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                srDecrypt = new StreamReader(csDecrypt);
                // Read the decrypted bytes from the decrypting stream
                // and place them in a string.
                plaintext = srDecrypt.ReadToEnd();

            }
            finally
            {
                // Clean things up.

                // Close the streams.
                if (srDecrypt != null)
                    srDecrypt.Close();
                if (csDecrypt != null)
                    csDecrypt.Close();
                if (msDecrypt != null)
                    msDecrypt.Close();

                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return plaintext;
        }
        //---------------------------------------
        public static byte[] GetBytesFromFile (string fullFilePath)
        {

            FileStream fs = File.OpenRead(fullFilePath);

            try
                {
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
                fs.Close();
                return bytes;
                } 
            finally
                {
                fs.Close();
                }
        }
        //---------------------------------------
        public void Encrypt2()
        {
            string original = "Here is some data to encrypt!";

            // Create a new instance of the Rijndael
            // class.  This generates a new key and initialization 
            // vector (IV).
            RijndaelManaged aesAlg = new RijndaelManaged();
            // Encrypt the string to an array of bytes.
            string fileContent = File.ReadAllText("Document\\\\sPackage.eimza");
            byte[] encrypted = encryptStringToBytes_AES(fileContent, aesAlg.Key, aesAlg.IV);
            var fileStream = new FileStream("Document\\\\sPackage2.eimza", FileMode.Create, FileAccess.Write);
            var binaryWriter = new BinaryWriter(fileStream);
            binaryWriter.Write(encrypted);
            binaryWriter.Close();
            fileStream.Close();


            byte[] original2 = GetBytesFromFile("Document\\\\sPackage2.eimza");
            // Decrypt the bytes to a string.
            string roundtrip = decryptStringFromBytes_AES(original2, aesAlg.Key, aesAlg.IV);
        }
        //---------------------------------------
        public void SaveKeyToFile(byte[] skey)
        {

            XmlDocument myXmlDocument = new XmlDocument();

            XmlNode newNode = myXmlDocument.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            myXmlDocument.AppendChild(newNode);

            XmlElement RijndaelElement = myXmlDocument.CreateElement("", "Rijndael", "");
            myXmlDocument.AppendChild(RijndaelElement);

            XmlElement Key = myXmlDocument.CreateElement("", "Key", "");
            XmlText KeyText = myXmlDocument.CreateTextNode(BitConverter.ToString(skey));

            Key.AppendChild(KeyText);
            myXmlDocument.ChildNodes.Item(1).AppendChild(Key);
            
            
            try
            {
                myXmlDocument.Save("Resources\\SessionKey.xml");
            }
            catch (Exception)
            {

                
            }
        
        }
        //---------------------------------------
        private X509Certificate2 GetDecrCertificate()
        {
            X509Certificate2 cert = null;
            // Create certificate store
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            RSACryptoServiceProvider rsa = null;
            
            foreach (X509Certificate2 row in store.Certificates)
            {
                if (row.Subject == DecrCerSubject &
                    row.SerialNumber == DecrCerSerial)
                {
                    cert = row;
                }
            }
            return cert;
        }
        //----------
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
       //----------
        private static string ConvertToHex(byte[] data)
        {
            string hex = "";
            foreach (byte bit in data)
                hex += bit.ToString("X2");
            return hex;
        }
        //---------
        private static byte[] HexString2ByteArray(string hexString)
        {
            var bytes = new byte[hexString.Length / 2];
            for (var i = 0; i <= hexString.Length - 2; i += 2)
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            return bytes;
        }
        //---------
        private string Decrypt(string packageFilename)
        {
            try{
            X509Certificate2 cert = null;
            LoadCertificatesBySerialNumber(Settings1.Default.signcerserial, Settings1.Default.signcerserial, out cert, out cert);
            if (cert == null)
            {
                CertificateForm frm = CertificateForm.GetCertificate(this, 2);
                if (frm != null)
                {
                    LoadCertificatesBySerialNumber(frm.AuthCertificateSerial, frm.SignCertificateSerial, out cert, out cert);
                }
            }

            RSACryptoServiceProvider rsa = null;
                if (cert != null)
                {
                    rsa = (RSACryptoServiceProvider)cert.PrivateKey;
                }
                string documentFolder = currentDocFolder + "Document\\";
                ClearFolder(documentFolder);
            DirectoryInfo myDIR = new DirectoryInfo(documentFolder);
            myDIR = Directory.CreateDirectory(documentFolder);
            string tempPackename = "sPackage.enc";
            string TempPackFullPath = documentFolder + tempPackename;
            File.Copy(packageFilename, TempPackFullPath);

            using (Package package = Package.Open(TempPackFullPath, FileMode.Open, FileAccess.Read))
            {
            cPackage = package;
            PackagePart documentPart = null;
            PackagePart resourcePart = null;
            

            #region unpackfullpackage
            
            foreach (PackageRelationship relationship in package.GetRelationshipsByType(_samplePackageRelationshipType))
            {
                documentPart = package.GetPart(relationship.TargetUri);
                ExtractPart(documentPart, TempPackFullPath);
            }
            Uri resourcePartUri = null;
            foreach (PackageRelationship relationship in
            documentPart.GetRelationshipsByType(_sampleResourceRelationshipType))
            {
                resourcePartUri = PackUriHelper.ResolvePartUri(documentPart.Uri, relationship.TargetUri);
                resourcePart = package.GetPart(resourcePartUri);
                ExtractPart(resourcePart, TempPackFullPath);
            }
            #endregion
            }
            byte[] skeyRSAEncode = null;
            byte[] skeyDecode = null;
            string skey1 =  "";

            #region readsesskeyandencode
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(currentDocFolder + "Document\\Resources\\SessionKey.xml");
            XmlNodeList nodes = doc.SelectNodes("/Rijndael");

            foreach (XmlNode node in nodes)
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                skeyRSAEncode = StringToByteArray(node["Key"].InnerText.Replace("-", ""));
                skeyDecode = rsa.Decrypt(skeyRSAEncode, false);
                skey1 = Encoding.ASCII.GetString(skeyDecode);
            }

            #endregion

            DecryptFile(currentDocFolder + "Document\\Resources\\"
            + "sPackage.enc", currentDocFolder + "Resources\\"
            + "sPackage.eimza", skey1);
            }
            catch(Exception)
            {
                MessageBox.Show(msDocumentisDamaged, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return currentDocFolder + "\\Resources\\\\" + "sPackage.eimza";
        }        
        /// <summary>
        /// Lower-case hex of each character code, e.g. "Az" gives "417a"; codes above 0xFF give
        /// more than two digits, e.g. 0x100 gives "100".
        /// </summary>
        public string ConvertToHex(string asciiString)
        {
            string hex = "";
            foreach (char c in asciiString)
            {
                int tmp = c;
                hex += String.Format("{0:x2}", System.Convert.ToUInt32(tmp.ToString()));
            }
            return hex;
        }
        /// <summary>
        /// Cryptographic random source used by RandomString.
        /// </summary>
        private readonly RNGCryptoServiceProvider _rng = new RNGCryptoServiceProvider();

        /// <summary>
        /// The 62 characters the random strings are drawn from.
        /// </summary>
        private const string _chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"
                                    + "abcdefghijklmnopqrstuvwxyz";
        /// <summary>
        /// Rejection sampling keeps the characters uniform: 256 % 62 = 8, so bytes 248 to 255 are
        /// redrawn, and the 248 accepted values map exactly four times onto each of the 62
        /// characters.
        /// </summary>
        private string RandomString(int size)
        {
            char[] buffer = new char[size];
            byte[] randomByte = new byte[1];

            for (int i = 0; i < size; i++)
            {
                do
                {
                    _rng.GetBytes(randomByte);
                }
                while (randomByte[0] >= 256 - 256 % _chars.Length);
                buffer[i] = _chars[randomByte[0] % _chars.Length];
            }
            return new string(buffer);
        }

        /// <summary>
        /// Uses a new time-seeded Random on each call, so it suits only the folder-name retry,
        /// where uniqueness on disk is rechecked.
        /// </summary>
        private static string RandomStringStatic(int size)
        {
            Random _rng = new Random();
            char[] buffer = new char[size];

            for (int i = 0; i < size; i++)
            {
                buffer[i] = _chars[_rng.Next(_chars.Length)];
            }
            return new string(buffer);
        }
        
        /// <summary>
        /// Derives key and IV from the password with PBKDF2, using the password's UTF-16 bytes as
        /// salt; a 32-character key gives a 64-byte salt, above the 8-byte minimum. With
        /// RijndaelManaged's defaults of 256-bit keys and 128-bit blocks it takes 32 bytes for the
        /// key and then the next 16 for the IV from the same stream. DecryptFile must derive the
        /// same way, with ANSIX923 padding on both sides. Errors are shown and may leave a partial
        /// output file.
        /// </summary>
        private void EncryptFile(string inputFile, string outputFile, string key)

        {
            
            try 
            {

                byte[] passwordBytes = System.Text.Encoding.Unicode.GetBytes(key);

                Rfc2898DeriveBytes pwd = new Rfc2898DeriveBytes(key, passwordBytes);

                RijndaelManaged RMCrypto = new RijndaelManaged();

                RMCrypto.Padding = PaddingMode.ANSIX923;

                RMCrypto.Key = pwd.GetBytes(RMCrypto.KeySize / 8);

                RMCrypto.IV = pwd.GetBytes(RMCrypto.BlockSize / 8);

                ICryptoTransform ict = RMCrypto.CreateEncryptor();

                FileStream inputFileS = new FileStream(inputFile, FileMode.Open, FileAccess.Read);

                byte[] inputFileB = new byte[(int)inputFileS.Length];

                inputFileS.Read(inputFileB, 0, (int)inputFileS.Length);


                FileStream outStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write);

                CryptoStream encFile = new CryptoStream(outStream, ict, CryptoStreamMode.Write);

                encFile.Write(inputFileB, 0, (int)inputFileS.Length);

                encFile.FlushFinalBlock();

                RMCrypto.Clear();

                encFile.Close();

                inputFileS.Close();

                outStream.Close();

            }

            catch (Exception ex)

            {

                MessageBox.Show(ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }
        /// <summary>
        /// Uses the same derivation as EncryptFile. The buffer is sized to the ciphertext, which is
        /// never shorter than the plaintext once the padding is removed, and only the numBytesRead
        /// decrypted bytes are written.
        /// </summary>
        private void DecryptFile(string inputFile, string outputFile, string key)
        {

            try 
            {

                byte[] passwordBytes = System.Text.Encoding.Unicode.GetBytes(key);

                Rfc2898DeriveBytes pwd = new Rfc2898DeriveBytes(key, passwordBytes);

                RijndaelManaged RMCrypto = new RijndaelManaged();

                RMCrypto.Padding = PaddingMode.ANSIX923;

                RMCrypto.Key = pwd.GetBytes(RMCrypto.KeySize / 8);

                RMCrypto.IV = pwd.GetBytes(RMCrypto.BlockSize / 8);

                ICryptoTransform dct = RMCrypto.CreateDecryptor();

                FileStream inputFileS = new FileStream(inputFile, FileMode.Open, FileAccess.Read);

                CryptoStream decFile = new CryptoStream(inputFileS, dct, CryptoStreamMode.Read);

                byte[] inputFileB = new byte[(int)inputFileS.Length];

                int numBytesRead = decFile.Read(inputFileB, 0, (int)inputFileS.Length);

                FileStream outFileS = new FileStream(outputFile, FileMode.Create, FileAccess.Write);

                outFileS.Write(inputFileB, 0, numBytesRead);

                outFileS.Flush();

                RMCrypto.Clear();

                decFile.Close();

                inputFileS.Close();

                outFileS.Close();


                decFile.Dispose();
                RMCrypto.Dispose();
                dct.Dispose();                
            }

            catch (Exception ex){

                MessageBox.Show(ex.Message, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }             
        //---------------------------------------
        private void Encrypt()
        {
            try
            {
                X509Certificate2 subj = new X509Certificate2(EncCerName);
                string skey = RandomString(32);
                EncryptFile("Document\\sPackage.eimza", "Resources\\sPackage.enc", skey);              
                RijndaelManaged myRijndael = new RijndaelManaged();

                RSACryptoServiceProvider publicKey = (RSACryptoServiceProvider)subj.PublicKey.Key;
                RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)subj.PrivateKey;
                
                byte[] key = System.Text.UTF8Encoding.UTF8.GetBytes(skey);
                byte[] iv = System.Text.UTF8Encoding.UTF8.GetBytes("salam");

                byte[] encKey =publicKey.Encrypt(myRijndael.Key, false);
                byte[] enKey2 = publicKey.Encrypt(key, false);
                SaveKeyToFile(enKey2);
                CreateEcryptionPackage();
            }
            catch (Exception)
            {                
                MessageBox.Show("Encryption failed", "Encryption Failed!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the chain with online revocation checks for every element and a 15-second
        /// retrieval timeout, checked as of now. Each element of a built chain is traced and
        /// verified; otherwise the status texts are gathered into errorMessage, and exceptions are
        /// swallowed.
        /// </summary>
        private void BuildCertificateChain(X509Certificate2 certificate)
        {
            // Build certificate chain and check certificate with CRL
            string errorMessage = null;
            X509Chain chain = new X509Chain();
            chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
            chain.ChainPolicy.VerificationTime = DateTime.Now;
            chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
            chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 0, 15);
            try
            {
                if (chain.Build(certificate))
                {
                    // Certificate was built successfully
                    foreach (X509ChainElement element in chain.ChainElements)
                    {

                        System.Diagnostics.Trace.WriteLine(string.Format("Issuer = {0}\nSubject = {1}",
                            element.Certificate.Issuer, element.Certificate.Subject));

                        // Checkif element can be used for signing
                        element.Certificate.Verify();
                    }
                }
                else
                {
                    // Build form error message. Filling
                    errorMessage = string.Format("File {0} digital signature seems to be not valid due to a certificate "
                      + "in certificate chain being revoked. Revocation reasons are:\n", "filename");
                    foreach (var status in chain.ChainStatus)
                    { 
                        errorMessage += status.StatusInformation;
                    }
                }
            }
            catch (Exception)
            {
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {   
            }
        }               
        //---------
        public void SignPackage()
        {
            try 
            {
                if (SignType == 2)                  //First time Sign package 
                {
                    try
                    {                        
                            X509Certificate2 x509 = GetDefaultSignCertificate();

                            if (CValidator.CehckCertificateForm(x509, 0))
                            {
                                CreatePackage(true, x509);
                                SignType = 3;
                                PrepareMenu();
                            }
                        
                    }
                    catch
                    {
                        MessageBox.Show(msGeneralError, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (SignType == 3 || SignType == 5)
                {                
                ReSignAllParts("Document\\sPackage.eimza");
                SignType = 3;
                PrepareMenu();
                }
            }
            catch
            {
                MessageBox.Show(msGeneralError, ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //---------------------------------------
        private void EncryptPackage()
        {
            UserCertificates cer = new UserCertificates(this);
            if (cer.ShowDialog() == DialogResult.OK)
            {
                X509Certificate2 subj = new X509Certificate2(EncCerName);
                if (CValidator.CehckCertificateForm(subj, 0))
                {
                    Encrypt();
                    if (SignType != 3)
                        SignType = 6;
                    else
                        SignType = 7;
                }
            }
            PrepareMenu();
        }

        /// <summary>
        /// Counts visible columns; ResizeForm divides by this count.
        /// </summary>
        public static int GetGridVisibleColumnCount(DataGridView grid)
        {
            int count = 0;
            
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].Visible)
                {
                    count += 1;
                }
            }
            return count;
        }

        private void Main_Shown(object sender, EventArgs e)
        {
              
        }

        /// <summary>
        /// Progress 0 and 1 bracket the work so the UI-thread handler can show and then clear the
        /// busy state; ShowSignatures runs here, off the UI thread.
        /// </summary>
        private void bgwVerifyDoc_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwVerifyDoc.ReportProgress(0);
            ShowSignatures(true);
            bgwVerifyDoc.ReportProgress(1);
        }

        /// <summary>
        /// At 0 the context menu is removed and the grid is bound to a copy made before
        /// ShowSignatures clears the table. At 1 the busy indicator is hidden.
        /// </summary>
        private void bgwVerifyDoc_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                gSignatures.ContextMenuStrip = null;
                SetDocumentStatus(EDocumentStatus.Verifing, "");
                DataTable dt = dtSignatures.Copy();
                gSignatures.DataSource = dt;
            }
            else if (e.ProgressPercentage == 1)
            {
                SetDocumentStatus(EDocumentStatus.None, "");
            }            
        }

        /// <summary>
        /// Stops the grid from raising exceptions for cell values it cannot format or convert.
        /// </summary>
        private void gSignatures_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            e.Cancel = false;
        }

        /// <summary>
        /// Progress 2 is reported after SignEdoc returns, whatever its outcome.
        /// </summary>
        private void bgwSign_DoWork(object sender, DoWorkEventArgs e)
        {
            SignEdoc();
            bgwSign.ReportProgress(2);
        }

        /// <summary>
        /// Codes 1 and 2 set the signed flag and 0 clears it; 2 also resets the status strip.
        /// </summary>
        private void bgwSign_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0)
            {
                signed = false;                               
            }
            else if (e.ProgressPercentage == 1)
            {
                signed = true;
            }
            else if (e.ProgressPercentage == 2)
            {
                signed = true;
                SetDocumentStatus(EDocumentStatus.None, "");
            }
        }

        private void bgwSign_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Binds a fresh copy of the finished table and shows the row count in the caption. The
        /// VerifyAll status text is shown when the document has signatures, and the signature
        /// context menu is enabled once rows exist.
        /// </summary>
        private void bgwVerifyDoc_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DataTable dt = dtSignatures.Copy();
            gSignatures.DataSource = dt;
            if (gSignatures.Rows.Count > 0)
            {
                label2.Text = msSignaturesCaption + " (" + dt.Rows.Count.ToString() + ")";
            }
            if (document.Signatures.Count > 0)
            {
                SetDocumentStatus(EDocumentStatus.VerifiedSuccessfully, documentStatus);
            }
            if (dtSignatures.Rows.Count > 0)
            {
                gSignatures.ContextMenuStrip = contextMenuStrip1;
                imzanınXassələriToolStripMenuItem.Visible = true;
            }
            PrepareMenu();
        }

        private void gSignatures_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void imzanınXassələriToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSignatureDetails();
        }

        private void sertifikataBaxmaqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSigningCertificate();
        }
    }
}
