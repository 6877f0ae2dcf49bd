/*
 * Login outcomes numbered from one: Locked to Error are 2 to 7, and Failed is 9.
 */
namespace Qualero.LineGene.Models
{
    public enum UserLoginResults
    {
        Success = 1,
        Locked,
        Disabled,
        UsernameWrong,
        PasswordWrong,
        Denied,
        Error,
        Failed = 9
    }
}
