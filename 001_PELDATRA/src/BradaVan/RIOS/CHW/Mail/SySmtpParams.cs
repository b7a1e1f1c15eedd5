/*
 * Holds SMTP server settings and converts them to and from XML with DataContractSerializer, and to
 * and from the shared BradaVan.Global.SmtpParams object. The six DataMember properties (server,
 * port, user, password, SSL flag, sender) are what gets written and read. Title and HideSmtpSetter
 * are excluded from both XML serializers and live only in memory. DeSerialize never throws and
 * falls back to a default instance, which SySmtpParamsHelper relies on when loading the settings
 * file.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace BradaVan.RIOS.CHW.Mail
{
	/// <summary>
	/// IsReference=true makes the serializer emit object identity attributes, so shared references
	/// survive a round trip.
	/// </summary>
	[DataContract(IsReference=true)]
	[Serializable]
	public class SySmtpParams
	{
		private int _port;

		private bool _isSslEnable;

		/// <summary>
		/// These initializers give constructed instances empty strings. DataContractSerializer
		/// creates instances without running constructors or initializers, so a member missing from
		/// the XML comes back null, not empty.
		/// </summary>
		private string _server = string.Empty;

		private string _user = string.Empty;

		private string _pass = string.Empty;

		private string _sender = string.Empty;

		/// <summary>
		/// Title is neither serialized nor copied by the copy constructor, so clones get this
		/// default text and deserialized instances get null.
		/// </summary>
		[OptionalField]
		[System.Xml.Serialization.XmlIgnore]
		[IgnoreDataMember]
		public string Title = "Smtp Settings For Maps";

		[OptionalField]
		[System.Xml.Serialization.XmlIgnore]
		[IgnoreDataMember]
		public bool HideSmtpSetter;

		/// <summary>
		/// The XmlElement attributes only affect XmlSerializer; the DataContractSerializer used
		/// below takes element names from the property names, which match here.
		/// </summary>
		[System.Xml.Serialization.XmlElement(ElementName="Server", IsNullable=false)]
		[DataMember]
		public string Server
		{
			get
			{
				return _server;
			}
			set
			{
				_server = value;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName="Port", IsNullable=false)]
		[DataMember]
		public int Port
		{
			get
			{
				return _port;
			}
			set
			{
				_port = value;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName="User", IsNullable=false)]
		[DataMember]
		public string User
		{
			get
			{
				return _user;
			}
			set
			{
				_user = value;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName="Pass", IsNullable=false)]
		[DataMember]
		public string Pass
		{
			get
			{
				return _pass;
			}
			set
			{
				_pass = value;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName="IsSslEnable", IsNullable=false)]
		[DataMember]
		public bool IsSslEnable
		{
			get
			{
				return _isSslEnable;
			}
			set
			{
				_isSslEnable = value;
			}
		}

		[System.Xml.Serialization.XmlElement(ElementName="Sender", IsNullable=false)]
		[DataMember]
		public string Sender
		{
			get
			{
				return _sender;
			}
			set
			{
				_sender = value;
			}
		}

		public SySmtpParams()
		{
		}

		public SySmtpParams(string server, int port, string user, string pass, bool ssl, string sender)
		{
			Server = server;
			Port = port;
			User = user;
			Pass = pass;
			IsSslEnable = ssl;
			Sender = sender;
		}

		/// <summary>
		/// HideSmtpSetter is copied explicitly because the six-argument constructor does not set
		/// it.
		/// </summary>
		public SySmtpParams(SySmtpParams toCopy)
			: this(toCopy.Server, toCopy.Port, toCopy.User, toCopy.Pass, toCopy.IsSslEnable, toCopy.Sender)
		{
			HideSmtpSetter = toCopy.HideSmtpSetter;
		}

		public SySmtpParams Clone()
		{
			return new SySmtpParams(this);
		}

		/// <summary>
		/// Copies field by field from the shared settings object; a null argument throws
		/// NullReferenceException.
		/// </summary>
		public void SetFromGlobalSmtpParamsObj(BradaVan.Global.SmtpParams smtpParams)
		{
			Server = smtpParams.ServerName;
			Port = smtpParams.ServerPort;
			User = smtpParams.User;
			Pass = smtpParams.Password;
			IsSslEnable = smtpParams.IsSslEnable;
			Sender = smtpParams.Sender;
		}

		/// <summary>
		/// Inverse of SetFromGlobalSmtpParamsObj; Title and HideSmtpSetter have no counterpart and
		/// are dropped.
		/// </summary>
		public BradaVan.Global.SmtpParams GetGlobalSmtpParamsObj()
		{
			return new BradaVan.Global.SmtpParams
			{
				ServerName = Server,
				ServerPort = Port,
				User = User,
				Password = Pass,
				IsSslEnable = IsSslEnable,
				Sender = Sender
			};
		}

		public static SySmtpParams DeSerialize(string xmlData)
		{
			try
			{
				System.Runtime.Serialization.DataContractSerializer dataContractSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(SySmtpParams));
				using (StringReader stringReader = new StringReader(xmlData))
				{
					using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
					{
						// With DTDs prohibited and no resolver, XML containing a DTD is rejected
						// and no external resource is fetched while reading.
						xmlReader.DtdProcessing = DtdProcessing.Prohibit;
						xmlReader.XmlResolver = null;
						return (SySmtpParams)dataContractSerializer.ReadObject(xmlReader);
					}
				}
			}
			catch (Exception ex)
			{
				BradaVan.Global.Tools.Log.WriteException("SySmtpParams", ex);
			}
			// Any read failure, such as malformed XML or a different root type, is logged and
			// replaced by a default instance with empty strings, port 0 and SSL off.
			return new SySmtpParams();
		}

		/// <summary>
		/// Unlike DeSerialize, this method lets errors propagate to the caller.
		/// </summary>
		public static string Serialize(SySmtpParams sySmtpParams)
		{
			System.Runtime.Serialization.DataContractSerializer dataContractSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(SySmtpParams));
			using (StringWriter stringWriter = new StringWriter())
			{
				using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
				{
					dataContractSerializer.WriteObject(xmlWriter, sySmtpParams);
					return stringWriter.ToString();
				}
			}
		}
	}
}
