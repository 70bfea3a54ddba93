/*
 * Dispatches each controller of a chosen menu action to the platform service its type names:
 * command stacking in the current or a new document manager, URL opening, a message box, status
 * text, a hookup notification, a widget action, or a process run by the engine. launchActions
 * resolves the document manager from the source dialog once and shares it across the controllers.
 * activateAction hands JAction ids to the session's PPRActionManager, which splits them as
 * ctrlName.method.inputType.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.controler;

namespace com.quavanex.PPRNBregistry.action.model
{
	public partial class ActionMenuModel
	{
		/// Runs the controllers of the chosen action through the platform, each according to its type.
		public virtual void launchActions(CATDialog iSource, ActionCtrlIF[] iActionCtrls, PortalUID[] iUids)
		{
			if ( iActionCtrls == null )
				return;
			CATDocumentManager document = CATDocumentManager.getDocumentManager(iSource);
			for ( int i=0; i<iActionCtrls.Length; i++ )
			{
				ActionCtrlIF ctrl = iActionCtrls[i];
				// Null entries are skipped, and a type with no case in the switch does nothing.
				if ( ctrl == null )
					continue;
				if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
					_trace.traceText("ActionMenuModel.launchActions id="+ctrl.getID()+" type="+ctrl.getType());
				String[] inputs = ctrl.getInputs();
				// URL, message and status text: the inputs joined by spaces, so {"a","b"} gives "a
				// b"; without inputs the controller id is used.
				String text = (inputs != null && inputs.Length > 0) ? String.Join(" ", inputs) : ctrl.getID();
				switch( ctrl.getType() )
				{
					case ActionCtrlIF.JCommand :
					case ActionCtrlIF.JXMLCommand :
						document.stack(ctrl.getID(), inputs);
						break;
					case ActionCtrlIF.JCommandInNewWindow :
						// The id serves both as the new manager's name and as the command stacked
						// in it.
						new CATDocumentManager(iSource.getSession(), ctrl.getID()).stack(ctrl.getID(), inputs);
						break;
					case ActionCtrlIF.JURL :
						document.openURL(text);
						break;
					case ActionCtrlIF.JMessageBox :
						document.MessageBox(ctrl.getID(), text, 1);
						break;
					case ActionCtrlIF.JStatusMessage :
						document.setStatusMessage(text);
						break;
					case ActionCtrlIF.JHookupAction :
						CATHookup.getHookup(iSource.getSession()).sendNotification(new CATHookupNotification(ctrl));
						break;
					case ActionCtrlIF.JAction :
						activateAction(iSource, ctrl.getID(), iUids);
						break;
					case ActionCtrlIF.BPAction :
						java.util.Hashtable parameters = new java.util.Hashtable();
						if ( inputs != null )
							parameters.put("Inputs", inputs);
						if ( iUids != null )
							parameters.put("UIDs", iUids);
						// A CATPPRCtrlError from the engine is shown in a message box titled with
						// the id instead of propagating; other exceptions still propagate.
						try
						{
							PPREngineControler.getPPRWSEngine().executeProcess(iSource.getSession(), ctrl.getMotor(), ctrl.getID(), parameters);
						}
						catch (CATPPRCtrlError err)
						{
							document.MessageBox(ctrl.getID(), err.getMessage(), 1);
						}
						break;
				}
			}
		}

		/// Fires a widget action given its listener id ( ctrlName.method.inputType ).
		private void activateAction(CATDialog iSource, String iListenerID, PortalUID[] uids)
		{
			PPRActionManager actionManager = (PPRActionManager)iSource.getSession().getProperty("PPR.ActionManager");
			// Without a PPR.ActionManager session property, the widget action is skipped without
			// notice.
			if ( actionManager != null )
				actionManager.fireAction( CATDocumentManager.getDocumentManager(iSource), this, iListenerID, uids);
		}
	}
}
