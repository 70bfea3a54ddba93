/*
 * Keeps one registry of report widgets per session. startPPRReportManager creates the manager only
 * once and stores it as the session property "PPR.ReportManager"; the constructor subscribes to
 * the hookup register notification and adds the manager as a session listener. When a hookup
 * notification carries an object that is both a PPRWidgetDialog and a ReportInterface,
 * registerWidget stores it and subscribes to its close notification, so that unregisterWidget
 * drops it when it closes. close detaches the hookup callback and every close callback, then
 * empties the list.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBregistry.action;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBbase.interfaces;

namespace com.quavanex.PPRNBregistry.report
{
	public  class PPRReportManager  : CATISessionListener
	{
		/// <summary>
		/// One trace shared by all managers.
		/// </summary>
		public static CATTrace _trace = new CATTrace("PPRReportManager");
		/// <summary>
		/// Created on the first registration and null until then, so getReportableWidgets returns
		/// null before any widget registers.
		/// </summary>
		private java.util.Vector i_widget = null;

		// ------------------------------------------------		
		protected  PPRReportManager(CATSession _session)
		{   _trace.println( "PPRReportManager add callback on hookup" );
			CATHookup theHookupSess = CATHookup.getHookup(_session);
			// The callback is bound by method name, so the string must match the public
			// registerWidget method.
			theHookupSess.addCallback(  PPRActionManager._WRegisterNotification,  this , "registerWidget", null);
			_session.addSessionListener(this);
		}

		// ------------------------------------------------		
		public  virtual void  close(CATSession session)  
		{   CATHookup theHookupSess = CATHookup.getHookup(session);
			// Detaching uses the same notification, target, method name and data that were used to
			// attach.
			theHookupSess.removeCallback(  PPRActionManager._WRegisterNotification,  this , "registerWidget", null);
			java.util.Enumeration allWidget = (this.i_widget!=null)?this.i_widget.elements():null;
			if (allWidget!=null)
			{   while (allWidget.hasMoreElements())
				{   CATDialog widget = (CATDialog) allWidget.nextElement() ;
					// A close callback was added only to PPRWidgetDialog entries.
					if( widget is PPRWidgetDialog )
						widget.removeCallback( ((PPRWidgetDialog)widget).getCloseNotification(),
							 this , "unregisterWidget", null);
				}
				this.i_widget.removeAllElements();
			}
		}

		// ------------------------------------------------		
		public static void  startPPRReportManager(CATSession _session)
		{   _trace.println( "PPRReportManager startPPRReportManager in session" );
			// Checking the property first means repeated calls reuse the existing manager instead
			// of subscribing to the hookup again.
			PPRReportManager reportManager= (PPRReportManager)_session.getProperty("PPR.ReportManager");
			if(reportManager == null)
			{	reportManager = new PPRReportManager(_session);
				_session.setProperty("PPR.ReportManager", reportManager) ;
			}
		}

		// ------------------------------------------------		
		public static PPRReportManager getReportManager(CATSession _session)
		{   startPPRReportManager(_session);
			// Calling start first ensures that a manager exists before the property is read.
			return (PPRReportManager)_session.getProperty("PPR.ReportManager");
		}

		// ------------------------------------------------		
		public  virtual java.util.Enumeration getReportableWidgets()
		{   if (this.i_widget!=null)
				return (this.i_widget.elements());
			return (null);
		}

		// ------------------------------------------------		
		public  virtual void  unregisterWidget(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{   _trace.println( ">>>>PPRReportManager unregisterWidget notification ("+iDialog+")");
			// The close callback is removed before the widget leaves the list, so a widget that
			// registers again gets a single fresh callback.
			if( iDialog is PPRWidgetDialog )
			{   iDialog.removeCallback( ((PPRWidgetDialog)iDialog).getCloseNotification(),
					this , "unregisterWidget", null);
				unregisterWidget((PPRWidgetDialog)iDialog);
			}
		}
		// ------------------------------------------------		
		public  virtual void  unregisterWidget(PPRWidgetDialog widget)
		{   _trace.println( ">>>>PPRReportManager unregisterWidget ("+widget+")");
			i_widget.removeElement(widget);
		}

		// ------------------------------------------------		
		public  virtual void  registerWidget(CATDialog iDialog, CATNotification iNotification, System.Object iData)
		{   _trace.println( "registerWidget notification="+((CATHookupNotification)iNotification).getObject()+" iNotification="+iNotification );
			if (((CATHookupNotification)iNotification).getObject()!=null &&
				((CATHookupNotification)iNotification).getObject() is PPRWidgetDialog &&
				// ATTENTION : PPRReportManager est un dialogue server courant
				//             il ne faut pas qu'un widget s'enregistre sur Hookup dans le cas d'un
				//             Dialogue Server lourd (car sinon il pollue le Hookup Manager) : il faut attendre
				//             que cela soit un Dialoge Server Courant pour s'enregistrer
                ((CATHookupNotification)iNotification).getObject() is ReportInterface )
			{   PPRWidgetDialog widget = (PPRWidgetDialog) ((CATHookupNotification)iNotification).getObject() ;
				// The close notification reaches the three-argument unregisterWidget overload
				// through this method name.
				widget.addCallback(widget.getCloseNotification(), this , "unregisterWidget", null);
				if (this.i_widget == null )
					this.i_widget = new java.util.Vector();
				_trace.println( "registerWidget widget="+widget );
				this.i_widget.addElement(widget);
			}
		}
	}
}
