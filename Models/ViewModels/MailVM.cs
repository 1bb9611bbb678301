/*
 * Holds a single email address string with no format checking applied.
 */
namespace Models.ViewModels
{
    public class MailVM
    {
        public string Email { get; set; }
    }
}
