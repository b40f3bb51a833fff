/*
 * Declares the native CryptoAPI functions that the certificate code calls: encoding a subject
 * name, acquiring a key container and generating its key pair, creating a self-signed certificate,
 * adding it to a store and tying it to its key container, and opening and closing stores. Each
 * handle or context these calls return belongs to the caller, who frees it with the matching
 * release call.
 */
namespace GarneLix.ThinkDKIM.Manager.Cryptography
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// CryptoAPI calls of crypt32.dll and advapi32.dll. Calls whose callers read
	/// Marshal.GetLastWin32Error set the last error.
	/// </summary>
	internal static class CryptoNative
	{
		/// <summary>
		/// CERT_STORE_PROV_REG: a store kept in a registry key; pvPara is the key's handle.
		/// </summary>
		internal static readonly IntPtr CERT_STORE_PROV_REG = new IntPtr(4);

		/// <summary>
		/// Called with a null pbEncoded, it writes the needed size to pcbEncoded; a second call
		/// with a buffer of that size gets the encoded name. Because pszX500 is a raw pointer, the
		/// caller must pass a string that is already marshaled as UTF-16.
		/// </summary>
		[DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CertStrToNameW(
			X509Encoding dwCertEncodingType,
			IntPtr pszX500,
			X509Encoding dwStrType,
			IntPtr pvReserved,
			[Out] byte[] pbEncoded,
			ref uint pcbEncoded,
			out IntPtr ppszError);

		[DllImport("advapi32.dll", EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CryptAcquireContext(
			out IntPtr phProv,
			string pszContainer,
			string pszProvider,
			CryptographicProvider dwProvType,
			KeyContainerOptions dwFlags);

		/// <summary>
		/// The upper 16 bits of dwFlags carry the key length in bits, so a length from KeyFlags can
		/// be ORed with option flags such as CRYPT_EXPORTABLE.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CryptGenKey(
			IntPtr hProv,
			KeySpecification Algid,
			KeyFlags dwFlags,
			out IntPtr phKey);

		/// <summary>
		/// Frees only the handle; the key pair stays in its container.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CryptDestroyKey(IntPtr hKey);

		[DllImport("crypt32.dll", SetLastError = true)]
		internal static extern IntPtr CertCreateSelfSignCertificate(
			IntPtr hCryptProvOrNCryptKey,
			ref CERT_NAME_BLOB pSubjectIssuerBlob,
			int dwFlags,
			CRYPT_KEY_PROV_INFO pKeyProvInfo,
			CRYPT_ALGORITHM_IDENTIFIER pSignatureAlgorithm,
			SysTime pStartTime,
			SysTime pEndTime,
			ref CertExtensions pExtensions);

		/// <summary>
		/// Because ppStoreContext is an out parameter, the call returns a second context for the
		/// stored copy, and that context needs its own CertFreeCertificateContext.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CertAddCertificateContextToStore(
			IntPtr hCertStore,
			IntPtr pCertContext,
			uint dwAddDisposition,
			out IntPtr ppStoreContext);

		[DllImport("crypt32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CertSetCertificateContextProperty(
			IntPtr pCertContext,
			uint dwPropId,
			uint dwFlags,
			CRYPT_KEY_PROV_INFO pvData);

		[DllImport("crypt32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CertFreeCertificateContext(IntPtr pCertContext);

		[DllImport("crypt32.dll", SetLastError = true)]
		internal static extern IntPtr CertOpenStore(
			IntPtr lpszStoreProvider,
			uint dwEncodingType,
			IntPtr hCryptProv,
			uint dwFlags,
			IntPtr pvPara);

		[DllImport("crypt32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool CertCloseStore(IntPtr hCertStore, uint dwFlags);
	}
}
