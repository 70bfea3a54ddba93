// Stand-in of the PPR generic web-service engine (another framework, implementing PPRServiceEngine):
// it runs processes of the session's adapters and announces each finished process step on the session
// hookup; the engine's object queries are not part of this stand-in and answer with CATPPRCtrlError.
using System;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.controler.interfaces;
using com.quavanex.PPRNBregistry.controler.interfaces.type;
using com.quavanex.PPRNBregistry.services.register;

namespace com.quavanex.PPRGenericWS.controler
{
	public class PPRWSEngine : PPRServiceEngine
	{
		public const string LOGOUT_SESSION = "LogoutSession";

		/// <summary>
		/// Runs a process: LogoutSession unregisters the adapter (every adapter of the session without one);
		/// any other process is a step of the adapter's logon or work. The step is then announced on the hookup.
		/// </summary>
		public virtual void executeProcess(CATSession _session, string adapterID, string processID, java.util.Hashtable parameters)
		{
			if (processID == null) throw new CATPPRCtrlError(null, "PPRJNavigatorProcessEngine", "ProcessID_null");
			Console.WriteLine("Process " + processID + (adapterID != null ? " on " + adapterID : ""));
			if (LOGOUT_SESSION.Equals(processID))
			{
				WSRegisterManager registry = WSRegisterManager.getRegisterManager(_session);
				if (adapterID != null) registry.unregister(adapterID);
				else
					for (java.util.Enumeration e = registry.getAllAdapters(); e.hasMoreElements();) registry.unregister((string)e.nextElement());
			}
			CATHookup.getHookup(_session).sendNotification(new PPRProcessStepNotification(processID));
		}

		private static CATPPRCtrlError unsupported(string call)
		{
			CATPPRCtrlError error = new CATPPRCtrlError(null, "PPRJNavigatorProcessEngine", "unsupported_call");
			error.setParameter(1, call);
			return error;
		}

		public virtual WSDatasResultSet getObjectProperties(CATSession _session, PortalUID uid, string _mask) { throw unsupported("getObjectProperties"); }

		public virtual void getObjectProperties(CATSession _session, PortalUID uid, string _mask, ReplicaHolder replicaHolder) { throw unsupported("getObjectProperties"); }

		public virtual void getObjectsProperties(CATSession _session, PortalUID[] uids, string _mask, ReplicaHolder replicaHolder) { throw unsupported("getObjectsProperties"); }

		public virtual string[] getDomain(CATSession _session, string adapterID) { throw unsupported("getDomain"); }

		public virtual PPRNLSStringArrayIF getEnvironmentList(CATSession iSession, string adapter) { throw unsupported("getEnvironmentList"); }

		public virtual string[] getTypes(CATSession _session, string adapterID, string domain) { throw unsupported("getTypes"); }

		public virtual PPRNLSStringArrayIF getTypeList(CATSession iSession, string adapter, string environment) { throw unsupported("getTypeList"); }

		public virtual void getAttributesDefinition(CATSession iSession, string adapterID, string env, string type, com.quavanex.pprgenericws.ModeClause modeClause, ReplicaHolder replicaHolder) { throw unsupported("getAttributesDefinition"); }

		public virtual void expandObject(CATSession _session, PortalUID uid, string iRelationName, PPRCriteria filters, int direction, int iNumberOfLevels, ReplicaHolder replicaHolder) { throw unsupported("expandObject"); }

		public virtual WSDatasResultSet expandObject(CATSession _session, PortalUID id, string iRelationName, PPRCriteria filters, int direction, int iNumberOfLevels) { throw unsupported("expandObject"); }

		public virtual sbyte[] getDocumentStream(CATSession _session, PortalUID uid) { throw unsupported("getDocumentStream"); }

		public virtual string getDocumentURL(CATSession _session, PortalUID uid) { throw unsupported("getDocumentURL"); }
	}
}
