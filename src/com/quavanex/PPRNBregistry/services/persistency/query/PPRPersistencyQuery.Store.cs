using com.quavanex.catjsystem.catjsypersistency;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
	public partial class PPRPersistencyQuery
	{
		/**
		 * Stores the query in the connection; its criteria go in Value, in the text form PPRCriteria.readCriteria reads.
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public virtual void doStore(string iConnection)
		{
			// With no criteria the row is still inserted. Value is then the bytes of an empty
			// text, and Querytype is -1 (see getQueryType).
			java.io.StringWriter criteria = new java.io.StringWriter();
			if (_criteria != null)
				_criteria.writeCriteria(criteria);
			// The values are positional and must follow the column order of _staticTable: Id,
			// Username, AdapterID, Querytype, Shared, Queryname, Value.
			CATPersistencyManager.getConnection(iConnection).insert(_staticTable, new object[] {
				_id, _username, _adapterId, new java.lang.Integer(getQueryType()), new java.lang.Boolean(_isShared), _queryName,
				com.ms.vjsharp.lang.StringImpl.getBytes(criteria.ToString())});
		} //- doStore(java.lang.String)
		
		/**
		 * Deletes the query of the given id from the connection.
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public static void doDelete(string iId, string iConnection)
		{
			// Removes every row whose Id matches. doUpdate relies on this before inserting the row
			// again.
			CATPersistencyManager.getConnection(iConnection).delete(_staticTable, new string[] {"Id"}, new object[] {iId});
		} //- doDelete(java.lang.String,java.lang.String)
	}
}
