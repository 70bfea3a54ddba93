/*
 * Edit controller for a two-column table of icon/type pairs in an option panel. The text fields
 * qIcon and qType hold the row being edited, and getValues turns them into a row only when both
 * are non-empty. Toolbar commands dispatch by command name to the save, delete, modify, undo and
 * default handlers. _currentModify holds the key of the single row being edited, and onUpdate
 * writes back only while it is set. After the option panel submits, the icon table is reloaded for
 * the session and the submit callback is unregistered.
 */
namespace com.quavanex.PPRNBregistry.icon.registry
{
	using com.quavanex.PPRNBbase.icon;
	using com.quavanex.PPRNBregistry.icon.registry.model;
	using com.quavanex.catjdialog;
	using com.quavanex.catjsystem;
	using com.quavanex.catjsystem.catjsymonitor;
	using java.util;

	public partial class IconSettingsCtrl : CATUserDialog
	{
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(IconSettingsCtrl));

		private const string COMPONENT_NAME = "IconSettingsCtrl";
		public CATOptionPanel _option;
		public CATTable settings;

		public CATTextField qIcon;
		public CATTextField qType;

		private IconsSettingsModel _model;
		public CATButton tEdit;
		public CATButton tUpdate;
		public CATButton tModify;

		/// <summary>
		/// Key of the row currently loaded into the text fields; null when no single row is being
		/// edited.
		/// </summary>
		private string _currentModify;
		/// <summary>
		/// Handed back to the model together with _types by onExit to restore its rows.
		/// </summary>
		private Hashtable _type2icon;
		private Vector _types;

		public IconSettingsCtrl(CATDialog iParent, string iName, string iXMLDlg)
			: base(iParent, iName, iXMLDlg)
		{
			_model = null;
			_currentModify = null;
			_type2icon = null;
			_types = null;
		} //constructor

		public IconSettingsCtrl()
		{
			_model = null;
			_currentModify = null;
			_type2icon = null;
			_types = null;
		}

		public virtual string getSettingsName()
		{
			return "IconsMTSettings";
		}

		public virtual void onCreate(CATDialog iSource, CATNotification iNotification, object iData)
		{
			onInit(iSource, iNotification, iData);
		} //onCreate

		public virtual void OnToolBarCommand(CATDialog iDialog, CATNotification iNotification, object iData) {
			CATMenuNotification menuNotif = (CATMenuNotification) iNotification;
			// Unknown commands are ignored; bt_Undo maps to onExit.
			if ("bt_Save".Equals(menuNotif.getCommand()))
				saveDatas(iDialog, iNotification, iData);
			else if ("bt_Delete".Equals(menuNotif.getCommand()))
				onDelete(iDialog,iNotification,iData);
			else if ("bt_Modify".Equals(menuNotif.getCommand()))
				onModify(iDialog,iNotification,iData);
			else if ("bt_Undo".Equals(menuNotif.getCommand()))
				onExit(iDialog,iNotification,iData);
			else if ("bt_Default".Equals(menuNotif.getCommand()))
				onDefault(iDialog,iNotification,iData);
		}

		public virtual void addAction(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			// Adds a row only when both fields are filled. The fields are cleared either way, so
			// an incomplete entry is discarded.
			if(getValues() != null)
			{
				_model.addRow(getValues());
				saveDatas(iDialog, iNotification, iData);
			}
			qIcon.setText("");
			qType.setText("");
		} //addAction

		public virtual void onExit(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			_model.setDatas(_type2icon, _types);
		} //onExit

		public virtual void onDelete(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			// Deletes all selected rows at once, then clears the selection and the edit key so a
			// later onUpdate cannot target a deleted row.
			string[] rows = settings.getSelectedKeys();
			if(rows != null && rows.Length > 0)
			{
				_model.deleteRows(rows);
				settings.setSelectedKeys(null);
				_currentModify = null;
				saveDatas(iDialog, iNotification, iData);
				qIcon.setText("");
				qType.setText("");
			}
		} //onDelete

		public virtual void onUpdate(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			if(_currentModify != null && getValues() != null)
			{
				_model.updateRow(getValues(),_currentModify);
				saveDatas(iDialog, iNotification, iData);
			}
		} //onUpdate

		public virtual void rowSelected(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			// Loads the row first when exactly one is selected. With a null selection or several
			// rows, the fields and edit key are cleared instead; an empty array leaves them as
			// they were.
			onModify(iDialog,iNotification,iData);
			string[] rows = settings.getSelectedKeys();
			if(rows == null || rows.Length > 1)
			{
				qIcon.setText("");
				qType.setText("");
				_currentModify = null;
			}
		} //rowSelected

		public virtual void onModify(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			string[] rows = settings.getSelectedKeys();
			if(rows != null && rows.Length == 1)
			{
				_currentModify = rows[0];
				// Column 0 is the icon and column 1 the type, in the same order that getValues
				// builds.
				qIcon.setText(_model.getCell(_currentModify,0));
				qType.setText(_model.getCell(_currentModify,1));
			}
		} //onModify

		protected virtual string[] getValues()
		{
			string[] newRow = null;
			// Returns null unless both fields have text; for example, icon "x" with an empty type
			// gives null.
			if(qIcon.getText().Length > 0 && qType.getText().Length > 0)
			{
				newRow = new string[2];
				newRow[0] = qIcon.getText();
				newRow[1] = qType.getText();
			}
			return newRow;
		} //getValues

		public virtual void onAfterSubmit(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			if(_trace.isTracing(1))
				_trace.traceText("IconSettingsCtrl.onAfterSubmit");
			IconsServices.reloadIconsTable(iDialog.getSession(),true);
			// Unregisters itself after the first submit, so the reload runs once per registration.
			_option.unRegisterToAfterSubmit("IconsSetting",this,"onAfterSubmit",null);
		} //onAfterSubmit
	} //IconSettingsCtrl

}
