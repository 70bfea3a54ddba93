/*
 * Answers adapter questions from the register manager and caches the answers as session volatile
 * properties, so repeated calls skip the lookup. Functionality checks cache only positive answers.
 * Model instances are created by reflection once per class name per session and then reused.
 */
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
	
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRAdapterModelSetting));

		public static string LISTEXPORT;

		/// <summary>
		///
		/// Allows to know if the specified adaptor defines the Functionality "iFunction"
		/// 
		/// </summary>
		public static bool isFonctionalitySupported(CATSession iSession, string iAdapter, string iFunction)
		{
			// Stays true on a cache hit, because only values other than null or "FALSE" are ever
			// stored under this key.
			bool ret = true;

			// Function and adapter are joined with no separator, e.g. "Export" and "X" give
			// "PPRObjectModelFunctionality.ExportX".
			string iProperty = (string)(iSession.getVolatileProperty("PPRObjectModelFunctionality." + iFunction + iAdapter));
			
			if (iProperty == null)
			{
				iProperty = com.quavanex.PPRNBregistry.services.register.WSRegisterManager.getRegisterManager(CATSession.getCurrentSession()).getImplPropertyForAdapter(CATSession.getCurrentSession(), iAdapter, iFunction);
				// A missing value or "FALSE" in any letter case means unsupported; it is not
				// cached, so the registry is asked again next time.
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

		/// <summary>
		///
		/// The class the adapter declares for the model iModelKey, else iDefaultClass
		/// 
		/// </summary>
		public static string getModelClassName(CATSession iSession, string iAdapter, string iModelKey, string iDefaultClass)
		{
			string className = com.quavanex.PPRNBregistry.services.register.WSRegisterManager.getRegisterManager(iSession).getImplPropertyForAdapter(iSession, iAdapter, iModelKey);
			return (className != null) ? className : iDefaultClass;
		}

		/// <summary>
		///
		/// The model of the given class, created once in the session
		/// 
		/// </summary>
		public static object getModel(CATSession iSession, string iClassName)
		{
			object model = iSession.getVolatileProperty("PPRAdapterModelSetting.Model." + iClassName);
			if (model == null)
			{
				try
				{
					model = java.lang.Class.forName(iClassName).newInstance();
				}
				catch (System.Exception e)
				{
					// Nothing is cached on failure, so a later call retries creation; parameter 1
					// carries the class name.
					com.quavanex.PPRNBbase.exception.CATPPRAccessError err = new com.quavanex.PPRNBbase.exception.CATPPRAccessError(com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), "PPRNBregistry", "model_creation_error");
					err.setParameter(1, iClassName);
					_trace.traceException("PPRAdapterModelSetting.getModel", err);
					throw err;
				}
				// Later calls in this session with the same class name return this same instance.
				iSession.setVolatileProperty("PPRAdapterModelSetting.Model." + iClassName, model);
			}
			return model;
		}
	}
}
