/*
 * Reads an OLM archive with System.IO.Compression and LINQ to XML. It turns the archive's message
 * folders and XML mail records into the shared Folder, Mail and Attachment types. GetFolders
 * derives folders from the directories of message XML entries, GetFolderItems reads the mails in
 * one such directory, and GetAttachmentsFromIds loads the entries named by a mail's attachment
 * ids. Each public call opens the archive again from ThreadParams.m_strSourcePath and closes it
 * before returning. The folder id's m_strID, which is the raw archive directory, is what links
 * GetFolders to GetFolderItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MboxHelper
{
    /// <summary>
    /// Reads an OLM archive: a ZIP whose messages are XML files under
    /// &lt;account or Local&gt;/com.microsoft.__Messages/&lt;folder&gt;/&lt;sub folders&gt;/.
    /// </summary>
    public static class OLMReader
    {
        /// <summary>
        /// This value is stamped as the reader id on the MailboxID of every folder this class
        /// returns.
        /// </summary>
        public const string READER_ID = "OLM";
        /// <summary>
        /// The trailing slash is included, so the check in IsMessageEntry and the removal in
        /// ToFolderPath match a whole directory name.
        /// </summary>
        private const string MESSAGES_DIR = "com.microsoft.__Messages/";

        /// <summary>
        /// Returns each folder that holds messages, parents before their sub folders.
        /// </summary>
        public static List<Folder> GetFolders(ThreadParams p_objThreadParam)
        {
            List<Folder> lstFolders = new List<Folder>();
            using (ZipArchive objArchive = ZipFile.OpenRead(p_objThreadParam.m_strSourcePath))
            {
                // A message entry's directory is its full name up to the last '/', so
                // "Local/com.microsoft.__Messages/Inbox/a.xml" gives
                // "Local/com.microsoft.__Messages/Inbox". Distinct keeps one folder per directory.
                // Ordinal ordering puts a parent, which is a prefix of its sub folders, before
                // them. A directory that holds no message XML directly does not become a folder.
                IEnumerable<string> arrDirs = objArchive.Entries.Where(IsMessageEntry)
                    .Select(e => e.FullName.Substring(0, e.FullName.LastIndexOf('/'))).Distinct().OrderBy(d => d, StringComparer.Ordinal);
                foreach (string strDir in arrDirs)
                {
                    Folder objFolder = new Folder();
                    objFolder.m_folderPath = ToFolderPath(strDir);
                    // The name is the last path segment, so "\Local\Inbox\Sub" gives "Sub".
                    objFolder.m_strFolderName = objFolder.m_folderPath.Substring(objFolder.m_folderPath.LastIndexOf('\\') + 1);
                    objFolder.m_objFolderID = new FolderID();
                    // The id is the raw archive directory rather than the display path, because
                    // GetFolderItems matches entry names against it.
                    objFolder.m_objFolderID.m_strID = strDir;
                    objFolder.m_objFolderID.m_objMailboxId = new MailboxID();
                    objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = READER_ID;
                    lstFolders.Add(objFolder);
                }
            }
            return lstFolders;
        }

        /// <summary>
        /// Returns the mails of one folder, at most m_oGetParams.m_iMaxItems of them when that is set.
        /// </summary>
        public static List<Mail> GetFolderItems(GetFolderItemsParams p_objParams)
        {
            List<Mail> lstMails = new List<Mail>();
            string strDir = p_objParams.m_objFolderId.m_strID;
            int iMax = p_objParams.m_oGetParams.m_iMaxItems;
            using (ZipArchive objArchive = ZipFile.OpenRead(p_objParams.m_objThreadParam.m_strSourcePath))
            {
                // An entry matches only when its full name equals the directory plus "/" plus its
                // own Name. This keeps files that lie directly in the directory and leaves out sub
                // folders: ".../Inbox/Sub/b.xml" compares against ".../Inbox/b.xml" and fails.
                // Ordinal order keeps the mail order the same on every run.
                foreach (ZipArchiveEntry objEntry in objArchive.Entries.Where(e => IsMessageEntry(e) && e.FullName == strDir + "/" + e.Name).OrderBy(e => e.FullName, StringComparer.Ordinal))
                {
                    XDocument objDoc;
                    using (Stream objStream = objEntry.Open())
                        objDoc = XDocument.Load(objStream);
                    // One XML file may hold several email elements, and each one becomes its own
                    // mail.
                    foreach (XElement objEmail in objDoc.Descendants("email"))
                    {
                        // The limit counts mails, not files, and is checked before each add. With
                        // a limit of 25, the 26th email returns the list at once. A limit of 0 or
                        // below reads all mails.
                        if (iMax > 0 && lstMails.Count >= iMax)
                            return lstMails;
                        // The open archive is passed along so ReadMail can look up attachment
                        // sizes without reopening the file.
                        lstMails.Add(ReadMail(objEmail, objArchive, strDir));
                    }
                }
            }
            return lstMails;
        }

        /// <summary>
        /// Reads the attachments that the ids point to; an attachment with a content id is inline.
        /// </summary>
        public static List<Attachment> GetAttachmentsFromIds(GetAttachmentsFromIdsParams p_objParams)
        {
            List<Attachment> lstAttachments = new List<Attachment>();
            // Null ids or an empty id array return an empty list without opening the archive.
            if (p_objParams.m_objAttachmentIds == null || p_objParams.m_objAttachmentIds.Length == 0)
                return lstAttachments;
            using (ZipArchive objArchive = ZipFile.OpenRead(p_objParams.m_objThreadParam.m_strSourcePath))
            {
                foreach (AttachmentID objId in p_objParams.m_objAttachmentIds)
                {
                    // The id's URL is used as the exact entry name. An id whose entry is missing
                    // is skipped, so the result can be shorter than the id list.
                    ZipArchiveEntry objEntry = objArchive.GetEntry(objId.m_strURL);
                    if (objEntry == null)
                        continue;
                    Attachment objAttachment = new Attachment();
                    objAttachment.FileName = objId.m_strFileName;
                    objAttachment.Hidden = !string.IsNullOrEmpty(objId.m_strContentID);
                    using (Stream objStream = objEntry.Open())
                    using (MemoryStream objData = new MemoryStream())
                    {
                        // The whole entry is copied into memory, so each attachment is held in
                        // full as a byte array.
                        objStream.CopyTo(objData);
                        objAttachment.AsArray = objData.ToArray();
                    }
                    lstAttachments.Add(objAttachment);
                }
            }
            return lstAttachments;
        }

        private static bool IsMessageEntry(ZipArchiveEntry p_objEntry)
        {
            string strName = p_objEntry.FullName;
            // An entry counts as a message when a com.microsoft.__Messages directory appears below
            // some top directory, the name ends in .xml in any letter case, and the path does not
            // contain the attachments directory.
            return strName.Contains("/" + MESSAGES_DIR) && strName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
                && !strName.Contains("com.microsoft.__Attachments");
        }

        /// <summary>
        /// Turns a folder's place in the archive into its mail folder path, less com.microsoft.__Messages,
        /// as "\\Accounts\\a@a.test\\Inbox\\Sub" or "\\Local\\Inbox", so that each account keeps its own folders.
        /// </summary>
        private static string ToFolderPath(string p_strDir)
        {
            // Removing "/com.microsoft.__Messages/" comes before the slash swap, and the leading
            // backslash gives the '\'-rooted form that Folder.m_folderPath uses.
            return "\\" + p_strDir.Replace("/" + MESSAGES_DIR, "/").Replace('/', '\\');
        }

        private static Mail ReadMail(XElement p_objEmail, ZipArchive p_objArchive, string p_strDir)
        {
            Mail objMail = new Mail();
            objMail.m_strFolderPath = ToFolderPath(p_strDir);
            // The explicit string casts turn a missing element into null, so absent fields stay
            // null instead of throwing.
            objMail.Subject = (string)p_objEmail.Element("OPFMessageCopySubject");
            objMail.SenderEmailAddress = (string)p_objEmail.Element("OPFMessageCopySenderAddress");
            objMail.To = ReadAddresses(p_objEmail.Element("OPFMessageCopyToAddresses"));
            objMail.CC = ReadAddresses(p_objEmail.Element("OPFMessageCopyCCAddresses"));
            objMail.BCC = ReadAddresses(p_objEmail.Element("OPFMessageCopyBCCAddresses"));
            // With RoundtripKind, a Z suffix gives UTC, an offset gives local time, and no zone
            // gives Unspecified. A missing or empty time leaves ReceivedDateTime at its default.
            string strTime = (string)p_objEmail.Element("OPFMessageCopyReceivedTime");
            if (!string.IsNullOrEmpty(strTime))
                objMail.ReceivedDateTime = XmlConvert.ToDateTime(strTime, XmlDateTimeSerializationMode.RoundtripKind);
            objMail.Body = (string)p_objEmail.Element("OPFMessageCopyBody");
            objMail.HTMLBody = (string)p_objEmail.Element("OPFMessageCopyHTMLBody");

            // The size is the mail element's XML text length plus the uncompressed length of each
            // attachment entry that is found, converted to megabytes. For example, 2,000
            // characters plus one 1,046,576-byte attachment make 1,048,576, which gives 1.0.
            long lSize = p_objEmail.ToString().Length;
            List<AttachmentID> lstIds = new List<AttachmentID>();
            foreach (XElement objAttach in p_objEmail.Elements("OPFMessageCopyAttachmentList").Elements("messageAttachment"))
            {
                AttachmentID objId = new AttachmentID();
                objId.m_strURL = (string)objAttach.Attribute("OPFAttachmentURL");
                objId.m_strFileName = (string)objAttach.Attribute("OPFAttachmentName");
                objId.m_strContentID = (string)objAttach.Attribute("OPFAttachmentContentID");
                // An attachment with no URL, or whose entry is missing, keeps its id but adds
                // nothing to the size.
                ZipArchiveEntry objEntry = objId.m_strURL == null ? null : p_objArchive.GetEntry(objId.m_strURL);
                if (objEntry != null)
                    lSize += objEntry.Length;
                lstIds.Add(objId);
            }
            objMail.m_objAttachmentIds = lstIds.ToArray();
            objMail.m_ItemSize = lSize / (1024.0 * 1024.0);
            return objMail;
        }

        /// <summary>
        /// Joins an address list as "Name" &lt;address&gt;, separated by commas.
        /// </summary>
        private static string ReadAddresses(XElement p_objList)
        {
            if (p_objList == null)
                return null;
            // Quotes inside a name are dropped, so they cannot close the quoted part early. A list
            // with no emailAddress elements gives an empty string, while a missing list gives
            // null.
            return string.Join(", ", p_objList.Elements("emailAddress").Select(a =>
            {
                string strAddress = (string)a.Attribute("OPFContactEmailAddressAddress");
                string strName = (string)a.Attribute("OPFContactEmailAddressName");
                return string.IsNullOrEmpty(strName) ? strAddress : "\"" + strName.Replace("\"", "") + "\" <" + strAddress + ">";
            }));
        }
    }
}
