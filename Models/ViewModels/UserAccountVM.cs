/*
 * Holds a user name and password as plain settable strings.
 */
namespace Models.ViewModels
{
    public class UserAccountVM
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
