using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.implementation
{
   /// 
   /// Default implementation of the icon naming model.
   /// 

   public partial class PPRObjectIconModelImpl : PPRObjectIconModelIF
   {
      /// 
      /// Default icon prefix.
      /// 
      protected string _objIconPrefix = null; 

      /// 
      /// Set the icon prefix.
      /// 

      virtual public void setObjectIconPrefix (String iPrefix)
      {
         _objIconPrefix=iPrefix;
      }

      /// 
      /// Get the icon name for state.
      /// @param session <b>CATSession</b> the current session
      /// @param iUID <b>PortalUID</b> the UID
      /// @return the name of icon <b>String</b> the string representing the associated icon or null if no icon is found
      /// 
      virtual public String getObjectStateBasedIconName (CATSession iSession, PortalUID iUID, int size)
      {
            return (getIconName(iSession,iUID, size));
      }
                      
      /// 
      /// Check the given icon name and adapt it according to user environment preference
      /// (e.g set a normal or small icon size)
      /// @param iSession <b>CATSession</b> the current session
      /// @param iIconName <b>String</b> the icon name
      /// @param iSize <b>int</b> the size
      /// @return the adapted name of <b>String</b> the icon
      /// 
       
      public static String checkIcon(CATSession iSession, String iIconName, int iSize, String iDefault)
      {
         String newIconName = iIconName;
         // A null name comes back null; iDefault is not applied.
         if (iIconName==null) return newIconName;
         if (!iIconName.StartsWith("$/"))
         {
            String resourceIcon = "/resources/graphic/"+iIconName;
            // Searched under the install path; iSession must be non-null here.
            Object file = CATUtilities.searchFile(iSession.getEnv().getValue("CATInstallPath", null), resourceIcon);
            if (file==null)
               newIconName = iDefault;
         }
         else
         {
            // Drops only the "$", keeping the leading "/" for the paths below.
            String newIconFileName = iIconName.Substring(1);
            String newIconFilePath;
            String resourceIcon;
            newIconFilePath = "icons"+newIconFileName;
            // Only size 1 selects small; every other value selects normal.
            resourceIcon = ((iSize == 1) ? "icons/small" : "icons/normal")+newIconFileName ;
            // The inner check runs first and becomes the outer default, so the order is size
            // folder, then plain icons, then iDefault. Example: "$/a.png" at size 1 tries
            // "icons/small/a.png", then "icons/a.png".
            newIconName = checkIcon(iSession, resourceIcon, iSize, checkIcon(iSession, newIconFilePath, iSize, iDefault));
         }
         return newIconName;
      }

      /// 
      /// Default implementation.
      /// @param session <b>CATSession</b> the current session
      /// @param iPortalUID <b>PortalUID</b> the UID (type or instance)
      /// @return the name of icon <b>String</b> the string representing the associated icon or null if no icon is found
      /// 
       
      virtual public String getListIconName (CATSession iSession, PortalUID iPortalUID)
      {
         // List icons always request size 1.
         return (getIconName(iSession,iPortalUID,1));
      }

      
   }
}
