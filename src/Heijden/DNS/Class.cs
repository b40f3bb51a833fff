using System;

namespace Heijden.DNS
{
	/// <summary>
	/// Values are the 16-bit CLASS codes carried in DNS resource records, so the underlying type
	/// must stay ushort.
	/// </summary>
	public enum Class : ushort
	{
		IN = 1,		//	the Internet
		CS = 2,		//	the CSNET class (Obsolete - used only for examples in some obsolete RFCs)
		CH = 3,		//	the CHAOS class
		HS = 4,		//	Hesiod [Dyer 87]
	}

}
