/*
 * Server that owns one PPRRegistryManagerConfiguration. init creates and loads it, destroy
 * releases it, and getActionsOn fetches it through this server's name.
 */
namespace com.quavanex.PPRNBregistry.action {
 public
 class RegistryActionServer : com.quavanex.catjsystem.CATServer {
 public PPRRegistryManagerConfiguration _registryConfiguration = null;

 public override void init(com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv) {

   _registryConfiguration = new PPRRegistryManagerConfiguration();

   _registryConfiguration.init(iEnv);
 
 }
 
 public virtual PPRRegistryManagerConfiguration getRegistryManagerConfiguration()
 {
   return _registryConfiguration;
 }
 
 
 public override void destroy()
 {
  
  _registryConfiguration.destroy();
  _registryConfiguration = null;
 }
 
 public RegistryActionServer()
 {
  this._registryConfiguration = null;
 }
}
}
