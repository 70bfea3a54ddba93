/*
 * Derives tooltip text for portal objects from one of two inputs: a list key holding a UID string,
 * or an adapter/env/type tuple. Both paths build a PortalUID and pass it to this class's
 * getTypeName. Both return null when the input has the wrong shape. Each assert method traces a
 * CATPPRAccessError through _trace and throws it when its session, adapter or class name is null.
 */
using System;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.naming
{
   /// 
   /// PLM Portal Object Name Services.
   /// 

   public partial class PPRObjectNameServices
   {
      public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRObjectNameServices));
      static void assertSession(CATSession iSession)
      {
         if (iSession==null)
            {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectNameServices.assertSession"),
                                                    "PPRNBregistry", "no_session_error");
            _trace.traceException("PPRObjectNameServices.assertSession", err);
            throw err;
            }
      }
      static void assertAdapter(String iAdapter)
      {
         if (iAdapter==null)
            {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectNameServices.assertAdapter"),
                                                    "PPRNBregistry", "no_adapter_error");
            _trace.traceException("PPRObjectNameServices.assertAdapter", err);
            throw err;
            }
      }
      static void assertClassName(String iKey, String iAdapter, String iClassName)
         {
         if (iClassName == null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectNameServices.assertClassName"),
                                                    "PPRNBregistry", "no_adapter_info_error");
            err.setParameter(1, iAdapter);
            err.setParameter(2, iKey);
            _trace.traceException("PPRObjectNameServices.assertClassName", err);
            throw err;
         }
         }
      /// 
      /// Get the tooltip name for a given PLM Portal FMS UID encoded in a list key.
      /// 

      public static String getListIconTooltip (CATSession iSession, String key)
      {
         // A key that is not in UID format gives null rather than an error.
         if (PortalUID.isUIDFormat(key))
         {
            PortalUID uid = PortalUIDServices.convertToUID(key);
            return getTypeName(iSession, uid);
         }
         return null;
      }
      /// 
      /// Get the tooltip name for a given PLM Portal FMS Type tuple (adapter/env/type).
      /// 
      /// @param iSession <b>CATSession</b> the session
      /// @param iTypeTuple <b>String</b> the  Type tuple.
      /// @return tooltiptext  <b>String</b> the tooltip.
      /// 

      public static String getTypeTupleName (CATSession iSession, String iTypeTuple)
      {
         // The tuple needs a slash after its first character. A tuple that starts with '/' or has
         // no slash gives null.
         if (iTypeTuple.IndexOf('/')>0)
            {
            int pos = iTypeTuple.IndexOf('/');
            // The first and last slashes split the tuple, so "ADP/env/Part" gives adapter "ADP",
            // env "env" and type "Part". Any extra slashes stay in env, so "A/e1/e2/T" gives env
            // "e1/e2".
            int lastpos= iTypeTuple.LastIndexOf('/');
            String adapter = iTypeTuple.Substring(0,pos);
            String env = iTypeTuple.Substring(pos+1,lastpos-pos-1);
            String type = iTypeTuple.Substring(lastpos+1);
            PortalUID uid = PortalUID.getPortalUID(adapter, env, "", type);
            return getTypeName(iSession, uid);
            }
         return null;
      }

   }
}
