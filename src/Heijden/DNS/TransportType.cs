namespace Heijden.DNS
{
	/// <summary>
	/// Transport type: TCP or UDP
	/// </summary>
	public enum TransportType : int
	{
		/// <summary>
		/// Use UDP sockets
		/// </summary>
		Udp,

		/// <summary>
		/// Use TCP sockets
		/// </summary>
		Tcp,
	}
}
