using System;
using System.Windows.Forms;

namespace MailMigrationWizard
{
    static class Program
    {
        /// <summary>
        /// Starts the wizard with the licence type and activation code from the command line; the
        /// MainForm constructor validates them and closes the form when they fail.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm objMainForm = new MainForm(args.Length > 0 ? args[0] : "", args.Length > 1 ? args[1] : "");
            if (!objMainForm.IsDisposed)
                Application.Run(objMainForm);
        }
    }
}
