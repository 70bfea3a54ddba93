using System;

namespace com.quavanex.PPRNBregistry.action {
 public
 partial class PPRRegistryManager {
 /// <summary>
 /// One instance per class name, kept for the life of the process-wide manager and shared by all
 /// sessions.
 /// </summary>
 private java.util.Hashtable instances = new java.util.Hashtable();

 /**
   * The adapter or controller of the given class, created once.
   * @param iClassName the full class name (null for none).
   * @return the instance, or null without a class name.
   */
 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 private Object instanciateAdapter(String iClassName)
 {
   if(iClassName==null)
     return null;
   Object instance = instances.get(iClassName);
   if(instance==null)
   {
     // The class needs a public constructor without arguments. Loading or construction failures
     // propagate to the caller. The name is trimmed for loading but cached under the untrimmed
     // key.
     instance = java.lang.Class.forName(iClassName.Trim()).newInstance();
     instances.put(iClassName, instance);
   }
   return instance;
 }

 /**
   * The controller of an adapter: the class registered in code with it, else the Ctrl of its declaration.
   * @param iSession the session.
   * @param adapterName the adapter (name, or name*category when registered with a category).
   * @return the controller, or null when the adapter has none.
   */
 private Object getController(com.quavanex.catjsystem.CATSession iSession, String adapterName)
 {
   if(adapterName==null)
     return null;
   // A controller registered in code takes precedence over the configuration. In the
   // configuration, the first entry whose name matches wins.
   String controllerClass = adaptersCtrls != null ? (String)adaptersCtrls.get(adapterName) : null;
   if(controllerClass==null)
   {
     // The environment must declare the "CATPPRRegistryAction" server.
     RegistryActionServer regsvr = (RegistryActionServer)com.quavanex.catjsystem.CATServerManager.getServer(iSession.getEnv(), "CATPPRRegistryAction");
     PPRRegistryManagerConfiguration configuration = regsvr.getRegistryManagerConfiguration();
     for(Int32 i = 0; i < configuration.size() && controllerClass==null; i++ )
       if(adapterName.Equals(configuration.getNameValue(i)))
         controllerClass = configuration.getControlerValue(i);
   }
   if(_trace.isTracing(1))
     _trace.traceText("PPRRegistryManager getController("+adapterName+")="+controllerClass);
   return instanciateAdapter(controllerClass);
 }
}
}
