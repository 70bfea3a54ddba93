using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.services.adapter;

namespace com.quavanex.PPRNBregistry.wec.interfaces
{
    public class WECPersistencyFactory
    {
	    private static WECPersistencyIF instance = null;
        
        private const  string defaultId = "ENOVIA";

        private static String getIdFromSetting(CATSession iSession)
        {
            String resp    = null;
            try
            {
                PPRSettingAdapter settingAdapter = PPRSettingAdapter.loadSettingAdapter(iSession, "wec");
                resp = settingAdapter.getValue("Repository");
                Console.WriteLine("Settings WEC Repository id=" + resp);

            }
            catch (CATPPRAccessError ex)
            {
                
            }
            return resp;

        }
    }
}
