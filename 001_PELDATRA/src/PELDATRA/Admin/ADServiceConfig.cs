namespace PELDATRA.Admin
{
    /// <summary>
    /// Where and as whom the LDAP / Active Directory server is queried.
    /// </summary>
    public class ADServiceConfig
    {
        public string Domain { get; set; }
        public string IPAddress { get; set; }
        public string RootDN { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
