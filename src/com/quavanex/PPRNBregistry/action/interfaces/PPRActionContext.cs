using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBregistry.dialog.interfaces;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Context given to the context-based adapter and controller; it bundles the session, the
    /// initiating portal ID, the portlet and multiple-view flags, and the widget container context.
    /// </summary>
    public interface PPRActionContext
    {
        /**
    	* Returns the current CATSession
    	* @return the current CATSession
    	*/
         CATSession getSession();
         
        /**
    	* Returns the portalID initiator 
    	* @return the portalID initiator
    	*/
         String getPortalID();  

        /**
    	* Indicates wether the context is in a portlet or not 
    	* @return true or false
    	*/
         bool isPortletMode();

        /**
    	* Determines if multiple view are supported or not 
    	* @return true or false
    	*/
         bool isMultipleViewSupported();

        /**
    	* Returns the context of the widget
    	* @return widget context
    	*/
         PPRWidgetDialogContextIF getContainerContext();
    }
}
