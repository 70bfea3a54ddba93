namespace com.quavanex.PPRNBregistry.controler
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using com.ms.vjsharp.util;
	using com.ms.win32;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.catjsystem;
	using com.quavanex.catjsystem.catjsyqosdesc;
	using com.quavanex.catjdialog;
	using com.quavanex.catjsystem.exception;
	using com.quavanex.catjdialog.message;
	using com.quavanex.PPRGenericWS.controler.exception;
	using com.quavanex.PPRNBregistry.catalog;
	using com.quavanex.PPRNBregistry.controler.interfaces;
	using com.quavanex.PPRNBregistry.model.helper;
	
	public class PPREngineControler
	{
		[JavaFlags(32778)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static java.lang.Class class_Value;
		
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
			lock (PPREngineControler.class_Value)
			{
				if (PPREngineControler._PPREngine == null)
				{
					PPREngineControler._PPREngine = new PPREngineControler();
				}
				return PPREngineControler._PPREngine;
			}
		}
	}
}
