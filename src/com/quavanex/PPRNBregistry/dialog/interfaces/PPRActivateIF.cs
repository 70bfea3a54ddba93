namespace com.quavanex.PPRNBregistry.dialog.interfaces
{
    /// <summary>
    /// PPRWidgetDialog gives both methods empty bodies for subclasses to override.
    /// </summary>
    public interface PPRActivateIF
    {
        /**
    	* Called when the widget is activated
    	*/
        void activate();

        /**
    	* Called when the widget, already active, is activated again
    	*/
        void activateAgain();
    }
}
