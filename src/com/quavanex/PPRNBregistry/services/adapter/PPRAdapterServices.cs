/*
 * Static helpers that look up adapter and widget display names through the "CATPPRNavigator"
 * server, which is found for the session's environment. The server gives the message catalog name
 * for each adapter. The names are then read from the session's message catalog under the key
 * "Adapter" or "Widget." plus the widget name. If the server, the catalog or the entry is missing,
 * the raw adapter or widget name is used.
 */
using System;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.server;

namespace com.quavanex.PPRNBregistry.services.adapter
{
	public class PPRAdapterServices
	{
		// ------------------------------------------------		
		public static PPRNLSStringIF getAdapterName(CATSession iSession, String iAdapter)
		{   return (new PPRNLSString(iAdapter, getAdapterNLSName(iSession, iAdapter)));
		}

		// ------------------------------------------------		
		public static String getAdapterNLSName(CATSession iSession, String iAdapter)
		{   String name = null;
			String msgFileName = getMessageCatalogNameForAdapter(iSession, iAdapter);
			if (msgFileName!=null)
			{   CATMessageCatalog mc = iSession.getMessageCatalog();
				if (mc!=null) name = mc.get(msgFileName, "Adapter");
			}
			// If the catalog has no "Adapter" entry for the adapter, the adapter ID itself is
			// returned.
			return ((name!=null)?name:iAdapter);
		}

		// ------------------------------------------------		
		public static String getWidgetNLSNameForAdapter(CATSession iSession, String iAdapter, String iWidget)
		{   String name = null;
			String msgFileName = getMessageCatalogNameForAdapter(iSession, iAdapter);
			if (msgFileName!=null)
			{   CATMessageCatalog mc = iSession.getMessageCatalog();
				// For a widget named Tree, the key is "Widget.Tree".
				if (mc!=null) name = mc.get(msgFileName, "Widget."+iWidget);
			}
			return ((name!=null)?name:iWidget);
		}

		// ------------------------------------------------		
		public static String getMessageCatalogNameForAdapter(CATSession iSession, String iAdapter)
		{   String msgFileName = null;
			CATPPRNavServer theServer = getPPRNavServer(iSession);
			if (theServer!=null)
				msgFileName = theServer.getMessageCatalogNameForAdapter(iSession, iAdapter);
			return msgFileName;
		}

		// ------------------------------------------------		
		public static java.util.Enumeration getAdapterList(CATSession iSession)
		{   java.util.Enumeration theReturn = null;
			CATPPRNavServer theServer = getPPRNavServer(iSession);
			// The result stays null when there is no server.
			if (theServer!=null) theReturn = theServer.getAdapterList(iSession);
			return (theReturn);
		}

		// ------------------------------------------------		
		public static PPRNLSStringArrayIF getAdapterNLSList(CATSession iSession)
		{   java.util.Vector names= new java.util.Vector();
			java.util.Vector names_NLS= new java.util.Vector();
			java.util.Enumeration adapters=getAdapterList(iSession);
			String adapter = null;
			// The loop body reads the next adapter and the increment then adds it with its display
			// name, so both vectors stay aligned: adapters A and B give names [A, B] and the
			// display names of A and B at the same positions.
			for (; adapters.hasMoreElements(); names.addElement(adapter), names_NLS.addElement(getAdapterNLSName(iSession, adapter)))
				adapter = (String)adapters.nextElement();
			return (new PPRNLSStringArray(names, names_NLS));
		}

		// ------------------------------------------------		
		private static CATPPRNavServer getPPRNavServer(CATSession iSession)
		{   CATPPRNavServer theReturn = (iSession!=null)?(CATPPRNavServer)CATServerManager.getServer(iSession.getEnv(), "CATPPRNavigator"):null;
			return (theReturn);
		}
	}
}
