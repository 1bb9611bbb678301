/*
 * Sends one HTML message over SMTP, using the host, port and sender address read from the Smtp
 * configuration section. The single-recipient overload wraps its address in a list and passes it
 * to the list overload, so both build the same message. Every address goes into To and any
 * attachments are added. One SendMailAsync call then delivers it to all recipients.
 */
using IService.Email;
using Microsoft.Extensions.Configuration;
using NLog;
using System.Net.Mail;

namespace Service.Email
{
    /// <summary>
    /// 寄送 HTML 信件，SMTP 主機、埠號與寄件者取自設定 Smtp
    /// </summary>
    public class EmailSender : BaseService, IEmailSender
    {
        public EmailSender(LogEventInfo logEventInfo, IConfiguration configuration) : base(logEventInfo, configuration)
        {

        }

        /// <summary>
        /// 寄信給一個收件者
        /// </summary>
        public Task SendEmailAsync(string email, string subject, string message, List<Attachment>? attachments = null)
        {
            return SendEmailAsync(new List<string>() { email }, subject, message, attachments);
        }

        /// <summary>
        /// 寄一封信給所有收件者
        /// </summary>
        public async Task SendEmailAsync(List<string> email, string subject, string message, List<Attachment>? attachments = null)
        {
            // The section is read on every call, so values reloaded into the configuration apply
            // from the next send.
            var smtp = _config.GetSection("Smtp");

            using var client = new SmtpClient(smtp.GetValue<string>("Host"), smtp.GetValue<int>("Port"));
            using var mail = new MailMessage()
            {
                From = new MailAddress(smtp.GetValue<string>("From")),
                Subject = subject,
                Body = message,
                IsBodyHtml = true,
            };

            email.ForEach(mail.To.Add);
            attachments?.ForEach(mail.Attachments.Add);

            await client.SendMailAsync(mail);
        }
    }
}
