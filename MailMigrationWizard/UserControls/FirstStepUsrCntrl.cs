using System.Windows.Forms;

namespace MailMigrationWizard.UserControls
{
    /// <summary>
    /// The type of MainForm's m_objFirstStepUsrCntrl; the OLM wizard's first step is OLMUsrCntrl.
    /// </summary>
    public class FirstStepUsrCntrl : UserControl
    {
    }
}
