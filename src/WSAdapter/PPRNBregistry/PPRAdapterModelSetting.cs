using System;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.setting.model 
{
	///<summary>
	/// Adapter description. Description of an adapter
	///</summary>
	public class PPRAdapterModelSetting
	{
	
		public static CATIMonitor _trace;

		public static string LISTEXPORT;

		/// <summary>
		///
		/// Allows to know if the specified adaptor defines the Functionality "iFunction"
		/// 
		/// </summary>
		public static bool isFonctionalitySupported(CATSession iSession, string iAdapter, string iFunction)
		{
			bool ret = true;

			string iProperty = (string)(iSession.getVolatileProperty("PPRObjectModelFunctionality." + iFunction + iAdapter));
			
			if (iProperty == null)
			{
				iProperty = com.quavanex.PPRNBregistry.services.register.WSRegisterManager.getRegisterManager(CATSession.getCurrentSession()).getImplPropertyForAdapter(CATSession.getCurrentSession(), iAdapter, iFunction);
				if (iProperty == null || string.Equals(iProperty, "FALSE", StringComparison.OrdinalIgnoreCase))
				{
					ret = false;
				}
				else
				{
					iSession.setVolatileProperty("PPRObjectModelFunctionality." + iFunction + iAdapter, iProperty);
				}
			}

			return (ret);
		}
	}
}
