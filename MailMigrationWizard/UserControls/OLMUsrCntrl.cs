/*
 * First wizard step. The user picks an OLM file, and Next checks that the file exists and swaps
 * MainForm's main panel over to the second step. Next hands the file path and the demo flag to the
 * second step.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SysFramework.Tools;

namespace MailMigrationWizard.UserControls
{
    /// <summary>
    /// Step 1: choose the .olm file; Next shows step 2.
    /// </summary>
    public class OLMUsrCntrl : UserControl
    {
        private MainForm m_objMainForm;
        private bool m_bIsDemo;
        internal TextBox txt_OlmFile;

        public OLMUsrCntrl(MainForm p_objMainForm, bool p_bIsDemo)
        {
            m_objMainForm = p_objMainForm;
            m_bIsDemo = p_bIsDemo;
            InitializeComponent();
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog objDialog = new OpenFileDialog())
            {
                objDialog.Filter = "OLM files (*.olm)|*.olm|All files (*.*)|*.*";
                if (objDialog.ShowDialog(this) == DialogResult.OK)
                    txt_OlmFile.Text = objDialog.FileName;
            }
        }

        internal void btn_Next_Click(object sender, EventArgs e)
        {
            // Only existence is checked. Whether the file is a readable OLM archive is first
            // tested when the second step opens it during conversion.
            if (string.IsNullOrEmpty(txt_OlmFile.Text) || !File.Exists(txt_OlmFile.Text))
            {
                SysUtil.ShowAlert(MessageClass.strAppName, "Please select an existing OLM file.");
                return;
            }
            // The second step is built once and then reused, so a later Next keeps the destination
            // it already holds. The path and the demo flag are assigned on every Next, so they
            // follow the latest choice.
            if (m_objMainForm.m_objSecondStepUsrCntrl == null)
            {
                m_objMainForm.m_objSecondStepUsrCntrl = new SecondStepUserControl(m_objMainForm);
                m_objMainForm.m_objSecondStepUsrCntrl.Dock = DockStyle.Fill;
            }
            m_objMainForm.m_objSecondStepUsrCntrl.m_strOlmFilePath = txt_OlmFile.Text;
            m_objMainForm.m_objSecondStepUsrCntrl.m_bIsDemo = m_bIsDemo;
            // Controls.Clear takes this step off the panel without disposing it, and the second
            // step then fills the panel.
            m_objMainForm.panel_Main.Controls.Clear();
            m_objMainForm.panel_Main.Controls.Add(m_objMainForm.m_objSecondStepUsrCntrl);
            m_objMainForm.HomeToolStripBtn.Enabled = true;
        }

        private void InitializeComponent()
        {
            Label lbl_OlmFile = new Label();
            Button btn_Browse = new Button();
            Button btn_Next = new Button();
            this.txt_OlmFile = new TextBox();
            this.SuspendLayout();
            lbl_OlmFile.AutoSize = true;
            lbl_OlmFile.Location = new System.Drawing.Point(30, 30);
            lbl_OlmFile.Text = "Select the OLM file to convert:";
            this.txt_OlmFile.Location = new System.Drawing.Point(30, 60);
            this.txt_OlmFile.Size = new System.Drawing.Size(500, 23);
            btn_Browse.Location = new System.Drawing.Point(540, 59);
            btn_Browse.Size = new System.Drawing.Size(90, 25);
            btn_Browse.Text = "Browse...";
            btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
            btn_Next.Location = new System.Drawing.Point(540, 110);
            btn_Next.Size = new System.Drawing.Size(90, 25);
            btn_Next.Text = "Next >";
            btn_Next.Click += new EventHandler(this.btn_Next_Click);
            this.Controls.Add(lbl_OlmFile);
            this.Controls.Add(this.txt_OlmFile);
            this.Controls.Add(btn_Browse);
            this.Controls.Add(btn_Next);
            this.Name = "OLMUsrCntrl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
