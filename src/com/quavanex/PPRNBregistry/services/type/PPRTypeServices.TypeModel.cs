using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBregistry.services.setting.model;

namespace com.quavanex.PPRNBregistry.services.type{

  public partial class PPRTypeServices {
    /** Key of the type model class in the adapter declaration. */
    public const System.String TYPE_MODEL = "TypeModel";

    /**
    * Retrieves the type model the adapter declares.
    * @param iSession    The CATIA session.
    * @param iAdapter    The adapter.
    * @return PPRTypeModelIF   The type model.
    * @exception   CATPPRAccessError when the adapter declares none
    */
    public static PPRTypeModelIF getPPRTypeModel(CATSession iSession, System.String iAdapter){
      assertSession(iSession);
      assertAdapter(iAdapter);
      // No default class is given, so an adapter without a TypeModel declaration yields no class
      // name; it must be rejected before getModel is called.
      System.String className = PPRAdapterModelSetting.getModelClassName(iSession, iAdapter, TYPE_MODEL, null);
      assertClassName(TYPE_MODEL, iAdapter, className);
      return (PPRTypeModelIF) PPRAdapterModelSetting.getModel(iSession, className);
    }
  }
}
