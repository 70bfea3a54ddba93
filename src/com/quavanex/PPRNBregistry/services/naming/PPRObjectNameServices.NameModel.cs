using System;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.setting.model;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.services.naming
{
   public partial class PPRObjectNameServices
   {
      /// 
      /// Key of the name model class in the adapter declaration.
      /// 
      public const String NAME_MODEL = "NameModel";

      /// 
      /// Get the name model of an adapter ( PPRObjectNameModelImpl by default ).
      /// 

      public static PPRObjectNameModelIF getObjectNameModel (CATSession iSession, String iAdapter)
      {
         assertSession(iSession);
         assertAdapter(iAdapter);
         // Uses the class declared under "NameModel" for the adapter, or PPRObjectNameModelImpl
         // when none is declared.
         String className = PPRAdapterModelSetting.getModelClassName(iSession, iAdapter, NAME_MODEL,
                               "com.quavanex.PPRNBregistry.services.implementation.PPRObjectNameModelImpl");
         return (PPRObjectNameModelIF)PPRAdapterModelSetting.getModel(iSession, className);
      }

      /// 
      /// Get the type name of a PLM Portal object.
      /// @param iSession <b>CATSession</b> the session
      /// @param iPortalUID <b>PortalUID</b> the uid.
      /// @return the type name <b>String</b>
      /// 

      public static String getTypeName (CATSession iSession, PortalUID iPortalUID)
      {
         // A null UID returns "" before any check is made. The session is only asserted when a UID
         // is given, and a UID with a null adapter throws.
         if (iPortalUID == null)
            return "";
         return getObjectNameModel(iSession, iPortalUID.getAdapter()).getTypeName(iSession, iPortalUID);
      }
   }
}
