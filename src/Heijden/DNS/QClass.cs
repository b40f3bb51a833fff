using System;

namespace Heijden.DNS
{
	/// <summary>
	/// QClass values are a superset of CLASS values; every CLASS is a valid QCLASS.
	/// </summary>
	public enum QClass : ushort
	{
		/// <summary>
		/// Shares its numbers with Class so a record class can be cast to a query class directly.
		/// </summary>
		IN = 1,		//	the Internet
		CS = 2,		//	the CSNET class (Obsolete - used only for examples in some obsolete RFCs)
		CH = 3,		//	the CHAOS class
		HS = 4,		//	Hesiod [Dyer 87]

		/// <summary>
		/// ANY is valid only in questions, which is why it appears here and not in Class.
		/// </summary>
		ANY = 255,	//	any class
	}

}
