/*
 * Runs a four-page update wizard, plus a console-only update check. Form1_Load confirms that the
 * configuration file and the registry install path exist. The welcome page's Next handler then
 * checks the server, fetches the update list into m_UpdateInfo, compares versions and probes the
 * update file; any failure stores a code in UpdateStatus.Result and jumps to the final page. Next
 * on the check page starts backgroundWorker1, which installs the update while WebDownloader and
 * InstallUpdate raise progress events that are marshalled to the UI thread. The final page reads
 * UpdateStatus.Result to choose its message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

using Jacksonsoft;

using LanvoLia.Controller;
using LanvoLia.Model;
using LanvoLia.Tools;

namespace LanvoLia
{
    public class FrmMain : Form
    {
        /// <summary>
        /// updater prefix
        /// </summary>
        public const string updaterPrefix = "M1234_";
        public const string updateSuccess = "UpdateMe has been successfully updated";
        public const string updateCurrent = "No updates available for UpdateMe";
        public const string updateInfoError = "Error in retrieving UpdateMe information";
        /// <summary>
        /// Executable name without extension, passed to installUpdateRestart; postProcess is the
        /// same name with ".exe" under the install path.
        /// </summary>
        static string processToEnd = UpdateConfig.Instance.ExeFileName;
        /// <summary>
        /// Null until Form1_Load finds the install path, so the form must load before the worker
        /// runs.
        /// </summary>
        static string postProcess = null;
        public static string updater = Application.StartupPath + @"\update.exe";
        /// <summary>
        /// Set once the worker starts. Afterwards the welcome page's Next returns early, and the
        /// check page cannot start a second install if the user goes back and forward again.
        /// </summary>
        bool m_bUpdateOnce = false;
        /// <summary>
        /// update information structure
        /// </summary>
        List<string> m_UpdateInfo = null;
        #region InitializeComponent

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.wizardForm1 = new UtilityLibrary.Wizards.WizardForm();
            this.wizardWelcomePage = new UtilityLibrary.Wizards.WizardWelcomePage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.wizardPageBase_CheckNewVersion = new UtilityLibrary.Wizards.WizardPageBase();
            this.label_checkVersion_Desc2 = new System.Windows.Forms.Label();
            this.label_checkVersion_Desc = new System.Windows.Forms.Label();
            this.wizardPageBase_download = new UtilityLibrary.Wizards.WizardPageBase();
            this.label_DownloadDesc = new System.Windows.Forms.Label();
            this.progressBar_totalProgress = new System.Windows.Forms.ProgressBar();
            this.label_totalProgress = new System.Windows.Forms.Label();
            this.label_FileProgress = new System.Windows.Forms.Label();
            this.progressBar_download = new System.Windows.Forms.ProgressBar();
            this.wizardFinalPage1 = new UtilityLibrary.Wizards.WizardFinalPage();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.wizardPageBase_CheckNewVersion.SuspendLayout();
            this.wizardPageBase_download.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardForm1
            // 
            resources.ApplyResources(this.wizardForm1, "wizardForm1");
            this.wizardForm1.Name = "wizardForm1";
            this.wizardForm1.PageIndex = 0;
            this.wizardForm1.Pages.AddRange(new UtilityLibrary.Wizards.WizardPageBase[] {
            this.wizardWelcomePage,
            this.wizardPageBase_CheckNewVersion,
            this.wizardPageBase_download,
            this.wizardFinalPage1});
            this.wizardForm1.Next += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.wizardForm1_Next);
            this.wizardForm1.Finish += new UtilityLibrary.Wizards.WizardForm.WizardNextEventHandler(this.wizardForm1_Finish);
            this.wizardForm1.Cancel += new UtilityLibrary.Wizards.WizardForm.WizardCancelEventHandler(this.wizardForm1_Cancel);
            this.wizardForm1.Help += new System.EventHandler(this.wizardForm1_Help);
            this.wizardForm1.WizardClosed += new System.EventHandler(this.wizardForm1_WizardClosed);
            // 
            // wizardWelcomePage
            // 
            this.wizardWelcomePage.BackColor = System.Drawing.Color.White;
            this.wizardWelcomePage.Description = "This wizard will guide your throw process of Update {0}";
            this.wizardWelcomePage.Description2 = "{0} Update";
            this.wizardWelcomePage.HeaderImage = LanvoLia.Properties.Resources.watermaker;
            this.wizardWelcomePage.HelpAvailable = true;
            this.wizardWelcomePage.ImageIndex = 3;
            this.wizardWelcomePage.ImageList = this.imageList1;
            this.wizardWelcomePage.Index = 0;
            this.wizardWelcomePage.Name = "wizardWelcomePage";
            resources.ApplyResources(this.wizardWelcomePage, "wizardWelcomePage");
            this.wizardWelcomePage.WizardPageParent = this.wizardForm1;
            this.wizardWelcomePage.Load += new System.EventHandler(this.wizardWelcomePage_Load);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Download-64.png");
            this.imageList1.Images.SetKeyName(1, "watermaker.png");
            this.imageList1.Images.SetKeyName(2, "Download-61.png");
            this.imageList1.Images.SetKeyName(3, "new-icon-72.png");
            // 
            // wizardPageBase_CheckNewVersion
            // 
            this.wizardPageBase_CheckNewVersion.Controls.Add(this.label_checkVersion_Desc2);
            this.wizardPageBase_CheckNewVersion.Controls.Add(this.label_checkVersion_Desc);
            this.wizardPageBase_CheckNewVersion.Description = "Checking the internet for new version";
            this.wizardPageBase_CheckNewVersion.HeaderImage = LanvoLia.Properties.Resources.new_icon_72;
            this.wizardPageBase_CheckNewVersion.HelpAvailable = true;
            this.wizardPageBase_CheckNewVersion.ImageList = this.imageList1;
            this.wizardPageBase_CheckNewVersion.Index = 1;
            this.wizardPageBase_CheckNewVersion.Name = "wizardPageBase_CheckNewVersion";
            resources.ApplyResources(this.wizardPageBase_CheckNewVersion, "wizardPageBase_CheckNewVersion");
            this.wizardPageBase_CheckNewVersion.WizardPageParent = this.wizardForm1;
            this.wizardPageBase_CheckNewVersion.Load += new System.EventHandler(this.wizardPageBase_CheckNewVersion_Load);
            // 
            // label_checkVersion_Desc2
            // 
            resources.ApplyResources(this.label_checkVersion_Desc2, "label_checkVersion_Desc2");
            this.label_checkVersion_Desc2.Name = "label_checkVersion_Desc2";
            // 
            // label_checkVersion_Desc
            // 
            resources.ApplyResources(this.label_checkVersion_Desc, "label_checkVersion_Desc");
            this.label_checkVersion_Desc.Name = "label_checkVersion_Desc";
            // 
            // wizardPageBase_download
            // 
            this.wizardPageBase_download.Controls.Add(this.label_DownloadDesc);
            this.wizardPageBase_download.Controls.Add(this.progressBar_totalProgress);
            this.wizardPageBase_download.Controls.Add(this.label_totalProgress);
            this.wizardPageBase_download.Controls.Add(this.label_FileProgress);
            this.wizardPageBase_download.Controls.Add(this.progressBar_download);
            this.wizardPageBase_download.Description = "Download the update files and try to update";
            this.wizardPageBase_download.HeaderImage = LanvoLia.Properties.Resources.Download_49;
            this.wizardPageBase_download.ImageList = this.imageList1;
            this.wizardPageBase_download.Index = 2;
            this.wizardPageBase_download.Name = "wizardPageBase_download";
            resources.ApplyResources(this.wizardPageBase_download, "wizardPageBase_download");
            this.wizardPageBase_download.WizardPageParent = this.wizardForm1;
            this.wizardPageBase_download.Load += new System.EventHandler(this.wizardPageBase_download_Load);
            // 
            // label_DownloadDesc
            // 
            resources.ApplyResources(this.label_DownloadDesc, "label_DownloadDesc");
            this.label_DownloadDesc.Name = "label_DownloadDesc";
            // 
            // progressBar_totalProgress
            // 
            resources.ApplyResources(this.progressBar_totalProgress, "progressBar_totalProgress");
            this.progressBar_totalProgress.Name = "progressBar_totalProgress";
            // 
            // label_totalProgress
            // 
            resources.ApplyResources(this.label_totalProgress, "label_totalProgress");
            this.label_totalProgress.Name = "label_totalProgress";
            // 
            // label_FileProgress
            // 
            resources.ApplyResources(this.label_FileProgress, "label_FileProgress");
            this.label_FileProgress.Name = "label_FileProgress";
            // 
            // progressBar_download
            // 
            resources.ApplyResources(this.progressBar_download, "progressBar_download");
            this.progressBar_download.Name = "progressBar_download";
            // 
            // wizardFinalPage1
            // 
            this.wizardFinalPage1.BackColor = System.Drawing.Color.White;
            this.wizardFinalPage1.Description = "Thanks for using CaldeNex Updater!";
            this.wizardFinalPage1.Description2 = "{0} is Updated to the newest version. and you can start using {1} again.";
            this.wizardFinalPage1.FinishPage = true;
            this.wizardFinalPage1.HeaderImage = LanvoLia.Properties.Resources.update_completed_header;
            this.wizardFinalPage1.HelpAvailable = true;
            this.wizardFinalPage1.Index = 3;
            this.wizardFinalPage1.Name = "wizardFinalPage1";
            resources.ApplyResources(this.wizardFinalPage1, "wizardFinalPage1");
            this.wizardFinalPage1.Title = "";
            this.wizardFinalPage1.WelcomePage = true;
            this.wizardFinalPage1.WizardPageParent = this.wizardForm1;
            this.wizardFinalPage1.Load += new System.EventHandler(this.wizardFinalPage1_Load);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // FrmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardForm1);
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.wizardPageBase_CheckNewVersion.ResumeLayout(false);
            this.wizardPageBase_download.ResumeLayout(false);
            this.wizardPageBase_download.PerformLayout();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.ProgressBar progressBar_download;
        private UtilityLibrary.Wizards.WizardPageBase wizardPageBase_CheckNewVersion;
        private System.Windows.Forms.Label label_checkVersion_Desc;
        private System.Windows.Forms.Label label_checkVersion_Desc2;
        private System.Windows.Forms.Label label_FileProgress;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label_totalProgress;
        private System.Windows.Forms.Label label_DownloadDesc;
        private System.Windows.Forms.ProgressBar progressBar_totalProgress;
        private UtilityLibrary.Wizards.WizardForm wizardForm1;
        private UtilityLibrary.Wizards.WizardWelcomePage wizardWelcomePage;
        private UtilityLibrary.Wizards.WizardPageBase wizardPageBase_download;
        private System.Windows.Forms.ImageList imageList1;
        private UtilityLibrary.Wizards.WizardFinalPage wizardFinalPage1;

        #endregion


        public FrmMain()
        {
            InitializeComponent();
            // Subscribes to a static event, so updates from the installer reach this form without
            // a reference to it.
            InstallUpdate.UpdateControlEvent += new EventHandler<UpdateUIEventArgs>(InstallUpdate_UpdateControlEvent);
        }

        void InstallUpdate_UpdateControlEvent(object sender, UpdateUIEventArgs e)
        {
            // Raised from the worker thread; Invoke re-enters this method on the UI thread, where
            // InvokeRequired is false and the switch runs.
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate
                {
                    InstallUpdate_UpdateControlEvent(sender, e);
                });
            else
            {
                switch (e.UIControlType)
                {
                    case UIType.Label:
                        // The label keeps its fixed prefix and appends the installer's text.
                        label_totalProgress.Text = Resource1.StrTotalProgress + e.Description;
                        break;
                    case UIType.ProgressBar:
                        // ProgressBar throws ArgumentOutOfRangeException if ProgressPos is outside
                        // Minimum..Maximum, so the installer must send in-range values.
                        progressBar_totalProgress.Value = e.ProgressPos;
                        break;
                }
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // check if  UpdateConfiguation.xml is exist
            string fileXMLPath = Path.Combine(Application.StartupPath, "UpdateConfiguation.xml");
            // Both failure paths set the same two wizard flags before calling Close(), so the
            // wizard is shut without its cancel confirmation.
            if (!File.Exists(fileXMLPath))
            {
                wizardForm1.ShowCancelConfirm = false;
                wizardForm1.CancelCalled = true;
                MyMessageBox.Show("UpdateConfiguation.xml lost,please reinstall",eMessageBoxStyle.Error);
                Close();
            }
            else///check if have installed the main application
            {
                MyRegistry reg = new MyRegistry();
                string installPath = reg.Read("InstallPath");
                if (installPath==null)
                {
                    wizardForm1.ShowCancelConfirm = false;
                    wizardForm1.CancelCalled = true;
                    MyMessageBox.Show(string.Format(Resource1.StrApplicationNotInstall, UpdateConfig.Instance.AppName),eMessageBoxStyle.Error);
                    Close();
                }
                else
                    postProcess = Path.Combine(installPath, UpdateConfig.Instance.ExeFileName + ".exe");
            }
        }

        private void wizardWelcomePage_Load(object sender, EventArgs e)
        {
            wizardWelcomePage.Description = string.Format(Resource1.StrWelcomeDesc, UpdateConfig.Instance.AppName);
            wizardWelcomePage.Description2 = string.Format(Resource1.StrWelcomeDesc2, UpdateConfig.Instance.AppName);
            wizardWelcomePage.Title = Resource1.StrWelcomeTitle;
        }

        /// <summary>
        /// parse the URI that may take some times
        /// </summary>
        /// <returns></returns>
        private bool TryToParseUri()
        {
            // WaitWindow runs TryToParseUriWork and hands back the e.Result it set, which is
            // always a bool here.
            return (bool)Jacksonsoft.WaitWindow.Show(TryToParseUriWork, null);
        }
        private void TryToParseUriWork(object sender, Jacksonsoft.WaitWindowEventArgs e)
        {
            // Set the initial message text.
            e.Window.Message = Resource1.StrCheckInternetConn;
            // check Server is alive or not
            if (!InternetTool.IsInternetAlive(UpdateConfig.Instance.DownloadURL + UpdateConfig.Instance.VersionFileName))
            {
                MyMessageBox.Show(Resource1.StrInternetAliveError,eMessageBoxStyle.Error);
                e.Result = false;
            }
            else
                e.Result = true;
        }
        private void wizardForm1_Next(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)
        {
            UtilityLibrary.Wizards.WizardPageBase current = (UtilityLibrary.Wizards.WizardPageBase)sender;

            #region WelcomePage
            // Each check below sets UpdateStatus.Result before leaving, and setting e.Step to 3
            // skips to wizardFinalPage1, whose Index is 3. Only the success path falls through to
            // the check page.
            if (current.Equals(wizardWelcomePage))
            {
                if (m_bUpdateOnce)
                    return;
                if (!TryToParseUri())
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.InternetConnFail;
                    e.Step = 3;
                    return;
                }
                // The trailing backslash is needed because the target folder is joined to a file
                // name by plain concatenation.
                m_UpdateInfo = update.getUpdateInfo(UpdateConfig.Instance.DownloadURL, UpdateConfig.Instance.VersionFileName, AppDataPath.BaseDir() + "\\", 1);
                if (m_UpdateInfo == null)
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                    e.Step = 3;
                    return;
                }

                #region  check have new version
                // Compared as decimals: remote "2.0" against current "1.5" gives
                // NewVersionAvailable, while an equal or lower remote value ends the wizard with
                // NewVersionUnavailable.
                if (decimal.Parse(m_UpdateInfo[1]) > decimal.Parse(UpdateConfig.Instance.CurrentAppVersion))
                    UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionAvailable;
                else
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionUnavailable;
                    e.Step = 3;
                    return;
                }
                #endregion

                #region check have update file
                if (!update.IsURLFileExist(UpdateConfig.Instance.DownloadURL + m_UpdateInfo[4]))
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                    e.Step = 3;
                    return;
                }
                #endregion
            }
            #endregion

            #region CheckNewVersionPage
            else if (current.Equals(wizardPageBase_CheckNewVersion))
            {
                if (!m_bUpdateOnce)
                {
                    // Buttons are cleared so the user cannot move or cancel while installing;
                    // RunWorkerCompleted restores them.
                    wizardForm1.WizardButtons = UtilityLibrary.Wizards.WizardForm.TWizardsButtons.None;
                    backgroundWorker1.RunWorkerAsync();
                    m_bUpdateOnce = true;
                }
            }
            #endregion
        }

        private void wizardForm1_Finish(object sender, UtilityLibrary.Wizards.WizardForm.EventNextArgs e)
        {
            Close();
        }

        private void wizardForm1_Cancel(object sender, UtilityLibrary.Wizards.WizardForm.EventWizardCancelArgs e)
        {
        }

        private void wizardForm1_WizardClosed(object sender, EventArgs e)
        {
            Close();
        }

        private void wizardFinalPage1_Load(object sender, EventArgs e)
        {
            wizardFinalPage1.Description = Resource1.StrFinalPageDesc1;
            // Any result not matched below, such as NewVersionAvailable, leaves Description2 at
            // the value set in InitializeComponent.
            if (UpdateStatus.Result == UpdateStatus.UpdateResult.UpdateSuccess)
            {
                wizardFinalPage1.Description2 = string.Format(Resource1.StrFinalPageDesc2, UpdateConfig.Instance.AppName,UpdateConfig.Instance.AppName);
            }
            else if (UpdateStatus.Result == UpdateStatus.UpdateResult.InternetConnFail)
            {
                wizardFinalPage1.Description2 = Resource1.StrInternetAliveError;
            }
            else if (UpdateStatus.Result == UpdateStatus.UpdateResult.NewVersionUnavailable)
            {
                wizardFinalPage1.Description2 = Resource1.StrNewVersionUnavailable;
            }
            else if (UpdateStatus.Result == UpdateStatus.UpdateResult.DownloadFileFailed)
            {
                wizardFinalPage1.Description2 = Resource1.StrDwonloadFileFailed;
            }
        }

        private void wizardPageBase_download_Load(object sender, EventArgs e)
        {
            label_DownloadDesc.Text = string.Format(Resource1.StrDownloadPageDesc, UpdateConfig.Instance.AppName);
            label_FileProgress.Text = Resource1.StrDownloadFileProgress;
            label_totalProgress.Text = Resource1.StrTotalProgress;
            wizardPageBase_download.Title = Resource1.StrDownloadPageTitle;
            wizardPageBase_download.Description = Resource1.StrDownloadPageTitleDesc;
        }

        private void wizardPageBase_CheckNewVersion_Load(object sender, EventArgs e)
        {
            wizardPageBase_CheckNewVersion.Title = Resource1.StrCheckVersionTitle;
            wizardPageBase_CheckNewVersion.Description = Resource1.StrCheckVersionDesc;
            label_checkVersion_Desc.Text = string.Format(Resource1.StrCheckVersionDesc2, UpdateConfig.Instance.AppName);
            label_checkVersion_Desc2.Text = Resource1.StrCheckVersionDesc3;
        }
        /// <summary>
        /// the thread run method to update the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // install the update, restart involved
            // set the downloadEvent Handler to Update the Progress 
            WebDownloader.bytesDownloaded += new BytesDownloadedEventHandler(WebDownloader_bytesDownloaded);
            MyRegistry reg = new MyRegistry();
            string installPath = reg.Read("InstallPath");

            // The returned bool becomes e.Result, which RunWorkerCompleted reads to decide
            // success.
            e.Result = update.installUpdateRestart(m_UpdateInfo[3], m_UpdateInfo[4], installPath, processToEnd, postProcess, "updated", updater);
        }


        void WebDownloader_bytesDownloaded(ByteArgs e)
        {
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate { this.WebDownloader_bytesDownloaded(e); });
            else if (e.total >= 0) // the total is -1 when the server sends no length
            {
                // Each event carries the bytes of one chunk, not a running total, so Value
                // accumulates them. For total 3000, chunks of 1024, 1024 and 952 bring Value to
                // 3000; the final event then reports 3000 downloaded, which would exceed Maximum
                // and is skipped by the check below.
                progressBar_download.Maximum = e.total;
                if (progressBar_download.Value + e.downloaded <= progressBar_download.Maximum)
                {
                    progressBar_download.Value += e.downloaded;
                }
            }
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Error is tested first because reading e.Result when the worker threw rethrows that
            // exception; any exception or a false result is reported as DownloadFileFailed.
            UpdateStatus.Result = e.Error == null && (bool)e.Result ? UpdateStatus.UpdateResult.UpdateSuccess : UpdateStatus.UpdateResult.DownloadFileFailed;
            this.wizardForm1.StepNext(3);
            // Re-enables the buttons that were hidden when the worker started.
            this.wizardForm1.WizardButtons = (UtilityLibrary.Wizards.WizardForm.TWizardsButtons)22;
        }

        private void wizardForm1_Help(object sender, EventArgs e)
        {
            HelpUltility.ShowHelpTopic(this, @"UI_Update.htm");
        }
        /// <summary>
        /// check new version 
        /// </summary>
        ///<returns></returns>
        public static UpdateStatus.UpdateResult CheckUpdate()
        {
            List<string> m_UpdateInfo = update.getUpdateInfo(UpdateConfig.Instance.DownloadURL, UpdateConfig.Instance.VersionFileName, AppDataPath.BaseDir() + "\\", 1);
            if (m_UpdateInfo == null)
            {
                UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
               
            }
            else
            {
                #region  check have new version
                if (decimal.Parse(m_UpdateInfo[1]) > decimal.Parse(UpdateConfig.Instance.CurrentAppVersion))
                    UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionAvailable;
                else
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.NewVersionUnavailable;
                    Console.WriteLine(UpdateStatus.Result.ToString());
                    return UpdateStatus.Result;

                }
                #endregion

                #region check have update file
                if (!update.IsURLFileExist(UpdateConfig.Instance.DownloadURL + m_UpdateInfo[4]))
                {
                    UpdateStatus.Result = UpdateStatus.UpdateResult.DownloadFileFailed;
                    Console.WriteLine(UpdateStatus.Result.ToString());
                    return UpdateStatus.Result;
                    
                }
                #endregion
            }
            Console.WriteLine(UpdateStatus.Result.ToString());
            return UpdateStatus.Result;
        }
    }
}

namespace LanvoLia.Tools
{
    #region Bytes event code
    public delegate void BytesDownloadedEventHandler(ByteArgs e);
    class WebDownloader
    {
        public static event BytesDownloadedEventHandler bytesDownloaded;

        /// <summary>
        /// Reads the whole response into memory and only then writes targetFolder + file, so
        /// targetFolder must end with a separator. Any exception, from the request or the file
        /// write, returns false instead of propagating.
        /// </summary>
        public static bool downloadFromWeb(string URL, string file, string targetFolder)
        {
            try
            {
                byte[] buffer =new byte[]{};
                WebRequest request = WebRequest.Create(URL + file);
                using (WebResponse response = request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                {
                    byte[] readBuffer = new byte[1024];
                    // ContentLength is -1 when the server sends no length, and that value is
                    // passed on in e.total.
                    int size = (int)response.ContentLength;
                    int readSize;
                    // One ByteArgs instance is reused for every event: a start event (0, size),
                    // one per chunk (bytes read, size), and an end event (size, size).
                    ByteArgs e = new ByteArgs();

                    e.downloaded = 0;
                    e.total = size;
                    if (bytesDownloaded != null) bytesDownloaded(e);

                    MemoryStream ms = new MemoryStream();
                    while (true)
                    {
                        readSize = responseStream.Read(readBuffer, 0, readBuffer.Length);
                        // if can't read anything
                        if (readSize == 0)
                        {
                            e.downloaded = size;
                            e.total = size;
                            if (bytesDownloaded != null) bytesDownloaded(e);
                            break;
                        }

                        ms.Write(readBuffer, 0, readSize);
                        e.downloaded = readSize;
                        e.total = size;

                        if (bytesDownloaded != null) bytesDownloaded(e);
                    }
                    buffer = ms.ToArray();

                    responseStream.Close();
                    ms.Close();
                }
            
                using (FileStream fs = new FileStream(targetFolder+file, FileMode.Create))
                    fs.Write(buffer, 0, buffer.Length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
    /// <summary>
    /// downloaded holds only the bytes of the current chunk, except in the start and end events.
    /// </summary>
    public class ByteArgs : EventArgs
    {
        int _downloaded = 0;
        int _total = 0;

        public int downloaded
        {
            get { return _downloaded; }
            set { _downloaded = value; }
        }
        public int total
        {
            get 
            {
                return _total;
            }
            set
            {
                _total = value;
            }
        }
    }
    #endregion
}
