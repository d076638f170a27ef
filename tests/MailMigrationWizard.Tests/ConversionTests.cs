/*
 * Builds a small OLM archive in a fresh temporary folder and runs it through the wizard and the
 * reader. The archive is a zip of per-folder XML message lists plus attachment entries. The first
 * test fills the step-1 file box and moves to step 2. It then checks the counts ConvertOlm returns
 * and the mbox files it leaves, first in demo mode and then in full mode. The second test calls
 * OLMReader directly, from folder list to items to attachment bytes, with one ThreadParams
 * carrying the archive path. The third pins the text of the ClientRequest keywords.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using MimeKit;
using TORTEZA.MboxHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace MailMigrationWizard.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Entry prefix for local folders; the reader turns folders below it into paths that begin
        /// with \Local.
        /// </summary>
        private const string MESSAGES = "Local/com.microsoft.__Messages/";
        /// <summary>
        /// Attachment entries sit here, and each OPFAttachmentURL in the XML repeats this full
        /// entry path; the reader test gets the entry's bytes back through it.
        /// </summary>
        private const string ATTACHMENTS = MESSAGES + "Inbox/com.microsoft.__Attachments/";
        /// <summary>
        /// Each test instance gets a new GUID folder, because xUnit builds a new instance of the
        /// class for each test, so tests share neither archive nor output.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// Builds one email element with the given subject, a fixed sender and a fixed received
        /// time in UTC. p_strInner is pasted in unescaped, so it must be well-formed XML on its
        /// own. An empty string gives a mail with no body element.
        /// </summary>
        private static string Email(string p_strSubject, string p_strInner)
        {
            return "<email><OPFMessageCopySubject>" + p_strSubject + "</OPFMessageCopySubject>"
                + "<OPFMessageCopySenderAddress>sender@example.com</OPFMessageCopySenderAddress>"
                + "<OPFMessageCopyReceivedTime>2026-01-05T10:30:00Z</OPFMessageCopyReceivedTime>" + p_strInner + "</email>";
        }

        /// <summary>
        /// Writes the text as a zip entry in UTF-8 without a byte-order mark. The using block
        /// closes the entry stream before the caller creates the next entry, since a zip opened for
        /// Create is written one entry at a time.
        /// </summary>
        private static void AddEntry(ZipArchive p_objArchive, string p_strName, string p_strText)
        {
            using (StreamWriter objWriter = new StreamWriter(p_objArchive.CreateEntry(p_strName).Open(), new UTF8Encoding(false)))
                objWriter.Write(p_strText);
        }

        /// <summary>
        /// Writes an .olm: Inbox with a mail that has To, CC, an HTML body, an attachment and an
        /// inline image, and one with a plain body; Inbox/Sub with 30 mails; and an Inbox with one
        /// mail in each of two accounts.
        /// </summary>
        private string WriteOlm()
        {
            Directory.CreateDirectory(m_strDir);
            string strOlm = Path.Combine(m_strDir, "archive.olm");
            using (ZipArchive objArchive = ZipFile.Open(strOlm, ZipArchiveMode.Create))
            {
                // The HTML body is XML-escaped, so the reader gets the markup as text. Its img
                // points at cid:image001.png@01, the OPFAttachmentContentID of the second
                // attachment. That makes the image inline, while report.txt, which has no content
                // id, stays a plain attachment.
                AddEntry(objArchive, MESSAGES + "Inbox/message_00000.xml", "<?xml version=\"1.0\"?><emails>"
                    + Email("Rich", "<OPFMessageCopyToAddresses><emailAddress OPFContactEmailAddressAddress=\"ann@example.com\" OPFContactEmailAddressName=\"Ann Lee\"/>"
                        + "<emailAddress OPFContactEmailAddressAddress=\"bob@example.com\"/></OPFMessageCopyToAddresses>"
                        + "<OPFMessageCopyCCAddresses><emailAddress OPFContactEmailAddressAddress=\"cy@example.com\"/></OPFMessageCopyCCAddresses>"
                        + "<OPFMessageCopyHTMLBody>&lt;p&gt;Hi&lt;/p&gt;&lt;img src=\"cid:image001.png@01\"&gt;</OPFMessageCopyHTMLBody>"
                        + "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentName=\"report.txt\" OPFAttachmentURL=\"" + ATTACHMENTS + "report.txt\" OPFAttachmentContentType=\"text/plain\"/>"
                        + "<messageAttachment OPFAttachmentName=\"image001.png\" OPFAttachmentURL=\"" + ATTACHMENTS + "image001.png\" OPFAttachmentContentID=\"image001.png@01\" OPFAttachmentContentType=\"image/png\"/></OPFMessageCopyAttachmentList>")
                    + Email("Plain", "<OPFMessageCopyBody>Just text</OPFMessageCopyBody>") + "</emails>");
                AddEntry(objArchive, ATTACHMENTS + "report.txt", "data");
                AddEntry(objArchive, ATTACHMENTS + "image001.png", "png");
                // Thirty mails in one subfolder, more than the demo cap of 25 that the first test
                // expects; unlike the Inbox file, this one has no XML declaration.
                AddEntry(objArchive, MESSAGES + "Inbox/Sub/message_00000.xml", "<emails>"
                    + string.Concat(Enumerable.Range(1, 30).Select(i => Email("Mail " + i, "<OPFMessageCopyBody>Text</OPFMessageCopyBody>"))) + "</emails>");
                // Each account gets an Inbox whose only mail has the account as its subject, so
                // the two mbox files can be told apart.
                foreach (string strAccount in new[] { "a@a.test", "b@b.test" })
                    AddEntry(objArchive, "Accounts/" + strAccount + "/com.microsoft.__Messages/Inbox/message_00000.xml", "<emails>" + Email(strAccount, "") + "</emails>");
            }
            return strOlm;
        }

        [Fact]
        public void Step2ConvertsEachFolderIntoItsMboxAndTheDemoStopsAt25()
        {
            // DEMO with code 100 is the pair the MainForm tests treat as a valid demo licence.
            MainForm objForm = new MainForm("DEMO", "100");
            objForm.m_objFirstStepOfOlm.txt_OlmFile.Text = WriteOlm();
            // Calling the click handler directly moves the form to step 2 without showing it, as
            // NextShowsStep2AndTheHomeShortcutBringsStep1Back also checks.
            objForm.m_objFirstStepOfOlm.btn_Next_Click(null, EventArgs.Empty);
            string strDest = Path.Combine(m_strDir, "demo");
            // Worked count in demo mode: Inbox 2, Inbox/Sub capped at 25, and one mail in each
            // account Inbox, so 2 + 25 + 1 + 1 = 29; the second number stays 0.
            Assert.Equal(new[] { 29, 0 }, objForm.m_objSecondStepUsrCntrl.ConvertOlm(strDest));
            Assert.True(objForm.m_IsCompleted);
            // Where the separator is '/', a backslash in any written name would mean an OLM folder
            // path was used as one name instead of being split into directories.
            Assert.DoesNotContain(Directory.GetFileSystemEntries(strDest, "*", SearchOption.AllDirectories), p => p.Contains("\\"));
            foreach (string strAccount in new[] { "a@a.test", "b@b.test" })
                Assert.Equal(strAccount, WriterTests.ReadMbox(Path.Combine(strDest, "Accounts", strAccount, "Inbox", "Inbox.mbox")).Single().Subject);

            MimeMessage[] arrInbox = WriterTests.ReadMbox(Path.Combine(strDest, "Local", "Inbox", "Inbox.mbox")).ToArray();
            Assert.Equal(new[] { "Rich", "Plain" }, arrInbox.Select(m => m.Subject));
            Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, arrInbox[0].To.Mailboxes.Select(m => m.Address));
            Assert.Equal("cy@example.com", arrInbox[0].Cc.Mailboxes.Single().Address);
            // Only report.txt counts as an attachment; the inline image becomes a body part with a
            // Content-Id.
            Assert.Equal("report.txt", arrInbox[0].Attachments.OfType<MimePart>().Single().FileName);
            MimeEntity objImage = arrInbox[0].BodyParts.Single(p => p.ContentId != null);
            // The id is read back from the written part, not taken from the OLM, so the check
            // holds whatever id the writer gives the image.
            Assert.Contains("src=\"cid:" + objImage.ContentId + "\"", arrInbox[0].HtmlBody);
            // Trimmed because the written body may end with a line break.
            Assert.Equal("Just text", arrInbox[1].TextBody.Trim());
            // The demo cut: 30 mails in the OLM, 25 in the mbox.
            Assert.Equal(25, WriterTests.ReadMbox(Path.Combine(strDest, "Local", "Inbox", "Sub", "Sub.mbox")).Count);

            objForm.m_objSecondStepUsrCntrl.m_bIsDemo = false;
            // Same control with the demo flag cleared and a new destination: 2 + 30 + 1 + 1 = 34.
            Assert.Equal(new[] { 34, 0 }, objForm.m_objSecondStepUsrCntrl.ConvertOlm(Path.Combine(m_strDir, "full")));
            MainFormTests.CloseWithoutPrompt(objForm);
        }

        [Fact]
        public void ReaderFindsFoldersAddressesTimesAndInlineAttachments()
        {
            ThreadParams objThread = new ThreadParams();
            objThread.m_strSourcePath = WriteOlm();
            Folder[] arrFolders = OLMReader.GetFolders(objThread).ToArray();
            // Folder paths start with a backslash and use backslashes.
            // Accounts/<account>/com.microsoft.__Messages maps to \Accounts\<account> and
            // Local/com.microsoft.__Messages to \Local. The order shown, accounts before local
            // folders, is part of the check.
            Assert.Equal(new[] { "\\Accounts\\a@a.test\\Inbox", "\\Accounts\\b@b.test\\Inbox", "\\Local\\Inbox", "\\Local\\Inbox\\Sub" }, arrFolders.Select(f => f.m_folderPath));
            Assert.Equal(new[] { "Inbox", "Inbox", "Inbox", "Sub" }, arrFolders.Select(f => f.m_strFolderName));
            Assert.Equal(OLMReader.READER_ID, arrFolders[1].m_objFolderID.m_objMailboxId.m_strReaderID);

            GetFolderItemsParams objItems = new GetFolderItemsParams();
            objItems.m_objThreadParam = objThread;
            // Index 2 is \Local\Inbox, whose first mail is Rich.
            objItems.m_objFolderId = arrFolders[2].m_objFolderID;
            Mail objMail = OLMReader.GetFolderItems(objItems).First();
            // To is rebuilt from the emailAddress elements. An entry with a name gives the quoted
            // name before the address in angle brackets, a bare address stays bare, and entries
            // are joined by comma and space.
            Assert.Equal("\"Ann Lee\" <ann@example.com>, bob@example.com", objMail.To);
            Assert.Equal(new DateTime(2026, 1, 5, 10, 30, 0, DateTimeKind.Utc), objMail.ReceivedDateTime);
            // DateTime equality compares ticks and ignores Kind, so the UTC kind needs its own
            // check.
            Assert.Equal(DateTimeKind.Utc, objMail.ReceivedDateTime.Kind);
            Assert.Equal("\\Local\\Inbox", objMail.m_strFolderPath);
            // m_ItemSize is in megabytes, as the writer tests treat 150 as over 100 MB. This mail
            // is a few hundred bytes, so it is above zero and far below 0.01.
            Assert.True(objMail.m_ItemSize > 0 && objMail.m_ItemSize < 0.01);

            GetAttachmentsFromIdsParams objAttach = new GetAttachmentsFromIdsParams();
            objAttach.m_objThreadParam = objThread;
            // The ids come from the mail, and the same ThreadParams supplies the archive path
            // again.
            objAttach.m_objAttachmentIds = objMail.m_objAttachmentIds;
            Attachment[] arrAttachments = OLMReader.GetAttachmentsFromIds(objAttach).ToArray();
            // report.txt is not hidden; image001.png, which has a content id, is.
            Assert.Equal(new[] { false, true }, arrAttachments.Select(a => a.Hidden));
            // The bytes are those of the zip entry that OPFAttachmentURL names.
            Assert.Equal("data", Encoding.UTF8.GetString(arrAttachments[0].AsArray));
        }

        [Fact]
        public void ClientRequestKeywordsKeepTheirValues()
        {
            // Pins each ClientRequest constant to its exact text, leading colon and mixed case
            // included.
            Assert.Equal(new[] { ":INDEX", ":ResetVariables", ":LoadDll", ":Search", ":CreateInstance", ":IsSearchObjectInstantiated",
                ":GetListOfFieldsForIndexing", ":GetDllNameAndCategoryFromXmlFile", ":PARAMS" },
                new[] { ClientRequest.INDEX, ClientRequest.RESET, ClientRequest.LOAD_DLL, ClientRequest.SEARCH, ClientRequest.CREATE,
                    ClientRequest.IS_INSTANTIATED, ClientRequest.GETLIST_OF_FIELDS, ClientRequest.GETLIST_FROM_XML, ClientRequest.PARAMS });
        }
    }
}
