using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using BradaVan.Global;
using BradaVan.Global.Help;

namespace BradaVan.Common.Visual.PrintScreen
{
	/// <summary>
	/// Prints a screen capture, or mails it as a PNG attachment through the given SMTP server.
	/// </summary>
	public class SyPrinter
	{
		private readonly IHelpLauncher _helpLauncher;
		private readonly SmtpParams _smtpParams;

		public SyPrinter(IHelpLauncher helpLauncher, SmtpParams smtpParams)
		{
			_helpLauncher = helpLauncher;
			_smtpParams = smtpParams;
		}

		/// <summary>
		/// Asks whether to print the capture or mail it to the address typed in; mail is offered
		/// only when an SMTP server is set.
		/// </summary>
		public void HandleScreenPrint(Bitmap capture)
		{
			var canMail = !string.IsNullOrEmpty(_smtpParams?.ServerName);
			var to = new TextBox { Width = 200, Enabled = canMail };
			var mail = new Button { Text = "E-mail", DialogResult = DialogResult.Yes, Enabled = canMail };
			var print = new Button { Text = "Print", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var panel = new FlowLayoutPanel { AutoSize = true };
			panel.Controls.AddRange(new Control[] { to, mail, print, cancel });
			using (var form = new Form { Text = "Print Screen", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false,
				MinimizeBox = false, HelpButton = true, AutoSize = true, StartPosition = FormStartPosition.CenterParent, CancelButton = cancel })
			{
				form.Controls.Add(panel);
				form.HelpRequested += (s, e) => { _helpLauncher.ShowHelp(); e.Handled = true; };
				var choice = form.ShowDialog();
				if (choice == DialogResult.OK)
					Print(capture);
				else if (choice == DialogResult.Yes)
					Mail(capture, to.Text);
			}
		}

		/// <summary>
		/// One page, turned to the capture's shape, with the capture scaled to the margins.
		/// </summary>
		private static void Print(Bitmap capture)
		{
			using (var document = new PrintDocument())
			using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				document.DefaultPageSettings.Landscape = capture.Width > capture.Height;
				document.PrintPage += (s, e) =>
				{
					var m = e.MarginBounds;
					var scale = Math.Min((float)m.Width / capture.Width, (float)m.Height / capture.Height);
					e.Graphics.DrawImage(capture, m.X, m.Y, capture.Width * scale, capture.Height * scale);
				};
				document.Print();
			}
		}

		/// <summary>
		/// Logs on only when a user is set.
		/// </summary>
		private void Mail(Bitmap capture, string to)
		{
			using (var png = new MemoryStream())
			using (var message = new MailMessage(_smtpParams.Sender, to, "Screen capture", "The screen capture is attached."))
			using (var client = new SmtpClient(_smtpParams.ServerName, _smtpParams.ServerPort) { EnableSsl = _smtpParams.IsSslEnable })
			{
				capture.Save(png, ImageFormat.Png);
				png.Position = 0;
				message.Attachments.Add(new Attachment(png, "capture.png", "image/png"));
				if (!string.IsNullOrEmpty(_smtpParams.User))
					client.Credentials = new NetworkCredential(_smtpParams.User, _smtpParams.Password);
				client.Send(message);
			}
		}
	}
}
