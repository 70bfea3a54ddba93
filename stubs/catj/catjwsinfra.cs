// Stand-in of the CATIA Java platform: the web-service types of com.quavanex.catjwsinfra and
// com.quavanex.pprgenericws, only what the project calls.
namespace com.quavanex.catjwsinfra
{
	/// <summary>The token of an adapter logged on in a session.</summary>
	public class SessionToken
	{
		private readonly string _sessionId = System.Guid.NewGuid().ToString();

		public virtual string getSessionId() { return _sessionId; }

		public override string ToString() { return "SessionToken[" + _sessionId + "]"; }
	}
}

namespace com.quavanex.catjwsinfra.catjwsitype
{
	/// <summary>Holds the replicated answer of a web-service call.</summary>
	public class ReplicaHolder
	{
	}
}

namespace com.quavanex.pprgenericws
{
	/// <summary>The mode clause added to a web-service request.</summary>
	public class ModeClause
	{
	}
}
