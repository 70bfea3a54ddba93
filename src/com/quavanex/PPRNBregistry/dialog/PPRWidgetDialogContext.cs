/*
 * Holds a snapshot of a widget's id and controller name, read from the widget once at
 * construction; a null widget leaves both null.
 */
namespace com.quavanex.PPRNBregistry.dialog
{
	using com.quavanex.PPRNBregistry.dialog.interfaces;
	using java.util;

	public class PPRWidgetDialogContext : PPRWidgetDialogContextIF
	{

		private string _widgetId;
		private string _widgetName;
		private Hashtable _properties;

		public PPRWidgetDialogContext(PPRWidgetDialogIF iWidgetDialog){
			_widgetId = null;
			_widgetName = null;
			_properties = null;
			if(iWidgetDialog != null){
				_widgetId = iWidgetDialog.getWidgetID();
				_widgetName = iWidgetDialog.getCtrlName();
			}
		}

		public virtual string getWidgetID(){
			return _widgetId;
		}

		public virtual string getWidgetName(){
			return _widgetName;
		}

		public virtual string getWidgetProperty(string iPropertyName){
			object retVal = (_properties != null && iPropertyName != null)?_properties.@get(iPropertyName):null;
			return (retVal!=null)?retVal.ToString():null;
		}

		public override string ToString(){
			// Renders the name before the id; a null value appears as an empty string, because C#
			// concatenation treats null that way.
			return "PPRWidgetDialogContext[" + _widgetName + "," + _widgetId + "]";
		}

	} //PPRWidgetDialogContext
}
