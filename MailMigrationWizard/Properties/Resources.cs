/*
 * Loads the wizard's bitmaps by name from the assembly's embedded resources. One ResourceManager
 * is created on first use and kept for every later lookup.
 */
using System.Drawing;
using System.Resources;

namespace MailMigrationWizard.Properties
{
    /// <summary>
    /// The images of Resources.resx (blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager s_objResourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The manager is created only on first access. The base name must equal the
                // embedded resource's full name, or every GetObject call below fails to find its
                // resource set.
                if (s_objResourceManager == null)
                    s_objResourceManager = new ResourceManager("MailMigrationWizard.Properties.Resources", typeof(Resources).Assembly);
                return s_objResourceManager;
            }
        }

        /// <summary>
        /// Each property asks the manager again and casts the result to Bitmap. A name that is
        /// absent from the resources gives null.
        /// </summary>
        internal static Bitmap Step1 { get { return (Bitmap)ResourceManager.GetObject("Step1"); } }
        internal static Bitmap m_exit { get { return (Bitmap)ResourceManager.GetObject("m_exit"); } }
        internal static Bitmap helpp { get { return (Bitmap)ResourceManager.GetObject("helpp"); } }
        internal static Bitmap About { get { return (Bitmap)ResourceManager.GetObject("About"); } }
        internal static Bitmap buy { get { return (Bitmap)ResourceManager.GetObject("buy"); } }
        internal static Bitmap alert32 { get { return (Bitmap)ResourceManager.GetObject("alert32"); } }
        internal static Bitmap m_home { get { return (Bitmap)ResourceManager.GetObject("m_home"); } }
    }
}
