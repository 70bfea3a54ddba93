using System;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.setting.model;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.services.icon
{
   public partial class PPRObjectIconServices
   {
      /// 
      /// Key of the icon model class in the adapter declaration.
      /// 
      public const String ICON_MODEL = "IconModel";

      /// 
      /// Get the icon name for the PLM Portal object, in the size of the user's preference.
      /// The adapter's icon model ( PPRObjectIconModelImpl by default ) names it.
      /// @param  iSession <b>CATSession</b> the session
      /// @param  iPortalUID <b>PortalUID</b> the uid
      /// @return icon   <b>String</b> the icon name.
      /// 

      public static String getIconName (CATSession iSession, PortalUID iPortalUID)
      {
         // The session is checked first, so a null session throws even when the UID is null. Only
         // after that does a null UID return null, before any adapter is needed.
         assertSession(iSession);
         if (iPortalUID==null)
            return null;
         String adapter = iPortalUID.getAdapter();
         assertAdapter(adapter);
         String className = PPRAdapterModelSetting.getModelClassName(iSession, adapter, ICON_MODEL,
                               "com.quavanex.PPRNBregistry.services.implementation.PPRObjectIconModelImpl");
         PPRObjectIconModelIF model = (PPRObjectIconModelIF)PPRAdapterModelSetting.getModel(iSession, className);
         // The "Small" preference under "JDialogPrefs" defaults to true. With no stored setting,
         // size 1 (small) is asked of the model.
         bool small = new CATSetting(iSession.getEnv(), false).getBoolean("JDialogPrefs", "Small", true);
         return model.getIconName(iSession, iPortalUID, small ? 1 : 0);
      }
   }
}
