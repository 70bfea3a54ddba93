/*
 * Static helpers for search queries: argument checks that throw CATPPRAccessError, detection and
 * loading of stored or admin search criteria for a PortalUID, and per-adapter checks for deleted
 * objects and counts. A further helper reports whether search results openness is enabled. The
 * deleted-object check is cached per adapter in a session property, and the openness flag in a
 * static field shared by all sessions. Failures inside getSearchCriteria, isObjectValid and
 * getQueryObjectsCount are caught and turned into default results.
 */
using System;
using com.ms.vjsharp.lang;
using Boolean = java.lang.Boolean;
using Exception = java.lang.Exception;
using Throwable = java.lang.Throwable;
using CATIMonitor = com.quavanex.catjsystem.catjsymonitor.CATIMonitor;
using CATPPRAccessError = com.quavanex.PPRNBbase.exception.CATPPRAccessError;
using PPRCriteria = com.quavanex.PPRNBbase.query.PPRCriteria;
using WSRegisterManager = com.quavanex.PPRNBregistry.services.register.WSRegisterManager;
using PPRPersistencyQuery = com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery;
using PortalUID = com.quavanex.PPRNBbase.uid.PortalUID;
using PPRObjectModelIF = com.quavanex.PPRNBbase.interfaces.PPRObjectModelIF;
using PPRQueryResultModelIF = com.quavanex.PPRNBbase.interfaces.PPRQueryResultModelIF;
using CATSession = com.quavanex.catjsystem.CATSession;

namespace com.quavanex.PPRNBregistry.services.query
{
    /// <summary>
    /// @PGgen : value; Access to the registry. </summary>
    public partial class PPRQueryServices 
    {
		/// <summary>
		/// @PGgen : value; trace facility. </summary>
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRQueryServices));
		/// <summary>
		/// Null until the first isOpennessEnabled call, then holds the environment value for the
		/// rest of the process.
		/// </summary>
		private static Boolean _isOpennessEnabled;

		/// <summary>
		/// Each assert helper traces the error before throwing it, so the trace keeps the failure
		/// even if a caller catches the exception.
		/// </summary>
		private static void assertSession(CATSession iSession)
					//throws CATPPRAccessError
		{
		    if ( iSession == null ) 
		    {
		      CATPPRAccessError exception = new CATPPRAccessError(new Exception("PPRQueryServices.assertSession"), "PPRNBregistry", "no_session_error");
		      _trace.traceException("PPRQueryServices.assertSession", exception);
		      throw exception;
		    }
		}
		private static void assertAdapter(string iAdapter)
					//throws CATPPRAccessError
		{
		    if ( iAdapter == null ) 
		    {
		      CATPPRAccessError exception = new CATPPRAccessError(new Exception("PPRQueryServices.assertAdapter"), "PPRNBregistry", "no_adapter_error");
		      _trace.traceException("PPRQueryServices.assertAdapter", exception);
		      throw exception;
		    }
		}
		private static void assertClassName(string iKey, string iAdapter, string iClassName)
					//throws CATPPRAccessError
		{
		    if ( iClassName == null ) 
		    {
		      CATPPRAccessError exception = new CATPPRAccessError(new Exception("PPRQueryServices.assertClassName"), "PPRNBregistry", "no_adapter_info_error");
		      // Parameters 1 and 2 carry the adapter and the key into the error message.
		      exception.setParameter(1, iAdapter) ;
		      exception.setParameter(2, iKey) ;
		      _trace.traceException("PPRQueryServices.assertClassName", exception);
		      throw exception;
		    }
		}
		public static bool hasSearchCriteria(CATSession iSession, PortalUID iUid)
		{
	    if ( _trace.isTracing(1) )
	      _trace.traceText("PPRQueryServices.hasSearchCriteria iUid=" + iUid);

	    bool bHasSearchCriteria = false;

		// Check if the UID is an adapter query UID:
		if( iUid != null )
		{
		string uidType = iUid.getType();
	
		 // The literals come first in Equals, so a null type yields false; only these two exact,
		 // case-sensitive types count as having criteria.
		 if( "QUERYPERSIST".Equals(uidType) || "QUERYAdmin".Equals(uidType) )
			 bHasSearchCriteria = true;
		}

			return bHasSearchCriteria;
		}
		public static PPRCriteria getSearchCriteria(CATSession iSession, PortalUID iUid)
		{
	    if ( _trace.isTracing(1) )
	      _trace.traceText("PPRQueryServices.getSearchCriteria iUid=" + iUid);

		PPRCriteria criteria = null;

			PPRSettingQuery settingQuery = null;
			// A CATPPRAccessError from the lookup is logged to the trace and standard error and
			// then swallowed, leaving settingQuery null so the method returns null.
			try
			{ 
				settingQuery = PPRSettingQuery.getSettingQuery(iSession, iUid);
			}catch(CATPPRAccessError ex)
			{
				_trace.traceException("PPRQueryServices.getCriteria("+iUid+")", ex);
				java.lang.System.err.println("PPRQueryServices.getCriteria("+iUid+") "+ex.getMessage());
			}

			if( settingQuery != null )
			{
				// Any other setting query type falls through the switch and the method returns
				// null.
				switch( settingQuery.getSettingQueryType() )
				{
				   case PPRSettingQuery.USER_PERSIST :
						PPRPersistencyQuery persistentQuery = 
							settingQuery.getPersistentQuery();
						if( persistentQuery != null )
							criteria = persistentQuery.getCriteria();
						break;
	
				   case PPRSettingQuery.ADMIN_SETTING :
						// Admin settings hold no stored criteria, so a new one is built from the
						// query type and adapter, with the default case sensitivity for EZQUERY.
						criteria = new PPRCriteria(settingQuery.getQueryType()); 
						criteria.setAdapter(settingQuery.getAdapter());
						setDefaultCaseSensitivity (iSession, criteria, "EZQUERY");
						break;
				}
			}

			return criteria;
		}
	public static bool isDeletedObjectCheckSupported(CATSession iSession, string iAdapter)
	{
		// The answer is cached per adapter in the session under a key ending with the adapter
		// name; both TRUE and FALSE are stored, so the register is asked at most once per session
		// and adapter.
		Boolean isDeletedObjectCheckSupported = (Boolean) iSession.getProperty("PPRQueryServices.DelObjCheck."+iAdapter);
		if( isDeletedObjectCheckSupported == null )
		{
			WSRegisterManager regMgr = WSRegisterManager.getRegisterManager(CATSession.getCurrentSession());
			// The register is read through CATSession.getCurrentSession, while the cache lives in
			// iSession.
			string toCheck = regMgr.getImplPropertyForAdapter(CATSession.getCurrentSession(), iAdapter, "delobjcheck");
						
			// The comparison ignores case, so true or TRUE enables the check, while null or any
			// other text disables it.
			isDeletedObjectCheckSupported = (toCheck != null && toCheck.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) ? Boolean.TRUE : Boolean.FALSE;
			iSession.setProperty ("PPRQueryServices.DelObjCheck."+iAdapter, isDeletedObjectCheckSupported);
		}
		return isDeletedObjectCheckSupported.booleanValue();
	}
	public static bool isObjectValid(CATSession iSession, PortalUID iObject)
	{
		// Defaults to true: an object without an ID, an adapter without the check, a missing query
		// result model or a CATPPRAccessError all leave the object counted as valid.
		bool retValue = true;
		if( iObject.getID() != null && isDeletedObjectCheckSupported(iSession,iObject.getAdapter()) )
		{
			try{
				PPRQueryResultModelIF queryResult = getQueryResultModel(iSession, iObject.getAdapter());
				if( queryResult != null )
				{
					PPRObjectModelIF pprObj = queryResult.getObject(iSession, iObject.ToString());
					retValue = pprObj.isObjectValid();
				}
			}catch(CATPPRAccessError)
			{
			}
		}
		return retValue;
	}
	public static bool supportsCount(CATSession iSession, PPRCriteria iCriteria)
	{
		// Pulls the adapter, environment and type name out of the criteria for the four-argument
		// overload.
		return supportsCount(iSession, iCriteria.getAdapter(), iCriteria.getEnvironment(), iCriteria.getTypeName());
	}

	public static int getQueryObjectsCount(CATSession iSession, PPRCriteria iCriteria)
	{
		// -1 means the adapter cannot count; 0 is returned when counting is supported but no query
		// result model exists or any exception occurs.
		int retCount = -1;
		
		if( supportsCount(iSession,iCriteria) )
		{
			retCount = 0;
			try
			{
				// Searching the QueryResult of the adapter
				/////////////////////////////////////////////
				PPRQueryResultModelIF pprQueryResult = getQueryResultModel(iSession , iCriteria.getAdapter() );

				if( pprQueryResult != null )
					retCount = pprQueryResult.getQueryObjectsCount(iSession, iCriteria);
			}
			catch(System.Exception sysExc)
			{
				// Wrapping turns the caught System.Exception into a java Throwable for the message
				// and trace calls.
				Throwable ex = ThrowableWrapper.wrapThrowable(sysExc);
				java.lang.System.err.println("PPRQueryServices.getQueryObjectsCount"+ex.getMessage());
				_trace.traceException("PPRQueryServices.getQueryObjectsCount", ex);
			}
		}
		return retCount;
	}
	public static bool isOpennessEnabled(CATSession iSession)
	{
		// Read once per process, so the first session's environment decides and later sessions
		// reuse it; java.lang.Boolean(String) is true only for true in any letter case, so a
		// missing setting means false.
		if( _isOpennessEnabled == null )
			_isOpennessEnabled = new Boolean(iSession.getEnv().getValue("SearchResultsOpenness", "false")) ;
		return _isOpennessEnabled.booleanValue();
	}
}
}
