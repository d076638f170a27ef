using System;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    public enum IPMClassType
    {
        CLASS_MAIL
    }

    public class GenericMessageItem
    {
        public IPMClassType m_objIPMClassType;
    }

    /// <summary>
    /// A mail item; m_ItemSize is in megabytes. Attachments stay null until the reader fills them
    /// from m_objAttachmentIds.
    /// </summary>
    public class Mail : GenericMessageItem
    {
        public double m_ItemSize;
        public string m_strEMLFilePath;
        public string m_strFolderPath;
        public string Subject;
        public string To;
        public string CC;
        public string BCC;
        public string SenderEmailAddress;
        public DateTime ReceivedDateTime;
        public string HTMLBody;
        public string Body;
        public List<Attachment> Attachments;
        public AttachmentID[] m_objAttachmentIds;

        public Mail()
        {
            m_objIPMClassType = IPMClassType.CLASS_MAIL;
        }
    }

    /// <summary>
    /// An attachment with its content; Hidden marks an inline one.
    /// </summary>
    public class Attachment
    {
        public string FileName;
        public byte[] AsArray;
        public bool Hidden;
        public bool IsEmbeded;
    }

    /// <summary>
    /// Where an attachment's content lies in the source, with its name and content id.
    /// </summary>
    public class AttachmentID
    {
        public string m_strURL;
        public string m_strFileName;
        public string m_strContentID;
    }
}
