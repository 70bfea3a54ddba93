using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.interfaces;

using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.type{

  /**
   * Business service methods associated to type. 
   *<br>
   *<br> <code>parentAdapterEnvType</code> retrieves parent adapter, parent environment and parent type from adapter, environment and type.
   *</br>
   */
  public partial class PPRTypeServices {
    public static CATIMonitor _trace = CATIMonitorManager.getMonitor(typeof(com.quavanex.PPRNBregistry.services.type.PPRTypeServices));
    
    /// <summary>
    /// These two names mark the top of the parent chain that parentAdapterEnvType walks.
    /// </summary>
    public const System.String GENERIC_TYPE    = "Generic";
    public const System.String GENERIC_ADAPTER = "ALL";
    
    /**
    * Private method for testing the CATSession object.
    * @param iSession The CATEnvironment object.
    * @exception   CATPPRAccessError
    */
    private static void assertSession(CATSession iSession){
      if (iSession == null){
            CATPPRAccessError e = new CATPPRAccessError(new java.lang.Exception("PPRTypeServices.assertSession"), "PPRNBregistry", "no_session_error");
        _trace.traceException("PPRTypeServices.assertSession", e);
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
            CATPPRAccessError e = new CATPPRAccessError (new java.lang.Exception("PPRTypeServices.assertAdapter"), "PPRNBregistry", "no_adapter_error");
        _trace.traceException("PPRTypeServices.assertAdapter", e);
        
        throw e;   
      } // fi
    }

    /**
    * Private method for testing the return value from matching services.
    * @param iKey        The type key value.
    * @param iAdapter    PPR Adapter identifier.
    * @param iClassName  Business class name.
    * @exception   CATPPRAccessError
    */
        private static void assertClassName(System.String iKey,
                                        System.String iAdapter,
                                        System.String iClassName){
        if (iClassName == null) {
                CATPPRAccessError e = new CATPPRAccessError(new java.lang.Exception("PPRTypeServices.assertClassName"), "PPRNBregistry", "no_adapter_info_error");
                e.setParameter(1, iAdapter);
                e.setParameter(2, iKey);
                _trace.traceException("PPRTypeServices.assertClassName", e);
                throw e;   
        } // fi
    }

    /**
    * Retrieves parent adapter, parent environment and parent type from adapter, environment and type.
    * @param iAdapter    The adapter.
    * @param iEnv        The environment.
    * @param iType       The type.
    * @param iSession    The The CATIA session.
    * @return System.String[]   Parent adapter, parent environment and parent type.
    */
    public static System.String[] parentAdapterEnvType(
      System.String iAdapter, 
      System.String iEnv, 
      System.String iType,
	  CATSession iSession){
      System.String lAdapter = iAdapter;
      System.String lEnv     = iEnv;
      // A null here means no parent has been found yet.
      System.String lType    = null;

      // Get type model.
      if (!GENERIC_TYPE.Equals(iType)){
        // A failed model access counts as "no parent defined", so the Generic fallback below still
        // applies.
        try {
          PPRTypeModelIF vPPRTypeModel = getPPRTypeModel(iSession, iAdapter);
          // Get parent type.
          if (vPPRTypeModel != null)
            lType = vPPRTypeModel.getParentType(iAdapter, iType);
        } // yrt
        catch (CATPPRAccessError){
          // Not defined yet, we put it on Generic adapter or type.
        } // hctac
      }

      // Fallback chain: a specific type goes to (same adapter, Generic, Generic). Generic goes to
      // (ALL, Generic, Generic). Generic on ALL keeps lType null, which marks the top.
      if (lType == null){
        if (!GENERIC_TYPE.Equals(iType)){
          lType = GENERIC_TYPE;
          // The environment is reset together with the type, so a Generic parent never keeps the
          // child's environment.
          lEnv  = GENERIC_TYPE;
        }
        else {
          if (!GENERIC_ADAPTER.Equals(iAdapter)){
            lAdapter = GENERIC_ADAPTER;
            lEnv     = GENERIC_TYPE;
            lType    = GENERIC_TYPE;
    }
      }
      }

            // The result always has three elements. Only the third can be null, and only at the
            // top of the chain.
            return new System.String[3] {lAdapter, lEnv, lType};
    }

    /**
    * Retrieves parent Portal UID from a Portal UID.
    * @param iUID   The Portal UID.
    * @param iSession    The The CATIA session.
    * @return PortalUID   Parent Portal UID.
    */
    public static PortalUID parentPortalUID(PortalUID iUID, 
	  CATSession iSession){
      
      System.String[] vParentAdapterEnvType = parentAdapterEnvType(iUID.getAdapter(),
                                                                 iUID.getEnvironment(), 
                                                                 iUID.getType(), 
                                                                 iSession);
      System.String lAdapter = vParentAdapterEnvType[0]; 
      System.String lEnv     = vParentAdapterEnvType[1]; 
      System.String lType    = vParentAdapterEnvType[2]; 
      PortalUID lPortalUID   =  null;

      // A null parent type returns null, which lets a caller stop walking up the chain.
      if (lType != null)
        lPortalUID = PortalUID.getPortalUID(lAdapter, lEnv, "", lType);

      return lPortalUID;
    }
  }
}
