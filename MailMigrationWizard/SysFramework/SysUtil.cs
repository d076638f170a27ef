/*
 * Wraps MessageBox for the program's alerts and about box, and runs the prerequisite check.
 * ShowAlert maps the Choice and IconType values onto MessageBox buttons and icons.
 * CheckPrerequisite shows its outcome in a message box before it returns that outcome to the
 * caller.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SysFramework.Tools
{
    public enum Choice
    {
        OK,
        YESNO
    }

    public enum IconType
    {
        ERROR,
        QUESTION
    }

    /// <summary>
    /// The prerequisites to check; only the file-system check has check code.
    /// </summary>
    public class Requisite
    {
        public bool AccessToFileSystem;
        public bool LotusNotes;
        public bool Outlook;
        public bool NLSXBE;
        public bool Redemption;
    }

    /// <summary>
    /// Alerts, the about box and the prerequisite check.
    /// </summary>
    public static class SysUtil
    {
        public static DialogResult ShowAlert(string p_strTitle, string p_strText)
        {
            return MessageBox.Show(p_strText, p_strTitle);
        }

        public static DialogResult ShowAlert(string p_strTitle, string p_strText, Choice p_objChoice, IconType p_objIcon)
        {
            // YESNO gives Yes and No buttons and any other choice gives OK. ERROR gives the error
            // icon and any other value gives the question icon, so callers act on the returned
            // DialogResult.
            return MessageBox.Show(p_strText, p_strTitle,
                p_objChoice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                p_objIcon == IconType.ERROR ? MessageBoxIcon.Error : MessageBoxIcon.Question);
        }

        public static void ShowAboutUs(string p_strCompany, string p_strProduct, string p_strVersion, string p_strUrl)
        {
            MessageBox.Show(p_strProduct + Environment.NewLine + "Version " + p_strVersion + Environment.NewLine
                + p_strCompany + Environment.NewLine + p_strUrl, "About " + p_strProduct);
        }

        /// <summary>
        /// Checks the requested prerequisites and shows the outcome; only the file-system check has
        /// check code. The program's callers pass false for p_bCheckOnce.
        /// </summary>
        public static bool CheckPrerequisite(Requisite p_objRequisite, bool p_bCheckOnce)
        {
            // The result starts as passed, so a Requisite whose AccessToFileSystem flag is off
            // returns true. The other flags are not read.
            bool bPassed = true;
            string strReport = "";
            if (p_objRequisite.AccessToFileSystem)
            {
                bPassed = CanWriteProgramFolder();
                strReport = "Access to file system: " + (bPassed ? "available" : "not available (the program's folder cannot be written)");
            }
            MessageBox.Show(strReport, "Check Pre-requisite", MessageBoxButtons.OK, bPassed ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            return bPassed;
        }

        private static bool CanWriteProgramFolder()
        {
            try
            {
                // A fresh Guid name keeps the probe from touching an existing file. Writing the
                // file and then deleting it shows that the startup folder can be written.
                string strFile = Path.Combine(Application.StartupPath, Guid.NewGuid().ToString() + ".tmp");
                File.WriteAllText(strFile, "");
                File.Delete(strFile);
                return true;
            }
            catch (Exception)
            {
                // Any exception from creating or deleting the probe, such as denied access, counts
                // as no write access.
                return false;
            }
        }
    }
}
