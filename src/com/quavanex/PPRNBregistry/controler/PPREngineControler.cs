/*
 * Holds two lazily created, process-wide singletons: a PPREngineControler instance and a
 * PPRServiceEngine. The engine's concrete class is named by the "PPRServiceEngine" property of
 * PPRNBregistry.properties and is instantiated by reflection. Both getters lock on the class
 * object, so concurrent first calls create only one instance.
 */
namespace com.quavanex.PPRNBregistry.controler
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.catjsystem;
	using com.quavanex.catjdialog;
	using com.quavanex.PPRNBregistry.controler.interfaces;
	
	public class PPREngineControler
	{
		[JavaFlags(32778)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static java.lang.Class class_Value = java.lang.Class.forName("com.quavanex.PPRNBregistry.controler.PPREngineControler");
		
		[JavaFlags(8)]
		public static PPREngineControler _PPREngine;
		
		[JavaFlags(8)]
		public static PPRServiceEngine _PPRWSEngine;
		
		[JavaFlags(4)]
		public PPREngineControler()
		{
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static PPREngineControler getPPREngine()
		{
			// class_Value is the Class object loaded when the type is initialised. Locking on it
			// serialises creation with getPPRWSEngine.
			lock (PPREngineControler.class_Value)
			{
				if (PPREngineControler._PPREngine == null)
				{
					PPREngineControler._PPREngine = new PPREngineControler();
				}
				return PPREngineControler._PPREngine;
			}
		}
		
		/// The web-service engine: class PPRServiceEngine of resources/PPRNBregistry.properties, created once.
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static PPRServiceEngine getPPRWSEngine()
		{
			lock (PPREngineControler.class_Value)
			{
				// If creation throws, the field stays null, so the next call tries again rather
				// than returning a broken engine.
				if (PPREngineControler._PPRWSEngine == null)
				{
					try
					{
						CATSession session = CATSession.getCurrentSession();
						// The property is read from the current session's environment. A missing
						// or wrong class name surfaces as an exception from Class.forName or
						// newInstance below.
						string className = new com.quavanex.PPRNBbase.resource.JExtProperties(session.getEnv(), "PPRNBregistry.properties", null).getProperty("PPRServiceEngine");
						PPREngineControler._PPRWSEngine = (PPRServiceEngine)java.lang.Class.forName(className).newInstance();
					}
					catch (System.Exception e)
					{
						// Any failure is rethrown as CATPPRCtrlError with message key
						// "no_engine_error". This includes reading the properties, loading the
						// class, or casting to PPRServiceEngine.
						throw new com.quavanex.PPRNBbase.exception.CATPPRCtrlError(ThrowableWrapper.wrapThrowable(e), "PPRNBregistry", "no_engine_error");
					}
				}
				return PPREngineControler._PPRWSEngine;
			}
		}
	}
}
