/*
 * Runs the main window of a mail conversion wizard, unlocked by a licence type and activation code
 * passed to the constructor. The constructor shows a splash screen and calls LaunchApplication.
 * LaunchApplication builds the layout and puts the first-step user control in panel_Main. It also
 * loads a shortcut map from XML, runs a one-time prerequisite check on first run, copies a
 * version-matched interop assembly into the startup folder, and removes leftover step data files.
 * ProcessCmdKey sends keystrokes to the same handlers the menu and tool strip use. Closing asks
 * for confirmation unless a flag says otherwise, then kills helper processes and deletes working
 * folders and files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using log4net.Config;
using System.Threading;

using System.IO;
using MailMigrationWizard.UserControls;
using SysFramework.Tools;

// for XML Reading
using System.Xml;
using System.Collections;
namespace MailMigrationWizard
{
    /// <summary>
    /// Single window that hosts the wizard steps by swapping user controls in and out of
    /// panel_Main, while panel_Step shows the matching step image.
    /// </summary>
    public class MainForm : Form
    {

        #region Private data members

        // For Class Name	
        string CLASS_NAME = "MainForm";
        /// <summary>
        /// Set by the constructor. It controls the title suffix, whether the Buy items stay
        /// visible, whether the Buy shortcut works, and it is passed to every first-step control
        /// this form creates.
        /// </summary>
        public bool m_IsDemoVersion = false;

        public UserControls.FirstStepUsrCntrl m_objFirstStepUsrCntrl = null;
        /// <summary>
        /// The first-step control. HomeToolStripBtn_Click reuses this instance, so its state
        /// survives trips back to the start.
        /// </summary>
        public UserControls.OLMUsrCntrl m_objFirstStepOfOlm = null;
        public UserControls.SecondStepUserControl m_objSecondStepUsrCntrl = null;
        string m_strLNVersion = "";
        /// <summary>
        /// When true, MainForm_FormClosing skips the confirmation prompt and goes straight to
        /// cleanup.
        /// </summary>
        public bool m_IsCompleted = false;
        /// <summary>
        /// When true, MainForm_FormClosing skips the prompt just as m_IsCompleted does; the two
        /// flags are checked in that order.
        /// </summary>
        public bool m_bIsCancel = false;
        /// <summary>
        /// Static logger shared by all instances. Diagnostic lines are also written at Error level,
        /// so they show up under the same threshold as real failures.
        /// </summary>
        public static ILog m_objLogFile = LogManager.GetLogger("MainForm");

        /// <summary>
        /// Maps a summed key code, built by ReadKeyCommands, to a command name. It stays null until
        /// ReadKeyCommands runs.
        /// </summary>
        public Dictionary<int, string> m_dictShortcutKeys = null;
        #endregion


        #region Constructor

        /// <summary>
        /// Validates the licence type and activation code and launches the application
        /// </summary>
        public MainForm(string p_LicType, string p_actCode)
        {
            // The licence type is compared without regard to case. For DEMO, codes "100" and "101"
            // both launch. For FULL, "101" first shows an activation alert and "100" launches
            // quietly. Any other code or type closes the form before its components exist.
            if (p_LicType.ToUpper() == "DEMO")
            {
                m_IsDemoVersion = true;
                if (p_actCode == "100" || p_actCode == "101")
                {
                    // The splash sleeps the calling thread, so the window appears only after the
                    // delay ends.
                    DisplaySplashScreen();
                    LaunchApplication();
                }
                else
                {
                    this.Close();
                }
            }
            else if (p_LicType.ToUpper() == "FULL")
            {
                m_IsDemoVersion = false;
                if (p_actCode == "101")
                {
                    SysUtil.ShowAlert("PrinoVex OLM to MBOX Converter", "License activated successfully.");
                    DisplaySplashScreen();
                    LaunchApplication();
                }
                else if (p_actCode == "100")
                {
                    DisplaySplashScreen();
                    LaunchApplication();
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                // An unrecognised licence type is the only branch that shows an error alert; a bad
                // code with a known type closes without one.
                SysUtil.ShowAlert("PrinoVex OLM to MBOX Converter", "Error occurs while license validation.", Choice.OK, IconType.ERROR);
                this.Close();
            }
        }

        /// <summary>
        /// Function initializes the form and its first step
        /// </summary>
        public void LaunchApplication()
        {
            // Any exception is logged and ends the method early, so a failure in one step skips
            // everything after it, including the first-run work and the file cleanup.
            try
            {
                // The control is created before InitializeComponent. It is added to panel_Main
                // only after that call, because panel_Main does not exist until then.
                m_objFirstStepOfOlm = new UserControls.OLMUsrCntrl(this, m_IsDemoVersion);
                m_objFirstStepOfOlm.Dock = DockStyle.Fill;
                InitializeComponent();
                this.DoubleBuffered = true;
                // A layered window is drawn only once its layered attributes are set; WinForms sets
                // them, fully opaque, when the handle of a form that allows transparency is created.
                this.AllowTransparency = true;
                panel_Main.Controls.Add(m_objFirstStepOfOlm);
                // This must run before any key reaches ProcessCmdKey, which reads the dictionary
                // without a null check.
                ReadKeyCommands();
                // Loads log4net settings from the application configuration file.
                XmlConfigurator.Configure();

                // A missing IsFirstRun setting makes ToUpper throw here. The catch below then
                // skips the first run work, the assembly copy and the file cleanup.
                string strIsFirstRun = System.Configuration.ConfigurationManager.AppSettings["IsFirstRun"].ToUpper();
                if (strIsFirstRun.ToUpper() == "TRUE")
                {
                    registerDll();
                    checkPrerequisite(false);
                    // The flag is written back to the exe configuration file and the section is
                    // refreshed, so later reads in this process, and every later launch, see
                    // "false" and skip this block.
                    System.Configuration.Configuration objConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                    objConfig.AppSettings.Settings["IsFirstRun"].Value = "false";
                    objConfig.Save(System.Configuration.ConfigurationSaveMode.Modified);
                    System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                }

                // Runs on every launch, so the interop assembly next to the executable is replaced
                // to match whatever version the registry reports now.
                LoadDominoDll();

                // Step data files left by an earlier session are removed so each run starts with
                // no saved step data.
                if (File.Exists(Path.Combine(Application.StartupPath, "MaintainSecondStepData.lnf")))
                    File.Delete(Path.Combine(Application.StartupPath, "MaintainSecondStepData.lnf"));
                if (File.Exists(Path.Combine(Application.StartupPath, "MaintainFirstStepData.lnf")))
                    File.Delete(Path.Combine(Application.StartupPath, "MaintainFirstStepData.lnf"));
            }
            catch (Exception exObj)
            {
                m_objLogFile.Error(CLASS_NAME + "->LaunchApplication()", exObj);
            }
        }

        #endregion


        #region Handle Key Commands From the XML File
        /// <summary>
        /// keyData carries the key and its modifiers together, so Alt+U arrives as one value, which
        /// is looked up in the summed-code dictionary. Handlers are called with a null sender. The
        /// key is still passed to the base class afterwards, so any menu shortcut bound to the same
        /// keys also fires.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            string strCommand = "";

            // If the key file is missing or its Commands element has no children, ReadKeyCommands
            // leaves this dictionary empty, so every key falls through to the base handler
            // unchanged.
            if (m_dictShortcutKeys.ContainsKey((int)keyData))
            {
                m_dictShortcutKeys.TryGetValue((int)keyData, out strCommand);
            }

            if (!string.IsNullOrEmpty(strCommand))
            {
                switch (strCommand)
                {
                    case "AboutUS":
                        AboutUSToolStripMenuItem_Click(null, new EventArgs());
                        break;

                    case "CheckPrerequisite":
                        CheckPreReqToolStripMenuItem_Click(null, new EventArgs());
                        break;

                    case "Buy":
                        // In the full version the Buy shortcut is ignored, matching the Buy items
                        // hidden in MainForm_Load.
                        if (m_IsDemoVersion)
                            BuyToolStripMenuItem_Click(null, new EventArgs());
                        break;

                    // Tool-Strip buttons
                    case "Home":
                        HomeToolStripBtn_Click(null, new EventArgs());
                        break;

                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Function is used to Read Key Commands from the XML file.
        /// </summary>
        internal void ReadKeyCommands()
        {
            // A new dictionary is created on every call, so a reload drops old bindings. When the
            // file is absent, the dictionary is left empty rather than null.
            m_dictShortcutKeys = new Dictionary<int, string>();
            XmlDocument XmlDoc = new XmlDocument();
            XmlNode Node = null;
            XmlNodeList elemList = null;
            int ccode = 0;
            string ccommand = "";

            try
            {
                // The path is resolved against the folder holding the executing assembly, not the
                // current directory.
                string strFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "XML", "KeyCommands.xml");
                if (!File.Exists(strFilePath))
                    return;

                XmlDoc.Load(strFilePath);
                elemList = XmlDoc.GetElementsByTagName("Commands");
                // If there is no Commands element, elemList[0] is null and the loop throws. The
                // outer catch then leaves the dictionary empty.
                Node = elemList[0];

                foreach (XmlNode x in Node.ChildNodes)
                {
                    // A per-node try means a child with no name attribute, no code attribute, or a
                    // non-numeric code is skipped alone, and the rest still load.
                    try
                    {
                        // The code is reset for each node. A node with zero or more than four
                        // children keeps 0 and is stored under key 0.
                        ccode = 0;
                        ccommand = x.Attributes["name"].Value.ToString();
                        if (x.ChildNodes != null)
                        {
                            switch (x.ChildNodes.Count)
                            {
                                case 1:
                                    ccode = Int32.Parse(x.ChildNodes[0].Attributes["code"].Value.ToString());
                                    break;
                                // Child codes are added together, which equals combining Keys
                                // flags because modifier bits and key codes do not overlap. For
                                // example, children with codes 262144 (Keys.Alt) and 85 (Keys.U)
                                // give 262229, the same value keyData has for Alt+U.
                                case 2:
                                    ccode = Int32.Parse(x.ChildNodes[0].Attributes["code"].Value.ToString())
                                         + Int32.Parse(x.ChildNodes[1].Attributes["code"].Value.ToString());
                                    break;

                                case 3:
                                    ccode = Int32.Parse(x.ChildNodes[0].Attributes["code"].Value.ToString())
                                        + Int32.Parse(x.ChildNodes[1].Attributes["code"].Value.ToString())
                                        + Int32.Parse(x.ChildNodes[2].Attributes["code"].Value.ToString());
                                    break;

                                case 4:
                                    ccode = Int32.Parse(x.ChildNodes[0].Attributes["code"].Value.ToString())
                                        + Int32.Parse(x.ChildNodes[1].Attributes["code"].Value.ToString())
                                        + Int32.Parse(x.ChildNodes[2].Attributes["code"].Value.ToString())
                                        + Int32.Parse(x.ChildNodes[3].Attributes["code"].Value.ToString());
                                    break;
                            }
                        }

                        // When two nodes resolve to the same code, the first one in the file wins
                        // and later ones are dropped silently.
                        if (!m_dictShortcutKeys.ContainsKey(ccode))
                            m_dictShortcutKeys.Add(ccode, ccommand);
                    }
                    catch (Exception ez)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region Load Lotus-Notes Dll

        /// <summary>
        /// Function for Loading the Lotus-Notes Dll
        /// </summary>
        private void LoadDominoDll()
        {
            // Chooses a source folder from the registry version string, with empty or unknown
            // versions using Default. It copies that assembly over the one in the startup folder,
            // and does nothing if the source file is missing.
            string strSourceHost = "";
            string strSourceDllPath = "";
            try
            {
                strSourceHost = Application.StartupPath;

                string strLotusVersion = ReadRegistry();
                // Logged at Error level so the detected version appears in the log even with a
                // high threshold.
                m_objLogFile.Error(CLASS_NAME + "->LN Version: " + strLotusVersion);

                switch (strLotusVersion)
                {
                    case "Lotus.NotesSession.6.5":
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "6.5", "Interop.Domino.dll");
                        break;

                    case "Lotus.NotesSession.6.53":
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "6.53", "Interop.Domino.dll");
                        break;

                    case "Lotus.NotesSession.7.0":
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "7.0", "Interop.Domino.dll");
                        break;

                    default:
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "Default", "Interop.Domino.dll");
                        break;

                }

                if (File.Exists(strSourceDllPath))
                {
                    try
                    {
                        // The old copy is deleted first because File.Copy without overwrite throws
                        // when the target exists. If the delete fails, the copy below throws and
                        // the outer catch ends the method quietly.
                        if (File.Exists(Path.Combine(strSourceHost, "Interop.Domino.dll")))
                            File.Delete(Path.Combine(strSourceHost, "Interop.Domino.dll"));
                    }
                    catch (Exception ex)
                    {
                    }
                    File.Copy(strSourceDllPath, Path.Combine(strSourceHost, "Interop.Domino.dll")); 
                }
                
            }
            catch (Exception ex)
            {
            }
        }
        
        #endregion

        #region Displaying Splash Screen
        /// <summary>
        /// Function displays the splash screen
        /// </summary>
        private void DisplaySplashScreen()
        {
            // Show puts the splash up without a message loop; Sleep then blocks this thread for
            // 5000 ms before it closes.
            try
            {
                //Displaying Splash Screen like all software        
                Splash_Screen objSplashScreen = new Splash_Screen();
                objSplashScreen.Show();
                Thread.Sleep(5000);
                objSplashScreen.Close();
            }
            catch (Exception exObj)
            {
                m_objLogFile.Error("MainForm->DisplaySplashScreen(): " + exObj.Message);
                m_objLogFile.Error("MainForm->DisplaySplashScreen(): " + exObj.StackTrace);
            }
        }
        #endregion Displaying Splash Screen

        #region Register Dll
        /// <summary>
        /// Function to register Dll.
        /// </summary>
        private void registerDll()
        {
        }



        /// <summary>
        /// Function to register lotus notes
        /// </summary>
        /// <param name="p_strLotusNotesPath"></param>
        private bool RegisterLNCOM(string p_strLotusNotesPath)
        {
            // Copies four files, when present, from the startup folder into the given folder,
            // overwriting any there. It then runs regsvr32 silently on the copied DLL and waits
            // for it to exit. True means regsvr32 ran and exited; its exit code is not read.
            bool bRetVal = false;
            string strDllPath = "";
            string strHost = "";
            try
            {
                strHost = Application.StartupPath;

                if (File.Exists(Path.Combine(strHost, "ChilkatRelDll.lib")))
                    File.Copy(Path.Combine(strHost, "ChilkatRelDll.lib"), Path.Combine(p_strLotusNotesPath, "ChilkatRelDll.lib"), true);
                if (File.Exists(Path.Combine(strHost, "CkBaseRelDll.lib")))
                    File.Copy(Path.Combine(strHost, "CkBaseRelDll.lib"), Path.Combine(p_strLotusNotesPath, "CkBaseRelDll.lib"), true);
                if (File.Exists(Path.Combine(strHost, "lcppn.dll")))
                    File.Copy(Path.Combine(strHost, "lcppn.dll"), Path.Combine(p_strLotusNotesPath, "lcppn.dll"), true);
                if (File.Exists(Path.Combine(strHost, "PrinoVexInternal.dll")))
                    File.Copy(Path.Combine(strHost, "PrinoVexInternal.dll"), Path.Combine(p_strLotusNotesPath, "PrinoVexInternal.dll"), true);
                
                try
                {
                    strDllPath = Path.Combine(p_strLotusNotesPath, "PrinoVexInternal.dll");
                    
                    // The path is quoted so folders with spaces reach regsvr32 as one argument; /s
                    // suppresses its message boxes.
                    string strArguments = "/s " + "\"" + strDllPath + "\"";
                    
                    System.Diagnostics.Process objProcess = new System.Diagnostics.Process();
                    objProcess.StartInfo.FileName = "regsvr32.exe";
                    objProcess.StartInfo.Arguments = strArguments;
                    // UseShellExecute must be false for CreateNoWindow and output redirection to
                    // take effect.
                    objProcess.StartInfo.UseShellExecute = false;
                    objProcess.StartInfo.CreateNoWindow = true;
                    objProcess.StartInfo.RedirectStandardOutput = true;
                    objProcess.Start();
                    objProcess.WaitForExit();
                    objProcess.Close();
                    bRetVal = true;

                    // A success line written at Error level, in the same way as the other
                    // diagnostics in this class.
                    m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM(): " + "\"PrinoVexInternal.dll\" registered successfully.");
                }
                catch (Exception exInner)
                {
                }
            }
            catch (Exception exObj)
            {
                m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM()", exObj);
            }
            return bRetVal;
        }

        #endregion


        #region MainForm_Load

        /// <summary>
        /// Function fires on loading MainForm Loading
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Runs when the form loads, after the constructor has set m_IsDemoVersion, so the
            // title and Buy visibility reflect the licence chosen there.
            if (m_IsDemoVersion)
            {
                this.Text = MessageClass.strAppTitle + " - Demo Version";
            }
            else
            {
                this.Text = MessageClass.strAppTitle + " - Full Version";
                BuyToolStripBtn.Visible = false;
                BuyToolStripMenuItem.Visible = false;
            }
            // These settings override the designer's FixedSingle and MaximizeBox false. The bounds
            // are set to the primary screen's working area so the taskbar stays uncovered.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Bounds = Screen.PrimaryScreen.WorkingArea;
            this.MaximizeBox = true;            
            // Home starts disabled because the first step is already showing;
            // HomeToolStripBtn_Click disables it again after returning there.
            HomeToolStripBtn.Enabled =false;
        }

        #endregion


        #region Form Functions

        /// <summary>
        /// Function to Read Registry
        /// </summary>
        /// <returns></returns>
        public string ReadRegistry()
        {
            // Returns the data of the first value under the CurVer key in HKEY_CLASSES_ROOT. It
            // returns an empty string when the key is absent or reading fails, so both callers
            // fall through to the Default assembly folder.
            string lotusVersion = string.Empty;
            string lotusRegistry = "Lotus.NotesSession\\CurVer";

            try
            {
                Microsoft.Win32.RegistryKey lotusRegKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(lotusRegistry);
                if (lotusRegKey == null)
                {
                    return lotusVersion;
                }

                string[] subkeyNames = lotusRegKey.GetValueNames();

                // The loop stops after one value, so only the first name GetValueNames returns is
                // used. Data such as "Lotus.NotesSession.7.0" picks the 7.0 folder.
                foreach (string subkeyName in subkeyNames)
                {
                    lotusVersion = lotusRegKey.GetValue(subkeyName).ToString();
                    break;
                }
                lotusRegKey.Close();

            }
            catch (Exception exObj)
            {
                m_objLogFile.Error(CLASS_NAME + "->ReadRegistry()", exObj);
            }
            return lotusVersion;
        }


        /// <summary>
        /// Function to load Interop.Domino.dll
        /// </summary>
        public void LoadDominoAssembly(string p_strNotesVersion)
        {
            // Uses the same version-to-folder mapping as LoadDominoDll but with the version
            // supplied by the caller. Unlike LoadDominoDll, it keeps an existing copy in the
            // startup folder and copies only when none is there.
            string strSourceHost = "";
            string strSourceDllPath = "";

            try
            {
                m_objLogFile.Error(CLASS_NAME + "-> Lotus Notes Version : " + p_strNotesVersion);

                strSourceHost = Application.StartupPath;

                switch (p_strNotesVersion)
                {
                    case "Lotus.NotesSession.6.5":
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "6.5", "Interop.Domino.dll");
                        break;

                    case "Lotus.NotesSession.6.53":
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "6.53", "Interop.Domino.dll");
                        break;

                    case "Lotus.NotesSession.7.0":
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "7.0", "Interop.Domino.dll");
                        break;

                    default:
                        strSourceDllPath = Path.Combine(strSourceHost, "Assembly", "Default", "Interop.Domino.dll");
                        break;

                }
                // The source is not checked for existence, so a missing folder makes File.Copy
                // throw; the exception is logged below.
                if (!File.Exists(Path.Combine(strSourceHost, "Interop.Domino.dll")))
                    File.Copy(strSourceDllPath, Path.Combine(strSourceHost, "Interop.Domino.dll"));
            }
            catch (Exception exObj)
            {
                m_objLogFile.Error(CLASS_NAME + "->LoadDominoAssembly()", exObj);
            }
        }

        #endregion


        /// <summary>
        /// Adds the composited and layered extended window styles
        /// </summary>
        protected override CreateParams CreateParams
        {
            // WS_EX_COMPOSITED makes the window paint itself and all child controls in one
            // double-buffered pass, which cuts flicker when step controls are swapped.
            // WS_EX_LAYERED pairs with the AllowTransparency setting in LaunchApplication.
            get
            {
                const int WS_EX_COMPOSITED = 0x02000000;
                const int WS_EX_LAYERED = 0x80000;
                CreateParams Params = base.CreateParams;
                Params.ExStyle |= WS_EX_COMPOSITED;
                Params.ExStyle |= WS_EX_LAYERED;
                return Params;
            }
        }


        #region Closing MainForm

        /// <summary>
        /// Function fires on the closing of the MainForm
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A No answer cancels the close and skips all cleanup. Otherwise, helper processes are
            // killed and working folders are removed. Each delete has its own try, so one failure
            // does not stop the others.
            bool bCancel = false;

            try
            {
                if (m_bIsCancel)
                {
                    //No Action required
                }
                else if (!m_IsCompleted)
                {
                    DialogResult dlResult = SysUtil.ShowAlert(MessageClass.strAppName, "Are you sure you want to close the application?", Choice.YESNO, IconType.QUESTION);
                    if (dlResult == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (dlResult == DialogResult.Cancel)
                    {
                        bCancel = true;
                    }
                    if (bCancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }


                // A failed Kill, for example from lack of access, jumps to the outer catch and
                // skips every cleanup step after it.
                Process[] arrProcess = Process.GetProcessesByName("MailMigrationWCFServiceHost");
                foreach (Process p in arrProcess)
                {
                    if (p.ProcessName == "MailMigrationWCFServiceHost")
                    {
                        p.Kill();
                    }
                }


                #region Delete DLL executable folder - EncryptFolderName

                try
                {
                    // Both folders are resolved next to the executing assembly and deleted
                    // recursively with their contents.
                    string strFoldertoBeDeleted = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "EncryptFolderName");
                    if (Directory.Exists(strFoldertoBeDeleted))
                        Directory.Delete(strFoldertoBeDeleted, true);
                }
                catch (Exception exX)
                {
                }

                #endregion Delete DLL executable


                #region Delete - Temp folder

                try
                {
                    string strFoldertoBeDeleted = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Temp");
                    if (Directory.Exists(strFoldertoBeDeleted))
                        Directory.Delete(strFoldertoBeDeleted, true);
                }
                catch (Exception exX)
                {
                }

                #endregion




                #region Delete - TORTEZA Files

                try
                {
                    // This path is under the user's roaming application data folder, not the
                    // install folder.
                    string startupPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    startupPath = Path.Combine(startupPath, "BRASATRO", "Jobs", "TORTEZA_Table");

                    // If the TORTEZA_Table folder does not exist, GetFiles throws and this block is
                    // skipped. Subfolders are left in place.
                    string[] remainFiles = System.IO.Directory.GetFiles(startupPath);
                    for (int i = 0; i < remainFiles.Length; i++)
                    {
                        if (File.Exists(remainFiles[i]))
                            File.Delete(remainFiles[i]);
                    }
                }
                catch (Exception exX)
                {
                }

                #endregion Delete - TORTEZA Files


                // Kill PrinoVex application
                arrProcess = Process.GetProcessesByName("OLM to MBOX Converter");
                foreach (Process p in arrProcess)
                {
                    if (p.ProcessName == "OLM to MBOX Converter")
                    {
                        p.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->MainForm_FormClosing(): ", ex);
            }
        }
        #endregion


        #region Menu Strip

        /// <summary>
        /// Function call to check Pre requisite
        /// </summary>
        private void CheckPreReqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkPrerequisite(false);
        }
        /// <summary>
        /// Only file-system access is requested; every other prerequisite flag is switched off.
        /// Both callers pass false for CheckOnce.
        /// </summary>
        private void checkPrerequisite(bool CheckOnce)
        {
            try
            {
                Requisite req = new Requisite();
                req.AccessToFileSystem = true;
                req.LotusNotes = false;
                req.Outlook = false;
                req.NLSXBE = false;
                req.Redemption = false;

                SysUtil.CheckPrerequisite(req, CheckOnce);

                // Lets pending window messages run after the check returns, so the form repaints
                // before control goes back to the caller.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + " -> checkPrerequisite() " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Function call to buy
        /// </summary>
        private void BuyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the BuyLink setting with the shell's default handler; a missing setting
                // ends up in the catch.
                System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["BuyLink"]);
            }
            catch (Exception exobj)
            {
                m_objLogFile.Error(CLASS_NAME + "->BuyToolStripMenuItem_Click(): ", exobj);
            }
        }

        /// <summary>
        ///Function for AboutUS
        /// </summary>
        private void AboutUSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing ProductUrl setting makes ToString throw, and the empty catch means the
                // About box then does not appear.
                SysUtil.ShowAboutUs(
                    MessageClass.CompanyName, //Company Name                        
                    MessageClass.strAppName, // Title of the product
                    MessageClass.strAppVersion, //Version of the product
                    System.Configuration.ConfigurationManager.AppSettings["ProductUrl"].ToString()); //Product website URL
            }
            catch (Exception exObj)
            {
            }
        }

        /// <summary>
        /// Function call to Help contents
        /// </summary>
        private void HelpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["HelpLink"]);
            }
            catch (Exception exobj)
            {
                m_objLogFile.Error(CLASS_NAME + "->HelpContentsToolStripMenuItem_Click(): ", exobj);
            }
        }


        /// <summary>
        /// to exit from application
        /// </summary>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Tool Strip
        /// <summary>
        /// Clears panel_Main, resets the step image and puts the first-step control back.
        /// Controls.Clear removes child controls without disposing them. The first-step control is
        /// rebuilt only if the field is null.
        /// </summary>
        private void HomeToolStripBtn_Click(object sender, EventArgs e)
        {
            try
            {
                panel_Main.Controls.Clear();
                panel_Step.BackgroundImage = MailMigrationWizard.Properties.Resources.Step1;
                HomeToolStripBtn.Enabled = false;
                if (m_objFirstStepOfOlm != null)
                {
                    panel_Main.Controls.Add(m_objFirstStepOfOlm);
                }
                else
                {
                    m_objFirstStepOfOlm = new UserControls.OLMUsrCntrl(this, m_IsDemoVersion);
                    m_objFirstStepOfOlm.Dock = DockStyle.Fill;
                    panel_Main.Controls.Add(m_objFirstStepOfOlm);
                }
            }
            catch (Exception exobj)
            {
                m_objLogFile.Error(CLASS_NAME + "->HomeToolStripBtn_Click(): ", exobj);
            }

        }

        private void ExportToolStripBtn_Click(object sender, EventArgs e)
        {

        }

        private void SupportToolStripBtn_Click(object sender, EventArgs e)
        {

        }

        private void BuyToolStripBtn_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["BuyLink"]);
            }
            catch (Exception exobj)
            {
                m_objLogFile.Error(CLASS_NAME + "->BuyToolStripBtn_Click(): ", exobj);
            }
        }

        /// <summary>
        /// Function call to Help contents
        /// </summary>
        private void HelpToolStripBtn_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["HelpLink"]);
            }
            catch (Exception exobj)
            {
                m_objLogFile.Error(CLASS_NAME + "->HelpToolStripBtn_Click(): ", exobj);
            }
        }

        /// <summary>
        /// to exit from application
        /// </summary>
        private void ExitToolStripBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        private void pictureBox2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Set once Alt+F4 is seen in MainForm_KeyDown and never cleared in this class.
        /// </summary>
        bool f_altF4Pressed = false;
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt == true && e.KeyCode == Keys.F4)
                f_altF4Pressed = true;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-row layout: a 70-pixel top band holding the menu and tool strip, a middle
        /// area that fills the rest, and a 30-pixel bottom band. The middle row is split 15% for
        /// the step image panel and 85% for panel_Main, which hosts the step controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_Top = new System.Windows.Forms.TableLayoutPanel();
            this.panel_MenuBar = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutUSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BuyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckPreReqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_Views = new System.Windows.Forms.Panel();
            this.toolStrip_ViewBar = new System.Windows.Forms.ToolStrip();
            this.HomeToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.BuyToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.HelpToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.ExitToolStripBtn = new System.Windows.Forms.ToolStripButton();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Step = new System.Windows.Forms.Panel();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.tableLayoutPanel_Top.SuspendLayout();
            this.panel_MenuBar.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel_Views.SuspendLayout();
            this.toolStrip_ViewBar.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel_Main);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1193, 742);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Top, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Bottom, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(1193, 742);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.tableLayoutPanel_Top);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Top.Location = new System.Drawing.Point(1, 1);
            this.panel_Top.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(1191, 70);
            this.panel_Top.TabIndex = 0;
            // 
            // tableLayoutPanel_Top
            // 
            this.tableLayoutPanel_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Top.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel_Top.ColumnCount = 1;
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel_Top.Controls.Add(this.panel_MenuBar, 0, 0);
            this.tableLayoutPanel_Top.Controls.Add(this.panel_Views, 0, 1);
            this.tableLayoutPanel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Top.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Top.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Top.Name = "tableLayoutPanel_Top";
            this.tableLayoutPanel_Top.RowCount = 2;
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Top.Size = new System.Drawing.Size(1191, 70);
            this.tableLayoutPanel_Top.TabIndex = 0;
            // 
            // panel_MenuBar
            // 
            this.panel_MenuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.panel_MenuBar.Controls.Add(this.menuStrip1);
            this.panel_MenuBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_MenuBar.Location = new System.Drawing.Point(1, 1);
            this.panel_MenuBar.Margin = new System.Windows.Forms.Padding(0);
            this.panel_MenuBar.Name = "panel_MenuBar";
            this.panel_MenuBar.Size = new System.Drawing.Size(1189, 33);
            this.panel_MenuBar.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.HelpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1189, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExitToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.ShortcutKeyDisplayString = "Alt+F";
            this.FileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F)));
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.FileToolStripMenuItem.Text = "File";
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Image = MailMigrationWizard.Properties.Resources.m_exit;
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.ShortcutKeyDisplayString = "Alt+F4";
            this.ExitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.ExitToolStripMenuItem.Text = "Exit";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpContentsToolStripMenuItem,
            this.AboutUSToolStripMenuItem,
            this.BuyToolStripMenuItem,
            this.CheckPreReqToolStripMenuItem});
            this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            this.HelpToolStripMenuItem.ShortcutKeyDisplayString = "Alt+H";
            this.HelpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.H)));
            this.HelpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.HelpToolStripMenuItem.Text = "Help";
            // 
            // HelpContentsToolStripMenuItem
            // 
            this.HelpContentsToolStripMenuItem.Image = MailMigrationWizard.Properties.Resources.helpp;
            this.HelpContentsToolStripMenuItem.Name = "HelpContentsToolStripMenuItem";
            this.HelpContentsToolStripMenuItem.ShortcutKeyDisplayString = "F1";
            this.HelpContentsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.HelpContentsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.HelpContentsToolStripMenuItem.Text = "Help Contents";
            this.HelpContentsToolStripMenuItem.ToolTipText = "F1";
            this.HelpContentsToolStripMenuItem.Click += new System.EventHandler(this.HelpContentsToolStripMenuItem_Click);
            // 
            // AboutUSToolStripMenuItem
            // 
            this.AboutUSToolStripMenuItem.Image = MailMigrationWizard.Properties.Resources.About;
            this.AboutUSToolStripMenuItem.Name = "AboutUSToolStripMenuItem";
            this.AboutUSToolStripMenuItem.ShortcutKeyDisplayString = "(Alt+U)";
            this.AboutUSToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.AboutUSToolStripMenuItem.Text = "About Us ";
            this.AboutUSToolStripMenuItem.ToolTipText = "Alt+U";
            this.AboutUSToolStripMenuItem.Click += new System.EventHandler(this.AboutUSToolStripMenuItem_Click);
            // 
            // BuyToolStripMenuItem
            // 
            this.BuyToolStripMenuItem.Image = MailMigrationWizard.Properties.Resources.buy;
            this.BuyToolStripMenuItem.Name = "BuyToolStripMenuItem";
            this.BuyToolStripMenuItem.ShortcutKeyDisplayString = " (Alt+B)";
            this.BuyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.BuyToolStripMenuItem.Text = "Buy ";
            this.BuyToolStripMenuItem.ToolTipText = "Alt+B";
            this.BuyToolStripMenuItem.Click += new System.EventHandler(this.BuyToolStripMenuItem_Click);
            // 
            // CheckPreReqToolStripMenuItem
            // 
            this.CheckPreReqToolStripMenuItem.Image = MailMigrationWizard.Properties.Resources.alert32;
            this.CheckPreReqToolStripMenuItem.Name = "CheckPreReqToolStripMenuItem";
            this.CheckPreReqToolStripMenuItem.ShortcutKeyDisplayString = "(Alt+P)";
            this.CheckPreReqToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.CheckPreReqToolStripMenuItem.Text = "Check Pre-requisite";
            this.CheckPreReqToolStripMenuItem.ToolTipText = "Alt+P";
            this.CheckPreReqToolStripMenuItem.Click += new System.EventHandler(this.CheckPreReqToolStripMenuItem_Click);
            // 
            // panel_Views
            // 
            this.panel_Views.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.panel_Views.Controls.Add(this.toolStrip_ViewBar);
            this.panel_Views.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Views.Location = new System.Drawing.Point(4, 38);
            this.panel_Views.Name = "panel_Views";
            this.panel_Views.Size = new System.Drawing.Size(1183, 28);
            this.panel_Views.TabIndex = 1;
            // 
            // toolStrip_ViewBar
            // 
            this.toolStrip_ViewBar.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip_ViewBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip_ViewBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HomeToolStripBtn,
            this.BuyToolStripBtn,
            this.HelpToolStripBtn,
            this.ExitToolStripBtn});
            this.toolStrip_ViewBar.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_ViewBar.Name = "toolStrip_ViewBar";
            this.toolStrip_ViewBar.Size = new System.Drawing.Size(1183, 28);
            this.toolStrip_ViewBar.TabIndex = 0;
            this.toolStrip_ViewBar.Text = "toolStrip1";
            // 
            // HomeToolStripBtn
            // 
            this.HomeToolStripBtn.Image = MailMigrationWizard.Properties.Resources.m_home;
            this.HomeToolStripBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HomeToolStripBtn.Name = "HomeToolStripBtn";
            this.HomeToolStripBtn.Size = new System.Drawing.Size(60, 25);
            this.HomeToolStripBtn.Text = "Home";
            this.HomeToolStripBtn.Click += new System.EventHandler(this.HomeToolStripBtn_Click);
            // 
            // BuyToolStripBtn
            // 
            this.BuyToolStripBtn.Image = MailMigrationWizard.Properties.Resources.buy;
            this.BuyToolStripBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BuyToolStripBtn.Name = "BuyToolStripBtn";
            this.BuyToolStripBtn.Size = new System.Drawing.Size(47, 25);
            this.BuyToolStripBtn.Text = "Buy";
            this.BuyToolStripBtn.ToolTipText = "Buy (Alt+B)";
            this.BuyToolStripBtn.Click += new System.EventHandler(this.BuyToolStripBtn_Click);
            // 
            // HelpToolStripBtn
            // 
            this.HelpToolStripBtn.Image = MailMigrationWizard.Properties.Resources.helpp;
            this.HelpToolStripBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpToolStripBtn.Name = "HelpToolStripBtn";
            this.HelpToolStripBtn.Size = new System.Drawing.Size(52, 25);
            this.HelpToolStripBtn.Text = "Help";
            this.HelpToolStripBtn.ToolTipText = "Help (F1)";
            this.HelpToolStripBtn.Click += new System.EventHandler(this.HelpToolStripBtn_Click);
            // 
            // ExitToolStripBtn
            // 
            this.ExitToolStripBtn.Image = MailMigrationWizard.Properties.Resources.m_exit;
            this.ExitToolStripBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitToolStripBtn.Name = "ExitToolStripBtn";
            this.ExitToolStripBtn.Size = new System.Drawing.Size(45, 25);
            this.ExitToolStripBtn.Text = "Exit";
            this.ExitToolStripBtn.ToolTipText = "Close Application (Alt+F4)";
            this.ExitToolStripBtn.Click += new System.EventHandler(this.ExitToolStripBtn_Click);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.panel_Bottom.Location = new System.Drawing.Point(1, 711);
            this.panel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(1191, 30);
            this.panel_Bottom.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.tableLayoutPanel1.Controls.Add(this.panel_Step, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel_Main, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 72);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1191, 638);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // panel_Step
            // 
            this.panel_Step.BackColor = System.Drawing.Color.White;
            this.panel_Step.BackgroundImage = MailMigrationWizard.Properties.Resources.Step1;
            this.panel_Step.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel_Step.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Step.Location = new System.Drawing.Point(3, 3);
            this.panel_Step.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Step.Name = "panel_Step";
            this.panel_Step.Size = new System.Drawing.Size(177, 632);
            this.panel_Step.TabIndex = 0;
            // 
            // panel_Main
            // 
            this.panel_Main.BackColor = System.Drawing.Color.Transparent;
            this.panel_Main.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Main.Location = new System.Drawing.Point(183, 3);
            this.panel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Size = new System.Drawing.Size(1005, 632);
            this.panel_Main.TabIndex = 1;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1193, 742);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Mail Migration Wizard";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.tableLayoutPanel_Top.ResumeLayout(false);
            this.panel_MenuBar.ResumeLayout(false);
            this.panel_MenuBar.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel_Views.ResumeLayout(false);
            this.panel_Views.PerformLayout();
            this.toolStrip_ViewBar.ResumeLayout(false);
            this.toolStrip_ViewBar.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Top;
        private System.Windows.Forms.Panel panel_MenuBar;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem;
        private System.Windows.Forms.Panel panel_Views;
        private System.Windows.Forms.ToolStrip toolStrip_ViewBar;
        /// <summary>
        /// Public so code outside this form, such as step controls given a reference to it, can
        /// change it.
        /// </summary>
        public System.Windows.Forms.ToolStripButton HomeToolStripBtn;
        private System.Windows.Forms.Panel panel_Bottom;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Public container that the step controls are placed into and swapped within.
        /// </summary>
        public System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.ToolStripButton HelpToolStripBtn;
        private System.Windows.Forms.ToolStripButton ExitToolStripBtn;
        private System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AboutUSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BuyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CheckPreReqToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton BuyToolStripBtn;
        /// <summary>
        /// Internal so other classes in the assembly can change the step image shown beside the
        /// current step.
        /// </summary>
        internal System.Windows.Forms.Panel panel_Step;

        #endregion
    }
}
