using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.icon;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.implementation
{
   public partial class PPRObjectIconModelImpl
   {
      /// 
      /// Default icon, looked for in the user's size.
      /// 
      public const String DEFAULT_ICON = "$/I_PPRDefault.gif";

      /// 
      /// Default implementation.
      /// The icon of the UID's Extension parameter in the user's type-to-icon table of mime types;
      /// else the icon of its type ( prefix + type + ".gif", prefix "$/I_" by default ).
      /// @param iSession <b>CATSession</b> the current session
      /// @param iUID <b>PortalUID</b> the UID
      /// @param iSize <b>int</b> the size ( 1 for small )
      /// @return the name of icon <b>String</b> or null if no icon is found
      /// 

      virtual public String getIconName (CATSession iSession, PortalUID iUID, int iSize)
      {
         if (iUID==null)
            return null;
         String extension = iUID.getExtension();
         // An icon registered for the extension wins over the type-based name. A UID without an
         // extension goes straight to the type.
         String iconName = (extension!=null) ? IconsServices.getIconName(iSession, extension) : null;
         if (iconName==null)
            iconName = ((_objIconPrefix!=null) ? _objIconPrefix : "$/I_") + iUID.getType() + ".gif";
         // The default icon is checked first in the same size, and that result is passed as the
         // fourth argument of the check on iconName.
         return checkIcon(iSession, iconName, iSize, checkIcon(iSession, DEFAULT_ICON, iSize, null));
      }
   }
}
