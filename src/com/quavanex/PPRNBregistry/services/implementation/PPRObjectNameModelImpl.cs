using System;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.catjsystem;
using System.Collections;

namespace com.quavanex.PPRNBregistry.services.implementation
{
   /// 
   /// Default implementation of the naming model.
   /// 

   public partial class PPRObjectNameModelImpl : PPRObjectNameModelIF
   {
      /// 
      /// Default implementation.
      /// 
      /// 
      /// Get nickname parameter. 
      /// Get substring after last occurrence of / in the original id. 
      /// If no appropriate string is found return "".
      /// 
      /// @param     iSession <b>CATSession</b> the current session
      /// @param     iPortalUID <b>PortalUID</b> the uid.
      /// @return    <b>String</b> the object name
      /// 
       
      public virtual String getObjectName (CATSession iSession, PortalUID iPortalUID)
      {
         // A null UID gives "". A null or empty ID falls back to the type name, which also keeps
         // the LastIndexOf below from running on null.
         if (iPortalUID == null)
            return "";
         else if (iPortalUID.getID()==null || iPortalUID.getID().Length == 0)
            return getTypeName(iSession, iPortalUID);
         String ret = null;
         java.util.Hashtable parameters = iPortalUID.extractParameters();
         if ((parameters!=null) && (parameters.size() > 0))
         {
            // Three spellings of the nickname key are tried in this order, and the first non-null
            // value wins.
            ret = (String) parameters.get("Nickname");
            if (ret == null)
               ret = (String) parameters.get("nickname");
            if (ret == null)
               ret = (String) parameters.get("NickName");
         }
         if (ret == null)
         {
            String id = iPortalUID.getID();
            Int32 pos = id.LastIndexOf('/');
            // Example: ID "a/b/part1" gives "part1". An ID without '/' gives "", and so does an ID
            // ending in '/'.
            if (pos > -1)
               ret = (id.Substring(pos+1));
         }
         return ret == null ? "" : ret;
      }
   }
}
