/*
 * Holds a shared trace monitor and three static checks: one for a session, one for an adapter name
 * and one for a resolved class name. When its value is null, each check builds a CATPPRAccessError
 * with a registry message key, logs it through _trace and throws it, so a failed check never
 * returns.
 */
using System;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.layout
{
   /// 
   /// PLM Portal Object Layout Services.
   /// 

   public class PPRObjectLayoutServices
   {
      /// 
      /// Used to trace method call.
      /// 

      public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRObjectLayoutServices));
      static void assertSession(CATSession iSession)
      {
         if (iSession==null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectLayoutServices.assertSession"),
                                                 "PPRNBregistry", "no_session_error");
            // The error is traced before the throw, so it is logged even if a caller catches it.
            _trace.traceException("PPRObjectLayoutServices.assertSession", err);
            throw err;
         }
      }
      static void assertAdapter(String iAdapter)
      {
         if (iAdapter==null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectLayoutServices.assertAdapter"),
                                                 "PPRNBregistry", "no_adapter_error");
            _trace.traceException("PPRObjectLayoutServices.assertAdapter", err);
            throw err;
         }
      }
      /// <summary>
      /// Unlike the other two checks, this one records the adapter as parameter 1 and the key as
      /// parameter 2, so the message can name what lacked adapter information.
      /// </summary>
      static void assertClassName(String iKey, String iAdapter, String iClassName)
         {
         if (iClassName == null)
         {
            CATPPRAccessError err = new CATPPRAccessError(new java.lang.Exception("PPRObjectLayoutServices.assertClassName"),
                                                 "PPRNBregistry", "no_adapter_info_error");
            err.setParameter(1, iAdapter);
            err.setParameter(2, iKey);
            _trace.traceException("PPRObjectLayoutServices.assertClassName", err);
            throw err;
         }
         }
   }
}
