/*
 * Supplies a toolbar menu model with two commands, bt_Delete and bt_Default. Each command has its
 * own icon path, and its label comes from the NLS catalog of a CATDialog context. No entry is a
 * submenu or a check box.
 */
using System;
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNBregistry.icon.registry.toolbar
{
	/// <summary>
	/// Tool bar de PPRSettings
	/// </summary>

	public  class IconsSettingsToolBar  : CATMenuModel
	{
		private java.util.Vector lst_cmds;

		public  IconsSettingsToolBar()
		{   lst_cmds = null;
		}
		
		/// <summary>
		/// Any other command ID gets no icon.
		/// </summary>
		public  virtual System.String getItemIcon(System.String iCommandID,System.Object iContext)
		{   if ("bt_Delete".Equals(iCommandID)) return ("icons/small/I_CMD_JDGDel.gif");
            else if ("bt_Default".Equals(iCommandID)) return ("icons/small/I_CMD_pprrefresh.gif");
			return (null);
		}
		
		/// <summary>
		/// The NLS key is the command ID plus ".Title", with the ID itself as fallback; without a
		/// CATDialog context the raw ID is shown.
		/// </summary>
		public  virtual System.String getItemLabel(System.String iCommandID,System.Object iContext)
		{   if(iContext != null && iContext is CATDialog)
				return (((CATDialog)iContext).getNLS(iCommandID+".Title",iCommandID));
			return (iCommandID);
		}
		
		/// <summary>
		/// The list is built on the first call and reused afterwards, so both commands always come
		/// back in the same order.
		/// </summary>
		public  virtual java.util.Enumeration getItems(System.String iCommandID, System.Object iContext)
		{   if(lst_cmds == null)
			{   lst_cmds = new java.util.Vector(3);
				lst_cmds.addElement("bt_Delete");
                lst_cmds.addElement("bt_Default");
			}
			return (lst_cmds.elements());
		}
		
		public  virtual bool isSubMenu(System.String iCommandID, System.Object iContext)
		{   return (false);
		}

		public  virtual bool isCheckBox(System.String iCommandID, System.Object iContext)
		{   return (false);
		}

		public  virtual bool isChecked(System.String iCommandID, System.Object iContext)
		{   return (false);
		}
	}
}
