using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.interfaces;

using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.type{

  /**
   * Business services associated with type based help URI management.
   *<br>
   * <ul>
   * <li> <code>getTypeBasedHelpURL</code> retrieves type based help URL from a portal UID
   *</ul>
   */
  public partial class PPRTypeBasedHelpURIServices {
    /// <summary>
    /// Shared trace monitor; each assert method below traces its error here before throwing it.
    /// </summary>
    public static CATIMonitor _trace = CATIMonitorManager.getMonitor(typeof(com.quavanex.PPRNBregistry.services.type.PPRTypeBasedHelpURIServices));

    /**
    * Private method for testing the CATSession object.
    * @param iSession The CATEnvironment object.
    * @exception   CATPPRAccessError
    */
    private static void assertSession(CATSession iSession){
      if (iSession == null){
            // The error carries the "no_session_error" key of the PPRNBregistry catalog. It is
            // traced before the throw so the log keeps it even if a caller swallows it.
            CATPPRAccessError e = new CATPPRAccessError(new java.lang.Exception("PPRTypeBasedHelpURIServices.assertSession"), "PPRNBregistry", "no_session_error");
        _trace.traceException("PPRTypeBasedHelpURIServices.assertSession", e);
        throw e;   
      } // fi
    }

    /**
    * Private method for testing the adapter value.
    * @param iAdapter The adapter identifier.
    * @exception   CATPPRAccessError
    */
        private static void assertAdapter(System.String iAdapter){
      if (iAdapter == null){
                CATPPRAccessError e = new CATPPRAccessError(new java.lang.Exception("PPRTypeBasedHelpURIServices.assertAdapter"), "PPRNBregistry", "no_adapter_error");
        _trace.traceException("PPRTypeBasedHelpURIServices.assertAdapter", e);
        
        throw e;   
      } // fi
    }

    /**
    * Private method for testing the return value from matching services.
    * @param iKey        The type based help URI key value.
    * @param iAdapter    PPR Adapter identifier.
    * @param iClassName  Business class name.
    * @exception   CATPPRAccessError
    */
        private static void assertClassName(System.String iKey,
                                        System.String iAdapter,
                                        System.String iClassName){
      if (iClassName == null) {
				// Parameters 1 and 2 pass the adapter and the key into the "no_adapter_info_error"
				// message.
				CATPPRAccessError e = new CATPPRAccessError(new java.lang.Exception("PPRTypeBasedHelpURIServices.assertClassName"), "PPRNBregistry", "no_adapter_info_error");
        e.setParameter(1, iAdapter);
        e.setParameter(2, iKey);
        _trace.traceException("PPRTypeBasedHelpURIServices.assertClassName", e);
        throw e;   
      } // fi
    }

    /**
    * Retrieves type based help URI from E9 help URL.
    * @param iSession    The catia session.
    * @param iAdapter    The adapter.
    * @param iEnv        The environment.
    * @param iType       The type.
    * @return String     The type based help URI retrieves from PPRTypeBasedHelpURIModelIF.
    */    
	public static System.String getTypeBasedHelpURL(CATSession iSession, System.String iAdapter, System.String iEnv, System.String iType)
	{
		// An empty string, never null, means no help page. Every early return and any caught
		// CATPPRAccessError yield it.
		System.String result = "";
		try
		{
			// Without a CATHelpURL value no URL can be built, so the model is not queried.
			System.String vHelpBaseURL = iSession.getEnv().getValue("CATHelpURL", null);
			if (vHelpBaseURL == null)
				return result;
			
			PPRTypeBasedHelpURIModelIF vModel = getTypeBasedHelpURIModel(iSession, iAdapter);
			System.String vTypeBasedHelpURI = vModel.getTypeBasedHelpURI(iAdapter, iEnv, iType, iSession);
			// A null or empty URI from the model means the type has no help page.
			if (vTypeBasedHelpURI == null || vTypeBasedHelpURI.Length == 0)
				return result;
			
			System.String lLang = CATCodePageV5Map.getLanguage(iSession.getLocale());
			
			// A slash is inserted after the base unless it already ends with one, and before the
			// URI unless it already starts with one. With language L: "h/doc" + "t.htm" gives
			// "h/doc/L/t.htm", and "h/doc/" + "/t.htm" gives the same.
			result = vHelpBaseURL + (!vHelpBaseURL.EndsWith("/") ? "/" : "") + lLang + (!vTypeBasedHelpURI.StartsWith("/") ? "/" : "") + vTypeBasedHelpURI;
		}
		catch (CATPPRAccessError)
		{
		}
		
		return result;
	}

    /**
    * Retrieves type based help URI from PortalUID.
    * @param iSession    The catia session.
    * @param iUID        The portal UID.
    * @return String     The type based help URI retrieves from PPRTypeBasedHelpURIModelIF.
    */
    public static System.String getTypeBasedHelpURL(CATSession iSession, PortalUID iUID){
      // iUID must be non-null; its adapter, environment and type are forwarded unchanged.
      return getTypeBasedHelpURL(iSession, iUID.getAdapter(), iUID.getEnvironment(), iUID.getType());
    }
  }
}
