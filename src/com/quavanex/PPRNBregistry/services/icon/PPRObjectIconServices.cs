/*
 * Static helpers answer icon questions for portal objects. One checks whether an adapter supports
 * list icons and caches a positive answer in the session's volatile properties. The other turns a
 * string UID key into a PortalUID and passes it to the PortalUID overload of getIconName. Each of
 * the three assert methods handles a null input the same way: it logs a CATPPRAccessError through
 * the shared _trace monitor and then throws it.
 */
using System;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.icon
{
    /// 
   /// PLM Portal Object Icon Services.
   /// 

   public partial class PPRObjectIconServices
   {
      /// <summary>
      /// Every assert method traces its error through this monitor before throwing, so the failure
      /// is logged even when a caller catches it.
      /// </summary>
      public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRObjectIconServices));
      static void assertSession(CATSession iSession)
      {
         if (iSession==null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectIconServices.assertSession"),
                                                 "PPRNBregistry", "no_session_error");
            _trace.traceException("PPRObjectIconServices.assertSession", err);
            throw err;
         }
      }
      static void assertAdapter(String iAdapter)
      {
         if (iAdapter==null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectIconServices.assertAdapter"),
                                                 "PPRNBregistry", "no_adapter_error");
            _trace.traceException("PPRObjectIconServices.assertAdapter", err);
            throw err;
         }
      }
      static void assertClassName(String iKey, String iAdapter, String iClassName)
         {
         if (iClassName == null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectIconServices.assertClassName"),
                                                 "PPRNBregistry", "no_adapter_info_error");
            // Parameter 1 is the adapter and parameter 2 is the key, so the error message can name
            // what had no class name.
            err.setParameter(1, iAdapter);
            err.setParameter(2, iKey);
            _trace.traceException("PPRObjectIconServices.assertClassName", err);
            throw err;
         }
         }
      /// 
      /// is list icon supported.
      /// 
      /// @return <b>boolean</b> TRUE if Adapter supports icon, FALSE otherwise
      /// 
       
      public static Boolean isListIconSupported(CATSession iSession, String iAdapter)
      {
        // A cache hit returns true without reading the stored value, which holds because only a
        // non-null value other than "false" is ever stored.
        Boolean ret = true;
        String listIcon = (String)iSession.getVolatileProperty("PPRObjectIconServices.IistIcon." + iAdapter);
        if (listIcon == null) {
            // The registry lookup uses the current session, while the cached answer is kept in
            // iSession.
            listIcon = WSRegisterManager.getRegisterManager(CATSession.getCurrentSession())
                          .getImplPropertyForAdapter(CATSession.getCurrentSession(), iAdapter, "listicon");
            // The comparison ignores case, so "FALSE" also disables list icons. A negative answer
            // is not cached, so the registry is asked again on each such call.
            if (listIcon == null || listIcon.ToLower()=="false"){
                ret = false;
            }
            else {
                iSession.setVolatileProperty("PPRObjectIconServices.IistIcon." + iAdapter, listIcon);
            }
        }
        return ret;
      }

      /// 
      /// Get the icon name for the PLM Portal object.
      /// @param  iPortalUIDKey <b>String</b> the uid key
      /// @return icon   <b>String</b> the icon name.
      /// 
      
      public static String getIconName (CATSession iSession, String iPortalUIDKey)
      {
         // The key is converted once here, and the PortalUID overload does the actual lookup.
         return (getIconName(iSession,PortalUIDServices.convertToUID(iPortalUIDKey)));
      }
    }
}
