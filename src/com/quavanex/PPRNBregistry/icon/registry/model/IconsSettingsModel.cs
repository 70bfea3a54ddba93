/*
 * Backs a two-column table of icon and type pairs. setDatas sorts the type list and pairs each
 * type with its icon from the hashtable, storing each row as a string pair in v_datas with the
 * icon at index 0 and the type at index 1. Row keys are simply the row positions written as
 * decimal strings, so every accessor and updater parses the key back into an index. Each change to
 * the rows calls refreshContent. getXMLDatas writes all rows as Icon elements inside a root
 * element named by settingTag.
 */
using System;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.icon.registry.model
{
	public  class IconsSettingsModel  : CATKeyTableModel
	{
		private CATTable _table = null;
		private java.util.Vector v_datas = null;
		private String settingTag;
		public  IconsSettingsModel(CATTable table, java.util.Hashtable iType2icon, java.util.Vector iTypes, String iSettingTag)
		{   _table = table;
			// If either argument is null, no rows are built here.
			setDatas(iType2icon, iTypes);
			settingTag = iSettingTag;
		}

		public  virtual void  setDatas(java.util.Hashtable iType2icon, java.util.Vector iTypes)
		{   if (iType2icon != null && iTypes != null )
			{   String[] typesEnum = new String[iTypes.size()];
				iTypes.copyInto(typesEnum);
				// Types are sorted before the rows are built, so row keys follow the sorted order
				// rather than the order of iTypes.
				CATSortServices.sort(typesEnum, CATSortServices.getStringComparator(false), true);
				v_datas = new java.util.Vector();
				for (int i=0; i<typesEnum.Length; i++)
				{   String[] datas = new String[2];
					datas[1] = typesEnum[i];
					// A type with no entry in the hashtable gets a null icon.
					datas[0] = (String)iType2icon.get(datas[1]);
					v_datas.addElement(datas);
				}
				refreshContent();
			}
		}

		public  virtual void  addRow(String[] row)
		{   v_datas.addElement(row);
			refreshContent();
		}

		public  virtual void  updateRow(String[] row, String iKey)
		{   v_datas.setElementAt(row, System.Int32.Parse(iKey));
			refreshContent();
		}

		public  override int getKeyCount()
		{   return (v_datas.size());
		}

		/// <summary>
		/// Keys are positions shifted by iOffset: an offset of 3 with oKeys of length 2 gives "3"
		/// and "4".
		/// </summary>
		public  override void  getKeys(int iOffset, String[] oKeys)
		{   for (int i=0; i<oKeys.Length; i++)
				oKeys[i] = (i+iOffset).ToString();
		}

		public  override int getColumnCount()
		{   return (2);
		}

		/// <summary>
		/// Column 0 is given type 1 and every other column type 0.
		/// </summary>
		public  override int getType(String iKey, int iColumn)
		{   switch (iColumn)
			{   case 0:
					return (1);
			}
			return (0);
		}

		public  override String getImage(String iKey, int iColumn)
		{   String[] datas = (String[])v_datas.elementAt(System.Int32.Parse(iKey));
			return (datas[0]);
		}

		public  override String getColumnTitle(int iColumn)
		{   if (iColumn==0)
				return ((_table!=null)?_table.getNLS("ColumnType","Icon"):"Icon");
			else if (iColumn==1)
				return ((_table!=null)?_table.getNLS("ColumnType","Type"):"Type");
			else return ("");
		}

		public  override String getCell(String iKey, int iColumn)
		{   String[] datas = (String[])v_datas.elementAt(System.Int32.Parse(iKey));
			switch (iColumn)
			{   case 0:
					return (datas[0]);
				case 1:
					return (datas[1]);
			}
			return ("??");
		}

		public  virtual void  deleteRows(String[] selectedKeys)
		{   int[] indexes = new int[selectedKeys.Length];
			for (int i=0; i<selectedKeys.Length; i++)
				indexes[i] = System.Int32.Parse(selectedKeys[i]);
			// Indexes are removed from highest to lowest so that each removal does not shift the
			// rows still to be removed: keys "3" and "1" remove row 3 first, then row 1.
			Array.Sort(indexes);
			for (int i=indexes.Length-1; i>=0; i--)
				v_datas.removeElementAt(indexes[i]);
			refreshContent();
		}

		public  virtual java.lang.StringBuffer getXMLDatas()
		{   java.lang.StringBuffer buffer = new java.lang.StringBuffer("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"+
														 "<"+settingTag+">");
			int theSize = v_datas.size();
			for (int i=0; i<theSize; i++)
			{   String[] datas = (String[])v_datas.elementAt(i);
				// The name attribute takes the icon and the types attribute takes the type.
				buffer.append("<Icon name=\""+datas[0]+"\" types=\""+datas[1]+"\"/>");
			}
			buffer.append("</"+settingTag+">");
			return (buffer);
		}
	}
}
