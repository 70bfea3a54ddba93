using System;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using System.Collections;

namespace com.quavanex.PPRNBregistry.services.implementation
{
   /// 
   /// PPR file-based implementation of the icon naming model.
   /// 

   public class PPRFileBasedIconModelImpl : PPRObjectIconModelImpl
   {
      /// 
      /// Return the real icon name of the specified object.
      /// 
      /// When the UID carries no Extension parameter, the UID's type is
      /// added as Extension before the default lookup is applied.
      /// 
      
      public override String getIconName(CATSession iSession, PortalUID iUID, int iSize)
      {
         // A null UID yields null without any lookup.
         if (iUID==null)
            return null;

         java.util.Hashtable parameters = iUID.extractParameters();
         // A UID with no parameters at all is handled like one lacking Extension.
         if (parameters==null || !parameters.containsKey("Extension"))
         {
            
            // Extension is added to a UID rebuilt from iUID's string form, not to iUID itself.
            PortalUID tmpUID=PortalUIDServices.convertToUID(iUID.ToString());
            tmpUID.addParameter("Extension", iUID.getType());
            return base.getIconName(iSession, tmpUID, iSize);
         }
         return base.getIconName(iSession, iUID, iSize);
      }
   }
}
