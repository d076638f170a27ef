namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A mail folder of a source store; m_folderPath is '\' separated, as "\Inbox\Sub".
    /// </summary>
    public class Folder
    {
        public string m_folderPath;
        public string m_strFolderName;
        public FolderID m_objFolderID;
    }

    /// <summary>
    /// Identifies a folder inside its source: m_strID is where the reader finds it.
    /// </summary>
    public class FolderID
    {
        public string m_strID;
        public MailboxID m_objMailboxId;
    }

    /// <summary>
    /// Identifies the mailbox a folder belongs to and the reader that reads it.
    /// </summary>
    public class MailboxID
    {
        public string m_strReaderID;
    }

    /// <summary>
    /// What a reader needs on its thread: the path of the source file.
    /// </summary>
    public class ThreadParams
    {
        public string m_strSourcePath;
    }
}
