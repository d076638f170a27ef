/*
 * Second wizard step: picks a destination folder and runs the conversion on the UI thread.
 * ConvertOlm creates an mbox writer and walks the OLM reader's folders and mails. It gives each
 * mail its attachments, passes it to the writer, and counts the writer's success and failure
 * events. Cancel works through MainForm's m_bIsCancel flag. The loops check that flag between
 * mails, and Application.DoEvents lets the Cancel click run in the meantime.
 */
using System;
using System.Windows.Forms;
using SysFramework.Tools;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MboxHelper;
using TORTEZA.MboxWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace MailMigrationWizard.UserControls
{
    /// <summary>
    /// Step 2: choose the destination folder and convert the OLM file's folders into .mbox files.
    /// </summary>
    public class SecondStepUserControl : UserControl
    {
        // The demo converts this many mails of each folder.
        internal const int DEMO_ITEM_LIMIT = 25;

        private MainForm m_objMainForm;
        internal string m_strOlmFilePath;
        internal bool m_bIsDemo;
        internal TextBox txt_Destination;
        private Button btn_Convert;

        public SecondStepUserControl(MainForm p_objMainForm)
        {
            m_objMainForm = p_objMainForm;
            InitializeComponent();
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog objDialog = new FolderBrowserDialog())
            {
                if (objDialog.ShowDialog(this) == DialogResult.OK)
                    txt_Destination.Text = objDialog.SelectedPath;
            }
        }

        private void btn_Convert_Click(object sender, EventArgs e)
        {
            // Only an empty path is rejected here. The folder itself is passed to the writer
            // unchecked.
            if (string.IsNullOrEmpty(txt_Destination.Text))
            {
                SysUtil.ShowAlert(MessageClass.strAppName, "Please select the destination folder.");
                return;
            }
            // The button is disabled during the run, so a second click delivered by DoEvents
            // cannot start a nested conversion.
            btn_Convert.Enabled = false;
            int[] arrCounts = ConvertOlm(txt_Destination.Text);
            btn_Convert.Enabled = true;
            // The cancel flag is read after the run, so a cancelled run still reports the counts
            // it reached.
            SysUtil.ShowAlert(MessageClass.strAppName, (m_objMainForm.m_bIsCancel ? "Conversion cancelled." : "Conversion completed.")
                + Environment.NewLine + "Mails converted: " + arrCounts[0] + Environment.NewLine + "Mails failed: " + arrCounts[1]);
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            m_objMainForm.m_bIsCancel = true;
        }

        /// <summary>
        /// Writes each folder of the OLM file and its mails into the destination; returns the
        /// counts of converted and failed mails.
        /// </summary>
        internal int[] ConvertOlm(string p_strDestination)
        {
            // Index 0 counts converted mails and index 1 counts failed ones. The event handlers
            // capture this array, so the counts reach the caller even when an exception ends the
            // loops.
            int[] arrCounts = new int[2];
            // The flag is reset first, so a cancel left over from an earlier run does not stop
            // this one at once.
            m_objMainForm.m_bIsCancel = false;
            try
            {
                TORTEZA.Writer.SysWriterCommon.CreateWriterParams objWriterParams = new TORTEZA.Writer.SysWriterCommon.CreateWriterParams();
                objWriterParams.p_strPath = p_strDestination;
                objWriterParams.objMode = TORTEZA.Writer.SysWriterCommon.Mode.CREATE;
                objWriterParams.IsHtml = true;
                IWriter objWriter = new MboxWriterFactory().CreateInstance(objWriterParams);
                objWriter.OnExportSuccess += info => arrCounts[0]++;
                objWriter.OnExportFailure += info => arrCounts[1]++;

                // One ThreadParams carries the source path to every reader call. The item and
                // attachment parameter objects are reused across folders and mails, and only their
                // ids are replaced each time.
                ThreadParams objThreadParams = new ThreadParams();
                objThreadParams.m_strSourcePath = m_strOlmFilePath;
                GetFolderItemsParams objItemsParams = new GetFolderItemsParams();
                objItemsParams.m_objThreadParam = objThreadParams;
                // 0 reads every mail. A demo run reads at most 25 mails from each folder.
                objItemsParams.m_oGetParams.m_iMaxItems = m_bIsDemo ? DEMO_ITEM_LIMIT : 0;
                GetAttachmentsFromIdsParams objAttachParams = new GetAttachmentsFromIdsParams();
                objAttachParams.m_objThreadParam = objThreadParams;

                // GetFolders lists parents before their sub folders, so the writer receives a
                // parent folder before its children.
                foreach (Folder objFolder in OLMReader.GetFolders(objThreadParams))
                {
                    if (m_objMainForm.m_bIsCancel)
                        break;
                    objWriter.AddFolder(objFolder);
                    objItemsParams.m_objFolderId = objFolder.m_objFolderID;
                    foreach (Mail objMail in OLMReader.GetFolderItems(objItemsParams))
                    {
                        if (m_objMainForm.m_bIsCancel)
                            break;
                        // Attachments are read only here, from the ids that GetFolderItems stored
                        // on the mail.
                        objAttachParams.m_objAttachmentIds = objMail.m_objAttachmentIds;
                        objMail.Attachments = OLMReader.GetAttachmentsFromIds(objAttachParams);
                        TORTEZA.Writer.CreateParams objCreateParams = new TORTEZA.Writer.CreateParams();
                        objCreateParams.objGenericMsgItem = objMail;
                        objWriter.AddItem(objFolder, objCreateParams);
                        // Messages are pumped after each mail, so the window repaints and a Cancel
                        // click can set the flag that both loops check.
                        Application.DoEvents();
                    }
                }
                objWriter.Release();
            }
            catch (Exception ex)
            {
                // Any reader or writer exception ends the whole run. It is logged, and the counts
                // reached so far are still returned.
                MainForm.m_objLogFile.Error("SecondStepUserControl->ConvertOlm()", ex);
            }
            // The flag is set whether the run finished, was cancelled or threw.
            m_objMainForm.m_IsCompleted = true;
            return arrCounts;
        }

        private void InitializeComponent()
        {
            Label lbl_Destination = new Label();
            Button btn_Browse = new Button();
            Button btn_Cancel = new Button();
            this.txt_Destination = new TextBox();
            this.btn_Convert = new Button();
            this.SuspendLayout();
            lbl_Destination.AutoSize = true;
            lbl_Destination.Location = new System.Drawing.Point(30, 30);
            lbl_Destination.Text = "Select the destination folder for the MBOX files:";
            this.txt_Destination.Location = new System.Drawing.Point(30, 60);
            this.txt_Destination.Size = new System.Drawing.Size(500, 23);
            btn_Browse.Location = new System.Drawing.Point(540, 59);
            btn_Browse.Size = new System.Drawing.Size(90, 25);
            btn_Browse.Text = "Browse...";
            btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
            this.btn_Convert.Location = new System.Drawing.Point(440, 110);
            this.btn_Convert.Size = new System.Drawing.Size(90, 25);
            this.btn_Convert.Text = "Convert";
            this.btn_Convert.Click += new EventHandler(this.btn_Convert_Click);
            btn_Cancel.Location = new System.Drawing.Point(540, 110);
            btn_Cancel.Size = new System.Drawing.Size(90, 25);
            btn_Cancel.Text = "Cancel";
            btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            this.Controls.Add(lbl_Destination);
            this.Controls.Add(this.txt_Destination);
            this.Controls.Add(btn_Browse);
            this.Controls.Add(this.btn_Convert);
            this.Controls.Add(btn_Cancel);
            this.Name = "SecondStepUserControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
