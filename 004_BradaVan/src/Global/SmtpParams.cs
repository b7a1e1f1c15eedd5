namespace BradaVan.Global
{
	/// <summary>The settings for sending mail through an SMTP server.</summary>
	public class SmtpParams
	{
		public string ServerName { get; set; }
		public int ServerPort { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
		public bool IsSslEnable { get; set; }
		public string Sender { get; set; }
	}
}
