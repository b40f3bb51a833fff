// Stand-in for the part of the Heijden DNS library that DomainKey.Test calls (Resolver, QType,
// Response, RecordTXT), which no package registry serves. The query itself is handed on to the
// NuGet package DnsClient.
using System.Linq;
using DnsClient;
using DnsClient.Protocol;

namespace Heijden.DNS
{
	/// <summary>
	/// Query types, with the numbers the DNS protocol gives them.
	/// </summary>
	public enum QType : ushort
	{
		TXT = 16,	//	text strings
	}

	/// <summary>
	/// Sends queries to the DNS servers that the system is set up with.
	/// </summary>
	public class Resolver
	{
		private readonly LookupClient _lookupClient = new LookupClient();

		public Response Query(string name, QType qtype, QClass qclass)
		{
			return new Response(_lookupClient.Query(name, (QueryType)qtype, (QueryClass)qclass));
		}
	}

	/// <summary>
	/// The answer to one query.
	/// </summary>
	public class Response
	{
		internal Response(IDnsQueryResponse response)
		{
			RecordsTXT = response.Answers.TxtRecords().Select(record => new RecordTXT(record)).ToArray();
		}

		/// <summary>
		/// The TXT records of the answer; empty when there are none.
		/// </summary>
		public RecordTXT[] RecordsTXT { get; }
	}

	public class RecordTXT
	{
		private readonly TxtRecord _record;

		internal RecordTXT(TxtRecord record)
		{
			_record = record;
		}

		/// <summary>
		/// The record's text: its character-strings (at most 255 characters each, so a long value
		/// comes in several) joined as they are, without quotes or added spaces.
		/// </summary>
		public override string ToString()
		{
			return string.Concat(_record.Text);
		}
	}
}
