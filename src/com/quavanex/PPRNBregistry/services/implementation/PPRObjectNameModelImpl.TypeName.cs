using System;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBregistry.services.adapter;

namespace com.quavanex.PPRNBregistry.services.implementation
{
   public partial class PPRObjectNameModelImpl
   {
      /// 
      /// Default implementation.
      /// 
      /// The text of key "Type.<type>" in the adapter's message catalog, else the type itself.
      /// 
      /// @param     iSession <b>CATSession</b> the current session
      /// @param     iPortalUID <b>PortalUID</b> the uid.
      /// @return    <b>String</b> the type name
      /// 

      public virtual String getTypeName (CATSession iSession, PortalUID iPortalUID)
      {
         // A null UID gives "" rather than null, as getObjectName does.
         if (iPortalUID == null)
            return "";
         String type = iPortalUID.getType();
         String catalogName = PPRAdapterServices.getMessageCatalogNameForAdapter(iSession, iPortalUID.getAdapter());
         CATMessageCatalog catalog = iSession.getMessageCatalog();
         // The lookup is skipped when the adapter has no catalog name or the session has no
         // catalog. Example: type "Doc" looks up key "Type.Doc" and falls back to "Doc" if nothing
         // is found.
         String name = (catalogName != null && catalog != null) ? catalog.get(catalogName, "Type." + type) : null;
         return name == null ? type : name;
      }
   }
}
