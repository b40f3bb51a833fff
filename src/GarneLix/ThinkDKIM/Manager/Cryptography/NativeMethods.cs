namespace GarneLix.ThinkDKIM.Manager.Cryptography
{
	using System;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Security.Cryptography.X509Certificates;


	/// <summary>
	/// Field order and count must match the native view-certificate structure, because marshalling
	/// is sequential; the unused private fields keep the later offsets right.
	/// </summary>
	internal struct PCCRYPTUI_VIEWCERTIFICATE_STRUCT
	{
		public uint dwSize;
		public IntPtr hwndParent;
		public uint dwFlags;
		public string szTitle;
		public IntPtr pCertContext;
		public IntPtr rgszPurposes;
		private uint cPurposes;
		private IntPtr hWVTStateData;
		private bool fpCryptProviderDataTrustedUsage;
		private uint idxSigner;
		private uint idxCert;
		private bool fCounterSigner;
		private uint idxCounterSigner;
		private uint cStores;
		private IntPtr rghStores;
		private uint cPropSheetPages;
		private IntPtr rgPropSheetPages;
		public uint nStartPage;
	}

	/// <summary>
	/// Specifies the KeyContainer access control options.
	/// </summary>
	[Flags]
	public enum KeyContainerOptions
		: uint // CSP_BASE_PROV_OPTIONS
	{
		// ReSharper disable InconsistentNaming
		/// <summary>
		/// Out-of-the-box settings.
		/// </summary>
		None = 0,

		/// <summary>
		/// The CSP will not try to access the key container.
		/// Use this - and only this - value when you want to 
		/// use the cryptographic service provider to 
		/// hash and sign, verify signatures, encrypt or decrypt.
		/// Decryption cannot be performed in this context.
		/// </summary>
		VerifyContext = 0xF0000000,

		/// <summary>
		/// Creates a new key container.
		/// </summary>
		CreateKeyset = 0x00000008,

		/// <summary>
		/// Deletes a key container in a CSP.
		/// </summary>
		DeleteKeyset = 0x00000010,

		/// <summary>
		/// Use the computer's key container rather than the user's.
		/// The CRYPTUI_DISABLE_MACHINE_KEYSET_RETRIEVAL flag must not be set for this to work.
		/// </summary>
		UseMachineKeySet = 0x00000020,

		/// <summary>
		/// The CSP will not generate any user interface, even if necessary. 
		/// An error will be returned rather than allow the user interface to 
		/// be displayed.
		/// </summary>
		Silent = 0x00000040,

		/// <summary>
		/// When the CryptAcquireContext function is called, the default container name is used, instead of NULL. 
		/// Specification of NULL for the container name specifies that the key container with the same name as the current logged-on user is used.
		/// This flag can be used by a Local System process to specify that the default container should be used.
		/// </summary>
		DefaultContainerOptional = 0x00000080,
		// ReSharper restore InconsistentNaming
	}

	/// <summary>
	/// Specifies the operational behavior options for the CSP. 
	/// Combine multiple values with a bitwise OR operation.
	/// </summary>
	[Flags]
	public enum CspOptions
		: int
	{
		// ReSharper disable InconsistentNaming
		/// <summary>
		/// Leave default settings
		/// </summary>
		None = 0,
		/// <summary>
		/// Keep the handle open.
		/// </summary>
		KeepHandleOpen = 0x00000001,
		/// <summary>
		/// Use the computer's key container rather than the user's.
		/// The CRYPTUI_DISABLE_MACHINE_KEYSET_RETRIEVAL flag must not be set for this to work.
		/// </summary>
		UseMachineKeyset = 0x00000020,
		/// <summary>
		/// The CSP will not generate any user interface, even if necessary. 
		/// An error will be returned rather than allow the user interface to 
		/// be displayed.
		/// </summary>
		Silent = 0x00000040,
		// ReSharper restore InconsistentNaming
	}


	/// <summary>
	/// Specifies the cryptographic provider to use when creating X509 certificates
	/// </summary>
	public enum CryptographicProvider : uint
	{
		// ReSharper disable InconsistentNaming
		/// <summary>
		/// The Cryptographic Service Provider (CSP) supports both digital signatures 
		/// and encryption using the RSA public-key algorithm developed by Rivest, Shamir, and Adelman (RSA).
		/// </summary>
		RsaFull = 1,
		/// <summary>
		/// The CSP supports only digital signatures using the RSA public-key algorithm. 
		/// </summary>
		RsaSignatureOnly = 2,
		/// <summary>
		/// The CSP supports only digital signatures using the Digital Signature Algorithm (DSA). 
		/// </summary>
		Dss = 3,
		/// <summary>
		/// The CSP supports the Fortezza algorithms.
		/// </summary>
		Fortezza = 4,
		/// <summary>
		/// The provider supports the Microsoft Exchange private encryption protocol.
		/// </summary>
		MsExchange = 5,
		/// <summary>
		/// The provider supports a secure channel between the client and the server, using the Secure Sockets Layer (SSL) protocol. 
		/// </summary>
		Ssl = 6,
		// ReSharper restore InconsistentNaming

		/// <summary>
		/// The RSA Schannel Cryptographic Provider (RSA_SCHANNEL).
		/// This provider type supports the RSA signature and key exchange algorithms, and implements the SSL3 and TLS1.0 protocols in software. 
		/// This CSP is only available for Microsoft Internet Explorer 
		/// </summary>
		RsaSecureChannel = 12,
		/// <summary>
		/// The DSS and Diffie-Hellman (DH) Signature CSP (DSS_DH) is compatible with DSS and Diffie-Hellman algorithms; 
		/// it applies DSS for authentication and Diffie-Hellman for key exchange. 
		/// This CSP was introduced with the Windows Platform SDK; first versions of Windows needed to be updated
		/// </summary>
		DssDiffieHellman = 13,
		/// <summary>
		/// The DSA and elliptic curve Signature CSP (RSA_DH) is compatible with Dsa and elliptic curve algorithms; 
		/// it applies DSA for authentication and elliptic curve for key exchange. 
		/// This CSP was introduced with the Windows Platform SDK; first versions of Windows needed to be updated
		/// </summary>
		EcdsaSignatureOnly = 14,
		/// <summary>
		/// The ECSNRA and elliptic curve Signature CSP (RSA_DH) is compatible with ECNRA and elliptic curve algorithms; 
		/// it applies ECNRA for authentication and elliptic curve for key exchange. 
		/// This CSP was introduced with the Windows Platform SDK; first versions of Windows needed to be updated
		/// </summary>
		EcnraSignatureOnly = 15,
		/// <summary>
		/// The DSA and elliptic curve Signature CSP and Diffie-Hellman (DH) Key Exchange CSP (RSA_DH) 
		/// is compatible with Dsa and elliptic curve algorithms; it applies DSA for authentication and elliptic curve for key exchange.
		/// This CSP was introduced with the Windows Platform SDK; first versions of Windows needed to be updated
		/// </summary>
		EcdsaFull = 16, 
		/// <summary>
		/// The 1ECNRA and elliptic curve Signature CSP and Diffie-Hellman (DH) Key Exchange CSP (RSA_DH) 
		/// is compatible with ECNRA and elliptic curve algorithms; it applies ECNRA for authentication and elliptic curve for key exchange.
		/// This CSP was introduced with the Windows Platform SDK; first versions of Windows needed to be updated
		/// </summary>
		EcnraFull = 17,
		/// <summary>
		/// The DSS and Diffie-Hellman (DH) Signature and Diffie-Hellman (DH) Key Exchange CSP (DSS_DH)
		/// is compatible with DSS and Diffie-Hellman algorithms; it applies DSS for authentication and Diffie-Hellman for key exchange.
		/// This CSP was introduced with the Windows Platform SDK; first versions of Windows needed to be updated
		/// </summary>
		DiffieHellmanSecureChannel = 18, // CSP is installed with Microsoft Windows 2000, Windows XP, Windows Server 2003, and Windows Vista or later. 
		/// <summary>
		/// The CSP supports SPYRUS LYNKS using Defense Message System (DMS) cryptographic protocol. 
		/// </summary>
		SpyrusLynks = 20,
		/// <summary>
		/// The CSP supports the generation of random numbers using the RAND library. 
		/// </summary>
		RandomCryptographicProvider = 21,
		/// <summary>
		/// The CSP supports the IntelliMint protocol. 
		/// </summary>
		IntelSec = 22,
		/// <summary>
		/// No longer used. 
		/// </summary>
		ReplaceOwf = 23,
		/// <summary>
		/// The CSP supports the Advanced Encryption Standard (AES) algorithm and the secure hashing algorithm (SHA). 
		/// </summary>
		RsaAes = 24, // CSP is installed with Microsoft Windows XP and Windows Server 2003; no version of Windows prior to Windows XP ships with this CSP.
	}

	/// <summary>
	/// Contains strings that identify cryptographic service providers (CSPs) 
	/// and key containers with Microsoft Cryptographic. 
	/// </summary>
	public static class DefaultProviders
	{
		/// <summary>
		/// The Microsoft Base Cryptographic Provider v1.0 (BASE_PROV) operates at a reduced strength key length (less than or equal to 512 bits). 
		/// This CSP contains everything necessary to talk to the smart cards and hardware tokens. 
		/// Keys are encrypted with the plaintext password before they are stored, and Message Authentication Code (MAC) is included to insure key integrity
		/// </summary>
		public const string BaseProvider = "Microsoft Base Cryptographic Provider v1.0";

		/// <summary>
		/// The Microsoft Strong Cryptographic Provider (STRONG_PROV) allows creation of custom keys and has capabilities not enumerated in the registry. 
		/// They are:
		/// <para>Diffie-Hellman Key Exchange/negotiation = 4096 bits maximum</para>
		/// <para>DSA Signature Support =  2048 bits maximum</para>
		/// <para>DSA and Diffie-Hellman signature component must be the same: 512 to 1024 bits</para>
		/// <para>RSA Key Exchange = 16384 bits</para>
		/// <para>RSA Signature = 16384 bits</para>
		/// </summary>
		public const string StrongProvider = "Microsoft Strong Cryptographic Provider";

		/// <summary>
		/// The Microsoft Enhanced Cryptographic Provider v1.0 (RSA_FULL) works at a higher strength level 
		/// (greater than 512 bits) that is limited by the type of key alg1id/key length combination installed. 
		/// It is a superset of the base provider, and contains capabilities in various custom algorithms.
		/// Everything that the Microsoft Base Provider supports is supported by this CSP.
		/// </summary>
		public const string EnhancedProvider = "Microsoft Enhanced Cryptographic Provider v1.0";

		/// <summary>
		/// The Microsoft RSA Signature Cryptographic Provider (Signature) contains the names of the containers for the computer 
		/// when you choose the Microsoft RSA Signature Cryptographic Provider CSP. 
		/// These containers store RSA private keys with the public exchange key-pair component.
		/// </summary>
		public const string RsaProvider = "Microsoft RSA Signature Cryptographic Provider";

		/// <summary>
		/// The Microsoft RSA SChannel Cryptographic Provider (RSA_SCHANNEL) is similar to the Microsoft RSA Signature Cryptographic Provider,
		/// except that it supports public exchange key-pair (KEYX) components for both signature and key exchange. 
		/// The RSA key containers are added after the Schannel.
		/// </summary>
		public const string RsaSecureChannelProvider = "Microsoft RSA SChannel Cryptographic Provider";

		/// <summary>
		/// The Microsoft Base DSS Cryptographic Provider (DSS) contains the names of the containers for the computer when you choose 
		/// the Microsoft Base DSS Cryptographic Provider CSP. This CSP stores Digital Signature Standard (DSS) signature-only key pairs.
		/// </summary>
		public const string BaseDssProvider = "Microsoft Base DSS Cryptographic Provider";


		/// <summary>
		/// The Microsoft Base DSS DH Cryptographic Provider (DSS_DH) is similar to the Microsoft Base DSS Cryptographic Provider, 
		/// except that it supports public exchange key-pair DH (KEYX) components. The DSS_Dh containers store the DSS_DH key pair.
		/// </summary>
		public const string DssDiffieHellmanProvider = "Microsoft Base DSS and Diffie-Hellman Cryptographic Provider";

	}

	/// <summary>
	/// Specifies how a KeyContainer functions when working with different key specifications.
	/// </summary>
	public enum KeySpecification
		: uint
	{
		/// <summary>
		/// Key-Exchange Specification, Diffie-Hellman
		/// </summary>
		KeyExchange = 1,
		/// <summary>
		/// Dig Sig Specification
		/// </summary>
		Signature = 2,
	}

	/// <summary>
	/// AsnString and OidString are separate bits, but X500NameString equals their OR, so test flags
	/// with care; ReverseRdns reverses the order of the name parts during encoding.
	/// </summary>
	[Flags]
	public enum X509Encoding : int
	{
		// ReSharper disable InconsistentNaming
		AsnString = 0x00000001,
		/// <summary>
		/// As a name-string type, OidString prefixes each part with its object identifier.
		/// </summary>
		OidString = 0x00000002,
		/// <summary>
		/// Equals AsnString | OidString, so it is not an independent flag.
		/// </summary>
		X500NameString = 0x00000003, // X500_NAME_STR
		/// <summary>
		/// Usually combined with AsnString to set both the certificate and message encodings.
		/// </summary>
		Pkcs7AsnString = 0x00010000,
		/// <summary>
		/// With this flag a name written most-specific first, such as CN=a, O=b, is encoded in the
		/// reverse sequence.
		/// </summary>
		ReverseRdns = 0x02000000,
		// ReSharper restore InconsistentNaming
	}

	/// <summary>
	/// Specifies the key specifications available for a container's key pair.
	/// </summary>
	[Flags]
	public enum KeyFlags
		: uint
	{
		// ReSharper disable InconsistentNaming
		/// <summary>
		/// Sets the key as exportable.
		/// </summary>
		CRYPT_EXPORTABLE = 0x00000001,
		/// <summary>
		/// The key-length flags sit in the upper 16 bits of CryptGenKey's flags, with the bit count
		/// shifted left by 16: 512 is 0x200, giving 0x02000000.
		/// </summary>
		RSA512BIT_KEY = 0x02000000,
		/// <summary>
		/// 1024 is 0x400, shifted left 16 bits to 0x04000000.
		/// </summary>
		RSA1024BIT_KEY = 0x04000000,
		/// <summary>
		/// 2048 is 0x800, shifted left 16 bits to 0x08000000; combine with CRYPT_EXPORTABLE by OR.
		/// </summary>
		RSA2048BIT_KEY = 0x08000000,
		// ReSharper restore InconsistentNaming
	}

	/// <summary>
	/// Layout mirrors the native PKCS #8 export parameters and is kept in declared field order.
	/// </summary>
	internal struct CRYPT_PKCS8_EXPORT_PARAMS
	{
		public IntPtr hCryptProv;
		public uint dwKeySpec;
		public string pszPrivateKeyObjId;
		public IntPtr pEncryptPrivateKeyFunc;
		public IntPtr pVoidEncryptFunc;
	}


	/// <summary>
	/// Specifies the flags for creating a self-signed certificate.
	/// </summary>
	[Flags]
	public enum CertCreateSelfSignFlags
		: int
	{
		/// <summary>
		/// Omits the key provider link from the new certificate.
		/// </summary>
		CERT_CREATE_SELFSIGN_NO_KEY_INFO = 2,
		/// <summary>
		/// Produces the certificate without signing it.
		/// </summary>
		CERT_CREATE_SELFSIGN_NO_SIGN = 1,
	}

	/// <summary>
	/// Flattened native layout: the nested algorithm identifier and bit-string blobs are spelled
	/// out field by field, so order must stay exactly as shown.
	/// </summary>
	internal struct CERT_PUBLIC_KEY_INFO
	{
		public string SubjPKIAlgpszObjId;
		public int SubjPKIAlgParameterscbData;
		public IntPtr SubjPKIAlgParameterspbData;
		public int PublicKeycbData;
		public IntPtr PublicKeypbData;
		public int PublicKeycUnusedBits;
	}

	/// <summary>
	/// Sequential layout with an ANSI string because the object identifier field is a char pointer,
	/// not a wide string.
	/// A class, so that passed by value it reaches the native call as the pointer it takes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class CRYPT_ALGORITHM_IDENTIFIER
	{
		/// <summary>
		/// Object identifiers are plain ASCII, so LPStr marshals them without loss.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszObjId;
		/// <summary>
		/// Left empty, this means no algorithm parameters.
		/// </summary>
		public CRYPTOAPI_BLOB parameters;
	}

	/// <summary>
	/// Count comes before pointer to match the native blob; cbData must equal the bytes at pbData.
	/// </summary>
	internal struct CERT_NAME_BLOB
	{
		public int cbData;
		public IntPtr pbData;
	}

	/// <summary>
	/// Generic count-then-pointer blob; public because CRYPT_ALGORITHM_IDENTIFIER carries one.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CRYPTOAPI_BLOB
	{
		public int cbData;
		public IntPtr pbData;
	}

	/// <summary>
	/// Read-only view of a native certificate context; pCertInfo and hCertStore belong to the
	/// native side and must not be freed from here.
	/// </summary>
	internal struct CERT_CONTEXT
	{
		public uint dwCertEncodingType;
		public IntPtr pbCertEncoded;
		public Int32 cbCertEncoded;
		public IntPtr pCertInfo;
		public IntPtr hCertStore;
	}

	/// <summary>
	/// A zero count with a null array asks for a certificate with no extensions, as the self-sign
	/// call receives it.
	/// </summary>
	internal struct CertExtensions
	{
		public uint cExtension;
		public IntPtr rgExtension;
	}

	/// <summary>
	/// Native CRYPT_KEY_PROV_INFO. A class, so that passed by value it reaches the native calls as
	/// the pointer they take; the strings are wide, as the native fields are.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class CRYPT_KEY_PROV_INFO
	{
		public string pwszContainerName;
		public string pwszProvName;
		public CryptographicProvider dwProvType;
		public CspOptions dwFlags;
		public uint cProvParam;
		public IntPtr rgProvParam;
		public KeySpecification dwKeySpec;
	}

	/// <summary>
	/// Native SYSTEMTIME. A class, so that a null reference reaches the native call as a null
	/// pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class SysTime
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;
	}

	/// <summary>
	/// Same count-then-pointer layout as every native blob.
	/// </summary>
	internal struct HASH_BLOB
	{
		public int cbData;
		public IntPtr pbData;
	}

}
