/*
 * Exposes a stored query or stored selection, identified by a PortalUID, as an object model whose
 * attribute values are display strings. getObject loads the stored object on first use, choosing
 * the query or select-under manager from the UID type. It caches either the loaded object or the
 * CATPPRAccessError in a session volatile property keyed by the UID's ID, so a failure is rethrown
 * on later calls without asking the server again. The attribute getters dispatch on the loaded
 * object's class and answer "AttrName" from the object's own name. Every other attribute name goes
 * to getCriteriaAttributeValue, which builds NLS names or a formatted condition text from the
 * criteria.
 */
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.services.adapter;
using com.quavanex.PPRNBregistry.services.persistency.selectunder;
using com.quavanex.PPRNBregistry.services.query;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
	public class PPRObjectPersistenciesModel : PPRObjectModelIF
	{
		/// <summary>
		/// Null arguments are accepted: getObject then returns null and the attribute getters
		/// return null, but getAttributesDefinition reads the environment and type from the id and
		/// so needs a non-null id.
		/// </summary>
		public PPRObjectPersistenciesModel(CATSession iSession, PortalUID id)
		{
			_session = null;
			_id = null;
			_session = iSession;
			_id = id;
		} //- PPRObjectPersistenciesModel(com.quavanex.catjsystem.CATSession,com.quavanex.PPRNBbase.uid.PortalUID)
		
		/**
		 * @roseuid 432DE2EE02D3
		 */
		/*
		 * throws CATPPRAccessError
		 */
		private object getObject()
		{
			// Null is returned, and not cached, when session or id is missing, when the UID type
			// is neither QUERYPERSIST nor SELECTPERSIST, or when the manager finds nothing, so
			// those lookups repeat on each call.
			object o = null;
			if (_session != null && _id != null)
			{
				// The cached value is scoped to this session and this UID's ID, and is either the
				// loaded object or the error from an earlier failed load.
				object oVprop = _session.getVolatileProperty("PPRObjectPersistenciesModel.Object." + _id.getID());
				if (oVprop == null)
				{
					if (_trace.isTracing(1))
					{
						_trace.traceText("PPRObjectPersistenciesModel.getObject("+_id+")");
					} //- _trace.isTracing(1)
					string type = (_id!=null)?_id.getType():null;
					
					try
					{
						if ("QUERYPERSIST".Equals(type))
						{
							o = getQuery(_session,_id);
						} //- "QUERYPERSIST".Equals(type)
						else if ("SELECTPERSIST".Equals(type))
						{
							o = getSelectUnder(_session,_id);
						} //- "SELECTPERSIST".Equals(type)
					} //- try
					catch (CATPPRAccessError err)
					{
						java.lang.System.err.println("PPRObjectPersistenciesModel.getObject "+_id+" "+err.getMessage());
					
						_trace.traceException("PPRObjectPersistenciesModel.getObject("+_id+")",err);
						// The error is stored before rethrowing so that later calls take the
						// CATPPRAccessError branch below and fail at once instead of retrying the
						// server.
						_session.setVolatileProperty("PPRObjectPersistenciesModel.Object." + _id.getID(),err);
						throw;
					} //- catch err
					
					if (o != null)
					{
						_session.setVolatileProperty("PPRObjectPersistenciesModel.Object." + _id.getID(), o);
					} //- o != null
				} //- oVprop == null
				else if (oVprop is CATPPRAccessError)
				{
					throw (CATPPRAccessError)oVprop;
				} //- oVprop is CATPPRAccessError
				else
				{
					o = oVprop;
				} //- 
			} //- _session != null && _id != null
			
			return o;
		} //- getObject()
		
		/// <summary>
		/// Looks up the server registered as CATPPRPersistencyQuery in the session's environment
		/// and asks its query manager for the UID's ID; returns null if the server is absent or uid
		/// is null. The cast requires that server to be a PPRPersistencyQueryServer.
		/// </summary>
		private static PPRPersistencyQuery getQuery(CATSession iSession, PortalUID uid)
		{
			PPRPersistencyQuery oPPRPersistencyQuery = null;
			
			object serv = CATServerManager.getServer(iSession.getEnv(),"CATPPRPersistencyQuery");
			if (serv != null)
			{
				PPRPersistencyQueryServer persQryServer = (PPRPersistencyQueryServer) serv;
				PPRPersistencyQueryManager manager = persQryServer.getPersistencyQueryManager();
				if (uid != null)
				{
					oPPRPersistencyQuery = manager.getPersistencyQuery(iSession,uid.getID());
				} //- uid != null
				if (_trace.isTracing(1))
				{
					_trace.traceText("PPRObjectPersistenciesModel.getQuery persistentQuery="+oPPRPersistencyQuery);
				} //- _trace.isTracing(1)
			} //- serv != null
			
			return oPPRPersistencyQuery;
		} //- getQuery(CATSession,PortalUID)
		
		/// <summary>
		/// Follows the same lookup as getQuery on the same server, but through its select-under
		/// manager.
		/// </summary>
		private static PPRPersistencySelectUnder getSelectUnder(CATSession iSession, PortalUID uid)
		{
			PPRPersistencySelectUnder oPPRPersistencySelectUnder = null;
			
			object serv = CATServerManager.getServer(iSession.getEnv(),"CATPPRPersistencyQuery");
			if (serv != null)
			{
				PPRPersistencyQueryServer persQryServer = (PPRPersistencyQueryServer) serv;
				PPRPersistencySelectUnderManager manager = persQryServer.getPersistencySelectUnderManager();
				if (uid != null)
				{
					oPPRPersistencySelectUnder = manager.getPersistencySelectUnder(iSession,uid.getID());
				} //- uid != null
				if (_trace.isTracing(1))
				{
					_trace.traceText("PPRObjectPersistenciesModel.getSelectUnder sel="+oPPRPersistencySelectUnder);
				} //- _trace.isTracing(1)
			} //- serv != null
			
			return oPPRPersistencySelectUnder;
		} //- getSelectUnder(CATSession,PortalUID)
		
		/**
		 * @roseuid 432DE2EE02E0
		 */
		public virtual PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iMask)
		{
			// The definition comes from the QueryAdapter query result model, for the environment
			// and type held by this model's UID rather than those of the stored criteria.
			PPRAttributesDefinitionIF oAttributesDef = PPRQueryServices.getQueryResultModel(iSession,"QueryAdapter").getAttributesDefinition(
				iSession,
				_id.getEnvironment(),
				_id.getType(),
				iMask);
			return oAttributesDef;
		} //- getAttributesDefinition(com.quavanex.catjsystem.CATSession,java.lang.String)
		
		/// <summary>
		/// Produces the same result as getObjectAttributeValue: an access error is traced and
		/// yields null, and an object of any other class also yields null.
		/// </summary>
		public virtual object getObjectAttributeInternalValue(string attributeName)
		{
			object oObjectAttributeValue = null;
			try
			{
				object o = getObject();
				if (o is PPRPersistencyQuery)
				{
					oObjectAttributeValue = getPersistencyQueryAttributeValue((PPRPersistencyQuery)o, attributeName);
				} //- o is com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery
				else if (o is PPRPersistencySelectUnder)
				{
					oObjectAttributeValue = getPersistencySelectUnderAttributeValue((PPRPersistencySelectUnder)o, attributeName);
				} //- o is com.quavanex.PPRNBregistry.services.persistency.selectunder.PPRPersistencySelectUnder
			} //- try
			catch (CATPPRAccessError err)
			{
				_trace.traceException("PPRObjectPersistenciesModel.getObjectAttributeInternalValue",err);
			} //- catch err
			
			return oObjectAttributeValue;
		} //- getObjectAttributeInternalValue(java.lang.String)
		
		/**
		 * @roseuid 432DE2F400E9
		 */
		public virtual object getObjectAttributeValue(string attributeName)
		{
		
			// An access error from getObject is traced and turned into a null value, so callers
			// cannot tell a failed load from an unknown attribute.
			object oObjectAttributeValue = null;
			try
			{
				object o = getObject();
				if (o is PPRPersistencyQuery)
				{
					oObjectAttributeValue = getPersistencyQueryAttributeValue((PPRPersistencyQuery)o, attributeName);
				} //- o is com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery
				else if (o is PPRPersistencySelectUnder)
				{
					oObjectAttributeValue = getPersistencySelectUnderAttributeValue((PPRPersistencySelectUnder)o, attributeName);
				} //- o is com.quavanex.PPRNBregistry.services.persistency.selectunder.PPRPersistencySelectUnder
			} //- try
			catch (CATPPRAccessError err)
			{
				_trace.traceException("PPRObjectPersistenciesModel.getObjectAttributeValue",err);
			} //- catch err
			
			return oObjectAttributeValue;
		} //- getObjectAttributeValue(java.lang.String)
		
		/**
		 * @roseuid 432DE2F000CC
		 */
		/*
		 * throws CATPPRAccessError
		 */
		private object getPersistencyQueryAttributeValue(PPRPersistencyQuery persistentQuery, string attributeName)
		{
			object oValue = null;
			
			// AttrName is answered from the stored query's name; every other name is resolved
			// against its criteria.
			if ("AttrName".Equals(attributeName))
			{
				oValue = persistentQuery.getQueryName();
			} //- "AttrName".Equals(attributeName)
			else
			{
				oValue = getCriteriaAttributeValue(persistentQuery.getCriteria(),attributeName);
			} //- 
		
			return oValue;
		} //- getPersistencyQueryAttributeValue(com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery,java.lang.String)
		
		/**
		 * @roseuid 432DE2F000CC
		 */
		private object getPersistencySelectUnderAttributeValue(PPRPersistencySelectUnder sel, string attributeName)
		{
			object oValue = null;
			
			// AttrName is answered from the selection name; every other name is resolved against
			// its criteria, as for queries.
			if ("AttrName".Equals(attributeName))
			{
				oValue = sel.getSelectionName();
			} //- "AttrName".Equals(attributeName)
			else
			{
				oValue = getCriteriaAttributeValue(sel.getCriteria(),attributeName);
			} //- 
		
			return oValue;
		} //- getPersistencySelectUnderAttributeValue(com.quavanex.PPRNBregistry.services.persistency.selectunder.PPRPersistencySelectUnder,java.lang.String)
		
		private object getCriteriaAttributeValue(PPRCriteria criteria,string attributeName)
		{
			// Names other than AttrSource, AttrEnv, AttrType and AttrValue yield null, though for
			// them the criteria model is still fetched.
			object oValue = null;
			
		
			// AttrSource needs only the adapter's NLS name, so the criteria model lookup is
			// skipped for it.
			if ("AttrSource".Equals(attributeName))
			{
				oValue = PPRAdapterServices.getAdapterNLSName(_session,criteria.getAdapter());
			} //- "AttrSource".Equals(attributeName)
			else
			{
				PPRCriteriaModelIF criteriaModel = PPRQueryServices.getCriteriaModel(_session, criteria.getAdapter());
		
				if ("AttrEnv".Equals(attributeName))
				{
					PPRNLSStringArrayIF envNlsTab = criteriaModel.getEnvironmentList(_session);
					oValue = PPRNLSStringServices.getNLSName(_session,envNlsTab,criteria.getEnvironment());
				} //- "AttrEnv".Equals(attributeName)
				else if ("AttrType".Equals(attributeName))
				{
					// The type list depends on the environment, so the criteria's environment is
					// passed to get the right NLS table.
					PPRNLSStringArrayIF typeNlsTab = criteriaModel.getTypeList(_session,criteria.getEnvironment());
					oValue = PPRNLSStringServices.getNLSName(_session,typeNlsTab,criteria.getTypeName());
				} //- "AttrType".Equals(attributeName)
				else if ("AttrValue".Equals(attributeName))
				{
					CATMessageCatalog catalog = _session.getMessageCatalog();
					// indices[0] receives the search text or formatted conditions and indices[1]
					// the joined context labels; they fill {0} and {1} of the final pattern.
					string [] indices = new string[2];
					java.lang.StringBuffer buf = new java.lang.StringBuffer("");
					// Root labels are joined with ";", e.g. contexts labelled A and B give "A;B";
					// with no contexts the text is empty.
					for (int i = 0; i <criteria.getNumContexts(); i++)
					{
						if (i > 0) buf.append(";");
						buf.append(criteria.getContextAt(i).getRootLabel());
					} //- i = 0; i <criteria.getNumContexts(); i++
					indices[1] = buf.ToString();
					buf = new java.lang.StringBuffer("");
		
					// Search type 1 shows the raw search string; type 2 switches the attribute
					// mask to QUERY; any other type keeps EZQUERY and, like type 2, formats the
					// conditions.
					string mask = "EZQUERY";
					if (criteria.getSearchType() == 1)
					{
						indices[0] = criteria.getSearchString();
					} //- criteria.getSearchType() == 1
					else
					{
						if (criteria.getSearchType() == 2)
						{
							mask = "QUERY";
						} //- criteria.getSearchType() == 2
		
							PPRAttributesDefinitionIF attrDef = criteriaModel.getAttributesDefinition(_session,criteria.getEnvironment(),criteria.getTypeName(),mask);
							int nbc = criteria.getNumConditions();
							PPRCriteriaCondition cdtn = null;
		
							string cdtnString = (catalog != null) ? catalog.get("PPRAccess_Query","CdtnValue") : null;
							// The catalog entry, when present, replaces this pattern, whose slots
							// take attribute NLS name, operator and operand.
							if (cdtnString == null) cdtnString = "[{0} {1} {2}]";
		
						string[] attrValues = new string[3];
		
						int attributeIndex = -1;
						// Conditions are joined by the multi-operator with spaces, e.g. two
						// conditions with operator AND give "[Name = x] AND [Rev = y]". The
						// separator is appended before the index check, so a condition whose
						// attribute is not in the definition is left out but its separator stays.
						for (int i=0;i<nbc;i++)
						{
							if (i>0) buf.append(" "+criteria.getMultiOperator()+" ");
							cdtn = criteria.getConditionAt(i);
							attributeIndex = PPRAttributes.getAttributeIndex(attrDef,cdtn.getAttributeName());
							if (attributeIndex != -1)
							{
								// The attribute's NLS name is shown instead of the raw attribute
								// name stored in the condition.
								attrValues[0]= attrDef.getAttributeName(attributeIndex).getNLSName(_session);
								attrValues[1]= cdtn.getOperator();
								attrValues[2]= cdtn.getOperand();
								buf.append(java.text.MessageFormat.format(cdtnString,attrValues));
		
							} //- attributeIndex != -1
		
						} //- i=0;i<nbc;i++
						indices[0] = buf.ToString();
					} //- criteria.getSearchType() != 1
		
					// With contexts the default pattern gives e.g. "[Name = x] in A;B"; without
					// contexts only indices[0] is shown.
					if (criteria.getNumContexts() > 0)
					{
						string criteriaString = (catalog != null) ? catalog.get("PPRAccess_Query","CritCtxtValue") : null;
						if (criteriaString == null) criteriaString = "{0} in {1}";
		
						oValue = java.text.MessageFormat.format(criteriaString, indices);
		
					} //- criteria.getNumContexts() > 0
					else
					{
						string criteriaString = (catalog != null) ? catalog.get("PPRAccess_Query","CritValue") : null;
						if (criteriaString == null) criteriaString = "{0}";
		
						oValue = java.text.MessageFormat.format(criteriaString, indices);
					} //- criteria.getNumContexts() <= 0
				} //- "AttrValue".Equals(attributeName)
			} //- 
			
			return oValue;
		} //- getCriteriaAttributeValue(com.quavanex.PPRNBbase.query.PPRCriteria,java.lang.String)
		
		public virtual string getObjectID()
		{
			// A missing id yields an empty string rather than null.
			return _id!=null?_id.ToString():"";
		} //- getObjectID()
		
		public virtual PortalUID getPortalUID()
		{
			return _id;
		} //- getPortalUID()
		
		public virtual PPRTabRenderingIF getTabRendering(CATSession iSession)
		{
			return null;
		} //- getTabRendering(com.quavanex.catjsystem.CATSession)
		
		public virtual bool isObjectValid()
		{
			// Every instance reports itself valid without loading the stored object.
			return true;
		} //- isObjectValid()

		/// <summary>
		/// Trace monitor shared by all instances and by the static lookup helpers.
		/// </summary>
		static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRObjectPersistenciesModel));
		/// <summary>
		/// Session and UID fixed by the constructor; getObject uses both as the cache scope and
		/// key.
		/// </summary>
		private CATSession _session = null;
		private PortalUID _id = null;
	}
}
