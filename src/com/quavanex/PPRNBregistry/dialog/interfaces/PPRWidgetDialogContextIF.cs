using System;

namespace com.quavanex.PPRNBregistry.dialog.interfaces
{
    /// <summary>
    /// Identifies a widget by name and ID, and exposes its properties by name.
    /// </summary>
    public interface PPRWidgetDialogContextIF
    {
        /**
    	* Returns the widget name
    	* @return the widget name
    	*/
        String getWidgetName();
        /**
    	* Returns the widget id
    	* @return the widget id
    	*/
        String getWidgetID();

         /**
        * Returns a property
        * @return String
        */
         String getWidgetProperty( String iPropertyName );
    }
}
