/*
 * Lazily creates and caches one WECPersistencyIF. getWECPersistency takes the repository id from
 * the WEC adapter setting or the default id, maps it to a class name through a properties file,
 * and instantiates that class by reflection.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.services.adapter;

namespace com.quavanex.PPRNBregistry.wec.interfaces
{
    public class WECPersistencyFactory
    {
	    /// <summary>
	    /// Set only after a successful creation, then returned for every later session; a failure
	    /// leaves it null, so the next call retries.
	    /// </summary>
	    private static WECPersistencyIF instance = null;
        
        private const  string defaultId = "ENOVIA";

        private static String getIdFromSetting(CATSession iSession)
        {
            String resp    = null;
            // A CATPPRAccessError while loading the setting leaves resp null, and the caller then
            // uses defaultId.
            try
            {
                PPRSettingAdapter settingAdapter = PPRSettingAdapter.loadSettingAdapter(iSession, WEC.ADAPTER_NAME);
                resp = settingAdapter.getValue("Repository");
                Console.WriteLine("Settings WEC Repository id=" + resp);

            }
            catch (CATPPRAccessError ex)
            {
                
            }
            return resp;

        }

        /**
        * The WEC repository: its id from the wec adapter setting Repository ( ENOVIA by default ),
        * its class from the installation ( WECRepository.<id> in resources/PPRNBregistry.properties ).
        * One instance is created.
        * @throws WECException when the repository can't be created
        **/
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static WECPersistencyIF getWECPersistency(CATSession iSession)
        {
            if (instance == null)
            {
                String id = getIdFromSetting(iSession);
                if (id == null)
                    id = defaultId;
                try
                {
                    // Example: with no Repository setting the key looked up is
                    // WECRepository.ENOVIA.
                    String className = new com.quavanex.PPRNBbase.resource.JExtProperties(iSession.getEnv(), "PPRNBregistry.properties", null).getProperty("WECRepository." + id);
                    instance = (WECPersistencyIF) java.lang.Class.forName(className).newInstance();
                }
                catch (System.Exception e)
                {
                    // Any failure in the lookup, class loading, instantiation or cast is rethrown
                    // as a WECException with code UNDEFINED.
                    throw new com.quavanex.PPRNBregistry.wec.WECException(com.quavanex.PPRNBregistry.wec.WECException.UNDEFINED, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
                }
            }
            return instance;
        }
    }
}
