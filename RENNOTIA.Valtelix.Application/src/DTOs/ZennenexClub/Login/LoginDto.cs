namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Login
{
    /// <summary>
    /// Credentials for the loyalty club; the returned token is what the other requests carry as
    /// ZennenexToken.
    /// </summary>
    public class LoginDto
    {
        public string CustomerId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class LoginResultDto
    {
        public string Token { get; set; }
    }
}
