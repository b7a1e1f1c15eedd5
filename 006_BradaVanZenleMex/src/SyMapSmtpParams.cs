/*
 * Holds SMTP settings for the map component and converts them to and from SmtpParams, mapping
 * Server to ServerName, Port to ServerPort and Pass to Password. The six connection values pass
 * both ways through GetGlobalSmtpParamsObj and SetFromGlobalSmtpParamsObj, but HideSmtpSetter does
 * not. Clone copies all seven values through the copy constructor.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BradaVan.Global;

namespace BradaVan.ZenleMex
{
    public class SyMapSmtpParams
    {
        private string _server = string.Empty;
        [XmlElement(ElementName = "Server", IsNullable = false)]
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Port stays 0 until set, and no code here checks its range.
        /// </summary>
        private int _port;
        [XmlElement(ElementName = "Port", IsNullable = false)]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _user = string.Empty;
        [XmlElement(ElementName = "User", IsNullable = false)]
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _pass = string.Empty;
        [XmlElement(ElementName = "Pass", IsNullable = false)]
        public string Pass
        {
            get { return _pass; }
            set { _pass = value; }
        }

        private bool _isSslEnable;
        [XmlElement(ElementName = "IsSslEnable", IsNullable = false)]
        public bool IsSslEnable
        {
            get { return _isSslEnable; }
            set { _isSslEnable = value; }
        }

        private string _sender = string.Empty;
        [XmlElement(ElementName = "Sender", IsNullable = false)]
        public string Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this flag out of XmlSerializer output. Of the shown methods, only the
        /// copy constructor carries it over.
        /// </summary>
        [OptionalField]
        [XmlIgnore]
        public bool HideSmtpSetter;

        public SyMapSmtpParams()
        {
        }

        public SyMapSmtpParams(string server, int port, string user, string pass, bool ssl, string sender)
        {
            Server = server;
            Port = port;
            User = user;
            Pass = pass;
            IsSslEnable = ssl;
            Sender = sender;
        }

        /// <summary>
        /// Chains to the six-value constructor and then copies HideSmtpSetter, which that
        /// constructor does not take.
        /// </summary>
        public SyMapSmtpParams(SyMapSmtpParams toCopy) :
            this(toCopy.Server, toCopy.Port, toCopy.User, toCopy.Pass, toCopy.IsSslEnable, toCopy.Sender)
        {
            this.HideSmtpSetter = toCopy.HideSmtpSetter;
        }

        public SyMapSmtpParams Clone()
        {
            return new SyMapSmtpParams(this);
        }

        /// <summary>
        /// Overwrites all six connection values and leaves HideSmtpSetter unchanged; smtpParams
        /// must not be null.
        /// </summary>
        public void SetFromGlobalSmtpParamsObj(SmtpParams smtpParams)
        {
            Server = smtpParams.ServerName;
            Port = smtpParams.ServerPort;
            User = smtpParams.User;
            Pass = smtpParams.Password;
            IsSslEnable = smtpParams.IsSslEnable;
            Sender = smtpParams.Sender;
        }

        /// <summary>
        /// Returns a new object on each call, so changing it does not affect this one.
        /// </summary>
        public SmtpParams GetGlobalSmtpParamsObj()
        {
            return new SmtpParams()
            {
                ServerName = this.Server,
                ServerPort = this.Port,
                User = this.User,
                Password = this.Pass,
                IsSslEnable = this.IsSslEnable,
                Sender = this.Sender
            };
        }
    }
}
