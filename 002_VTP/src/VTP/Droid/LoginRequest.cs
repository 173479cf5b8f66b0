namespace VTP.Droid
{
    /// <summary>
    /// Signs in with Username and Password, or with SocialID and Email. Declared here so that
    /// IdentityModel.OidcClient's LoginRequest does not clash with it in VTP.Droid code.
    /// </summary>
    public class LoginRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string SocialID { get; set; }
        public string BrowserType { get; set; }
        public string ClientIP { get; set; }
        public string MachineName { get; set; }
        public string OperatingSystem { get; set; }
    }
}
