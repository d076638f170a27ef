// Stand-in for Chilkat's Email class, which no package registry serves: only the members that
// TORTEZA.MboxWriter calls, handing the MIME work to MimeKit.
using System;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;

namespace Chilkat
{
    /// <summary>
    /// Keeps a MimeKit message and a BodyBuilder. The builder collects text and HTML bodies,
    /// attachments and inline files until LoadEml replaces the message and sets the builder to
    /// null. Each GetMime call moves the builder's body into the message and writes the whole
    /// message with CRLF line ends. After a load, setting a body only rewrites the first
    /// non-attachment text part of the matching kind, and adds none when there is none.
    /// </summary>
    public class Email : IDisposable
    {
        private MimeMessage m_message = new MimeMessage();
        // Composes the body of a new message; null once an .eml is loaded, which keeps its own parts.
        private BodyBuilder m_builder = new BodyBuilder();

        public string LastErrorText { get; private set; } = "";

        public string Subject
        {
            get { return m_message.Subject; }
            set { m_message.Subject = value; }
        }

        public string FromAddress
        {
            get { return m_message.From.Mailboxes.Select(m => m.Address).FirstOrDefault() ?? ""; }
            set { m_message.From.Clear(); m_message.From.Add(new MailboxAddress("", value)); }
        }

        public DateTime LocalDate
        {
            get { return m_message.Date.LocalDateTime; }
            set { m_message.Date = new DateTimeOffset(value); }
        }

        public DateTime EmailDate
        {
            set { LocalDate = value; }
        }

        public string Body
        {
            get { return (m_builder != null ? m_builder.TextBody : m_message.TextBody) ?? ""; }
            set { SetText(false, value); }
        }

        public bool AddMultipleTo(string p_strList)
        {
            m_message.To.AddRange(InternetAddressList.Parse(p_strList));
            return true;
        }

        public bool AddMultipleCC(string p_strList)
        {
            m_message.Cc.AddRange(InternetAddressList.Parse(p_strList));
            return true;
        }

        public bool AddMultipleBcc(string p_strList)
        {
            m_message.Bcc.AddRange(InternetAddressList.Parse(p_strList));
            return true;
        }

        public bool HasHtmlBody()
        {
            return !string.IsNullOrEmpty(GetHtmlBody());
        }

        public string GetHtmlBody()
        {
            return (m_builder != null ? m_builder.HtmlBody : m_message.HtmlBody) ?? "";
        }

        public void SetHtmlBody(string p_strHtml)
        {
            SetText(true, p_strHtml);
        }

        public bool AddFileAttachment(string p_strPath)
        {
            m_builder.Attachments.Add(p_strPath);
            return true;
        }

        /// <summary>
        /// Adds a file that the HTML body shows inline and returns its content id.
        /// </summary>
        public string AddRelatedFile(string p_strPath)
        {
            MimeEntity objResource = m_builder.LinkedResources.Add(p_strPath);
            objResource.ContentId = MimeUtils.GenerateMessageId();
            return objResource.ContentId;
        }

        public bool LoadEml(string p_strPath)
        {
            try
            {
                m_message = MimeMessage.Load(p_strPath);
                m_builder = null;
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the whole message as it stands, with CRLF line ends.
        /// </summary>
        public string GetMime()
        {
            if (m_builder != null)
                m_message.Body = m_builder.ToMessageBody();
            FormatOptions objOptions = FormatOptions.Default.Clone();
            objOptions.NewLineFormat = NewLineFormat.Dos;
            using (MemoryStream objStream = new MemoryStream())
            {
                m_message.WriteTo(objOptions, objStream);
                return System.Text.Encoding.UTF8.GetString(objStream.ToArray());
            }
        }

        public void Dispose()
        {
            m_message.Dispose();
        }

        private void SetText(bool p_bHtml, string p_strText)
        {
            if (m_builder != null)
            {
                if (p_bHtml)
                    m_builder.HtmlBody = p_strText;
                else
                    m_builder.TextBody = p_strText;
                return;
            }
            TextPart objPart = m_message.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment && (p_bHtml ? p.IsHtml : p.IsPlain));
            if (objPart != null)
                objPart.Text = p_strText;
        }
    }
}
