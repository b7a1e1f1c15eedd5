/*
 * Finds the client certificate that a site connection presents over TLS by searching the current
 * user's personal certificate store, and can sign text with a certificate's RSA key. The storage
 * mode set at construction decides the lookup. Crypto-store mode takes the first certificate with
 * a private key whose common name equals SSLClientCertName, and smart-card mode also requires
 * UseForSmartCardLogin to pass. SSLClientCertName must be set, directly or through HaveClientCert,
 * before GetClientCert, SetClientCertificates or the TLS callback can return a certificate. The
 * static AcceptedCAs prefix list narrows the certificate list that GetCryptoStoreCerts builds when
 * asked to restrict by CA.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.IO;

using System.Security.Cryptography;
using System.Runtime.InteropServices;
using BradaVan.Global.Crypto;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public class SiteCertProvider
    {
        /// <summary>
        /// The last two members are aliases: CSM_AppSubDir has value 0 like UseFileSystem, and
        /// RIOSLiteSites has value 1 like UseCryptoStore, so either name picks the same branch in
        /// GetClientCert.
        /// </summary>
        public enum CertStorageMode
        {
            UseFileSystem = 0,
            UseCryptoStore,
            RequireSmartCard,
            StorageDisabled,
            CSM_AppSubDir = UseFileSystem,
            RIOSLiteSites = UseCryptoStore
        }

        private System.Runtime.InteropServices.HandleRef winOSPromptParent = new HandleRef();
        public HandleRef OSPromptParentWindow
        {
            get { return winOSPromptParent; }
            set { winOSPromptParent = value; }
        }

        public SiteCertProvider(bradavan.rios.config.RIOSLiteSite s, CertStorageMode sm)
        {
            Site = s;
            StorageMode = sm;
        }

        /// <summary>
        /// Source tag for this class's log entries; the IP mismatch warning in the TLS callback
        /// logs under a different tag.
        /// </summary>
        string ls = "SiteCertProvider";

        /// <summary>
        /// Replaces any earlier collection rather than adding to it. The site's CA certificate,
        /// when present, goes in first, followed by the client certificate if the store lookup
        /// finds one, so the result holds zero, one or two certificates.
        /// </summary>
        public void SetClientCertificates()
        {
            ClientCertificates = new X509Certificate2Collection();
            if (Site.CACertData != null)
            {
                ClientCertificates.Add(new X509Certificate2(Site.CACertData));
            }
            X509Certificate2 lCert = GetClientCert();
            if (lCert != null)
            {
                ClientCertificates.Add(lCert);
            }
        }


        public bradavan.rios.config.RIOSLiteSite Site { get; set; }
        public CertStorageMode StorageMode { get; set; }

        public X509Certificate2Collection MyCertificates = new X509Certificate2Collection();

        /// <summary>
        /// Has the shape of a TLS local-certificate selection callback but ignores the offered
        /// local certificates and acceptable issuers and always answers from the store lookup. A
        /// mismatch between the configured site IP and the target host is only logged and never
        /// stops the certificate from being returned.
        /// </summary>
        public X509Certificate SSLClient_LocalCertCallback(Object sender, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
        {
            Global.Tools.Log.WriteDebug(ls, string.Format("SSLClient_LocalCertCallback searching for {0} certs in {1}.", targetHost,StorageMode));

            if (Site.siteIP.CompareTo(targetHost) != 0)
            {
                Global.Tools.Log.WriteWarning("RIOSSiteClient_Auth", string.Format("SSL IP mismatch config: {0}  callback: {1} (just a warning, will not cause verification failure.) ", Site.siteIP, targetHost));
            }

            X509Certificate lCert = GetClientCert();

            if (lCert != null)
            {
                Global.Tools.Log.WriteDebug(ls, "SSLClient_LocalCertCallback, Returning Cert : " + lCert.ToString());
                Global.Tools.Log.WriteDebug(ls, "SSLClient_LocalCertCallback, With Hash : " + lCert.GetCertHashString());
            }
            else
            {
                Global.Tools.Log.WriteDebug(ls, "SSLClient_LocalCertCallback, Returning null");
            }
            return lCert;
        }

        public X509Certificate2 GetClientCert()
        {
            X509Certificate2 rslt = null;

            // StorageDisabled, and any value not listed, matches no case, so the result stays
            // null.
            switch (StorageMode)
            {
                case CertStorageMode.UseFileSystem:
                    // Shows a modal box on every call in this mode, including each call from the
                    // TLS callback.
                    System.Windows.MessageBox.Show("FileSystem based certificated storage is no longer supported","Error");
                    return null;
                    case CertStorageMode.UseCryptoStore :
                    rslt = GetCryptoStoreClientCert(false);
                        break;
                case CertStorageMode.RequireSmartCard:
                    rslt = GetCryptoStoreClientCert(true);
                    break;
            }
            return rslt;
        }

        /// <summary>
        /// Returns the first store certificate, in enumeration order, that has a private key,
        /// passes the smart-card test when RequireSC is true, and has a common name exactly equal
        /// to SSLClientCertName. When the name is null, or no certificate matches, the result is
        /// null, and any exception is logged and also yields null.
        /// </summary>
        internal X509Certificate2 GetCryptoStoreClientCert(bool RequireSC)
        {

            X509Certificate2Collection _coll = new X509Certificate2Collection();
            try
            {
                X509Store my = new X509Store(StoreName.My, StoreLocation.CurrentUser);

                my.Open(OpenFlags.ReadOnly);


                X509Certificate2Enumerator enums = my.Certificates.GetEnumerator();

                while (enums.MoveNext())
                {
                    var X509Cert = enums.Current;
                    string cnName = ExtractCommonName(X509Cert);

                    if (X509Cert.HasPrivateKey == false)
                    {
                        Global.Tools.Log.WriteDebug(ls, string.Format("Ignoring Cert without a PrivateKey - Cert : {0}", cnName));
                        continue;
                    }

                    _coll.Add(X509Cert);
                    // In smart-card mode, certificates that fail UseForSmartCardLogin are skipped
                    // before the name comparison, so a matching name on a non-smart-card
                    // certificate is not returned.
                    if (RequireSC)
                    {
                        if (X509Cert.UseForSmartCardLogin()==false)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        Global.Tools.Log.WriteDebug(ls, string.Format("CAPI Store Cert: {0}", cnName));
                    }


                    // Ordinal, case-sensitive comparison of the extracted common name; for
                    // example, a subject "CN=site01, O=Example" matches only the name "site01".
                    if (cnName == SSLClientCertName)
                        return X509Cert;
                }
                return null;
            }
            catch (Exception e)
            {
                Global.Tools.Log.WriteDebug(ls, e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Lists every store certificate that has a private key and the DigitalSignature key usage.
        /// In smart-card mode it also requires UseForSmartCardLogin, and with RestrictCA it
        /// requires CheckClientCert to pass. If an exception occurs partway through, the
        /// certificates gathered so far are returned instead of an empty list.
        /// </summary>
        internal X509Certificate2Collection GetCryptoStoreCerts(bool RestrictCA)
        {
            X509Certificate2Collection _coll = new X509Certificate2Collection();

            X509Certificate2 cert = null;

            try
            {
                X509Store my = new X509Store(StoreName.My, StoreLocation.CurrentUser);

                my.Open(OpenFlags.ReadOnly);
                X509Certificate2Enumerator enums = my.Certificates.GetEnumerator();

                while (enums.MoveNext())
                {
                    var X509Cert = enums.Current;
                    cert = X509Cert;
                    string cnName = ExtractCommonName(X509Cert);
                    Global.Tools.Log.WriteDebug(ls, string.Format("Checking Cert: {0}", cnName));
                    if (X509Cert.HasPrivateKey == false)
                    {
                        Global.Tools.Log.WriteDebug(ls, string.Format("Ignoring Cert without a PrivateKey - Cert : {0}", cnName));
                        continue;
                    }

                    X509KeyUsageFlags KU = X509Cert.GetKeyUsageFlags();
                    if (KU.HasFlag(X509KeyUsageFlags.DigitalSignature) == true)
                    {
                        if (StorageMode == CertStorageMode.RequireSmartCard && !cert.UseForSmartCardLogin())
                                continue;
                        // With RestrictCA the certificate is added only when its chain contains an
                        // accepted CA, and the continue skips the unconditional add below.
                        if (RestrictCA)
                        {
                            if (CheckClientCert(X509Cert))
                                _coll.Add(X509Cert);
                            continue;
                        }
                        Global.Tools.Log.WriteDebug(ls, string.Format("CAPI Store Cert: {0}", cnName));
                        _coll.Add(X509Cert);
                    }
                }

                return _coll;
            }
            catch (Exception ex)
            {
                Global.Tools.Log.WriteException(ls, ex);
            }
            return _coll;
        }

        /// <summary>
        /// Returns false when no prefixes are configured. The name passed in is upper-cased by the
        /// caller while the prefixes are used as given, so only upper-case prefixes can match:
        /// prefix "ROOT CA" accepts CN "Root CA 2" because "ROOT CA 2" starts with it.
        /// </summary>
        private bool IsAcceptableCA(string caName)
        {
            if (AcceptedCAs == null)
                return false;
            foreach (string ca in AcceptedCAs)
            {
                if (caName.StartsWith(ca))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the chain without revocation checks and without checking the result of Build,
        /// then walks the elements from the leaf toward the root. The method returns true as soon
        /// as an element with the KeyCertSign usage has an upper-cased common name accepted by
        /// IsAcceptableCA, and false if none does.
        /// </summary>
        public bool CheckClientCert(X509Certificate2 cert)
        {
            X509Chain ch = new X509Chain();
            ch.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

            ch.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreCtlNotTimeValid | X509VerificationFlags.IgnoreEndRevocationUnknown | X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
            ch.Build(cert);
            bool CA_bad = false;
            for (int i = 0; i < ch.ChainElements.Count; i++)
            {
                X509ChainElement el = ch.ChainElements[i];
                string msg = string.Format("     Chain[{0}] = {1} ", i, el.Certificate.SubjectName.Name);
                Global.Tools.Log.WriteDebug(ls, msg);
                X509KeyUsageFlags KU = el.Certificate.GetKeyUsageFlags();
                if (KU.HasFlag(X509KeyUsageFlags.KeyCertSign))
                {
                    string cnName = ExtractCommonName(el.Certificate);

                    CA_bad = IsAcceptableCA(cnName.ToUpper());
                    if (CA_bad)
                        break;
                }
            }
            return CA_bad;
        }

        /// <summary>
        /// Splits the subject on commas and returns the text after the first "CN=" token. When
        /// there is no such token it returns the whole subject. A comma inside a value also splits
        /// it, so "CN=a,b, O=x" yields "a".
        /// </summary>
        public static string ExtractCommonName(X509Certificate2 cert)
        {
            string[] Names = cert.SubjectName.Name.Split(',');
            foreach (string tok in Names)
            {
                string P = tok.Trim();
                if (P.StartsWith("CN=") == true)
                {
                    return P.Remove(0, 3);
                }
            }
            return cert.SubjectName.Name;
        }

        /// <summary>
        /// Same parsing as the certificate overload, applied to a distinguished-name string.
        /// </summary>
        public static string ExtractCommonName(string CNName)
        {
            string[] Names = CNName.Split(',');
            foreach (string tok in Names)
            {
                string P = tok.Trim();
                if (P.StartsWith("CN=") == true)
                {
                    return P.Remove(0, 3);
                }
            }
            return CNName;
        }

        public X509Certificate2Collection ClientCertificates { get; set; }
        /// <summary>
        /// Static, so one list is shared by every provider instance; null means no CA is accepted.
        /// </summary>
        public static string[] AcceptedCAs { get; set; }

        private string mSslClientCertName;
        public string SSLClientCertName
        {
            get
            {
                return mSslClientCertName;
            }
            set
            {
                mSslClientCertName = value;
            }
        }

        /// <summary>
        /// Unrestricted list: no AcceptedCAs filtering is applied.
        /// </summary>
        public X509CertificateCollection GetClientCertificates()
        {
            return GetCryptoStoreCerts(false);
        }

        /// <summary>
        /// Should be used to select a certificate that will be used for websocket authentication.
        /// </summary>
        /// <param name="clientCert">
        /// Certificate to select.
        /// </param>
        public bool HaveClientCert(string clientCert)
        {
            X509Certificate2 rslt = null;

            if (StorageMode == CertStorageMode.UseFileSystem)
            { return false; }

            // Stores the requested name as a side effect, so later calls to GetClientCert,
            // SetClientCertificates and the TLS callback search for this certificate.
            SSLClientCertName = clientCert;
            rslt = GetCryptoStoreClientCert(StorageMode == CertStorageMode.RequireSmartCard);

            return rslt != null;
        }


        internal byte[] SignString(X509Certificate2 c, string p)
        {
            try
            {
                RSA csp = c.GetRSAPrivateKey();

                // The signature covers the bytes produced by Encoding.Default, so a verifier must
                // encode the same text with the same encoding to get matching bytes.
                MemoryStream stream = new MemoryStream(System.Text.Encoding.Default.GetBytes(p));

                HashAlgorithm ha = HashAlgorithm.Create("System.Security.Cryptography.SHA256");

                // Any failure yields null. This includes a private key that is not RSA, because
                // no RSA key is returned and the call then throws.
                return csp.SignData(stream, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (Exception ex)
            {
                Global.Tools.Log.WriteException("SignString", ex);
            } return null;
        }
    }
}
