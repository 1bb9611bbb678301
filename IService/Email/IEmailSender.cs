/*
 * Declares asynchronous email sending to one address or a list of addresses, with optional
 * attachments.
 */
using System.Net.Mail;

namespace IService.Email
{
    public interface IEmailSender
    {
        Task SendEmailAsync(string email, string subject, string message, List<Attachment>? attachments = null);
        Task SendEmailAsync(List<string> email, string subject, string message, List<Attachment>? attachments = null);
    }
}
