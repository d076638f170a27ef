using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailMigrationWizard.UserControls;
using Microsoft.Win32;
using Xunit;

namespace MailMigrationWizard.Tests
{
    public class MainFormTests
    {
        private static T Field<T>(MainForm p_objForm, string p_strName)
        {
            return (T)typeof(MainForm).GetField(p_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p_objForm);
        }

        internal static void CloseWithoutPrompt(MainForm p_objForm)
        {
            p_objForm.m_bIsCancel = true;
            p_objForm.Close();
            p_objForm.Dispose();
        }

        [Fact]
        public void DemoLicenceShowsStep1InPanelMain()
        {
            MainForm objForm = new MainForm("DEMO", "100");
            Assert.False(objForm.IsDisposed);
            Assert.Same(objForm.m_objFirstStepOfOlm, objForm.panel_Main.Controls.OfType<OLMUsrCntrl>().Single());
            objForm.Show();
            Assert.EndsWith("- Demo Version", objForm.Text);
            Assert.True(Field<ToolStripButton>(objForm, "BuyToolStripBtn").Visible);
            CloseWithoutPrompt(objForm);
        }

        [Fact]
        public void FullLicenceHidesBothBuyEntries()
        {
            MainForm objForm = new MainForm("FULL", "100");
            objForm.Show();
            Assert.EndsWith("- Full Version", objForm.Text);
            Assert.False(Field<ToolStripButton>(objForm, "BuyToolStripBtn").Visible);
            Assert.False(Field<ToolStripMenuItem>(objForm, "BuyToolStripMenuItem").Available);
            CloseWithoutPrompt(objForm);
        }

        [Theory]
        [InlineData("DEMO", "102")]
        [InlineData("full", "100 ")]
        public void WrongActivationCodeClosesTheForm(string p_strLicType, string p_strCode)
        {
            Assert.True(new MainForm(p_strLicType, p_strCode).IsDisposed);
        }

        [Fact]
        public void LaunchCopiesTheDominoAssemblyOfTheNotesVersion()
        {
            string strHost = Application.StartupPath;
            string strTarget = Path.Combine(strHost, "Interop.Domino.dll");
            foreach (string strVersion in new[] { "Default", "7.0" })
            {
                Directory.CreateDirectory(Path.Combine(strHost, "Assembly", strVersion));
                File.WriteAllText(Path.Combine(strHost, "Assembly", strVersion, "Interop.Domino.dll"), strVersion);
            }
            using (RegistryKey objKey = Registry.ClassesRoot.CreateSubKey("Lotus.NotesSession\\CurVer"))
                objKey.SetValue("", "Lotus.NotesSession.7.0");
            try
            {
                MainForm objForm = new MainForm("DEMO", "100");
                Assert.Equal("7.0", File.ReadAllText(strTarget));
                File.Delete(strTarget);
                objForm.LoadDominoAssembly("");
                Assert.Equal("Default", File.ReadAllText(strTarget));
                CloseWithoutPrompt(objForm);
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree("Lotus.NotesSession");
                Directory.Delete(Path.Combine(strHost, "Assembly"), true);
                File.Delete(strTarget);
            }
        }

        [Fact]
        public void LaunchDeletesLeftoverStepDataFiles()
        {
            string[] arrFiles = new[] { "MaintainFirstStepData.lnf", "MaintainSecondStepData.lnf" }.Select(n => Path.Combine(Application.StartupPath, n)).ToArray();
            foreach (string strFile in arrFiles)
                File.WriteAllText(strFile, "");
            CloseWithoutPrompt(new MainForm("DEMO", "100"));
            Assert.DoesNotContain(arrFiles, File.Exists);
        }

        [Fact]
        public void KeyFileMapsShortcutsAndTheFirstDuplicateWins()
        {
            MainForm objForm = new MainForm("DEMO", "100");
            Assert.Equal("Buy", objForm.m_dictShortcutKeys[262210]);
            Assert.Equal("AboutUS", objForm.m_dictShortcutKeys[(int)(Keys.Alt | Keys.U)]);
            Assert.Equal("CheckPrerequisite", objForm.m_dictShortcutKeys[(int)(Keys.Alt | Keys.P)]);
            string strFile = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "XML", "KeyCommands.xml");
            string strShipped = File.ReadAllText(strFile);
            try
            {
                File.WriteAllText(strFile, "<Commands><Command name=\"Home\"><Key code=\"262144\"/><Key code=\"66\"/></Command><Command name=\"Buy\"><Key code=\"262210\"/></Command></Commands>");
                objForm.ReadKeyCommnads();
                Assert.Equal("Home", objForm.m_dictShortcutKeys[262210]);
            }
            finally
            {
                File.WriteAllText(strFile, strShipped);
                CloseWithoutPrompt(objForm);
            }
        }

        [Fact]
        public void NextShowsStep2AndTheHomeShortcutBringsStep1Back()
        {
            MainForm objForm = new MainForm("DEMO", "100");
            string strOlm = Path.GetTempFileName();
            objForm.m_objFirstStepOfOlm.txt_OlmFile.Text = strOlm;
            objForm.m_objFirstStepOfOlm.btn_Next_Click(null, EventArgs.Empty);
            Assert.Same(objForm.m_objSecondStepUsrCntrl, objForm.panel_Main.Controls.Cast<Control>().Single());
            Assert.True(objForm.HomeToolStripBtn.Enabled);

            typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objForm, new object[] { new Message(), Keys.Alt | Keys.M });
            Assert.Same(objForm.m_objFirstStepOfOlm, objForm.panel_Main.Controls.Cast<Control>().Single());
            Assert.Equal(strOlm, objForm.m_objFirstStepOfOlm.txt_OlmFile.Text);
            Assert.False(objForm.HomeToolStripBtn.Enabled);
            CloseWithoutPrompt(objForm);
            File.Delete(strOlm);
        }

        [Fact]
        public void CloseAfterCompletionRemovesTheWorkFolders()
        {
            string strExeDir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            string strJobs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRASATRO", "Jobs", "TORTEZA_Table");
            string[] arrDirs = { Path.Combine(strExeDir, "EncryptFolderName"), Path.Combine(strExeDir, "Temp"), strJobs };
            foreach (string strDir in arrDirs)
            {
                Directory.CreateDirectory(strDir);
                File.WriteAllText(Path.Combine(strDir, "left.tmp"), "");
            }
            MainForm objForm = new MainForm("DEMO", "100");
            objForm.Show();
            objForm.m_IsCompleted = true;
            objForm.Close();
            Assert.True(objForm.IsDisposed);
            Assert.False(Directory.Exists(arrDirs[0]));
            Assert.False(Directory.Exists(arrDirs[1]));
            Assert.Empty(Directory.GetFiles(strJobs));
        }
    }
}
