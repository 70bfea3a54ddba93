using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBregistry.services.setting.model;

namespace com.quavanex.PPRNBregistry.services.type{

  public partial class PPRTypeBasedHelpURIServices {
    /** Key of the help URI model class in the adapter declaration. */
    public const System.String HELP_URI_MODEL = "HelpURIModel";

    /**
    * Retrieves the help URI model of the adapter (PPRTypeBasedHelpURIModelImpl by default).
    * @param iSession    The catia session.
    * @param iAdapter    The adapter.
    * @return PPRTypeBasedHelpURIModelIF     The model.
    */
    public static PPRTypeBasedHelpURIModelIF getTypeBasedHelpURIModel(CATSession iSession, System.String iAdapter){
      assertSession(iSession);
      assertAdapter(iAdapter);
      // Unlike the type model, a missing declaration falls back to the default implementation
      // class, so no class-name check follows.
      System.String className = PPRAdapterModelSetting.getModelClassName(iSession, iAdapter, HELP_URI_MODEL,
                                  "com.quavanex.PPRNBregistry.services.implementation.PPRTypeBasedHelpURIModelImpl");
      // The cast throws if the declared class does not implement PPRTypeBasedHelpURIModelIF.
      return (PPRTypeBasedHelpURIModelIF) PPRAdapterModelSetting.getModel(iSession, className);
    }
  }
}
