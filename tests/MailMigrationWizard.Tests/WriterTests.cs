/*
 * Writes Mail items through the mbox writer from MboxWriterFactory into a fresh temporary folder,
 * then reads them back with MimeKit's mbox parser. Most tests follow the writer's order of calls:
 * AddFolder, AddItem for that folder, then Release, which ends work on the last mbox. The success
 * and failure events collect the subjects of each item. The tests cover mails built from fields
 * and from .eml files, CREATE against INCREMENTAL mode, switching between folders, and long folder
 * names. They also cover items over 100 MB, inline images and the folder-path conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using TORTEZA.MboxWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace MailMigrationWizard.Tests
{
    public class WriterTests
    {
        /// <summary>
        /// Each test instance gets its own destination, as xUnit builds a new instance for each
        /// test.
        /// </summary>
        private readonly string m_strDest = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Subjects from the success and failure events, in the order they fire.
        /// </summary>
        private readonly List<string> m_lstSucceeded = new List<string>();
        private readonly List<string> m_lstFailed = new List<string>();

        /// <summary>
        /// Sets the destination root and mode, then hooks both events before any write.
        /// </summary>
        private IWriter NewWriter(SysWriterCommon.Mode p_objMode)
        {
            SysWriterCommon.CreateWriterParams objParams = new SysWriterCommon.CreateWriterParams();
            objParams.p_strPath = m_strDest;
            objParams.objMode = p_objMode;
            IWriter objWriter = new MboxWriterFactory().CreateInstance(objParams);
            objWriter.OnExportSuccess += info => m_lstSucceeded.Add(info.Subject);
            objWriter.OnExportFailure += info => m_lstFailed.Add(info.Subject);
            return objWriter;
        }

        private static Folder NewFolder(string p_strPath)
        {
            Folder objFolder = new Folder();
            objFolder.m_folderPath = p_strPath;
            // Takes the text after the last backslash, so \Inbox\Sub gives Sub; a path with none
            // gives the whole string, because LastIndexOf returns -1.
            objFolder.m_strFolderName = p_strPath.Substring(p_strPath.LastIndexOf('\\') + 1);
            objFolder.m_objFolderID = new FolderID();
            objFolder.m_objFolderID.m_objMailboxId = new MailboxID();
            objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = "TEST";
            return objFolder;
        }

        private static CreateParams Item(Mail p_objMail)
        {
            CreateParams objParams = new CreateParams();
            objParams.objGenericMsgItem = p_objMail;
            return objParams;
        }

        /// <summary>
        /// A mail built from fields: a display name in To, a bare CC, a UTC received time, and a
        /// body whose second line starts with From.
        /// </summary>
        private static Mail NewMail(string p_strSubject, params Attachment[] p_arrAttachments)
        {
            return new Mail
            {
                Subject = p_strSubject,
                To = "\"Ann Lee\" <ann@example.com>",
                CC = "bob@example.com",
                SenderEmailAddress = "sender@example.com",
                ReceivedDateTime = new DateTime(2026, 1, 5, 10, 30, 0, DateTimeKind.Utc),
                Body = "Hello\nFrom here",
                Attachments = p_arrAttachments.ToList()
            };
        }

        /// <summary>
        /// MimeFormat.Mbox makes the parser split at the From_ lines, one message per loop until
        /// the stream ends. The method is internal so ConversionTests can read its mbox files too.
        /// </summary>
        internal static List<MimeMessage> ReadMbox(string p_strPath)
        {
            List<MimeMessage> lstMessages = new List<MimeMessage>();
            using (FileStream objStream = File.OpenRead(p_strPath))
            {
                MimeParser objParser = new MimeParser(objStream, MimeFormat.Mbox);
                while (!objParser.IsEndOfStream)
                    lstMessages.Add(objParser.ParseMessage());
            }
            return lstMessages;
        }

        /// <summary>
        /// A new writer each call, so Release ends work on the mbox before the test reads it.
        /// </summary>
        private void WriteOne(SysWriterCommon.Mode p_objMode, string p_strFolderPath, Mail p_objMail)
        {
            IWriter objWriter = NewWriter(p_objMode);
            Folder objFolder = NewFolder(p_strFolderPath);
            Assert.True(objWriter.AddFolder(objFolder));
            objWriter.AddItem(objFolder, Item(p_objMail));
            objWriter.Release();
        }

        [Fact]
        public void AddItemWritesAMailFromItsFieldsIntoTheFoldersMbox()
        {
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Inbox\\Sub", NewMail("Report", new Attachment { FileName = "report.txt", AsArray = new byte[] { 100, 97, 116, 97 } }));

            // The folder path \Inbox\Sub becomes nested directories Inbox/Sub, and the mbox is
            // named after the last part.
            string strMbox = Path.Combine(m_strDest, "Inbox", "Sub", "Sub.mbox");
            Assert.DoesNotContain(Directory.GetFileSystemEntries(m_strDest, "*", SearchOption.AllDirectories), p => p.Contains("\\"));
            // Each message starts with a From_ line: the sender, the received time in asctime form
            // with the day unpadded, and a CRLF end.
            Assert.StartsWith("From sender@example.com Mon Jan 5 10:30:00 2026\r\n", File.ReadAllText(strMbox));
            MimeMessage objMessage = ReadMbox(strMbox).Single();
            Assert.Equal("Report", objMessage.Subject);
            Assert.Equal("ann@example.com", objMessage.To.Mailboxes.Single().Address);
            Assert.Equal("Ann Lee", objMessage.To.Mailboxes.Single().Name);
            Assert.Equal("bob@example.com", objMessage.Cc.Mailboxes.Single().Address);
            Assert.Equal("sender@example.com", objMessage.From.Mailboxes.Single().Address);
            // The body's second line begins with From and comes back with a space before it, so an
            // mbox reader does not take it for a new message.
            Assert.Contains("Hello\n From here", objMessage.TextBody);
            MimePart objAttachment = objMessage.Attachments.OfType<MimePart>().Single();
            Assert.Equal("report.txt", objAttachment.FileName);
            using (MemoryStream objData = new MemoryStream())
            {
                objAttachment.Content.DecodeTo(objData);
                // The decoded attachment must be the same four bytes given when the mail was
                // built.
                Assert.Equal("data", System.Text.Encoding.ASCII.GetString(objData.ToArray()));
            }
            Assert.Equal(new[] { "Report" }, m_lstSucceeded);
        }

        [Fact]
        public void AddItemFromAnEmlPathReportsSuccessAndAMissingEmlReportsFailure()
        {
            Directory.CreateDirectory(m_strDest);
            string strEml = Path.Combine(m_strDest, "saved.eml");
            // An .eml whose body has a line starting with From; the Mail carries only a subject
            // and this path.
            File.WriteAllText(strEml, "From: Carl <carl@example.com>\r\nDate: Tue, 06 Jan 2026 08:00:00 +0000\r\nSubject: Saved\r\n\r\nBody line\r\nFrom the start\r\n");
            IWriter objWriter = NewWriter(SysWriterCommon.Mode.CREATE);
            Folder objFolder = NewFolder("\\Saved");
            objWriter.AddFolder(objFolder);
            objWriter.AddItem(objFolder, Item(new Mail { Subject = "Saved", m_strEMLFilePath = strEml }));
            // This path doesn't exist, so the item must raise the failure event and add nothing to
            // the mbox.
            objWriter.AddItem(objFolder, Item(new Mail { Subject = "Missing", m_strEMLFilePath = Path.Combine(m_strDest, "missing.eml") }));
            objWriter.Release();

            string strMbox = Path.Combine(m_strDest, "Saved", "Saved.mbox");
            // The From_ line takes its address from the .eml's From header.
            Assert.StartsWith("From carl@example.com ", File.ReadAllText(strMbox));
            MimeMessage objMessage = ReadMbox(strMbox).Single();
            Assert.Equal("Saved", objMessage.Subject);
            Assert.Contains("\n From the start", objMessage.TextBody);
            Assert.Equal(new[] { "Saved" }, m_lstSucceeded);
            Assert.Equal(new[] { "Missing" }, m_lstFailed);
        }

        [Fact]
        public void AddFolderItemsWritesEachItem()
        {
            IWriter objWriter = NewWriter(SysWriterCommon.Mode.CREATE);
            // AddFolderItems works without a prior AddFolder, returns true and writes the items in
            // order.
            Assert.True(objWriter.AddFolderItems(NewFolder("\\Inbox"), new[] { Item(NewMail("One")), Item(NewMail("Two")) }));
            objWriter.Release();
            Assert.Equal(new[] { "One", "Two" }, ReadMbox(Path.Combine(m_strDest, "Inbox", "Inbox.mbox")).Select(m => m.Subject));
        }

        [Fact]
        public void CreateStartsTheMboxAnewAndIncrementalAppends()
        {
            // Worked order: First is written, the second CREATE starts the file again with Second,
            // and INCREMENTAL appends Third, leaving Second and Third.
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Inbox", NewMail("First"));
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Inbox", NewMail("Second"));
            WriteOne(SysWriterCommon.Mode.INCREMENTAL, "\\Inbox", NewMail("Third"));
            Assert.Equal(new[] { "Second", "Third" }, ReadMbox(Path.Combine(m_strDest, "Inbox", "Inbox.mbox")).Select(m => m.Subject));
        }

        [Fact]
        public void IncrementalWritesEachFolderIntoItsOwnExistingMbox()
        {
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Inbox", NewMail("Old"));
            Directory.CreateDirectory(Path.Combine(m_strDest, "Sent"));
            // Sent.mbox exists but is empty; INCREMENTAL appends to it, giving just New Sent.
            File.WriteAllText(Path.Combine(m_strDest, "Sent", "Sent.mbox"), "");
            IWriter objWriter = NewWriter(SysWriterCommon.Mode.INCREMENTAL);
            Folder objInbox = NewFolder("\\Inbox");
            Folder objSent = NewFolder("\\Sent");
            objWriter.AddFolder(objInbox);
            objWriter.AddItem(objInbox, Item(NewMail("New Inbox")));
            objWriter.AddFolder(objSent);
            // Inbox.mbox can be read before Release: the writer closed it when it moved on to Sent.
            Assert.Equal(new[] { "Old", "New Inbox" }, ReadMbox(Path.Combine(m_strDest, "Inbox", "Inbox.mbox")).Select(m => m.Subject));
            objWriter.AddItem(objSent, Item(NewMail("New Sent")));
            objWriter.Release();
            Assert.Equal(new[] { "New Sent" }, ReadMbox(Path.Combine(m_strDest, "Sent", "Sent.mbox")).Select(m => m.Subject));
        }

        [Fact]
        public void CreateKeepsWhatItWroteWhenItReturnsToAFolderAndAnMboxThatCannotBeOpenedFails()
        {
            IWriter objWriter = NewWriter(SysWriterCommon.Mode.CREATE);
            Folder objInbox = NewFolder("\\Inbox");
            objWriter.AddFolder(objInbox);
            objWriter.AddItem(objInbox, Item(NewMail("One")));
            objWriter.AddFolder(NewFolder("\\Sent"));
            // Inbox is no longer the current folder, yet in CREATE mode Two is added after One
            // rather than over it.
            objWriter.AddItem(objInbox, Item(NewMail("Two")));
            string strEml = Path.Combine(m_strDest, "saved.eml");
            File.WriteAllText(strEml, "From: carl@example.com\r\nSubject: Lost\r\n\r\nBody\r\n");
            // A file stands where the folder's directory would go.
            File.WriteAllText(Path.Combine(m_strDest, "Blocked"), "");
            Folder objBlocked = NewFolder("\\Blocked");
            // AddFolder fails because a file already holds the name its directory needs.
            Assert.False(objWriter.AddFolder(objBlocked));
            // The item for the failed folder is reported as a failure and written nowhere.
            objWriter.AddItem(objBlocked, Item(new Mail { Subject = "Lost", m_strEMLFilePath = strEml }));
            objWriter.Release();
            Assert.Equal(new[] { "One", "Two" }, ReadMbox(Path.Combine(m_strDest, "Inbox", "Inbox.mbox")).Select(m => m.Subject));
            Assert.Equal(new[] { "One", "Two" }, m_lstSucceeded);
            Assert.Equal(new[] { "Lost" }, m_lstFailed);
        }

        [Fact]
        public void AFolderNameOver64CharactersIsCut()
        {
            string strName = new string('x', 70);
            WriteOne(SysWriterCommon.Mode.CREATE, "\\" + strName, NewMail("Long"));
            // The 70-character name is over 64, so the directory keeps it whole but the mbox file
            // takes 20 of its characters plus LongPathFile.mbox.
            Assert.Equal("Long", ReadMbox(Path.Combine(m_strDest, strName, new string('x', 20) + "LongPathFile.mbox")).Single().Subject);
        }

        [Fact]
        public void AnItemOver100MegabytesListsItsAttachmentInTheCsvInstead()
        {
            Mail objMail = NewMail("Huge", new Attachment { FileName = "big.bin", AsArray = new byte[] { 1 } });
            // Sizes are in megabytes, and 150 is over the 100 MB limit, so the attachment is left
            // out of the message.
            objMail.m_ItemSize = 150;
            objMail.m_strFolderPath = "\\Inbox";
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Inbox", objMail);
            // A second large mail adds its line to the CSV that the first one started.
            Mail objSecond = NewMail("Huger", new Attachment { FileName = "bigger.bin", AsArray = new byte[] { 2 } });
            objSecond.m_ItemSize = 200;
            objSecond.m_strFolderPath = "\\Sent";
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Sent", objSecond);
            // The CSV sits at the destination root, with one line per attachment: folder path,
            // subject, file name.
            string strCsv = File.ReadAllText(Path.Combine(m_strDest, "LargeAttachment.csv"));
            Assert.Contains("\\Inbox,Huge,big.bin", strCsv);
            Assert.Contains("\\Sent,Huger,bigger.bin", strCsv);
            MimeMessage objMessage = ReadMbox(Path.Combine(m_strDest, "Inbox", "Inbox.mbox")).Single();
            Assert.Empty(objMessage.Attachments);
        }

        [Fact]
        public void AnInlineImagesSrcBecomesItsContentId()
        {
            // Hidden marks the attachment as inline, and its file name matches the img src.
            Mail objMail = NewMail("Picture", new Attachment { FileName = "image001.png", AsArray = new byte[] { 137, 80 }, Hidden = true });
            objMail.HTMLBody = "<p>Look</p><img src=\"image001.png\">";
            WriteOne(SysWriterCommon.Mode.CREATE, "\\Inbox", objMail);
            MimeMessage objMessage = ReadMbox(Path.Combine(m_strDest, "Inbox", "Inbox.mbox")).Single();
            MimeEntity objImage = objMessage.BodyParts.Single(p => p.ContentId != null);
            // The src that named the file now reads cid: plus the content id of the inline part.
            Assert.Contains("src=\"cid:" + objImage.ContentId + "\"", objMessage.HtmlBody);
        }

        [Fact]
        public void RemoveInvalidCharTurnsAMailFolderPathIntoARelativePath()
        {
            // Worked: \In/box\Sub loses its leading backslash, has the slash inside a name turned
            // into an underscore, and splits at the other backslashes with the platform separator,
            // giving In_box then Sub.
            Assert.Equal("In_box" + Path.DirectorySeparatorChar + "Sub", MboxWriterExecution.RemoveInvalidChar("\\In/box\\Sub"));
        }
    }
}
