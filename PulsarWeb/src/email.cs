/*
 * Sends one email through System.Web.Mail's SmtpMail, using fields set on an instance or passed in
 * directly, and rate-limits sends from the same instance. send() goes through only when more than
 * 30 minutes have passed since the last recorded send, and i_send_email builds and delivers the
 * message, attaching each listed file path. A failure other than an HttpException also restarts
 * the 30-minute wait, while an HttpException does not.
 */
using System;
using System.Configuration;
using System.Web.Mail;

namespace PulsarWeb
{
    public class EMail
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first send() is never held back.
        /// </summary>
        private DateTime last_sending_time;

        private string _dest;
        private string _from;
        private string _subject;
        private string _body;
        private string[] _attachments;

        public string destination
        {
            get { return _dest; }
            set { _dest = value; }
        }

        public string from
        {
            get { return _from; }
            set { _from = value; }
        }

        public string subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string body
        {
            get { return _body; }
            set { _body = value; }
        }

        /// <summary>
        /// File paths attached to the message, one attachment per entry; null means no attachments.
        /// </summary>
        public string []textArray
        {
            get { return _attachments; }
            set { _attachments = value; }
        }

        // The relay host comes from the "smtp_server" application setting (the port is always 25).
        private string smtp_server = ConfigurationManager.AppSettings["smtp_server"] ?? "smtp.mailrelay.example";
        /// <summary>
        /// While both stay empty, i_send_email skips the CDO server and credential fields and
        /// relies on SmtpMail.SmtpServer alone.
        /// </summary>
        private string userName = "";
        private string password = "";

        /// <summary>
        /// Minutes that send() waits after the last recorded send before it sends again.
        /// </summary>
        private int inter_mail_min_time = 30;
        private int inter_mail_max_time = 1;

        public EMail()
        {
            last_sending_time = DateTime.MinValue;
        }

        public EMail(string dest, string from, string subject, string body, string[] attachments)
        {
            last_sending_time = DateTime.MinValue;
            this._dest = dest;
            this._from = from;
            this._subject = subject;
            this._body = body;
            this._attachments = attachments;
        }

        /// <summary>
        /// Returns false without trying while still inside the wait; otherwise it returns the
        /// result of i_send_email. Example: after a success at time T, every call until T plus 30
        /// minutes returns false.
        /// </summary>
        public bool send()
        {
            if(DateTime.Now.CompareTo(last_sending_time.AddMinutes(inter_mail_min_time))>0)
            {
                if (i_send_email(_dest, _from, _subject, _body, _attachments))
                {
                    last_sending_time = DateTime.Now;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a high-priority MailMessage and hands it to SmtpMail, returning true only if Send
        /// returned normally. An HttpException from sending returns false and leaves the wait
        /// alone, while any other exception returns false and sets last_sending_time, so send()
        /// holds off for 30 minutes.
        /// </summary>
        public bool i_send_email(string dest, string from, string subject, string body, string[] attachments)
        {
            try
            {
                // Create a new message and set the sender and receiver.
                int cdoClientAuth = 1;  //cdoAnonymous?NONE_AUTH: cdoBasic?BasicAuthentication:CDO.cdoNTLM
                int sendingMethod = 2;  //cdoSendUsingMethod (1 is outbox/pickup, 2 is external smpt)

                MailMessage message = new MailMessage();

                // The CDO fields carrying the server, port 25, send method and credentials are
                // added only when a user name is set.
                if (userName.Length > 0)
                {
                    // Store host, port, sendUsing,..., configuration settings in variables.
                    message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", smtp_server);
                    message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", 25);
                    message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", sendingMethod);
                    message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", cdoClientAuth);

                    message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", userName);
                    message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", password);
                }

                message.To = dest;
                message.From = from;

                message.Subject = subject;
                message.Body = body;

                if (attachments != null)
                {
                    foreach (string fileName in attachments)
                    {
                        MailAttachment attachment = new MailAttachment(fileName);
                        message.Attachments.Add(attachment);
                    }
                }
                message.Priority = MailPriority.High;

                try
                {
                    // SmtpServer is a static setting, so it applies to every SmtpMail send in the
                    // process.
                    SmtpMail.SmtpServer = smtp_server;
                    SmtpMail.Send(message);
                }
                catch (System.Web.HttpException)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                last_sending_time = DateTime.Now;
                return false;
            }

            return true;
        }
    }
}
