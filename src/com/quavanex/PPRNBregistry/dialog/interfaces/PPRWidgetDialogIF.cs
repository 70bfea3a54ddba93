using System;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.interfaces;

namespace com.quavanex.PPRNBregistry.dialog.interfaces
{
    /// <summary>
    /// A widget hosted in the CATDialog returned by getContainerWdg. Its supported actions come
    /// either without arguments or for given contextual uids, and getLocalActions keeps a separate
    /// list of local actions.
    /// </summary>
    public interface PPRWidgetDialogIF
    {
        /**
    	* Returns the controller name
    	* @return the controller name
    	*/
        String getCtrlName();
        /**
    	* Returns the NLS name
    	* @return the NLS name
    	*/
        String getNLSName();
    
        /**
    	* Returns the actions that all the widget supports
    	* @return the list of actions
    	*/
        ActionDescription[] getSupportedActions();
    
         /**
    	* Returns the actions that all the widget supports
        * @param iUID contextual ID for widget
    	* @return the list of actions
    	*/
        ActionDescription[] getSupportedActions( PortalUID[] iUID ); 
        /**
    	* Returns the locals actions that the widget supports
    	* @return the list of actions
    	*/
        ActionDescription[] getLocalActions();
        /**
    	* Returns the widget ID
    	* @return the widget ID
    	*/
        String getWidgetID();
        /**
    	* Returns the CATDialog which contains this component
    	* @return the CATDialog which contains this component
    	*/
        CATDialog getContainerWdg();
    }
}
