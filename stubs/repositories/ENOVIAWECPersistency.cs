// Stand-in of the ENOVIA web-entity repository (an outside product implementing WECPersistencyIF):
// the documents and their declarations are kept in the persistency database the environment names
// (PPRPersistencyConnection), through the platform's persistency connection.
using System;
using System.Collections.Generic;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsypersistency;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.wec;
using com.quavanex.PPRNBregistry.wec.interfaces;

namespace com.quavanex.ENOVIAWEC
{
	public class ENOVIAWECPersistency : WECPersistencyIF
	{
		private static readonly CATTable _documents = new CATTable("ENOVIAWECDocuments", new[] { "Id", "Name", "Type", "Data" });
		private static readonly CATTable _declarations = new CATTable("ENOVIAWECDeclarations", new[] { "Uid", "DocId", "Name", "Type", "Meta" });

		private static CATPersistencyConnection connection(CATSession iSession, int reason)
		{
			string name = iSession.getEnv().getValue("PPRPersistencyConnection", null);
			if (name == null) throw new WECException(reason, new java.lang.Exception("no PPRPersistencyConnection in the environment"));
			return CATPersistencyManager.getConnection(name);
		}

		public virtual PortalUID uploadDoc(CATSession iSession, string iName, string iType, sbyte[] iData)
		{
			string id = new CATUUID().ToString();
			connection(iSession, WECException.SAVE_FAILED).insert(_documents, new object[] { id, iName, iType, iData });
			PortalUID uid = PortalUID.getPortalUID("ENOVIA", "WEC", id, iType);
			if (iName != null) uid.addParameter("Nickname", iName);
			return uid;
		}

		/// <summary>The document's bytes; null when there is no such document.</summary>
		public virtual sbyte[] loadDoc(CATSession iSession, PortalUID iUID)
		{
			if (iUID == null) return null;
			CATResultSet rs = connection(iSession, WECException.RESTORE_FAILED).select(_documents, new[] { "Id" }, new object[] { iUID.getID() }, new[] { "Data" });
			sbyte[] data = rs.next() ? rs.getBytes("Data") : null;
			rs.close();
			return data;
		}

		public virtual void removeDoc(CATSession iSession, PortalUID iUID)
		{
			CATPersistencyConnection db = connection(iSession, WECException.DELETE_FAILED);
			if (db.delete(_documents, new[] { "Id" }, new object[] { iUID.getID() }) == 0)
				throw new WECException(WECException.DELETE_FAILED, new java.lang.Exception("no document " + iUID));
			db.delete(_declarations, new[] { "DocId" }, new object[] { iUID.getID() });
		}

		public virtual void declareDoc(CATSession iSession, string iName, PortalUID iUID, string[] iMeta)
		{
			PortalUID document = PortalUID.getPortalUID(iUID.getID());
			connection(iSession, WECException.BOOKMARK_FAILED).insert(_declarations, new object[] {
				iUID.ToString(), document != null ? document.getID() : iUID.getID(), iName, iUID.getType(),
				iMeta != null ? string.Join("\n", iMeta) : "" });
		}

		/// <summary>
		/// The declared documents of the type (any type for null) whose metadata hold at least one of iMeta
		/// (SEARCH_AT_LEAST_ONE), all of them (SEARCH_AT_LEAST_ALL) or exactly them (SEARCH_EXACTLY); null iMeta: no constraint.
		/// </summary>
		public virtual PortalUID[] queryDoc(CATSession iSession, string[] iMeta, string iType, int iSearchType)
		{
			string[] columns = iType != null ? new[] { "Type" } : new string[0];
			object[] values = iType != null ? new object[] { iType } : new object[0];
			CATResultSet rs = connection(iSession, WECException.RESTORE_FAILED).select(_declarations, columns, values, new[] { "Uid", "Meta" });
			List<PortalUID> found = new List<PortalUID>();
			while (rs.next())
			{
				object[] row = rs.getRow();
				string meta = (string)row[1];
				HashSet<string> metadata = new HashSet<string>(meta.Length > 0 ? meta.Split('\n') : new string[0]);
				if (iMeta == null || matches(metadata, iMeta, iSearchType)) found.Add(PortalUID.getPortalUID((string)row[0]));
			}
			rs.close();
			return found.ToArray();
		}

		private static bool matches(HashSet<string> metadata, string[] wanted, int searchType)
		{
			switch (searchType)
			{
				case WECServices.SEARCH_AT_LEAST_ONE: return Array.Exists(wanted, metadata.Contains);
				case WECServices.SEARCH_AT_LEAST_ALL: return Array.TrueForAll(wanted, metadata.Contains);
				case WECServices.SEARCH_EXACTLY: return metadata.SetEquals(wanted);
				default: throw new WECException(WECException.UNDEFINED, new java.lang.Exception("unknown search type " + searchType));
			}
		}
	}
}
