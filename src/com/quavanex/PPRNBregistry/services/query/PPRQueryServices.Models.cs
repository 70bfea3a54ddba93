using System;
using PPRCriteria = com.quavanex.PPRNBbase.query.PPRCriteria;
using PPRCriteriaModelIF = com.quavanex.PPRNBbase.interfaces.PPRCriteriaModelIF;
using PPRQueryResultModelIF = com.quavanex.PPRNBbase.interfaces.PPRQueryResultModelIF;
using PPRAdapterModelSetting = com.quavanex.PPRNBregistry.services.setting.model.PPRAdapterModelSetting;
using WSRegisterManager = com.quavanex.PPRNBregistry.services.register.WSRegisterManager;
using CATSession = com.quavanex.catjsystem.CATSession;

namespace com.quavanex.PPRNBregistry.services.query
{
    public partial class PPRQueryServices 
    {
		/// <summary>
		/// @PGgen : value; keys of the adapter declaration. </summary>
		public const string QUERY_RESULT_MODEL = "QueryResultModel";
		public const string CRITERIA_MODEL = "CriteriaModel";
		public const string QUERY_COUNT = "QueryCount";
		public const string CASE_SENSITIVE = "CaseSensitive";

		/// <summary>
		/// Throws CATPPRAccessError when the session or adapter is null, or when the adapter
		/// declares no class under iKey.
		/// </summary>
		private static object getModel(CATSession iSession, string iAdapter, string iKey)
		{
			assertSession(iSession);
			assertAdapter(iAdapter);
			// The default is null, so an undeclared key reaches assertClassName and throws.
			string className = PPRAdapterModelSetting.getModelClassName(iSession, iAdapter, iKey, null);
			assertClassName(iKey, iAdapter, className);
			return PPRAdapterModelSetting.getModel(iSession, className);
		}

		/// <summary>
		/// @PGgen : value; The query result model the adapter declares. </summary>
		public static PPRQueryResultModelIF getQueryResultModel(CATSession iSession, string iAdapter)
		{
			// The cast throws if the declared model does not implement PPRQueryResultModelIF.
			return (PPRQueryResultModelIF) getModel(iSession, iAdapter, QUERY_RESULT_MODEL);
		}

		/// <summary>
		/// @PGgen : value; The criteria model the adapter declares. </summary>
		public static PPRCriteriaModelIF getCriteriaModel(CATSession iSession, string iAdapter)
		{
			return (PPRCriteriaModelIF) getModel(iSession, iAdapter, CRITERIA_MODEL);
		}

		/// <summary>
		/// @PGgen : value; Whether the adapter counts the objects of a query. </summary>
		public static bool supportsCount(CATSession iSession, string iAdapter, string iEnvironment, string iType)
		{
			if ( _trace.isTracing(1) )
				_trace.traceText("PPRQueryServices.supportsCount " + iAdapter + "/" + iEnvironment + "/" + iType);
			// A null adapter gives false without reading any setting. The environment and type are
			// only traced.
			return iAdapter != null && PPRAdapterModelSetting.isFonctionalitySupported(iSession, iAdapter, QUERY_COUNT);
		}

		/// <summary>
		/// @PGgen : value; Sets the case sensitivity the adapter declares ( CaseSensitive, FALSE by default ). </summary>
		public static void setDefaultCaseSensitivity(CATSession iSession, PPRCriteria iCriteria, string iMask)
		{
			string caseSensitive = WSRegisterManager.getRegisterManager(iSession).getImplPropertyForAdapter(iSession, iCriteria.getAdapter(), CASE_SENSITIVE);
			if ( _trace.isTracing(1) )
				_trace.traceText("PPRQueryServices.setDefaultCaseSensitivity " + iMask + " " + caseSensitive);
			// Only "TRUE", in any letter case, turns case sensitivity on; a missing or different
			// value gives false. iCriteria must not be null.
			iCriteria.setCaseSensitive(caseSensitive != null && caseSensitive.Equals("TRUE", StringComparison.OrdinalIgnoreCase));
		}
	}
}
