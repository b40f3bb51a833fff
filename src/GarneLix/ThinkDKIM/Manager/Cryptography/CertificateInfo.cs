namespace GarneLix.ThinkDKIM.Manager.Cryptography
{
	using System;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;

	/// <summary>
	/// Options for SelfSignedCertificate.Create: where the certificate goes, its subject, the key
	/// container's provider and key, its validity and its signature algorithm.
	/// </summary>
	public class CertificateInfo
	{
		/// <summary>
		/// The open store that receives the new certificate.
		/// </summary>
		public X509Store TargetStore { get; set; }

		/// <summary>
		/// The subject and issuer name, for example "CN=example.com".
		/// </summary>
		public string DistinguishedName { get; set; }

		public CryptographicProvider Provider { get; set; }

		public string ProviderName { get; set; }

		public KeySpecification KeySpecification { get; set; }

		/// <summary>
		/// Key length and options for the new key pair.
		/// </summary>
		public KeyFlags KeyFlags { get; set; }

		/// <summary>
		/// Null lets the native call choose the bound: now for the start, one year on for the end.
		/// </summary>
		public DateTime? StartDate { get; set; }

		public DateTime? EndDate { get; set; }

		public Oid SignatureAlgorithm { get; set; }
	}
}
