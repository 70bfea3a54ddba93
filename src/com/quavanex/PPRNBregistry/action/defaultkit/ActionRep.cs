/*
 * Describes menu actions and collects them into a cursor-style result set for building menus.
 * ActionRep holds an action's id, alias, slash-separated path, icon, enabled flag and
 * context-menu/toolbar flags, and ActionRepPathExt adds an alias and icon for the path.
 * ActionRepSet.addActionRep wraps each accepted action with its adapter id in an ActionRow,
 * appends it to set_lines, and records its row index under the path's parent prefix in sub_set.
 * Callers then walk rows with resetPosition, next or fetch plus getRow, and look up grouped rows
 * with getSubMenuIndex.
 */
using System;
using java.util;

using com.quavanex.catjsystem;

using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.controler.interfaces.type;

namespace com.quavanex.PPRNBregistry.action.defaultkit
{
	/*
	* Action Item class
	*
	*/
	public class ActionRep : ActionRepIF
	{
		// required attributes
		private String _uid;
		private String _alias;
		private String _path;
		private String _icon;	// icon
		private bool _enabled = true;

		/// <summary>
		/// By default an action is offered in the context menu but not in the toolbar; the setters
		/// change this after construction.
		/// </summary>
		private bool _addinctx = true;
		private bool _addintb = false;

		/*
		* Constructor
		*	Id is the action unique identifier
		*/
		public ActionRep(String iAlias,
			String iPath)
		{
			// This constructor leaves _uid null, and ActionRow's comparisons treat two null ids as
			// equal.
			_alias = iAlias;
			_path  = iPath;
		}

		public ActionRep(String iUid,
			String iAlias,
			String iPath)
		{
			_uid   = iUid;
			_alias = iAlias;
			_path  = iPath;
		}

		/*
		* Constructor
		*	Id is the action unique identifier
		*/
		public ActionRep(String iUid,
			String iAlias,
			String iPath,
			String iIcon,
			bool   iEnabled)
		{
			_uid   = iUid;
			_alias = iAlias;
			_path  = iPath;
			_icon  = iIcon;
			_enabled = iEnabled;
		}


		/**
		* Returns the action id.
		*/
		public virtual String getID()
			{ return _uid; }

		public virtual String getAlias()
			{ return _alias; }

		public virtual String getPath()
			{ return _path; }

		public virtual String getIcon()
			{ return _icon; }

		public virtual bool isEnabled()
			{ return _enabled; }

		public virtual bool addInCtxMenu()
			{ return _addinctx; }

		public virtual bool addInToolBar()
			{ return _addintb; }

		public virtual void setInCtxMenu(bool flag)
			{ _addinctx = flag; }

		public virtual void setInToolBar(bool flag)
			{ _addintb = flag; }

	}





	public class ActionRepPathExt : ActionRep, ActionRepPathExtIF
	{		
		public String _pathalias;
		public String _pathicon;

		/**
		* Constructor
		*/
		public  ActionRepPathExt(String iId,
			String iAlias,
			String iPath,
			String iIcon,
			String iPathAlias,
			String iPathIcon,
			bool   iEnabled) : base (iId,
			iAlias,
			iPath,
			iIcon,
			iEnabled)
		{
			_pathalias = iPathAlias;
			_pathicon  = iPathIcon;
		}



		/**
		* Returns the action Path alias.
		*/
		public  virtual String getPathAlias()
			{ return _pathalias; }

		/**
		* Returns the action Path Icon.
		*/
		public  virtual String getPathIcon()
			{ return _pathicon; }
	}




	/**
	* result set class
	*/
	public class ActionRepSet :  WSResultSet
	{
		public Vector set_lines = null;
		public Hashtable sub_set = null;
		public Vector adapterID = null;
		public int cursor = -1;

		/**
		* Creates the data structures.
		*/
		public ActionRepSet()
		{
			set_lines = new Vector();
			adapterID = new Vector();
		}

		public virtual void addActionRep(ActionRepIF action)
		{
			addActionRep(null,action);
		}

		public virtual void addActionRep(String adapterID, ActionRepIF action)
		{
			// An action is skipped only when the session has a CATJDialogProxy.URL property and
			// the action id equals "Create doc" ignoring case; otherwise it is added.
			if ((CATSession.getCurrentSession().getProperty("CATJDialogProxy.URL")==null)
				||((CATSession.getCurrentSession().getProperty("CATJDialogProxy.URL")!=null) && !action.getID().Equals("Create doc", StringComparison.OrdinalIgnoreCase)))
			{
				set_lines.addElement(new ActionRow(adapterID, action));

				if (action.getPath() != null)
				{
					// The key is the path up to its last slash, e.g. "File/Export/PDF" gives
					// "File/Export"; a path with no slash gets a row but no sub_set entry.
					int index = action.getPath().LastIndexOf('/');
					if (index != -1)
					{
						String key = action.getPath().Substring(0, index);

						if (sub_set == null)
							sub_set = new Hashtable();

						if (!sub_set.containsKey(key))
						{
							int[] pos = new int[1];
							pos[0] = set_lines.size()-1;
							sub_set.put(key, pos);
						}
						else
						{
							// The index array is replaced by a copy one element longer, so each
							// key's indexes stay in insertion order, e.g. rows 0 and 3 under one
							// key give {0, 3}.
							int[] to_get = (int[])sub_set.get(key);
							int[] pos = new int[to_get.Length + 1];
							java.lang.System.arraycopy(to_get, 0, pos, 0, to_get.Length);
							pos[to_get.Length] = set_lines.size()-1;
							sub_set.put(key, pos);
						}
					}
				}
			}
		}

		public virtual int[] getSubMenuIndex(String key)
		{
			// Gives null for a key that was never recorded; sub_set itself stays null until some
			// added path contains a slash.
			return (int[])sub_set.get(key);
		}

		/**
		* Advances the cursor to the next record.
		*/
		public virtual bool next()
		{
			// The cursor starts at -1, so the first call moves to row 0; at the last row it
			// returns false and leaves the cursor where it is.
			if (cursor+1 == set_lines.size()) return false;
			else
			{
				cursor++;
				return true;
			}
		}

		/**
		* fetch a specific position
		*/
		public virtual bool fetch(int position)
		{
			// Only the upper bound is checked before the cursor is moved, and getRow then reads
			// set_lines at that position.
			if (position>=set_lines.size()) return false;
			else
			{
				cursor=position;
				return true;
			}
		}


		/**
		* Returns the current row.
		*/
		public virtual Object getRow()
		{
			return set_lines.elementAt(cursor);
		}


		/**
		* Returns the datas associated to the record type.
		*/
		public virtual String getStringValue(int column)
		{
			// Every column yields null, so getValue does as well; row data is reached through
			// getRow instead.
			return null;
		}


		/**
		* Resets the cursor position to the front of the set.
		*/
		public virtual void resetPosition()
		{
			cursor = -1;
		}


		public virtual int getRowCount()
		{
			return set_lines.size();
		}

		public virtual Object getValue(int column)
		{
			return getStringValue(column);
		}
	}




	public class ActionRow
	{		
		public String _adapter;
		public ActionRepIF _rep;

		public ActionRow(String adapter,
			ActionRepIF rep)
		{
			_adapter=adapter;
			_rep=rep;
		}
	
		public virtual ActionRepIF getRep()
		{
			return _rep;
		}

		public virtual String getAdapterID()
		{
			return _adapter;
		}
		
		/// <summary>
		/// Two rows match when their adapter ids are both null or equal and their actions match by
		/// id alone; path, alias, icon and flags are not compared.
		/// </summary>
		public virtual bool equalsIgnorePath(ActionRow actionRow2)
		{
			bool res=false;
					
			if (actionRow2!=null)
			{			
				if (_adapter==null)
					res=(actionRow2.getAdapterID()==null);
				else
					res= _adapter.Equals(actionRow2.getAdapterID());

				res = res && compareIgnorePath(_rep,actionRow2.getRep());
				
			}
			return res;
		}

		public static bool compareIgnorePath(ActionRepIF actionRep1, ActionRepIF actionRep2)
		{
			bool result = false;
			if (actionRep1 == null || actionRep2 == null)
			{
				// When either action is null, they match only if both are null.
				result = (actionRep1 == actionRep2);
			}
			else
			{
				String id1 = actionRep1.getID();
				if (id1 == null)
				{
					result = (actionRep2.getID() == null);
				}
				else result = id1.Equals(actionRep2.getID());
			}
			return result;
		}




	}
}
