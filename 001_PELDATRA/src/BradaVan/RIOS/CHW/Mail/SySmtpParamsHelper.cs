/*
 * Loads and saves the SMTP settings in SmtpSettingsFileName, a relative path resolved against the
 * current directory. A missing file or invalid XML yields default settings.
 */
using System.IO;

namespace BradaVan.RIOS.CHW.Mail
{
	public class SySmtpParamsHelper
	{
		public static string SmtpSettingsFileName = "SmtpSettings.xml";

		public static SySmtpParams Get()
		{
			if (File.Exists(SmtpSettingsFileName))
			{
				return SySmtpParams.DeSerialize(File.ReadAllText(SmtpSettingsFileName));
			}
			return new SySmtpParams();
		}

		public static void Set(SySmtpParams sySmtpParams)
		{
			// Overwrites the whole file; serialization and IO errors propagate.
			File.WriteAllText(SmtpSettingsFileName, SySmtpParams.Serialize(sySmtpParams));
		}
	}
}
