using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using com.quavanex.catjdialog;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.services.register {
	
	/// <summary>
	/// Registry of the adapters of a session. It keeps the session tokens,
	/// the connection infos and the data registered for each adapter, and
	/// starts an adapter through its init command.
	/// One object is created per session.
	/// </summary>
    public class WSRegisterManager
    {
		[com.ms.vjsharp.cor.JavaFlags(32778)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static java.lang.Class _classLock = java.lang.Class.forName("com.quavanex.PPRNBregistry.services.register.WSRegisterManager");
		// Registry for adapters
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Hashtable _registry;
		// Registry for connection infos
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Hashtable _infoRegistry;
		//token registry for accessing registered adapters
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Hashtable _sessionToken;
		// Registry for session Tokens
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Hashtable _infoSessionTokenRegistry;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Vector current_stack;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Hashtable h_setting;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.quavanex.PPRNBregistry.controler.PPRProcessStepNotification _processStepNotification;

		private static com.quavanex.catjsystem.CATTrace _trace = new com.quavanex.catjsystem.CATTrace("WSRegisterManager");

		private static java.lang.Class _clfn;

		private static java.lang.reflect.Method _mgm;

		/// <summary>
		/// creates the object for the given session.
		/// one object is created per session
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public WSRegisterManager(CATSession _session) {
			// Only _registry and _sessionToken exist from the start. _infoRegistry,
			// _infoSessionTokenRegistry and current_stack are created on first use, so every
			// reader of them checks for null.
			_registry = new java.util.Hashtable();
			_sessionToken = new java.util.Hashtable();
			_processStepNotification = new com.quavanex.PPRNBregistry.controler.PPRProcessStepNotification();
		}
        

		// STATIC METHODS
		[MethodImpl(MethodImplOptions.Synchronized)]
		static public com.quavanex.PPRNBregistry.services.register.WSRegisterManager getRegisterManager(CATSession _session) {
			// The class lock makes reading, creating and storing the session property one step, so
			// two threads of the same session cannot each create a manager. A null session gives
			// null.
			lock (_classLock) {
				if (_session != null) {
					com.quavanex.PPRNBregistry.services.register.WSRegisterManager _RegisterManager;
					lock (typeof(com.quavanex.catjsystem.CATSession)) {
						_RegisterManager = (com.quavanex.PPRNBregistry.services.register.WSRegisterManager)_session.getProperty("WSRegisterManager");
					}
					_trace.println(">>WSRegisterManager<< " + "getRegisterManager(_session) _RegisterManager=" + _RegisterManager);
					// The new manager is stored as a session property, so every later call for
					// this session returns the same object.
					if (_RegisterManager == null) {
						_RegisterManager = new com.quavanex.PPRNBregistry.services.register.WSRegisterManager(_session);
						_session.setProperty("WSRegisterManager", _RegisterManager);
						_trace.println(">>WSRegisterManager<< " + "register WSRegisterManager in " + _session);
					}
					return _RegisterManager;
				}
				else return null;
			}
		}

		/// <summary>
		/// returns the WSRegisterManager for the current Session
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		static public com.quavanex.PPRNBregistry.services.register.WSRegisterManager getRegisterManager() {
			lock (_classLock) {
				// If there is no current session, this returns null.
				com.quavanex.catjsystem.CATSession iCmpSession = com.quavanex.catjsystem.CATSession.getCurrentSession();
				return com.quavanex.PPRNBregistry.services.register.WSRegisterManager.getRegisterManager(iCmpSession);
			}
		}

		/// <summary>
		/// Test if an adapter Is Started (etc logged on)
		/// No action required to re-init adapter
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRCtrlError;")]
		public virtual bool isAdapterStarted(string adapterID) {
			// An adapter counts as started only when a session token is registered for it.
			if (adapterID == null)
				throw new com.quavanex.PPRNBbase.exception.CATPPRCtrlError(null, "PPRJNavigatorProcessEngine", "AdapterID_null");
			return _sessionToken.get(adapterID) != null;
		}

		/// <summary>
		/// start an adapter if adapter is not started (_sessionToken.get(adapterID) == null)
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRCtrlError;")]
		public virtual bool initAdapter(CATDialog iDialog, string adapterID, System.Object iCallBack, string callbackmethod) {
			// Returns true when the adapter is already started or is started at once. Returns
			// false when its init command has been stacked and the token will come later through
			// checkInitAdapter. Throws when the adapter has no InitStep setting.
			if (adapterID == null)
				throw new com.quavanex.PPRNBbase.exception.CATPPRCtrlError(null, "PPRJNavigatorProcessEngine", "AdapterID_null");

			_trace.println(">>WSRegisterManager<< " + "_sessionToken.get(" + adapterID + ")=" + _sessionToken.get(adapterID));

			if (_sessionToken.get(adapterID) == null) {
				// These built-in adapters need no logon: they get a token at once, without reading
				// their setting.
				if ("CATSetting".Equals(adapterID) || "LocalFile".Equals(adapterID) || "QueryAdapter".Equals(adapterID) || "wec".Equals(adapterID) || "RELNAVSESSION".Equals(adapterID)) {
					this.registerSessionToken(adapterID, new com.quavanex.catjwsinfra.SessionToken());
					return true;
				}

				string cmdToStart = this.getInitCommand(adapterID);

				if (cmdToStart != null) {
					// An InitStep of "auto" means the adapter needs no command and is started at
					// once.
					if ("auto".Equals(cmdToStart)) {
						this.registerSessionToken(adapterID, new com.quavanex.catjwsinfra.SessionToken());
						return true;
					}

					if (current_stack == null)
						current_stack = new java.util.Vector();

					// iDialog must not be null. Its session is used for the hookup, with the
					// current session as fallback.
					com.quavanex.catjsystem.CATSession iCmpSession = iDialog.getSession();
					if (iCmpSession == null)
						iCmpSession = com.quavanex.catjsystem.CATSession.getCurrentSession();

					CATHookup _hookup = CATHookup.getHookup(iCmpSession);

                    com.quavanex.PPRNBregistry.services.register.WSRegisterManager.WSInfoRegister _callback = new com.quavanex.PPRNBregistry.services.register.WSRegisterManager.WSInfoRegister(this, iCallBack, cmdToStart, adapterID, callbackmethod);
					_trace.println(">>WSRegisterManager<< " + "subscribe " + "getActiveCommandChangedNotification()");
					// The callback is added before the command is stacked, so a notification sent
					// while stacking still reaches checkInitAdapter. Each call adds its own
					// callback, so every caller waiting on the same command is called back.
					_hookup.addCallback(new com.quavanex.PPRNBregistry.controler.PPRProcessStepNotification(cmdToStart), this, "checkInitAdapter", _callback);

					// current_stack holds the init commands still running, so a second initAdapter
					// for the same command does not stack it again.
					if (!current_stack.contains(cmdToStart)) {
						CATDocumentManager _doc = CATDocumentManager.getDocumentManager(iDialog);
					    _trace.println(">>WSRegisterManager<< " + "_doc.stack(" + cmdToStart + ")");
						current_stack.addElement(cmdToStart);
						// The command is stacked on the outermost document manager, not on the one
						// of iDialog.
						WSRegisterManager.getTopDocMgr(iDialog).stack(cmdToStart, null);
					}
				}
				else throw new com.quavanex.PPRNBbase.exception.CATPPRCtrlError(null, "AdapterServices", adapterID + " Initalization failed. " + "Logon command not found. Check in the Service Settings Panel");
			}
			else return true;

			return false;
		}
        
		/// <summary>
		/// called back on the hookup when the process step notification of an init command comes:
		/// the adapter is started (unless the step failed) and the caller's method is called back
		/// with (source, notification, adapterID).
		/// </summary>
		public virtual void checkInitAdapter(CATDialog iSource, CATNotification iNotification, System.Object iData) {
			// iData is the WSInfoRegister given to addCallback in initAdapter. iNotification is
			// the PPRProcessStepNotification it was registered on.
			com.quavanex.PPRNBregistry.services.register.WSRegisterManager.WSInfoRegister info = (com.quavanex.PPRNBregistry.services.register.WSRegisterManager.WSInfoRegister) iData;
			com.quavanex.PPRNBregistry.controler.PPRProcessStepNotification step = (com.quavanex.PPRNBregistry.controler.PPRProcessStepNotification) iNotification;
			_trace.println(">>WSRegisterManager<< " + "checkInitAdapter " + info.getAdapter() + " cmd=" + step.getProcessKey() + " exception=" + step.getException());

			// The callback is removed first, so it runs once per initAdapter call.
			CATHookup.getHookup(iSource.getSession()).removeCallback(iNotification, this, "checkInitAdapter", iData);
			// Dropping the command lets a later initAdapter stack it again.
			if (current_stack != null)
				current_stack.removeElement(info.getCmdStarted());
			// A step that ended with an exception leaves the adapter not started. The caller is
			// still called back and can read the exception from the notification.
			if (step.getException() == null && _sessionToken.get(info.getAdapter()) == null)
				this.registerSessionToken(info.getAdapter(), new com.quavanex.catjwsinfra.SessionToken());

			System.Object caller = info.getSource();
			if (caller != null && info.getCall() != null) {
				// The named method must be public and take exactly (CATDialog, CATNotification,
				// Object). The third argument passed is the adapter ID.
				System.Reflection.MethodInfo method = caller.GetType().GetMethod(info.getCall(), new Type[] { typeof(CATDialog), typeof(CATNotification), typeof(System.Object) });
				// The source of the step is preferred. iSource is used only when the step carries
				// none.
				CATDialog source = step.getSource() != null ? step.getSource() : iSource;
				try {
					method.Invoke(caller, new System.Object[] { source, iNotification, info.getAdapter() });
				}
				catch (System.Reflection.TargetInvocationException e) {
					// Rethrows the exception of the called method with its own stack trace,
					// instead of the reflection wrapper.
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		static private CATDocumentManager getTopDocMgr(CATDialog iDialog) {
			CATDocumentManager _doc = CATDocumentManager.getDocumentManager(iDialog);
			CATDocumentManager _parent;
			// Climbs the parent chain until a parent has no document manager, and returns the last
			// one found. The manager of iDialog must exist.
			while (true) {
				_parent = CATDocumentManager.getDocumentManager(_doc.getParent());
				if (_parent == null) {
					return _doc;
				}
				else _doc = _parent;
			}
		}
        

		/// <summary>
		/// gets the init step of an adapter from its setting.
		/// </summary>
		private string getInitCommand(string adapterID) {
			// Reads the InitStep tag from the setting of the current session, whatever session the
			// dialog belongs to.
			return this.getValueFromTag(com.quavanex.catjsystem.CATSession.getCurrentSession(), adapterID, "InitStep");
		}

		/// <summary>
		/// gets a valye for a tag in the adapter setting.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getValueFromTag(CATSession iSession, string adapterID, string tag) {
			// Returns null when the adapter has no setting, the tag is not set, or the settings
			// cannot be read. Only CATPPRAccessError is caught; other exceptions go to the caller.
			// With a null session the setting is loaded without one.
			String value = null;
			try {
				com.quavanex.PPRNBregistry.services.adapter.PPRSettingAdapter settingAd = null;
				if (iSession != null)
					settingAd = com.quavanex.PPRNBregistry.services.adapter.PPRSettingAdapter.loadSettingAdapter(iSession, adapterID);
				else
					settingAd = com.quavanex.PPRNBregistry.services.adapter.PPRSettingAdapter.loadSettingAdapter(adapterID);
				
				if (settingAd != null)
					value = settingAd.getValue(tag);
			}
			catch (com.quavanex.PPRNBbase.exception.CATPPRAccessError) {
				System.Console.Out.WriteLine("Unable to read ServicesSettings in the PPRNavigator repository");
			}
			return value;
		}

		/// <summary>
		/// gets the web service name for a given adapter
		/// </summary>
		public virtual string getWebServiceForAdapter(CATSession iSession, string adapterID) {
			_trace.println(">>WSRegisterManager<< " + "getWebServiceForAdapter=" + adapterID);
			string _webService = this.getValueFromTag(iSession, adapterID, "WebService");

			// The built-in names are used only when the setting gives no WebService. Any other
			// adapter without one gets null.
			if (_webService == null) {
				if ("CATSetting".Equals(adapterID))
					_webService = "CATSettingAdapterServices";
				else if ("QueryAdapter".Equals(adapterID))
					_webService = "QueryAdapterServices";
			}
			return _webService;
		}
        

	/// <summary>
	/// gets the web service name for a given adapter
	/// </summary>
	public virtual string getWebServiceForAdapter(string adapterID) {
		return this.getWebServiceForAdapter(null, adapterID);
	}

	/// <summary>
	/// gets the tree walker for a given adapter.
	/// <B>Deprecated</B> this metehod is no longer supported.
	/// </summary>
	[System.Obsolete]
	public virtual string getTreeWalkerForAdapter(CATSession iSession, string adapterID) {
		return "com.quavanex.PPRNUIBaseTree.PPRWSTreeWalker";
	}

	/// <summary>
	/// <B>Deprecated</B> this metehod is no longer supported.
	/// Use <Code>com.quavanex.PPRNBregistry.services.adapter.PPRAdapterServices.getMessageCatalogNameForAdapter</Code>
	/// </summary>
	[System.Obsolete]
	public virtual string getMessageCatalogNameForAdapter(CATSession iSession, string iAdapter) {
		return com.quavanex.PPRNBregistry.services.adapter.PPRAdapterServices.getMessageCatalogNameForAdapter(iSession, iAdapter);
	}

	/// <summary>
	/// allows to get settings per adapter specified by iImplId in PPRImpl.dtd
	/// </summary>
	public virtual string getImplPropertyForAdapter(CATSession iSession, string iAdapter, string iImplId) {
		string iRet = null;
		// Each lookup below returns its default (null, false or an empty result) when the session
		// is null or the server lookup gives null.
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iRet = iPPRNavServer.getImplPropertyForAdapter(iSession, iAdapter, iImplId);
		}
		return iRet;
	}

	/// <summary>
	/// return Adapters which support a given access widget.
	/// </summary>
	public virtual com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF getAdaptersSupportingAccessWidget(CATSession iSession, string iAccessWidgetID) {
		com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF iStringArray = null;
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iStringArray = iPPRNavServer.getAdaptersSupportingAccessWidget(iSession, iAccessWidgetID);
		}
		// Never returns null: a missing result becomes an empty array.
		return iStringArray == null ? new com.quavanex.PPRNBbase.interfaces.implementation.PPRNLSStringArray(new string[0]) : iStringArray;
	}

	/// <summary>
	/// Allow to know if a widget is supported by an adapter.
	/// In this case, the other 2 parameters are mandatory too.
	/// </summary>
	public virtual bool isWidgetSupported(CATSession iSession, string iWidgetId, string iAdapter, string iEnvironment, string iType) {
		bool iRet = false;
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iRet = iPPRNavServer.isWidgetSupported(iSession, iWidgetId, iAdapter, iEnvironment, iType);
		}
		return iRet;
	}

		/// <summary>
		/// return Adapters which support a given access widget.
		/// </summary>
		public virtual com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF getAdaptersSupportingAccessWidgets(CATSession iSession, string[] supportedAccessWidgetIDs, string[] excludedAccessWidgetIDs) {
			com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF iStringArray = null;
			com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
			if (iPPRNavServer != null) {
				iStringArray = iPPRNavServer.getAdaptersSupportingAccessWidgets(iSession, supportedAccessWidgetIDs, excludedAccessWidgetIDs);
			}
			return iStringArray == null ? new com.quavanex.PPRNBbase.interfaces.implementation.PPRNLSStringArray(new string[0]) : iStringArray;
		}

	/// <summary>
	/// return Access Widgets which are supported by a given adapter.
	/// Recupère les AccessWidgets supportés par l'adapter passé en paramètre.
	/// </summary>
	public virtual string[] getSupportedAccessWidgets(CATSession iSession, string iAdapter) {
		string[] iRet = null;
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iRet = iPPRNavServer.getSupportedAccessWidgets(iSession, iAdapter);
		}
		return iRet == null ? new string[0] : iRet;
	}

	/// <summary>
	/// return Access Widgets which are supported by a given adapter.
	/// Recupère les AccessWidgets supportés par l'adapter passé en paramètre.
	/// </summary>
	public virtual string[] getSupportedAccessWidgets(CATSession iSession, string iAdapter, string iEnvironment, string iType) {
		string[] iRet = null;
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iRet = iPPRNavServer.getSupportedAccessWidgets(iSession, iAdapter, iEnvironment, iType);
		}
		return iRet == null ? new string[0] : iRet;
	}

	/// <summary>
	/// return Access Widgets which are supported by a given adapter.
	/// Recupère les AccessWidgets supportés par l'adapter passé en paramètre.
	/// </summary>
	public virtual java.util.Hashtable getSupportedAccessWidgetsWithCommand(CATSession iSession, string iAdapter) {
		java.util.Hashtable iRet = null;
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iRet = iPPRNavServer.getSupportedAccessWidgetsWithCommand(iSession, iAdapter);
		}
		return iRet == null ? new java.util.Hashtable() : iRet;
	}

	/// <summary>
	/// return Access Widgets which are supported by a given adapter.
	/// Recupère les AccessWidgets supportés par l'adapter passé en paramètre.
	/// </summary>
	public virtual java.util.Hashtable getSupportedAccessWidgetsWithCommand(CATSession iSession, string iAdapter, string iEnvironment, string iType) {
		java.util.Hashtable iRet = null;
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = WSRegisterManager.getPPRNavServer(iSession);
		if (iPPRNavServer != null) {
			iRet = iPPRNavServer.getSupportedAccessWidgetsWithCommand(iSession, iAdapter, iEnvironment, iType);
		}
		return iRet == null ? new java.util.Hashtable() : iRet;
	}

	[com.ms.vjsharp.cor.JavaFlags(26)]
	static private com.quavanex.PPRNBbase.server.CATPPRNavServer getPPRNavServer(CATSession iSession) {
		// The server is looked up by the name "CATPPRNavigator" in the session's environment. A
		// null session gives null.
		com.quavanex.PPRNBbase.server.CATPPRNavServer iPPRNavServer = iSession != null ? (com.quavanex.PPRNBbase.server.CATPPRNavServer) com.quavanex.catjsystem.CATServerManager.getServer(iSession.getEnv(), "CATPPRNavigator") : null;
		return iPPRNavServer;
	}

	public virtual java.util.Enumeration getAllAdapters() {
		// Lists only adapters that hold a session token, that is, started ones. Adapters with only
		// data or connection infos are not listed.
		return _sessionToken.keys();
	}

	/// <summary>
	/// Register the token for an adapter.
	/// </summary>
	public virtual void registerSessionToken(string adapterID, com.quavanex.catjwsinfra.SessionToken sessionToken) {
		_trace.println(">>WSRegisterManager<< " + "registerSessionToken=" + adapterID + " sessionToken=" + sessionToken);
		// A null adapter ID or token is ignored. A token for an adapter already registered
		// replaces the old one.
		if (adapterID != null && sessionToken != null)
			_sessionToken.put(adapterID, sessionToken);
	}
    
	public virtual com.quavanex.catjwsinfra.SessionToken getSessionToken(string adapterID) {
		_trace.println(">>WSRegisterManager<< " + "getSessionToken=" + adapterID + " SessionToken=" + _sessionToken.get(adapterID));
		return ((com.quavanex.catjwsinfra.SessionToken) _sessionToken.get(adapterID));
	}
        

		/// <summary>
		/// Register the infos for an adapter. Container is a hashtable and uses only commun methods
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void registerConnectionInfo(string adapterID, java.util.Hashtable infos) {
			if (_infoRegistry == null)
				_infoRegistry = new java.util.Hashtable();
			// java.util.Hashtable rejects null keys and values, so a null adapterID or infos
			// throws here. A second call replaces the infos of the adapter.
			_infoRegistry.put(adapterID, infos);
		}
        
		/// <summary>
		/// get some info
		/// </summary>
		public virtual string getConnectionInfo(string adapterID, string key) {
			if (_infoRegistry == null)
				return null;
			java.util.Hashtable hT_in = (java.util.Hashtable) _infoRegistry.get(adapterID);
			// The value is returned through ToString, so a non-string info comes back as its text.
			if (hT_in != null && hT_in.get(key) != null)
				return hT_in.get(key).ToString();
			else
				return null;
		}
        
		/// <summary>
		/// get the proxy stored in info for the specific given adapter based on token
		/// </summary>
		public virtual object getLogonProxy(string adapterID) {
			if (_infoRegistry == null)
				return null;
			if (_sessionToken == null)
				return null;
			com.quavanex.catjwsinfra.SessionToken sT = (com.quavanex.catjwsinfra.SessionToken) _sessionToken.get(adapterID);
			java.util.Hashtable hT_in = (java.util.Hashtable) _infoRegistry.get(adapterID);
			object logonProxy = null;
			// The adapter's connection infos are keyed by the session ID of its token, so both
			// must be registered before a proxy is found.
			if (hT_in != null && sT != null)
				logonProxy = hT_in.get(sT.getSessionId());
			return logonProxy;
		}
        
		/// <summary>
		/// Register data for an adapter.
		/// </summary>
		public virtual void register(string adapterID, System.Object data) {
			// As in registerConnectionInfo, a null adapterID or data throws. An existing entry is
			// replaced.
			_registry.put(adapterID, data);
		}
        
		public virtual System.Object getDatas(string adapterID) {
			return _registry.get(adapterID);
		}

		/// <summary>
		/// Unregister a token for an adapter.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void unregister(string adapterID) {
			// Removes the adapter from each registry that exists. Registries not yet created are
			// skipped.
			if (_registry != null)
				_registry.remove(adapterID);
			if (_sessionToken != null)
				_sessionToken.remove(adapterID);
			if (_infoSessionTokenRegistry != null)
				_infoSessionTokenRegistry.remove(adapterID);
			if (_infoRegistry != null)
				_infoRegistry.remove(adapterID);
		}

		/// <summary>
		/// Register the infos based on the token for an adapter.
		/// Container is a hashtable and uses only common methods
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void registerTokenBasedConnectionInfo(com.quavanex.catjwsinfra.SessionToken sessionToken, java.util.Hashtable infos) {
			if (_infoSessionTokenRegistry == null)
				_infoSessionTokenRegistry = new java.util.Hashtable();
			// Entries are keyed by the token object itself, so a lookup must pass this token or
			// one equal to it.
			_infoSessionTokenRegistry.put(sessionToken, infos);
		}
        
		/// <summary>
		/// gets infos for the given token
		/// </summary>
		public virtual System.Object getTokenBasedConnectionInfo(com.quavanex.catjwsinfra.SessionToken sessionToken, string key) {
			// Returns null when the registry does not exist yet, when the token or key is null, or
			// when nothing is stored for them.
			System.Object Info = null;
			//get info only for valid token and key
			if (this._infoSessionTokenRegistry != null) {
				if (sessionToken != null) {
					if (key != null) {
						java.util.Hashtable hT_in = (java.util.Hashtable) this._infoSessionTokenRegistry.get(sessionToken);
						if (hT_in != null) {
							Info = hT_in.get(key);
						}
					}
				}
			}
			return Info;
		}

		/// <summary>
		/// removes a token from infos
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void removeTokenBasedConnectionInfo(com.quavanex.catjwsinfra.SessionToken sessionToken) {
			if (sessionToken != null && this._infoSessionTokenRegistry != null)
				this._infoSessionTokenRegistry.remove(sessionToken);
		}

		/// <summary>
		/// Data of an adapter initialization: the callback source, the adapter,
		/// the call to make and the command started for it.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute]
		public class WSInfoRegister {
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public System.Object iSource;
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public string adapterID;
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public string call;
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public string _cmdStarted;
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private com.quavanex.PPRNBregistry.services.register.WSRegisterManager _owner;
			public WSInfoRegister(com.quavanex.PPRNBregistry.services.register.WSRegisterManager owner, System.Object cmp, string cmd, string adapter, string method) {
				_owner = owner;
				if (owner == null) {
					com.ms.vjsharp.lang.ObjectImpl.getClass(owner);
				}

				iSource = cmp;
				adapterID = adapter;
				call = method;
				_cmdStarted = cmd;
			}

			public virtual string getCmdStarted() {
				return _cmdStarted;
			}

			public virtual System.Object getSource() {
				return iSource;
			}

			public virtual string getAdapter() {
				return adapterID;
			}

			public virtual string getCall() {
				return call;
			}
		} //{...} WSInfoRegister
	} //{...} WSRegisterManager
}
