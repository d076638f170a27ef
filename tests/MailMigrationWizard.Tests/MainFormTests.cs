/*
 * Drives MainForm in-process: forms are built from a licence type and an activation code, and
 * private members are reached by reflection. The modal message boxes they raise are answered by a
 * timer on the same thread. The tests cover licence handling, the first-run and help boxes, exit
 * confirmation, and the Domino assembly copy chosen from the registry. They also cover cleanup of
 * leftover files and folders, the shortcut table read from XML/KeyCommands.xml, and moving between
 * step 1 and step 2. Forms still open at the end of a test are ended through CloseWithoutPrompt.
 */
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
        /// <summary>
        /// Reads a private instance field of the form by name. A wrong name makes GetField return
        /// null and the call throw; a wrong T fails the cast.
        /// </summary>
        private static T Field<T>(MainForm p_objForm, string p_strName)
        {
            return (T)typeof(MainForm).GetField(p_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p_objForm);
        }

        /// <summary>
        /// Runs p_objAction while a timer on this thread waits for the message box titled p_strTitle,
        /// clicks its p_strButton and keeps its text; returns that text, or null when no such box came up.
        /// </summary>
        internal static string Answer(string p_strTitle, string p_strButton, Action p_objAction)
        {
            string strText = null;
            using (Timer objTimer = new Timer { Interval = 50 })
            {
                objTimer.Tick += (s, e) =>
                {
                    Form objBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Text == p_strTitle);
                    if (objBox == null)
                        return;
                    objTimer.Stop();
                    strText = (string)objBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objBox);
                    objBox.Controls.OfType<Button>().Single(b => b.Text == p_strButton).PerformClick();
                };
                objTimer.Start();
                p_objAction();
            }
            return strText;
        }

        /// <summary>
        /// m_bIsCancel is set before Close; the tests that use this answer no box, while the exit
        /// test, which leaves the flag clear, has to answer one.
        /// </summary>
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
            // The step-1 control is already the only OLMUsrCntrl in panel_Main before the form is
            // shown.
            Assert.Same(objForm.m_objFirstStepOfOlm, objForm.panel_Main.Controls.OfType<OLMUsrCntrl>().Single());
            // The title and the Buy button are checked only after Show.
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
            // Available is used because a menu item's Visible reads false whenever its drop-down
            // is closed, while Available reports the item's own setting.
            Assert.False(Field<ToolStripMenuItem>(objForm, "BuyToolStripMenuItem").Available);
            CloseWithoutPrompt(objForm);
        }

        [Fact]
        public void FullCode101ShowsTheActivationAlertAndAnUnknownTypeTheValidationError()
        {
            MainForm objForm = null;
            // The box comes up inside the constructor, so the construction runs inside Answer.
            // FULL with code 101 shows the activation alert and leaves a live full-version form.
            Assert.Equal("License activated successfully.", Answer(MessageClass.strAppTitle, "OK", () => objForm = new MainForm("FULL", "101")));
            Assert.False(objForm.IsDisposed);
            Assert.False(objForm.m_IsDemoVersion);
            CloseWithoutPrompt(objForm);

            // An unknown licence type shows the validation error, and the constructor leaves the
            // form disposed.
            Assert.Equal("Error occurs while license validation.", Answer(MessageClass.strAppTitle, "OK", () => objForm = new MainForm("TRIAL", "100")));
            Assert.True(objForm.IsDisposed);
        }

        [Fact]
        public void FirstRunShowsThePrerequisiteCheckAndWritesIsFirstRunBackAsFalse()
        {
            // Mono reads a config file once per application domain, so the first run gets a domain of its own.
            string strConfig = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            // Copies the current config with IsFirstRun switched to true; the replacement needs
            // the attribute text exactly as written in the config, or nothing changes.
            File.WriteAllText(strConfig, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("key=\"IsFirstRun\" value=\"false\"", "key=\"IsFirstRun\" value=\"true\""));
            // The new domain loads from the same folder but reads the copied config.
            AppDomain objDomain = AppDomain.CreateDomain("FirstRun", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = strConfig });
            try
            {
                // DoCallBack returns no value, so StartFirstRun leaves the box text in the
                // domain's data for GetData.
                objDomain.DoCallBack(StartFirstRun);
                Assert.Equal("Access to file system: available", objDomain.GetData("Check"));
                // The first run writes IsFirstRun back as false into the config the domain used.
                Assert.Contains("key=\"IsFirstRun\" value=\"false\"", File.ReadAllText(strConfig));
            }
            finally
            {
                // Runs even when an assertion fails, so neither the extra domain nor the copied
                // config outlives the test.
                AppDomain.Unload(objDomain);
                File.Delete(strConfig);
            }
        }

        /// <summary>
        /// Static, so the cross-domain delegate has no test instance as its target to carry over.
        /// It runs in the FirstRun domain and answers the prerequisite box the constructor raises.
        /// </summary>
        private static void StartFirstRun()
        {
            MainForm objForm = null;
            AppDomain.CurrentDomain.SetData("Check", Answer("Check Pre-requisite", "OK", () => objForm = new MainForm("DEMO", "100")));
            CloseWithoutPrompt(objForm);
        }

        [Fact]
        public void HelpShortcutsShowAboutUsAndThePrerequisiteReport()
        {
            MainForm objForm = new MainForm("DEMO", "100");
            MethodInfo objProcessCmdKey = typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
            // ProcessCmdKey is protected, so it is invoked by reflection with an empty Message.
            // Alt+U opens About and Alt+P the prerequisite report, each answered by its title.
            string strAbout = Answer("About " + MessageClass.strAppName, "OK", () => objProcessCmdKey.Invoke(objForm, new object[] { new Message(), Keys.Alt | Keys.U }));
            // The About text is four lines joined with Environment.NewLine: name, version, company
            // and web page.
            Assert.Equal(MessageClass.strAppName + Environment.NewLine + "Version " + MessageClass.strAppVersion + Environment.NewLine
                + MessageClass.CompanyName + Environment.NewLine + "https://example.com/olm-to-mbox", strAbout);
            Assert.Equal("Access to file system: available", Answer("Check Pre-requisite", "OK", () => objProcessCmdKey.Invoke(objForm, new object[] { new Message(), Keys.Alt | Keys.P })));
            CloseWithoutPrompt(objForm);
        }

        [Fact]
        public void ExitAsksFirstAndNoKeepsTheWindowWhileYesClosesIt()
        {
            MainForm objForm = new MainForm("DEMO", "100");
            objForm.Show();
            ToolStripMenuItem objExit = Field<ToolStripMenuItem>(objForm, "ExitToolStripMenuItem");
            // The exit prompt's title is strAppName, not strAppTitle as in the licence alerts; No
            // keeps the form.
            Assert.Equal("Are you sure you want to close the application?", Answer(MessageClass.strAppName, "No", objExit.PerformClick));
            Assert.False(objForm.IsDisposed);
            // Yes closes and disposes the form; only the presence of the box is checked this time.
            Assert.NotNull(Answer(MessageClass.strAppName, "Yes", objExit.PerformClick));
            Assert.True(objForm.IsDisposed);
        }

        /// <summary>
        /// 102 is not a known code. Lowercase full and the trailing space after 100 show that type
        /// and code are compared exactly. In each case the constructor leaves the form disposed.
        /// </summary>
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
            // Application.StartupPath is where the constructor reads Assembly/<version> from and
            // where it places Interop.Domino.dll.
            string strHost = Application.StartupPath;
            string strTarget = Path.Combine(strHost, "Interop.Domino.dll");
            foreach (string strVersion in new[] { "Default", "7.0" })
            {
                Directory.CreateDirectory(Path.Combine(strHost, "Assembly", strVersion));
                // Each copy holds its version name as text, so the target's content shows which
                // one was copied.
                File.WriteAllText(Path.Combine(strHost, "Assembly", strVersion, "Interop.Domino.dll"), strVersion);
            }
            // The CurVer value names Lotus.NotesSession.7.0, and the constructor copies the
            // assembly from Assembly/7.0.
            using (RegistryKey objKey = Registry.ClassesRoot.CreateSubKey("Lotus.NotesSession\\CurVer"))
                objKey.SetValue("", "Lotus.NotesSession.7.0");
            try
            {
                MainForm objForm = new MainForm("DEMO", "100");
                Assert.Equal("7.0", File.ReadAllText(strTarget));
                File.Delete(strTarget);
                // An empty version falls back to the Default folder.
                objForm.LoadDominoAssembly("");
                Assert.Equal("Default", File.ReadAllText(strTarget));
                CloseWithoutPrompt(objForm);
            }
            finally
            {
                // Removes the registry class, the fake assemblies and the copy even when an
                // assertion fails.
                Registry.ClassesRoot.DeleteSubKeyTree("Lotus.NotesSession");
                Directory.Delete(Path.Combine(strHost, "Assembly"), true);
                File.Delete(strTarget);
            }
        }

        [Fact]
        public void LaunchDeletesLeftoverStepDataFiles()
        {
            // Both step-data files are created empty in the startup folder; constructing a form
            // deletes them.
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
            // 262210 is Keys.Alt (262144) plus 66, the code of B, so this is Alt+B.
            Assert.Equal("Buy", objForm.m_dictShortcutKeys[262210]);
            Assert.Equal("AboutUS", objForm.m_dictShortcutKeys[(int)(Keys.Alt | Keys.U)]);
            Assert.Equal("CheckPrerequisite", objForm.m_dictShortcutKeys[(int)(Keys.Alt | Keys.P)]);
            string strFile = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "XML", "KeyCommands.xml");
            string strShipped = File.ReadAllText(strFile);
            try
            {
                // Home has two Key elements, 262144 and 66, which combine to the same 262210 as
                // Buy. Home comes first and keeps the entry, because a later duplicate does not
                // replace it.
                File.WriteAllText(strFile, "<Commands><Command name=\"Home\"><Key code=\"262144\"/><Key code=\"66\"/></Command><Command name=\"Buy\"><Key code=\"262210\"/></Command></Commands>");
                // Reading again must start the table afresh, or the old Buy entry would still hold
                // 262210.
                objForm.ReadKeyCommands();
                Assert.Equal("Home", objForm.m_dictShortcutKeys[262210]);
            }
            finally
            {
                // Puts the shipped key file back for the other tests.
                File.WriteAllText(strFile, strShipped);
                CloseWithoutPrompt(objForm);
            }
        }

        [Fact]
        public void NextShowsStep2AndTheHomeShortcutBringsStep1Back()
        {
            MainForm objForm = new MainForm("DEMO", "100");
            // Any existing file will do; GetTempFileName creates an empty one.
            string strOlm = Path.GetTempFileName();
            objForm.m_objFirstStepOfOlm.txt_OlmFile.Text = strOlm;
            objForm.m_objFirstStepOfOlm.btn_Next_Click(null, EventArgs.Empty);
            // After Next, panel_Main holds only the step-2 control, and Home is enabled.
            Assert.Same(objForm.m_objSecondStepUsrCntrl, objForm.panel_Main.Controls.Cast<Control>().Single());
            Assert.True(objForm.HomeToolStripBtn.Enabled);

            // Alt+M is the Home shortcut: step 1 comes back alone with the path it held, and Home
            // is disabled again.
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
            // The jobs table folder under roaming application data is emptied of files, while the
            // two folders beside the executable are removed entirely.
            string strJobs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRASATRO", "Jobs", "TORTEZA_Table");
            string[] arrDirs = { Path.Combine(strExeDir, "EncryptFolderName"), Path.Combine(strExeDir, "Temp"), strJobs };
            foreach (string strDir in arrDirs)
            {
                Directory.CreateDirectory(strDir);
                File.WriteAllText(Path.Combine(strDir, "left.tmp"), "");
            }
            MainForm objForm = new MainForm("DEMO", "100");
            objForm.Show();
            // With m_IsCompleted set, Close is called without answering any box, and the form
            // still ends disposed with its work folders cleared.
            objForm.m_IsCompleted = true;
            objForm.Close();
            Assert.True(objForm.IsDisposed);
            Assert.False(Directory.Exists(arrDirs[0]));
            Assert.False(Directory.Exists(arrDirs[1]));
            Assert.Empty(Directory.GetFiles(strJobs));
        }
    }
}
