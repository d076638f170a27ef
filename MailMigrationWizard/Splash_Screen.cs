using System.Drawing;
using System.Windows.Forms;

namespace MailMigrationWizard
{
    /// <summary>
    /// The window shown while the wizard starts: the program's title and version.
    /// </summary>
    public class Splash_Screen : Form
    {
        public Splash_Screen()
        {
            Label lblTitle = new Label();
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.Font = new Font("Segoe UI", 16F, FontStyle.Bold);
            lblTitle.Text = MessageClass.strAppTitle + "\n\nVersion " + MessageClass.strAppVersion;
            this.Controls.Add(lblTitle);
            this.BackColor = Color.FromArgb(191, 219, 255);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Size = new Size(480, 240);
            this.Text = MessageClass.strAppTitle;
        }

        /// <summary>
        /// Paints at once: the caller blocks its thread while the splash is up.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value)
                Application.DoEvents();
        }
    }
}
