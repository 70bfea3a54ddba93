/*
 * Holds one saved query record: owner name, adapter id, query name, criteria, shared flag and an
 * in-memory save status, plus the column list of its table. The session constructor takes the
 * owner from the session user and assigns a fresh UUID string as id. getPortalUid turns the record
 * into a QUERYPERSIST PortalUID, the type PPRObjectPersistenciesModel dispatches on to load it
 * back. doUpdate replaces a record as a delete followed by a store under the same id.
 */
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsypersistency;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
	/**
	 * A Persistency Query is a query stored in the database of the portal.	<BR><BR>
	 *
	 * <B>Role</B>: A Persistency Query encapsulates all the information related to a query.<BR>
	 * @see com.quavanex.PPRNBbase.query.PPRCriteria
	 */
	public partial class PPRPersistencyQuery
	{
		/// <summary>
		/// Leaves every field unset except the save status, which starts as SAVED; the setters fill
		/// the record.
		/// </summary>
		public PPRPersistencyQuery() {
			_id = null;
			_username = null;
			_adapterId = null;
			_queryName = null;
			_criteria = null;
			_isShared = false;
			_saveStatus = SAVED;
		}
		public PPRPersistencyQuery(CATSession session, string adapterId,
			string queryName, PPRCriteria criteria, bool isShared) {
		
			_id = null;
			_username = null;
			_adapterId = null;
			_queryName = null;
			_criteria = null;
			_isShared = false;
			_saveStatus = SAVED;
			// The session must carry a user, and each record built this way gets a new UUID as its
			// id.
			_username = session.getUser().getName();
			_id = new CATUUID().ToString();
			_adapterId = adapterId;
			_queryName = queryName;
			_criteria = criteria;
			_isShared = isShared;
		} //- PPRPersistencyQuery(com.quavanex.catjsystem.CATSession,java.lang.String,java.lang.String,com.quavanex.PPRNBbase.query.PPRCriteria,boolean)
		
		/**
		 * @roseuid 432BBA7401DF
		 */
		public virtual PortalUID getPortalUid()
		{
			PortalUID oPortalUID = PortalUID.getPortalUID(
				"QueryAdapter",
				"PersistQuery", 
				new java.lang.StringBuffer("").append(_id).ToString(),
				"QUERYPERSIST");
			oPortalUID.addParameter("Nickname",_queryName);
				// Extension example: adapter id A with criteria environment E and type T gives
				// "A-E-T"; without criteria it is the adapter id alone.
				string sQueryString = _adapterId;
				if (_criteria != null)
				{
					sQueryString = sQueryString + "-" + _criteria.getEnvironment() + "-" + _criteria.getTypeName();
				} //- _criteria != null
			oPortalUID.addParameter("Extension",sQueryString);
			java.lang.System.err.println("PPRPersistencyQuery portalUid=" + oPortalUID.ToString());
			
			return oPortalUID;
		} //- getPortalUid()
		
		/**
		 * @roseuid 432BBA73038F
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public virtual void doDelete(string iConnection)
		{
			// Deletes by this record's id, so the id must be set first.
			doDelete(_id,iConnection);
		} //- doDelete(java.lang.String)
		
		/**
		 * @roseuid 432BBA7301F9
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public virtual void doUpdate(string iConnection)
		{
			// The delete runs first and the store second; if doStore throws, the delete has
			// already happened.
			this.doDelete(iConnection);
			this.doStore(iConnection);
		} //- doUpdate(java.lang.String)
		
		public static CATTable getStaticTableDef()
		{
			return _staticTable;
		} //- getStaticTableDef()
		
		public virtual string getAdapterId()
		{
			return _adapterId;
		} //- getAdapterId()
		
		public virtual void setAdapterId(string adapterId)
		{
			_adapterId = adapterId;
		} //- setAdapterId(java.lang.String)
		
		public virtual void setCriteria(PPRCriteria criteria)
		{
			_criteria = criteria;
		} //- setCriteria(com.quavanex.PPRNBbase.query.PPRCriteria)
		
		public virtual string getId()
		{
			return _id;
		} //- getId()
		
		public virtual void setId(string id)
		{
			_id = id;
		} //- setId(java.lang.String)
		
		public virtual void setIsShared(bool isShared)
		{
			_isShared = isShared;
		} //- setIsShared(boolean)
		
		public virtual void setQueryName(string queryName)
		{
			_queryName = queryName;
		} //- setQueryName(java.lang.String)
		
		public virtual void setUsername(string username)
		{
			_username = username;
		} //- setUsername(java.lang.String)
		
		public override string ToString()
		{
			java.lang.StringBuffer buff = new java.lang.StringBuffer("[");
			buff.append("user:").append(_username).append(",");
			buff.append("adapter:").append(_adapterId).append(",");
			buff.append("shared:").append(_isShared).append(",");
			buff.append("queryname:").append(_queryName).append(",");
			buff.append("criteria:").append(_criteria);
			buff.append("]");
			
			return buff.ToString();
		}
		
		
		public virtual PPRCriteria getCriteria()
		{
			return _criteria;
		} //- getCriteria()
		
		/**
		 * @roseuid 432BBA7A004B
		 */
		public virtual string getQueryName()
		{
			return _queryName;
		} //- getQueryName()
		
		/**
		 * @roseuid 432BBA7A0125
		 */
		public virtual int getQueryType()
		{
			// Returns -1 when no criteria are set; otherwise the criteria's search type, where 1
			// means a search string and 2 means conditions under the QUERY mask.
			return (_criteria!=null)?_criteria.getSearchType():-1;
		} //- getQueryType()
		
		public virtual string getUserName()
		{
			return _username;
		} //- getUserName()
		
		public virtual int getSaveStatus()
		{
			return _saveStatus;
		} //- getSaveStatus()
		
		public virtual void setSaveStatus(int saveStatus)
		{
			_saveStatus = saveStatus;
		} //- setSaveStatus(int)
		
		private const string COMPONENT_NAME = "PPRNBRegistry";  
		/// <summary>
		/// Save status values; this class itself only ever sets SAVED, and the others are assigned
		/// through setSaveStatus.
		/// </summary>
		public const int TO_BE_CREATED = 1;
		public const int TO_BE_UPDATED = 2;
		public const int TO_BE_DELETED = 3;
		public const int SAVED = 4;
		public const int TO_IGNORE = 5;
		/// <summary>
		/// _staticTableFields is assigned inside this initializer, so once the class is initialized
		/// it holds the same column names, in table field order.
		/// </summary>
		private static CATTable _staticTable = new CATTable("PPRPersistencyQuery", _staticTableFields = new string[] {"Id", "Username", "AdapterID", "Querytype", "Shared", "Queryname", "Value"});
		private static string[] _staticTableFields;
		private string _id = null;
		private string _username = null;
		private string _adapterId = null;
		private string _queryName = null;
		private PPRCriteria _criteria = null;
		private bool _isShared = false;
		private int _saveStatus;
	}
}
