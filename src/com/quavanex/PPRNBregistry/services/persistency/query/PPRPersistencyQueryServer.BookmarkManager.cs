using System;
using com.quavanex.catjsystem;
namespace com.quavanex.PPRNBregistry.services.persistency.query
{
	public partial class PPRPersistencyQueryServer : CATServer
	{
		/// <summary>
		/// An instance of the named bookmark manager when it is installed, initialised; null otherwise.
		///</summary>
		private PPRPersistencyBookmarkManager createBookmarkManager(com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv, String className)
		{
			// Only ClassNotFoundException gives null. Failures of newInstance, the cast or init
			// propagate to the caller.
			PPRPersistencyBookmarkManager manager = null;
			try
			{
				manager = (PPRPersistencyBookmarkManager) java.lang.Class.forName(className).newInstance();
				manager.init(iEnv);
			}
			catch (java.lang.ClassNotFoundException e)
			{
				_trace.traceText("createBookmarkManager " + className + " is not installed");
			}
			return manager;
		}
		//----------------------------------------------------------------------------//
	}
}
