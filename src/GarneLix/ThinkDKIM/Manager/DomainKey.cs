/*
 * Manages the DKIM signing settings of one domain, stored as a subkey under the DomainKeys
 * registry key. Its certificate is kept in a registry-backed certificate store and found by the
 * thumbprint saved in that subkey. Property setters write straight to the registry and set
 * Core.RequiresIISRestart when a value changes. PublicKey wraps the certificate's raw key in an
 * ASN.1 structure and Base64-encodes it, and Test compares that string with the p= tag of the DNS
 * TXT record at selector._domainkey.domain. Renewing, importing and deleting go through
 * DeleteCertificate, which removes a certificate from the store only when no other domain uses it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Text;
using Heijden.DNS;
using Microsoft.Win32;
using GarneLix.ThinkDKIM.Manager.Cryptography;

namespace GarneLix.ThinkDKIM.Manager
{
    // https://msdn.microsoft.com/en-us/library/windows/desktop/aa382379(v=vs.85).aspx

    public class DomainKey : IDisposable
    {
        private const string REGISTRY_VALUE_SELECTOR = "Selector";
        private const string REGISTRY_VALUE_ENABLED = "Enabled";
        private const string REGISTRY_VALUE_CERTIFICATE = "Certificate";
        private const string REGISTRY_VALUE_EXCLUDE_HEADERS = "ExcludeHeaders";

        /// <summary>
        /// Registry location of the certificate store shared by all domains, so one certificate may
        /// serve several domains.
        /// </summary>
        private const string REGISTRY_STORE_KEY = Core.REGISTRY_ROOT_KEY + "\\CertificateStore";

        // https://www.itu.int/ITU-T/formal-language/itu-t/x/x690/2008/

        private const byte ASN_INTEGER = 2;
        private const byte ASN_SEQUENCE = 48;
        private const byte ASN_BIT_STRING = 3;
        private const byte ASN_OCTET_STRING = 4;
        private const byte ASN_OBJECT_IDENTIFIER = 6;

        // Byte to represent RSA certificate public key OID within the public key export ASN.1 structure, preceeding the value encoding the key size
        private static byte[] RSA_OID = { ASN_OBJECT_IDENTIFIER, 9, 42, 134, 72, 134, 247, 13, 1, 1, 1, 5, 0 };

        /// <summary>
        /// Opened writable in the constructor and held until Dispose or Delete; every setter writes
        /// through it.
        /// </summary>
        private RegistryKey _registryKey;
        private X509Certificate2 _certificate;
        private List<string> _excludeHeaders;

        /// <summary>
        /// Throws when Core.DomainKeys already holds the domain under a case-insensitive
        /// comparison, so Core.Init must have created the collection first. The subkey is opened
        /// for writing or created if missing.
        /// </summary>
        public DomainKey(string domain)
        {
            if (Core.DomainKeys.Contains(domain))
                throw new Exception("Domain already exists");

            Domain = domain;

            string keyName = Core.REGISTRY_DOMAINKEYS_KEY + "\\" + domain;

            _registryKey = Registry.LocalMachine.OpenSubKey(keyName, true);
            if (_registryKey == null)
                _registryKey = Registry.LocalMachine.CreateSubKey(keyName);

            using (X509RegistryStore registryStore = new X509RegistryStore(RegistryNative.HKEY_LOCAL_MACHINE, REGISTRY_STORE_KEY))
            {
                registryStore.Open();

                byte[] thumbprintBin = (byte[])_registryKey.GetValue(REGISTRY_VALUE_CERTIFICATE);
                if (thumbprintBin != null)
                {
                    // The stored hash bytes become an uppercase hex thumbprint without dashes,
                    // e.g. bytes 0xAB 0x01 give "AB01"; if nothing matches, _certificate stays
                    // null.
                    X509Certificate2Collection certificates = registryStore.Store.Certificates.Find(X509FindType.FindByThumbprint, BitConverter.ToString(thumbprintBin).Replace("-", string.Empty), false);
                    if (certificates.Count > 0)
                        _certificate = certificates[0];
                }
            }

            _excludeHeaders = new List<string>();

            // Only ';' separates stored headers, since the setter always writes them joined by
            // ';'.
            string headers = (string)_registryKey.GetValue(REGISTRY_VALUE_EXCLUDE_HEADERS);
            if (!string.IsNullOrEmpty(headers))
                _excludeHeaders.AddRange(headers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public void Dispose()
        {
            if (_registryKey != null)
            {
                _registryKey.Close();

                // Reset releases the certificate's resources; this happens only inside the branch
                // where a registry key was opened.
                if (Certificate != null)
                    Certificate.Reset();
            }
        }

        public X509Certificate2 Certificate
        {
            get
            {
                return _certificate;
            }

            internal set
            {
                // GetCertHash gives the hash bytes that the constructor later turns back into a
                // thumbprint, so this value and the store have to stay in step.
                _registryKey.SetValue(REGISTRY_VALUE_CERTIFICATE, value.GetCertHash(), RegistryValueKind.Binary);

                _certificate = value;
            }
        }

        public string Domain { get; }

        public string Selector
        {
            get
            {
                return (string)_registryKey.GetValue(REGISTRY_VALUE_SELECTOR);
            }

            set
            {
                // An unchanged value returns early, so it neither writes nor flags an IIS restart.
                if (Selector == value)
                    return;

                _registryKey.SetValue(REGISTRY_VALUE_SELECTOR, value);

                Core.RequiresIISRestart = true;
            }
        }

        public bool Enabled
        {
            get
            {
                // A missing value counts as enabled.
                return (int)_registryKey.GetValue(REGISTRY_VALUE_ENABLED, 1) == 1;
            }

            set
            {
                // The default 2 marks a missing value, so the first assignment is always written
                // even if it matches the implied enabled state. For example, with no value and
                // value true, current is 2, so 1 is written and a restart is flagged.
                int current = (int)_registryKey.GetValue(REGISTRY_VALUE_ENABLED, 2);

                if (current != 2 && (current == 1) == value)
                    return;

                _registryKey.SetValue(REGISTRY_VALUE_ENABLED, value ? 1 : 0);

                Core.RequiresIISRestart = true;
            }
        }

        public string PublicKey
        {
            get
            {
                if (_certificate == null)
                    return null;

                // Builds the structure from the inside out by inserting at the front. It starts
                // with the raw key bytes and a leading 0x00, the bit string's unused-bit count.
                // Then come their length and the BIT STRING tag, then the RSA_OID bytes as given,
                // preceded by their count and a SEQUENCE tag. Last come the total length and an
                // outer SEQUENCE tag.
                var publicKeyBin = new List<byte>(_certificate.PublicKey.EncodedKeyValue.RawData);
                publicKeyBin.Insert(0, 0x00);
                // This length covers the 0x00 byte plus the key bytes.
                PrependAsnLength(publicKeyBin, publicKeyBin.Count);
                publicKeyBin.Insert(0, ASN_BIT_STRING);
                publicKeyBin.InsertRange(0, RSA_OID);
                publicKeyBin.Insert(0, (byte)RSA_OID.Length);
                publicKeyBin.Insert(0, ASN_SEQUENCE);
                // Counts everything inserted so far, including the inner sequence and the bit
                // string header.
                PrependAsnLength(publicKeyBin, publicKeyBin.Count);
                publicKeyBin.Insert(0, ASN_SEQUENCE);

                return Convert.ToBase64String(publicKeyBin.ToArray());
            }
        }

        public string ExcludeHeaders
        {
            get
            {
                // Joins the list with ';' in stored order; an empty list gives an empty string.
                var value = new StringBuilder();

                foreach (string header in _excludeHeaders)
                {
                    if (value.Length > 0)
                        value.Append(';');

                    value.Append(header);
                }

                return value.ToString();
            }

            set
            {
                // The check compares against the joined form before parsing, so only identical
                // text is skipped; "a, b" against a stored "a;b" is still processed and rewritten.
                if (value == ExcludeHeaders)
                    return;

                _excludeHeaders.Clear();

                // Accepts ';', ',' and spaces as separators. For example, "From, To;Subject" gives
                // From, To and Subject, stored as "from;to;subject", while the list in memory
                // keeps the original case.
                foreach (string header in value.Split(new char[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string trimmedHeader = header.Trim();
                    if (trimmedHeader.Length > 0)
                        _excludeHeaders.Add(trimmedHeader);
                }

                if (_excludeHeaders.Count > 0)
                {
                    _registryKey.SetValue(REGISTRY_VALUE_EXCLUDE_HEADERS, ExcludeHeaders.ToLower());

                    Core.RequiresIISRestart = true;
                }

                else
                {
                    // An empty list removes the value, and false means no exception when it is
                    // already absent; this branch does not set the restart flag.
                    _registryKey.DeleteValue(REGISTRY_VALUE_EXCLUDE_HEADERS, false);
                }
            }
        }

        /// <summary>
        /// Inserts the ASN.1 length at the beginning of the key value
        /// </summary>
        private static void PrependAsnLength(List<byte> blob, int length)
        {
            // If more than 255 bytes, insert a second byte that represent the final length, e.g. first 0x82 then 0x01 0x0a for 266 bytes
            if (length > 255)
            {
                blob.Insert(0, (byte)(length % 256));
                blob.Insert(0, (byte)(length / 256));
                blob.Insert(0, 0x82);
            }
            else
            {
                // Lengths up to 255 use the one-byte 0x81 form, e.g. 140 becomes 0x81 0x8C. The
                // bytes are inserted last-first because each Insert(0) lands before the previous
                // one.
                blob.Insert(0, (byte)length);
                blob.Insert(0, 0x81);
            }
        }

        /// <summary>
        /// Encodes a dotted OID in DER content form. The first two arcs combine as 40 × first +
        /// second, and each later arc is written in base-128 digits, most significant first, with
        /// the high bit set on every digit but the last. For example, "1.3.300" gives 43, then 300
        /// = 2×128 + 44 gives 130 and 44. Surrounding spaces and dots are trimmed, and a
        /// non-numeric part makes int.Parse throw.
        /// </summary>
        public byte[] OidStringToByteArray(string oid)
        {
            string[] parts = oid.Trim(new char[] { ' ', '.' }).Split(new char[] { '.' });

            List<int> ints = new List<int>();

            int part0 = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                if (i == 0)
                {
                    part0 = int.Parse(parts[0]);
                }
                else if (i == 1)
                {
                    ints.Add(40 * part0 + int.Parse(parts[1]));
                }
                else
                {
                    int num = int.Parse(parts[i]);
                    var encoded = new List<int> { num % 0x80 };
                    num /= 0x80;

                    while (num > 0)
                    {
                        encoded.Insert(0, 128 + (num % 0x80));
                        num /= 0x80;
                    }

                    ints.AddRange(encoded);
                }
            }

            var bytes = new byte[ints.Count];

            for (int i = 0; i < ints.Count; i++)
                bytes[i] = (byte)ints[i];

            return bytes;
        }

        /// <summary>
        /// Returns early when another DomainKey shares the thumbprint, leaving the certificate in
        /// the store and _certificate set; the loop skips this instance because it is still in
        /// Core.DomainKeys.
        /// </summary>
        private void DeleteCertificate()
        {
            if (_certificate == null)
                return;

            string thumbprint = _certificate.Thumbprint;

            // Make sure the certificate isn't used for other domains
            foreach (DomainKey domainKey in Core.DomainKeys)
            {
                if (domainKey == this)
                    continue;

                if (domainKey.Certificate != null && domainKey.Certificate.Thumbprint == thumbprint)
                    return;
            }

            using (X509RegistryStore registryStore = new X509RegistryStore(RegistryNative.HKEY_LOCAL_MACHINE, REGISTRY_STORE_KEY))
            {
                registryStore.Open();
                // Any failure while removing is swallowed, and then _certificate stays non-null.
                try
                {
                    registryStore.Store.Remove(_certificate);
                    _certificate = null;
                }
                catch
                {
                }
            }
        }

        public void Test()
        {
            string value = null;

            // Selector s1 for example.com, for instance, queries s1._domainkey.example.com.
            string name = $"{Selector}._domainkey.{Domain}";

            var resolver = new Resolver();
            var records = resolver.Query(name, QType.TXT, QClass.IN).RecordsTXT;
            if (records.Length == 0)
                throw new Exception("No TXT records found for " + name);

            foreach (var record in records)
            {
                string text = record.ToString();

                int length = text.Length;
                int start = 0;
                int end = 0;

                // Splits each record's text on ';' and keeps any parameter whose trimmed,
                // lowercased name is p; a later match, in the same or a later record, replaces an
                // earlier one.
                while (start < length)
                {
                    end = text.IndexOf(';', start);
                    if (end == -1)
                        end = length;

                    string parameter = text.Substring(start, end - start);
                    int separator = parameter.IndexOf('=');

                    if (separator != -1 && parameter.Substring(0, separator).Trim().ToLower() == "p")
                        value = parameter.Substring(separator + 1).Trim();

                    start = end + 1;
                }
            }

            // The comparison is exact text, so the published value must equal the Base64 from
            // PublicKey once its ends are trimmed.
            if (value == null)
                throw new Exception("TXT record for " + name + " not found.");
            else if (value != PublicKey)
                throw new Exception($"The certificate public key doesn't match the TXT record for {name}.");
        }

        public void Delete()
        {
            // Closes the registry key, then removes the certificate while this instance is still
            // in Core.DomainKeys. It then deletes the whole domain subkey and finally drops the
            // instance from the collection.
            _registryKey.Close();

            DeleteCertificate();

            using (RegistryKey hkeyDomainKeys = Registry.LocalMachine.OpenSubKey(Core.REGISTRY_DOMAINKEYS_KEY, true))
                hkeyDomainKeys.DeleteSubKeyTree(Domain);

            Core.DomainKeys.Remove(this);

            Core.RequiresIISRestart = true;
        }

        /// <summary>
        /// Creates a self-signed certificate for CN=domain directly in the registry-backed store
        /// with the given key flags, signature algorithm and end date, then releases the old
        /// certificate and records the new thumbprint.
        /// </summary>
        public void RenewCertificate(KeyFlags keyFlags, string sigAlgOid, DateTime endDate)
        {
            X509Certificate2 newCert;

            using (var certStore = new X509RegistryStore(RegistryNative.HKEY_LOCAL_MACHINE, REGISTRY_STORE_KEY))
            {
                var certInfo = new CertificateInfo();

                certStore.Open();

                certInfo.TargetStore = certStore.Store;
                certInfo.DistinguishedName = "CN=" + Domain;
                certInfo.Provider = CryptographicProvider.RsaAes;
                certInfo.ProviderName = "Microsoft Enhanced RSA and AES Cryptographic Provider";
                certInfo.KeySpecification = KeySpecification.KeyExchange;
                certInfo.KeyFlags = keyFlags;
                certInfo.EndDate = endDate;
                // Oid.FromOidValue throws when sigAlgOid is not a known signature algorithm,
                // before any certificate is created.
                certInfo.SignatureAlgorithm = Oid.FromOidValue(sigAlgOid, OidGroup.SignatureAlgorithm);

                newCert = SelfSignedCertificate.Create(certInfo);
            }

            // The new certificate exists before the old one is deleted, so a failure during
            // creation leaves the current setup untouched.
            if (_certificate != null)
                DeleteCertificate();

            Certificate = newCert;

            Core.RequiresIISRestart = true;
        }

        public void ImportCertificate(string path, SecureString password, bool delete)
        {
            if (!File.Exists(path))
                throw new Exception("Certificate file not found");

            // PersistKeySet keeps the private key after this object is released, and Exportable
            // lets ExportCertificate write it out again as PFX.
            var newCert = new X509Certificate2(path, password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);

            using (X509RegistryStore store = new X509RegistryStore(RegistryNative.HKEY_LOCAL_MACHINE, REGISTRY_STORE_KEY))
            {
                store.Open();
                store.Store.Add(newCert);
            }

            // Re-importing the current certificate keeps it, since deleting by the same thumbprint
            // would remove the copy just added.
            if (_certificate != null && newCert.Thumbprint != _certificate.Thumbprint)
                DeleteCertificate();

            Certificate = newCert;

            if (delete)
            {
                try
                {
                    File.Delete(path);
                }

                catch (Exception ex)
                {
                    // A failed file deletion is shown to the user instead of thrown, so the import
                    // still completes and the restart flag is set.
                    MessageBox.Show(ex.Message, "Certificate file deletion", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            Core.RequiresIISRestart = true;
        }

        public void ExportCertificate(string path, SecureString password, bool overwrite)
        {
            var dir = Path.GetDirectoryName(path);
            // The target folder must exist, and an existing file is replaced only when overwrite
            // is set.
            if (!Directory.Exists(dir))
                throw new Exception("Path not found");

            if (!overwrite && File.Exists(path))
                throw new Exception("File already exists");

            // Writes the current certificate as a PFX protected by password.
            File.WriteAllBytes(path, _certificate.Export(X509ContentType.Pfx, password));
        }
    }
}
