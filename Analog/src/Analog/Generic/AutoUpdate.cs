/*
 * Checks for and installs application updates through one shared instance. A check worker fetches
 * the encrypted version descriptor by FTP, a Dropbox URL or Google Drive, falling back to Drive on
 * failure, then decrypts it with Rijndael and deserializes it into AutoUpdateDef. The UI-side
 * completion handler compares its version with the built-in one and drives the UpdateStatus
 * dialog. Choosing Update starts a second worker that fetches the encrypted installer archive,
 * then decrypts it, extracts it into the temp folder, runs the setup program and exits. The flags
 * is_downloaded, is_Exedownloaded, is_cancelclicked and CheckforUpdateCompleted carry results
 * between the workers and the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using Shell32;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using Ionic.Zip;
using DriveHTTP;
using valnelia;
using Google.Apis.Drive.v2;
using Properties = DataClass.Properties;

namespace Analog.Generic
{
    /// <summary>
    /// Used through Instance; the static field creates the only object, whose constructor reads
    /// configuration and whose field initializer authenticates the Drive service.
    /// </summary>
    public class AutoUpdate
    {
        #region Members
        private string appDllVersion = "";
        private string appCmdServerVersion = "";
        private string appFpgaVersion = "";
        /// <summary>
        /// Local version that isNewVersionAvailable compares with the server's r_wavetool_version;
        /// it is split on '.', and up to three parts are read.
        /// </summary>
        private const string appVerMajor = "1.4.5";
        private const string appVerBeta = "0";
        private const string appVerPreview = "0";
        /// <summary>
        /// Reset when a check starts and set true only after the installer launch in
        /// bgw_DownloadCompleted.
        /// </summary>
        public bool waitUntilFinished = false; // XML_Traceability
        /// <summary>
        /// When true at checkForUpdate, the status dialog is shown modally and the flag is cleared;
        /// the check's completion handler also uses it to show the failure state.
        /// </summary>
        public bool checkforupdateclicked = false; // XML_Traceability
        /// <summary>
        /// Set by Event_Cancel and reset at the start of each check; both completion handlers test
        /// it first and then skip their normal work.
        /// </summary>
        private bool is_cancelclicked = false; // XML_Traceability
        /// <summary>
        /// au_mode starts at FTP (0) as the field default, so an unknown or missing AUTO_UPDATE
        /// setting behaves as FTP.
        /// </summary>
        public enum AutoUpdate_Mode { FTP = 0, DROPBOX, GOOGLE_DRIVE, NONE }
        private AutoUpdate_Mode au_mode;
        public List<string> tempList = new List<string>();

        private BackgroundWorker bgw_elf, bgw_fpga;
        private ProgressBar pBar;
        private Form updateBox;
        private Label statusLabel;
        private string elfFile,lfile;
        /// <summary>
        /// DecryptFile uses the UTF-8 bytes of this string as both key and IV, so its encoded
        /// length has to be valid for both.
        /// </summary>
        private const string Password = "PLACEHOLDER_KEY_";
        /// <summary>
        /// A fresh dialog is created by each checkForUpdate; all handlers below edit its controls
        /// and attach their click handlers to it.
        /// </summary>
        private UpdateStatus updatestatus;
        /// <summary>
        /// Stored failure count at which the user is offered to send an update request; the check
        /// compares for equality and then resets the count.
        /// </summary>
        private const int MAX_LIMIT = 10;
        #region FTPConnectionDetails
        /// <summary>
        /// Base FTP URL from the FTP_URL setting; Update_now also builds the installer path from it
        /// in every mode.
        /// </summary>
        private string host;
        private string user;
        private string pass;
        /// <summary>
        /// Reused by bw_CheckForUpdate and bw_Download; each assigns them again before use.
        /// </summary>
        private FtpWebRequest ftpRequest = null;
        private FtpWebResponse ftpResponse = null;
        private Stream ftpStream = null;
        private string upd_path;
        private string upd_file;
        #endregion

        #region Autoupdate_XML_def
        /// <summary>
        /// xml_name, xml_wavetool_ver and xml_firmware_ver are copied from the deserialized
        /// descriptor; xml_wavetool_ver feeds the version comparison and the prompt text.
        /// </summary>
        public string xml_name="";
        public string xml_description="";
        public string xml_wavetool_ver="";
        public string xml_firmware_ver="";
        public string xml_release_date="";
        /// <summary>
        /// Direct download URLs from app settings, used only in DROPBOX mode.
        /// </summary>
        private string DropBox_xml;
        private string DropBox_zip;
        private string remoteTextFile;
        /// <summary>
        /// Remote names are the encrypted .crp payloads; the local names are what DecryptFile
        /// writes next to them in the temp folder.
        /// </summary>
        private string remoteXMLFile;
        private string LocalXMLFile;
        private string remoteZipFile;
        private string LocalZipFile;
        #endregion

        #region GoogleDriveSettings   
        /// <summary>
        /// p12_filename is a const, so its value is already available here even though it is
        /// declared below.
        /// </summary>
        private static string serviceAccountkeyFile = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + p12_filename;  

        private const string p12_filename = "YOUR_SERVICE_ACCOUNT_KEY.p12";
        private const string ServiceAccountEmail = "YOUR_SERVICE_ACCOUNT_EMAIL";

        #endregion

        /// <summary>
        /// Written by bw_Download and read by bgw_DownloadCompleted to choose between the failure
        /// state and installation.
        /// </summary>
        private bool is_Exedownloaded = false;
        /// <summary>
        /// In-memory copy of the persisted DownloadFailed setting, which survives restarts.
        /// </summary>
        private int Num_DownloadFailed = 0;
        /// <summary>
        /// Written by bw_CheckForUpdate; the check's completion handler reads it to decide between
        /// the failure path and the version comparison.
        /// </summary>
        private bool is_downloaded = false;

        //GoogleDrive Params
        private DriveService service = DriveHTTP.Authentication.AuthenticateServiceAccount(ServiceAccountEmail, serviceAccountkeyFile);
        /// <summary>
        /// Filled by the Drive fallback in bw_CheckForUpdate; the Drive branch of bw_Download
        /// iterates this list, so it depends on a prior check having listed files.
        /// </summary>
        IList<Google.Apis.Drive.v2.Data.File> _Files = null;
        //GoogleDrive Params

        public string AppVerMajor
        {
            get
            {
                return AutoUpdate.appVerMajor;
            }
        }
        public string AppVerBeta
        {
            get
            {
                return AutoUpdate.appVerBeta;
            }
           
        }
        public string AppVerPreview
        {
            get
            {
                return AutoUpdate.appVerPreview;
            }
          
        }

        public string AppDllVersion
        {
            get { return appDllVersion; }
            set { appDllVersion = value; }
        }
        public string AppCmdSrvVersion
        {
            get { return appCmdServerVersion; }
            set { appCmdServerVersion = value; }
        }
        public string AppFpgaVersion
        {
            get { return appFpgaVersion; }
            set { appFpgaVersion = value; }
        }
        /// <summary>
        /// Set from checkForUpdate's argument; when it is false and no newer version exists, the
        /// dialog reports that the version is up to date.
        /// </summary>
        private bool notifyOnNewVersionOnly = true;
        #endregion


        #region Constructors
        /// <summary>
        /// Reads the mode, FTP host and Dropbox URLs from app settings, fixes the remote and local
        /// file names, and loads the persisted failure count.
        /// </summary>
        public AutoUpdate()
        {
            // A missing setting gives null; every comparison below then fails and au_mode stays
            // FTP.
            str_AutoUpdateMode = System.Configuration.ConfigurationManager.AppSettings["AUTO_UPDATE"];

            if (str_AutoUpdateMode == "FTP")
            {
                au_mode = AutoUpdate_Mode.FTP; 
            }
            else if (str_AutoUpdateMode == "DROPBOX")
            {
                au_mode = AutoUpdate_Mode.DROPBOX;   // dropbox
            }
            else if (str_AutoUpdateMode == "GOOGLE_DRIVE")
            {
                au_mode = AutoUpdate_Mode.GOOGLE_DRIVE;
            }

            // The .crp names are fetched from the servers; the .xml and .zip names are the
            // decrypted outputs written to the temp folder.
            remoteTextFile = "version.txt";
            remoteXMLFile = "Version.crp";
            remoteZipFile = "ADPD103.crp";

            LocalXMLFile = "Version.xml";
            LocalZipFile = "ADPD103.zip";

            host = System.Configuration.ConfigurationManager.AppSettings["FTP_URL"];
            user = "YOUR_FTP_USER";
            pass = "YOUR_FTP_PASSWORD";

            DropBox_xml = System.Configuration.ConfigurationManager.AppSettings["DROPBOX_XML_URL"];
            DropBox_zip = System.Configuration.ConfigurationManager.AppSettings["DROPBOX_ZIP_URL"];
            Num_DownloadFailed = Properties.Settings.Default.DownloadFailed;
        }
        #endregion

        #region Private_methods
        private void setHost(string lhost, string luser, string lpass)
        {
            host = lhost;
            user = luser;
            pass = lpass;
        }
        /// <summary>
        /// Path.GetTempPath ends with a directory separator, so file names are appended directly.
        /// </summary>
        private string TempPath = Path.GetTempPath();
        private string str_AutoUpdateMode="";

        /// <summary>
        /// Runs on the check worker. It fetches Version.crp by the configured channel, then
        /// decrypts it to Version.xml and deserializes it. If that fails it falls back to Google
        /// Drive, and a final failure increments the persisted failure count. Every exception ends
        /// in console output, so the completion handler learns the outcome only from is_downloaded
        /// and the xml fields.
        /// </summary>
        private void bw_CheckForUpdate(object sender, DoWorkEventArgs e)
        {
            // Clears the previous run's results so the completion handler sees only this run.
            is_cancelclicked = false; // XML_Traceability
            is_Exedownloaded = false;
            is_downloaded = false;
            
            try
            {
                waitUntilFinished = false;
                StringBuilder sb = new StringBuilder();
                XmlSerializer serializer = new XmlSerializer(typeof(AutoUpdateDef));
                AutoUpdateDef deserialized = new AutoUpdateDef();
                FileStream file = null;

                // Re-applies the configured mode, because an earlier run's fallback may have set
                // au_mode to GOOGLE_DRIVE.
                if (str_AutoUpdateMode == "DROPBOX")
                {
                     au_mode = AutoUpdate_Mode.DROPBOX;
                }
                else if (str_AutoUpdateMode == "GOOGLE_DRIVE")
                {
                    au_mode = AutoUpdate_Mode.GOOGLE_DRIVE;
                }

                if (au_mode == AutoUpdate_Mode.FTP)
                {
                    // GetResponse failures occur outside the inner try, so they go to the outer
                    // catch, which ends the check without the Drive fallback or the failure count.
                    ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + remoteXMLFile);
                    ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                    
                    ftpStream = ftpResponse.GetResponseStream();
                    try
                    {
                        // Version.crp is encrypted, as on the other servers: saved, decrypted, then read.
                        using (FileStream crp = new FileStream(TempPath + remoteXMLFile, FileMode.Create))
                        {
                            ftpStream.CopyTo(crp);
                        }
                        // The encrypted copy is written out first because DecryptFile works from
                        // file to file.
                        DecryptFile(TempPath + remoteXMLFile, TempPath + LocalXMLFile, Password);
                        file = new FileStream(TempPath + LocalXMLFile, FileMode.Open);
                        deserialized = (AutoUpdateDef)serializer.Deserialize(file);
                        // In the FTP branch, success is recorded only after deserialization; any
                        // earlier exception leaves is_downloaded false, and the Drive fallback
                        // below runs.
                        is_downloaded = true;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                    finally
                    {
                        ftpStream.Close();
                        ftpResponse.Close();
                    }
                }

                if (au_mode == AutoUpdate_Mode.DROPBOX)
                {
                    // Success here means only that the download returned true; a later decryption
                    // or parse error does not reset is_downloaded.
                    is_downloaded = webdata.downloadFromWeb(DropBox_xml, remoteXMLFile, TempPath);
                
                     if (is_downloaded)
                     {
                      try
                      {

                            DecryptFile(TempPath + remoteXMLFile, TempPath + LocalXMLFile, Password);

                            file = new FileStream(TempPath + LocalXMLFile, FileMode.Open);

                            deserialized = (AutoUpdateDef)serializer.Deserialize(file);

                      }

                      catch (Exception ex)
                      {
                         Console.WriteLine(ex);

                      }

                      }
                      else
                      {
                         Console.WriteLine("Unable to download");
                         updatestatus.SetDownloadFailState();
                      }
                 }

                  // Any failed channel, FTP included, ends here; au_mode is switched so that
                  // bw_Download also takes the installer from Drive.
                  if (!is_downloaded)   
                  {

                      au_mode = AutoUpdate_Mode.GOOGLE_DRIVE;
                      if (service == null)
                      {
                          Console.WriteLine("Authentication error");
                          Console.ReadLine();
                      }
                      try
                      {
                          // Every entry titled Version.crp is downloaded; with several matches,
                          // the last download's result decides is_downloaded.
                          _Files = GoogleDriveHelper.GetFiles(service, null);
                          foreach (Google.Apis.Drive.v2.Data.File driveFile in _Files)     // Version.crp file has to be uploaded to Google Drive
                          {
                              Console.WriteLine(driveFile.Title + " " + driveFile.MimeType);
                              if (driveFile.Title == remoteXMLFile)          // Version.crp
                              {
                                  is_downloaded = GoogleDriveHelper.downloadFile(service, driveFile, Path.GetTempPath() + remoteXMLFile);  //Version.crp
                                  
                              }
                              
                          }
                      }
                      catch (Exception ex)
                      {
                          Console.WriteLine(ex.ToString());
                      }
                      if (is_downloaded)
                      {
                          try
                          {

                              DecryptFile(TempPath + remoteXMLFile, TempPath + LocalXMLFile, Password);
                              file = new FileStream(TempPath + LocalXMLFile, FileMode.Open);
                              deserialized = (AutoUpdateDef)serializer.Deserialize(file);
  
                          }

                          catch (Exception ex)
                          {
                              Console.WriteLine(ex);

                          }

                      }
                      else
                      {
                          Console.WriteLine("Unable to download");
                          updatestatus.SetDownloadFailState();
                      }

                  }
                

                // Read Error Handling
                if (is_downloaded)              // Version.xml Got Downloaded
                {
                    // deserialized starts as an empty AutoUpdateDef, so it is never null; if
                    // Deserialize threw, the xml fields become null and the later version
                    // comparison throws inside its catch.
                    if (deserialized != null)
                        {
                            xml_name = deserialized.r_name;
                            xml_wavetool_ver = deserialized.r_wavetool_version;
                            xml_firmware_ver = deserialized.r_firmware_version;
                        }
                }
                else // version file can't be downloaded
                {
                    // Re-reads the stored count and saves count+1; for example a stored 9 becomes
                    // 10, which the completion handler then matches against MAX_LIMIT.
                    Num_DownloadFailed = Properties.Settings.Default.DownloadFailed;
                    Properties.Settings.Default.DownloadFailed = Num_DownloadFailed = Num_DownloadFailed+1;
                    Properties.Settings.Default.Save();
                }

                // The temp files are deleted only when Version.xml was opened; if decryption
                // failed before that, the downloaded files stay in the temp folder.
                if (file != null)
                {
                    file.Close();
                    file = null;
                    // Delete temporary files
                    try
                    {
                        System.IO.File.Delete(TempPath+ remoteXMLFile);
                        System.IO.File.Delete(TempPath + LocalXMLFile);
                     }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }

            }
            catch(Exception ex)
            { 
                Console.WriteLine(ex.ToString());
            }
                
        }
        /// <summary>
        /// Runs when the check worker finishes. A cancel shows a message. A failed download shows
        /// the failure state and, at MAX_LIMIT, the request prompt. Otherwise it compares versions
        /// and either offers the update or, for a non-silent check, reports that the version is up
        /// to date.
        /// </summary>
        private void bw_CheckForUpdateCompleted(object sender, RunWorkerCompletedEventArgs e)  // start download files comparison
        {
            // bgw_DownloadCompleted reads this flag before it chooses the failure state.
            CheckforUpdateCompleted = true;
            if (is_cancelclicked)
            {
                updatestatus.lblUpadateInfo.Text = "Update Cancelled!";
                updatestatus.pictureBox1.Image = Properties.Resources.Error;
                updatestatus.okButton.Visible = false;
                updatestatus.okButton.Visible = true;
                // Handlers attach with += to the dialog created by checkForUpdate, so they live
                // only as long as that dialog.
                updatestatus.okButton.Click += OK_Click;
                Console.WriteLine("Canceled!");
                // AbortBW targets the download worker bgw, not the check worker bw, which has
                // already finished here.
                AbortBW();
                return;
            }
            if (!is_downloaded)
            {
                if (checkforupdateclicked)
                {
                    updatestatus.SetDownloadFailState();
                }
                // The prompt appears on the run whose increment made the stored count exactly
                // MAX_LIMIT, such as the tenth failure in a row, and the count goes back to 0.
                if (Properties.Settings.Default.DownloadFailed == MAX_LIMIT)
                  {
                     Properties.Settings.Default.DownloadFailed = 0;
                     Properties.Settings.Default.Save();
                     updatestatus.Size = new System.Drawing.Size(350, 155);
                     updatestatus.lblUpadateInfo.Text = "Dowonload failed\nDo you want to send an update request\nto Northwind Instruments, Inc.";
                     updatestatus.BtnUpdate.Text = "Yes";
                     updatestatus.BtnCancel.Text = "No";
                     updatestatus.BtnUpdate.Location = new System.Drawing.Point(57, 73);
                     updatestatus.BtnCancel.Location = new System.Drawing.Point(184, 73);
                     updatestatus.BtnUpdate.Visible = true;
                     updatestatus.BtnCancel.Visible = true;
                     updatestatus.DownloadProgressBar.Visible = false;
                     updatestatus.okButton.Visible = false;
                     // Yes opens the email window; No goes through Event_Cancel.
                     updatestatus.BtnUpdate.Click += EmailOkClick;
                     updatestatus.BtnCancel.Click += new System.EventHandler(Event_Cancel);
                     updatestatus.Show();
                     // Flips the persisted Alert setting each time this prompt is shown.
                     if (Properties.Settings.Default.Alert == true)
                     {
                         Properties.Settings.Default.Alert = false;
                         Properties.Settings.Default.Save();
                     }
                     else
                     {
                         Properties.Settings.Default.Alert = true;
                         Properties.Settings.Default.Save();
                     }
                  }
            }

            else
            {

                try
                {
                    // A malformed version string makes the comparison throw, and the catch below
                    // only logs it, so no prompt appears.
                    if (isNewVersionAvailable(tempList))
                    {
                        // Always true after a positive comparison, because isNewVersionAvailable
                        // sets it.
                        if (notifyOnNewVersionOnly)
                        {
                            updatestatus.lblUpadateInfo.Text = "\nA new version is available.\r\nWould you like to update?\nVersion : " + xml_wavetool_ver;
                            updatestatus.Size = new System.Drawing.Size(350, 150);

                            updatestatus.okButton.Visible = false;
                            updatestatus.BtnUpdate.Visible = true;
                            updatestatus.BtnCancel.Visible = true;
                            updatestatus.BtnCancel.Location = new System.Drawing.Point(184, 73);
                            updatestatus.BtnUpdate.Location = new System.Drawing.Point(62, 73);
                            updatestatus.DownloadProgressBar.Visible = false;

                            updatestatus.Show();
                            updatestatus.StartPosition = FormStartPosition.CenterParent;
                            updatestatus.BtnUpdate.Click += new System.EventHandler(Update_now);
                            // Update_now starts the installer download; Update_Later closes the
                            // dialog.
                            updatestatus.BtnCancel.Click += new System.EventHandler(Update_Later);
                        }
                    }
                    else if (!notifyOnNewVersionOnly)
                    {
                        updatestatus.Size = new System.Drawing.Size(350, 150);
                        updatestatus.lblUpadateInfo.Location = new System.Drawing.Point(0, 100);
                        updatestatus.lblUpadateInfo.Text = "\nThe current version Of ADPD103 OpenMarket WaveTool is up to date.";

                        updatestatus.pictureBox1.Image = Properties.Resources.Warning;

                        updatestatus.BtnUpdate.Visible = false;
                        updatestatus.BtnCancel.Visible = false;
                        updatestatus.okButton.Location = new System.Drawing.Point(120, 73);
                        updatestatus.okButton.Visible = true;
                        updatestatus.DownloadProgressBar.Visible = false;
                        updatestatus.okButton.Click += OK_Click;
                    }
                }
                catch (Exception ex)
                {
                        Console.WriteLine(ex);
                }
            }

        }
        /// <summary>
        /// Switches the dialog to its downloading layout, routes Cancel to Event_Cancel and starts
        /// the installer download into the temp folder unless a cancel has already been recorded.
        /// </summary>
        private void Update_now(object sender, EventArgs e)
        {
            upd_path = host;
            upd_file = xml_name + ".crp";
            updatestatus.lblUpadateInfo.Text = "Downloading...";
            updatestatus.pictureBox1.Image = Properties.Resources.Animation;
            updatestatus.Size = new System.Drawing.Size(350, 180);
            updatestatus.BtnUpdate.Visible = false;
            updatestatus.BtnCancel.Location = new System.Drawing.Point(120, 103);
            updatestatus.BtnCancel.Visible = true;
            updatestatus.okButton.Visible = false;
            updatestatus.DownloadProgressBar.Visible = true;      // Download Progress Bar
            // BtnCancel keeps the handlers attached earlier to this dialog, so a click runs all of
            // them in the order they subscribed.
            updatestatus.BtnCancel.Click += Event_Cancel;      // Download Cancel
            if (!is_cancelclicked){
                  // The path is built from the FTP host, but the Dropbox and Drive branches of
                  // bw_Download ignore this argument and use their own sources.
                  download(upd_path + "/" + remoteZipFile, TempPath + remoteZipFile);  
            }
            
            
            return;
        }  
        
        /// <summary>
        /// Decrypts inputFile into outputFile with RijndaelManaged's defaults, CBC mode with PKCS7
        /// padding, taking both key and IV from skey's UTF-8 bytes. Errors are only logged, so a
        /// failure can leave an empty or partial output file that callers discover when they read
        /// it.
        /// </summary>
        private static void DecryptFile(string inputFile, string outputFile, string skey)
        {
            try
            {
                using (RijndaelManaged RMCrypto = new RijndaelManaged())
                {

                    byte[] key = Encoding.UTF8.GetBytes(skey);
                    byte[] IV = Encoding.UTF8.GetBytes(skey);

                    // The output file is created before the decryptor, so a rejected key still
                    // leaves an empty outputFile behind.
                    using (FileStream fsInput = new FileStream(inputFile, FileMode.Open))
                    using (FileStream fsOutput = new FileStream(outputFile, FileMode.Create))
                    using (ICryptoTransform decryptor = RMCrypto.CreateDecryptor(key, IV))
                    using (CryptoStream cs = new CryptoStream(fsInput, decryptor, CryptoStreamMode.Read))
                    {
                        int data;
                        // Copies byte by byte until CryptoStream reports the end, which is where
                        // the padding gets removed.
                        while ((data = cs.ReadByte()) != -1)
                            fsOutput.WriteByte((byte)data);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private bool unZip(string file, string unZipTo)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(file))
                {
                    zip.ExtractAll(unZipTo);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Public_methods

        /// <summary>
        /// Entry point for a check. It aborts any running download and returns at once if a status
        /// dialog is visible; otherwise it builds a fresh dialog and check worker and starts the
        /// worker. A true newVerNotify stays quiet when the version is current. With
        /// checkforupdateclicked set, it blocks in ShowDialog until a handler sets DialogResult or
        /// hides the dialog.
        /// </summary>
        public void checkForUpdate(bool newVerNotify)
        {
            AbortBW();
            // A visible dialog means a check or download is in progress, so a second call does
            // nothing.
            if(updatestatus != null && updatestatus.Visible)
            {
                return;
            }
            try
            {
                CheckforUpdateCompleted = false; // XML_Traceability
                // bw only runs the check; AbortBW and Event_Cancel act on bgw, the download
                // worker.
                bw = new AbortableBackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += new DoWorkEventHandler(bw_CheckForUpdate);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_CheckForUpdateCompleted);

                notifyOnNewVersionOnly = newVerNotify;

                updatestatus = new UpdateStatus();
                updatestatus.lblUpadateInfo.Text = "Checking for update...";
                updatestatus.BtnCancel.Visible = true;
                updatestatus.pictureBox1.Image = Properties.Resources.Animation;
                updatestatus.BtnCancel.Click += Event_Cancel;
                // The worker starts before ShowDialog, and its completion event arrives through
                // the dialog's message loop while the dialog is modal.
                bw.RunWorkerAsync();
                if (checkforupdateclicked == true)
                {
                    updatestatus.BtnCancel.Location = new System.Drawing.Point(122, 103);
                    checkforupdateclicked = false;
                    updatestatus.BtnCancel.Visible = true;
                    updatestatus.BtnUpdate.Visible = false;
                    updatestatus.DownloadProgressBar.Visible = true;
                    updatestatus.ShowDialog();
                }
                                

            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        #region Event_Handler
        /// <summary>
        /// Records the cancel for both completion handlers, ends the modal dialog through
        /// DialogResult and aborts the download worker if one exists.
        /// </summary>
        void Event_Cancel(Object sender, EventArgs e)
        {
            is_cancelclicked = true;
            updatestatus.DialogResult = DialogResult.Cancel;   // ends Check for Updates' ShowDialog
            updatestatus.Hide();
            AbortBW();
        }

        /// <summary>
        /// Aborts and disposes the download worker and clears bgw, so a second call does nothing;
        /// the abort reaches the thread only while its DoWork handler runs.
        /// </summary>
        public void AbortBW()
        {
            if (bgw != null)
            {
                bgw.Abort();
                bgw.Dispose();
                bgw = null; 
                Console.WriteLine("BGW aborted");
            }
        }

        void Update_Later(Object sender, EventArgs e)
        {
            updatestatus.lblUpadateInfo.Text = "Update Cancelled";
            updatestatus.pictureBox1.Image = Properties.Resources.Error;
            updatestatus.BtnUpdate.Visible = false;
            updatestatus.BtnCancel.Visible = false;
            updatestatus.DialogResult = DialogResult.Cancel;   // ends Check for Updates' ShowDialog
            updatestatus.Hide();
        }
        

        /// <summary>
        /// Closes the status dialog and then blocks in the modal email window.
        /// </summary>
        void EmailOkClick(Object sender, EventArgs e)
        {
            EmailWindow emailWindow = new EmailWindow();

            updatestatus.DialogResult = DialogResult.OK;   // ends Check for Updates' ShowDialog
            updatestatus.Hide();
            emailWindow.ShowDialog();
        }

        void OK_Click(Object sender, EventArgs e)
        {
            updatestatus.lblUpadateInfo.Text = "";
            updatestatus.DialogResult = DialogResult.OK;   // ends Check for Updates' ShowDialog
            updatestatus.Hide();
        }
       #endregion
        /// <summary>
        /// Runs on the download worker. Only the FTP branch uses the (remote, local) tuple from
        /// download; the Dropbox and Drive branches save ADPD103.crp to the temp folder on their
        /// own. The outcome reaches bgw_DownloadCompleted only through is_Exedownloaded.
        /// </summary>
        private void bw_Download(object sender, DoWorkEventArgs e)
        {

            if (au_mode == AutoUpdate_Mode.FTP)
            {
                try
                {
                    Tuple<string, string> downloadPair = (Tuple<string, string>)e.Argument; //remoteFile localFile

                    /* Create an FTP Request */
                    ftpRequest = (FtpWebRequest)WebRequest.Create(downloadPair.Item1);  // remote file path
                    ftpRequest.Credentials = new NetworkCredential(user, pass);
                    /* Set the request's Content type to binary */
                    ftpRequest.UseBinary = true;
                    ftpRequest.UsePassive = true;
                    ftpRequest.KeepAlive = true;
                    ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;

                    /* Retreive the response headers from the server */
                    ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                    ftpStream = ftpResponse.GetResponseStream();

                    FileStream localFileStream = new FileStream(downloadPair.Item2, System.IO.FileMode.Create);

                    // The file is read in chunks of bufferSize bytes, 2048 by default.
                    byte[] byteBuffer = new byte[bufferSize];
                    int bytesRead = ftpStream.Read(byteBuffer, 0, bufferSize);

                    try
                    {
                        while (bytesRead > 0)
                        {
                            if (bgw.CancellationPending)
                            {
                                e.Cancel = true;
                                break;
                            }


                            localFileStream.Write(byteBuffer, 0, bytesRead);
                            bytesRead = ftpStream.Read(byteBuffer, 0, bufferSize);

                        }
                        // True only when the loop reached the end of the stream without a cancel;
                        // a read exception skips this line and leaves the flag false.
                        is_Exedownloaded = !e.Cancel;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }


                    /* Close the file stream and the Request */
                    localFileStream.Close();
                    ftpStream.Close();
                    ftpResponse.Close();
                    ftpRequest = null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
            else if (au_mode == AutoUpdate_Mode.DROPBOX)
            {
                is_Exedownloaded = webdata.downloadFromWeb(DropBox_zip, remoteZipFile, TempPath);
                if (is_Exedownloaded)
                {
                    Console.WriteLine("download successful");
                }
            }
            else if (au_mode == AutoUpdate_Mode.GOOGLE_DRIVE)
            {
                try
                {
                    // In GOOGLE_DRIVE mode the check always passes through the fallback that fills
                    // _Files; if that listing failed, this foreach throws into the catch below.
                    foreach (Google.Apis.Drive.v2.Data.File file in _Files)
                    {
                        Console.WriteLine(file.Title + " " + file.MimeType);
                        if (file.Title == remoteZipFile)          // ADPD103.crp
                        {
                            is_Exedownloaded = GoogleDriveHelper.downloadFile(service, file, Path.GetTempPath() + remoteZipFile);  //ADPD103.crp
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }
       
        private void bw_DownloadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Console.WriteLine(e.ProgressPercentage.ToString() + "%");

        }
        
        
        /// <summary>
        /// Runs when the download worker ends. It shows the cancel message or the failure state;
        /// otherwise it decrypts ADPD103.crp to ADPD103.zip, extracts it into the temp folder and
        /// launches the installer, which exits the application.
        /// </summary>
        private void bgw_DownloadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (is_cancelclicked)
            {
                updatestatus.lblUpadateInfo.Text = "Update Cancelled!";
                updatestatus.pictureBox1.Image = Properties.Resources.Error;
                updatestatus.okButton.Visible = false;
                updatestatus.okButton.Click += OK_Click;
                Console.WriteLine("Canceled!");


            }
            else
            {

                // CheckforUpdateCompleted is set by the check's completion handler, which is where
                // Update_now gets attached.
                if ((CheckforUpdateCompleted) & (!is_Exedownloaded))
                {
                    updatestatus.SetDownloadFailState();
                }



                else
                {
                    updatestatus.lblUpadateInfo.Text = "File Downloaded Successfully!\r\n Started Installing....";
                    updatestatus.pictureBox1.Image = Properties.Resources.Animation;
                    updatestatus.okButton.Visible = false;
                    // DoEvents repaints the new label before the two-second sleep and the
                    // decryption block the UI thread.
                    Application.DoEvents();
                    Thread.Sleep(2000);

                    DecryptFile(TempPath + remoteZipFile, TempPath + LocalZipFile, Password);

                    // LaunchCommandLineApp looks in temp\ADPD103 for the setup program, so the
                    // archive has to contain that folder.
                    UnZip(TempPath + LocalZipFile, TempPath);
                    LaunchCommandLineApp();
                    waitUntilFinished = true; // XML_Traceability
                }

            }
        }

        /// <summary>
        /// Extracts through the Windows Shell's Shell.Application COM object, opening the zip as a
        /// shell namespace folder and copying each top-level item into folderPath. folderPath is
        /// created if missing. A missing zip or any shell error shows a message box and is logged,
        /// not thrown.
        /// </summary>
        public static void UnZip(string zipFile, string folderPath)
        {
            #region VerifyParameters

            try
            {
                if (!System.IO.File.Exists(zipFile))
                {
                    throw new FileNotFoundException();
                }
            
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

            #endregion VerifyParameters

            #region UnzipMethod

            Type ShellAppType = Type.GetTypeFromProgID("Shell.Application");

            Object shellApp = Activator.CreateInstance(ShellAppType);

            Shell32.Folder destinationFolder = (Shell32.Folder)ShellAppType.InvokeMember("NameSpace", System.Reflection.BindingFlags.InvokeMethod, null, shellApp, new object[] { folderPath });

            Shell32.Folder sourceFile = (Shell32.Folder)ShellAppType.InvokeMember("NameSpace", System.Reflection.BindingFlags.InvokeMethod, null, shellApp, new object[] { zipFile });

            foreach (var file in sourceFile.Items())
            {
                destinationFolder.CopyHere(file, 20);
            }

            #endregion UnzipMethod
            }
            catch (Exception ex)
            {
                MessageBox.Show("File Not Found ");
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Compares xml_wavetool_ver with appVerMajor as integers, major first, then minor, then
        /// the third part. For example, server 1.5.0 against local 1.4.5 is true because 5 &gt; 4,
        /// while 1.4.5 against 1.4.5 is false. Parts past the third are ignored. A missing part is
        /// read only when the earlier parts tie, and it throws then, as non-numeric text does. A
        /// true result also sets notifyOnNewVersionOnly.
        /// </summary>
        private bool isNewVersionAvailable(List<string> versionlist)
        {
            // if version has higher major or minor number
            string[] serverVer = xml_wavetool_ver.Split('.');
            string[] localVer = appVerMajor.Split('.');
            if (Convert.ToInt32(serverVer[0]) > Convert.ToInt32(localVer[0]))
            {
                notifyOnNewVersionOnly = true;
                return true;
            }
            else if (Convert.ToInt32(serverVer[0]) < Convert.ToInt32(localVer[0]))
            {
                return false;
            }
            else if (Convert.ToInt32(serverVer[1]) > Convert.ToInt32(localVer[1]))
            {
                notifyOnNewVersionOnly = true;
                return true;
            }
            else if (Convert.ToInt32(serverVer[1]) < Convert.ToInt32(localVer[1]))
            {
                return false;
            }

            // for same major and minor, check File versions
            else if (Convert.ToInt32(serverVer[2]) > Convert.ToInt32(localVer[2]))
            {
                notifyOnNewVersionOnly = true;
                return true;
            }
            return false;
        }

        private int bufferSize = 2048;
        /// <summary>
        /// Builds and shows a modeless progress window with a label and a 0–100 bar that steps by
        /// 33, and creates bgw_elf; when that worker completes, its handler closes the window,
        /// shows a message and launches the installer.
        /// </summary>
        public void LaunchCommandServer()
        {
            updateBox = new Form();
            updateBox.Text = "Update Command_Server File";
            updateBox.Size = new Size(300, 150);
            updateBox.StartPosition = FormStartPosition.CenterScreen;
            updateBox.Show();
            updateBox.FormBorderStyle = FormBorderStyle.FixedSingle;
            updateBox.MaximizeBox = false;
            updateBox.MinimizeBox = false;
            updateBox.ControlBox = false;
            statusLabel = new Label();
            statusLabel.Parent = updateBox;
            statusLabel.Size = new Size(250, 30);
            statusLabel.Location = new Point(15, 20);
            statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            statusLabel.Font = new Font(statusLabel.Font.FontFamily, 11);
            statusLabel.Text = "Establishing Connection...\n";
            statusLabel.Show();
            pBar = new ProgressBar();
            pBar.Parent = updateBox;
            pBar.Visible = true;
            pBar.Minimum = 0;
            pBar.Maximum = 100;
            pBar.Value = 0;
            pBar.Size = new Size(250, 30);
            pBar.Location = new Point(15, 60);
            pBar.Step = 33;
            pBar.Style = ProgressBarStyle.Continuous;
            pBar.Show();
            bgw_elf = new BackgroundWorker();
            bgw_elf.WorkerReportsProgress = true;
            bgw_elf.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
        }

        /// <summary>
        /// LaunchCommandLineApp ends the application, so nothing after this handler runs in the UI.
        /// </summary>
        void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            updateBox.Close();
            MessageBox.Show("File(s) Uploaded. Please power-cycle the Zynq-Platform");
            LaunchCommandLineApp();
        }

        void bgw_DoWorkBinFile(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Starts the setup program through the shell with the runas verb, which requests
        /// elevation. A start failure, including a refused elevation prompt, is swallowed; in every
        /// case the method waits two seconds and calls Application.Exit.
        /// </summary>
        public void LaunchCommandLineApp()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();

            startInfo.CreateNoWindow = false;
            // The runas verb takes effect only with shell execution.
            startInfo.UseShellExecute = true;

            // "ADPD103.zip" with ".zip" removed gives
            // temp\ADPD103\ADPD103_OpenMarket_WaveTool_Setup.exe.
            startInfo.FileName = Path.GetTempPath() + LocalZipFile.Replace(".zip", "") + "\\ADPD103_OpenMarket_WaveTool_Setup.exe";
            startInfo.Verb = "runas";
            try
            {
                try
                {
                    Process.Start(startInfo);

                }
                catch
                {
                    //Ignore
                }
            }
            finally
            {
                Thread.Sleep(2000);
                Application.Exit();
            }
        }

        #endregion


        public static AutoUpdate Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// The static initializer runs the constructor, and with it the Drive authentication, once,
        /// before the first use of Instance.
        /// </summary>
        private static readonly AutoUpdate m_instance = new AutoUpdate();
        /// <summary>
        /// bw runs the version check and bgw runs the installer download; each is replaced whenever
        /// its operation starts again.
        /// </summary>
        private AbortableBackgroundWorker bw;
        private AbortableBackgroundWorker bgw;
        /// <summary>
        /// Starts a new download worker with the (remote, local) tuple and stores it in bgw, which
        /// AbortBW and the FTP loop in bw_Download refer to.
        /// </summary>
        public void download(string remoteFile, string localFile)
        {
            try
            {
                Tuple<string, string> downloadPair = new Tuple<string, string>(remoteFile, localFile);
                
                bgw = new AbortableBackgroundWorker();
                bgw.WorkerSupportsCancellation = true;
                bgw.WorkerReportsProgress = true;
                bgw.DoWork += new DoWorkEventHandler(bw_Download);
                bgw.ProgressChanged += new ProgressChangedEventHandler(bgw_Progress_Changed);
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_DownloadCompleted);
                bgw.RunWorkerAsync(downloadPair);
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void bgw_Progress_Changed(object sender, ProgressChangedEventArgs e)
        {
            Console.WriteLine(e.ProgressPercentage.ToString() + "%");
        }

        /// <summary>
        /// False from checkForUpdate's start until the check's completion handler runs.
        /// </summary>
        private bool CheckforUpdateCompleted = false;
    }

    
}
