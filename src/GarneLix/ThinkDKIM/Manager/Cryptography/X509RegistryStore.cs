namespace GarneLix.ThinkDKIM.Manager.Cryptography
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography.X509Certificates;

	/// <summary>
	/// A CryptoAPI certificate store kept in a registry key (CERT_STORE_PROV_REG): every change to
	/// the store is written to the registry at once.
	/// </summary>
	public class X509RegistryStore : IDisposable
	{
		private readonly IntPtr _root;
		private readonly string _subKey;
		private IntPtr _hKey;
		private IntPtr _hStore;

		/// <param name="root">A predefined key, such as RegistryNative.HKEY_LOCAL_MACHINE</param>
		/// <param name="subKey">The key under root that holds the store</param>
		public X509RegistryStore(IntPtr root, string subKey)
		{
			_root = root;
			_subKey = subKey;
		}

		/// <summary>
		/// The store, once Open has run.
		/// </summary>
		public X509Store Store { get; private set; }

		/// <summary>
		/// Opens or creates root\subKey and opens the certificate store on it.
		/// </summary>
		public void Open()
		{
			int disposition;
			int result = RegistryNative.RegCreateKeyEx(_root, _subKey, 0, null, RegistryNative.REG_OPTION_NON_VOLATILE,
				RegistryNative.KEY_ALL_ACCESS, IntPtr.Zero, out _hKey, out disposition);
			if (result != RegistryNative.ERROR_SUCCESS)
			{
				_hKey = IntPtr.Zero;
				throw new Win32Exception(result);
			}

			// Without CERT_STORE_READONLY_FLAG the provider opens the key's Certificates, CRLs and
			// CTLs subkeys for writing, creating them when missing.
			_hStore = CryptoNative.CertOpenStore(CryptoNative.CERT_STORE_PROV_REG, 0, IntPtr.Zero, 0, _hKey);
			if (_hStore == IntPtr.Zero)
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}

			// X509Store duplicates the handle, so this object still closes its own.
			Store = new X509Store(_hStore);
		}

		/// <summary>
		/// Closes the X509Store, the native store and the registry key.
		/// </summary>
		public void Dispose()
		{
			if (Store != null)
			{
				Store.Close();
				Store = null;
			}

			if (_hStore != IntPtr.Zero)
			{
				CryptoNative.CertCloseStore(_hStore, 0);
				_hStore = IntPtr.Zero;
			}

			if (_hKey != IntPtr.Zero)
			{
				RegistryNative.RegCloseKey(_hKey);
				_hKey = IntPtr.Zero;
			}
		}
	}
}
