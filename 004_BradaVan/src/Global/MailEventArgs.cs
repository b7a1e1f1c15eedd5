using System;

namespace BradaVan.Global
{
	/// <summary>Reports the progress or failure of sending a mail.</summary>
	public class MailEventArgs : EventArgs
	{
		public MailEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
