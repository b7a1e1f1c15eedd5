using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVan.Common.Visual.PrintScreen;
using BradaVan.Global;
using BradaVan.Global.Help;
using Xunit;

namespace RIOS.Tests
{
    public class PrintScreenTests
    {
        /// <summary>A loopback mail server that says yes to everything and returns what it got.</summary>
        static Task<string> Smtp(TcpListener listener)
        {
            return Task.Run(() =>
            {
                using (var tcp = listener.AcceptTcpClient())
                {
                    tcp.ReceiveTimeout = 3000;
                    var reader = new StreamReader(tcp.GetStream(), Encoding.ASCII);
                    var writer = new StreamWriter(tcp.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 mail");
                    var mail = new StringBuilder();
                    string line;
                    while ((line = reader.ReadLine()) != null && line != "QUIT")
                    {
                        mail.Append(line).Append('\n');
                        if (line == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".")
                                mail.Append(line).Append('\n');
                        }
                        writer.WriteLine("250 ok");
                    }
                    writer.WriteLine("221 bye");
                    return mail.ToString();
                }
            });
        }

        [Fact]
        public void ScreenPrintMailsTheCaptureToTheAddressTypedIn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = Smtp(listener);
            var smtp = new SmtpParams { ServerName = "127.0.0.1", ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port, Sender = "map@example.com" };
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (form == null)
                    return;
                timer.Stop();
                var controls = form.Controls[0].Controls;
                controls[0].Text = "dispatch@example.com";
                ((Button)controls[1]).PerformClick();
            };
            timer.Start();
            try
            {
                using (var capture = new Bitmap(4, 3))
                    new SyPrinter(new NullHelpLauncher(), smtp).HandleScreenPrint(capture);
            }
            finally
            {
                timer.Dispose();
                listener.Stop();
            }
            Assert.True(server.Wait(3000));
            Assert.Contains("MAIL FROM:<map@example.com>\nRCPT TO:<dispatch@example.com>\nDATA\n", server.Result);
            Assert.Contains("content-type: image/png; name=capture.png", server.Result, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
