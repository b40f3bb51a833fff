namespace GarneLix.ThinkDKIM.Manager.Cryptography
{
	using Microsoft.Win32;
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Security.Cryptography.X509Certificates;
	using System.Security.Cryptography;

	/// <summary>
	/// <para>Provides a Create method to generate certificates from the underlying
	/// CryptoAPI.</para>
	/// </summary>
	/// <remarks>The certificates created by this class are not suitable for use in sensitive operations because
	/// the root certificate is not in the Local Machine or Current User's Trusted Root Certification Authorities.</remarks>
	public class SelfSignedCertificate
	{
		/// <summary>
		/// Creates a new API Certificate
		/// </summary>
		/// <param name="certificateInfo">Certificate Generation Options</param>
		/// <returns>X509Certificate2</returns>
		public static X509Certificate2 Create(CertificateInfo certificateInfo)
		{
			// Only the target store is checked up front; the store handle is used after the key
			// container and certificate already exist, so failing here leaves nothing behind.
			if (certificateInfo.TargetStore == null) throw new ArgumentNullException("certificateInfo.TargetStore");

			GCHandle hGCHandle = new GCHandle();
			IntPtr hKey = IntPtr.Zero;
			IntPtr hCert = IntPtr.Zero;


			// Marks the try/finally as a constrained region so the native handles released in the
			// finally block are freed even under thread aborts or out-of-memory conditions.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				uint nSize = 0;
				// The distinguished name is pinned because CertStrToNameW reads it through a raw
				// pointer; the handle is freed in the finally block.
				hGCHandle = GCHandle.Alloc(certificateInfo.DistinguishedName, GCHandleType.Pinned);
				IntPtr error;

				// First call passes a null buffer only to learn the encoded length in nSize; the
				// second call fills a buffer of exactly that size.
				if (!CryptoNative.CertStrToNameW(
					X509Encoding.AsnString, hGCHandle.AddrOfPinnedObject(),
					X509Encoding.AsnString | X509Encoding.OidString | X509Encoding.ReverseRdns, IntPtr.Zero,
					null, ref nSize, out error))
				{
					// On failure error points into the input string at the offending character, so
					// the message carries the rest of the name from that point.
					throw new ArgumentException(Marshal.PtrToStringUni(error));
				}

				byte[] encodedName = new byte[nSize];

				if (!CryptoNative.CertStrToNameW(
					X509Encoding.AsnString, hGCHandle.AddrOfPinnedObject(),
					X509Encoding.AsnString | X509Encoding.OidString | X509Encoding.ReverseRdns, IntPtr.Zero,
					encodedName, ref nSize, out error))
				{
					throw new ArgumentException(Marshal.PtrToStringUni(error));
				}


				// The encoded name is copied to unmanaged memory because the self-sign call takes
				// it as a blob pointer; the same blob serves as both subject and issuer.
				CERT_NAME_BLOB subjectIssuerBlob = new CERT_NAME_BLOB
				{
					pbData = Marshal.AllocHGlobal(encodedName.Length)
				};

				Marshal.Copy(encodedName, 0, subjectIssuerBlob.pbData, encodedName.Length);

				subjectIssuerBlob.cbData = encodedName.Length;

				// A fresh GUID gives each certificate its own key container, so CreateKeyset never
				// collides with an existing container.
				string pszContainerName = Guid.NewGuid().ToString();
				IntPtr hCrypt;

				// UseMachineKeySet places the container in the machine store, so the key is not
				// tied to the logged-on user's profile.
				if (!CryptoNative.CryptAcquireContext(
					out hCrypt,
					pszContainerName,
					certificateInfo.ProviderName,
					certificateInfo.Provider,
					(KeyContainerOptions.CreateKeyset | KeyContainerOptions.UseMachineKeySet)))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}

				// hKey holds the generated key handle only; the key itself persists in the
				// container after CryptDestroyKey in the finally block.
				if (!CryptoNative.CryptGenKey(hCrypt, certificateInfo.KeySpecification, certificateInfo.KeyFlags, out hKey))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}


				// This first provider info goes to the self-sign call and names the container and
				// key spec that sign the certificate.
				CRYPT_KEY_PROV_INFO keyProviderInfo = new CRYPT_KEY_PROV_INFO
				{
					pwszContainerName = pszContainerName,
					pwszProvName = certificateInfo.ProviderName,
					dwProvType = certificateInfo.Provider,
					dwFlags = CspOptions.KeepHandleOpen,
					dwKeySpec = certificateInfo.KeySpecification,
				};


				SysTime startTime = ConvertDateTimeToSysTime(certificateInfo.StartDate);
				SysTime endTime = ConvertDateTimeToSysTime(certificateInfo.EndDate);
				CertExtensions extensions = new CertExtensions();

				CRYPT_ALGORITHM_IDENTIFIER signatureAlgorithm = new CRYPT_ALGORITHM_IDENTIFIER
				{
					pszObjId = certificateInfo.SignatureAlgorithm.Value,
				};

				// Passing the provider handle makes the new key sign its own certificate; a zero
				// return means failure, with the reason in the last Win32 error.
				hCert =
					CryptoNative.CertCreateSelfSignCertificate(
						hCrypt,
						ref subjectIssuerBlob,
						0,
						keyProviderInfo,
						signatureAlgorithm,
						startTime,
						endTime,
						ref extensions);

				if (hCert == IntPtr.Zero)
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}

				IntPtr certContext;

				// Disposition 3 is passed through unchanged; certContext receives the store's own
				// copy, which is what gets the key property and is wrapped below.
				if (!CryptoNative.CertAddCertificateContextToStore(certificateInfo.TargetStore.StoreHandle,
									  hCert, 3, out certContext))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}

				// Build a CRYPT_KEY_PROV_INFO structure used to associate the 
				// private key with the certificate.

				keyProviderInfo = new CRYPT_KEY_PROV_INFO
				{
					pwszContainerName = pszContainerName,
					pwszProvName = certificateInfo.ProviderName,
					dwProvType = certificateInfo.Provider,
					dwFlags = CspOptions.UseMachineKeyset,
					dwKeySpec = certificateInfo.KeySpecification,
				};


				// Property 2 links the stored certificate to its private key container; without it
				// the returned certificate has no usable private key.
				if (
				!CryptoNative.CertSetCertificateContextProperty(
								certContext,
								2, // CERT_KEY_PROV_INFO_PROP_ID
								0, keyProviderInfo))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}


				// Return a new managed X509Certificate2 object
				X509Certificate2 outCert = new X509Certificate2(certContext);

				// Freed only on the success path, after every native call that reads the name blob
				// has finished.
				Marshal.FreeHGlobal(subjectIssuerBlob.pbData);
				return outCert;

			}
			finally
			{
				// Each release is guarded because an exception may come before the matching
				// allocation, leaving the handle zero or unallocated.
				if (hGCHandle.IsAllocated)
				{
					hGCHandle.Free();
				}

				if (hCert != IntPtr.Zero)
				{
					CryptoNative.CertFreeCertificateContext(hCert);
				}

				if (hKey != IntPtr.Zero)
				{
					CryptoNative.CryptDestroyKey(hKey);
				}

			}

		}

		/// <summary>
		/// A null date becomes a null SysTime, which the native call reads as "use its default" for
		/// that bound.
		/// </summary>
		static SysTime ConvertDateTimeToSysTime(DateTime? date)
		{
			if (date == null) return null;
			// Fields are copied as given, with no conversion to UTC; each part fits a ushort, for
			// example year 2024 and month 12.
			return new SysTime
			{
				wDay = (ushort)date.Value.Day,
				wDayOfWeek = (ushort)date.Value.DayOfWeek,
				wMonth = (ushort)date.Value.Month,
				wYear = (ushort)date.Value.Year,
				wHour = (ushort)date.Value.Hour,
				wMinute = (ushort)date.Value.Minute,
				wSecond = (ushort)date.Value.Second,
				wMilliseconds = (ushort)date.Value.Millisecond
			};

		}
	}
}
