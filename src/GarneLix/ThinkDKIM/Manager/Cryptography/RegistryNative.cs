namespace GarneLix.ThinkDKIM.Manager.Cryptography
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The registry calls of advapi32.dll that X509RegistryStore needs. They return a Win32 error
	/// code rather than setting the last error.
	/// </summary>
	public static class RegistryNative
	{
		/// <summary>
		/// winreg.h defines it as (HKEY)(ULONG_PTR)((LONG)0x80000002), so on 64-bit Windows it is
		/// sign-extended to 0xFFFFFFFF80000002; IntPtr(int) extends it the same way.
		/// </summary>
		public static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));

		internal const int ERROR_SUCCESS = 0;
		internal const int REG_OPTION_NON_VOLATILE = 0;
		internal const int KEY_ALL_ACCESS = 0xF003F;

		[DllImport("advapi32.dll", EntryPoint = "RegCreateKeyExW", CharSet = CharSet.Unicode)]
		internal static extern int RegCreateKeyEx(
			IntPtr hKey,
			string lpSubKey,
			int Reserved,
			string lpClass,
			int dwOptions,
			int samDesired,
			IntPtr lpSecurityAttributes,
			out IntPtr phkResult,
			out int lpdwDisposition);

		[DllImport("advapi32.dll")]
		internal static extern int RegCloseKey(IntPtr hKey);
	}
}
