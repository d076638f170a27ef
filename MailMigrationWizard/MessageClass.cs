namespace MailMigrationWizard
{
    /// <summary>
    /// The program's title, name, version and company, as its windows and alerts show them.
    /// </summary>
    public class MessageClass
    {
        public const string strAppTitle = "PrinoVex OLM to MBOX Converter";
        public const string strAppName = "PrinoVex OLM to MBOX Converter";
        public const string strAppVersion = "1.0";
        public const string CompanyName = "PrinoVex";
    }
}
