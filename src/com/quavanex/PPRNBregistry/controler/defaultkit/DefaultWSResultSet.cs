/*
 * Keeps rows in memory in a Vector, each row normally an object[] of column values. The cursor
 * starts at -1, before the first row. next or fetch must position the cursor before getRow,
 * getValue or getStringValue read the current row. sort copies the rows out, orders them with
 * CATSortServices using the inner comparator, then refills the vector.
 */
namespace com.quavanex.PPRNBregistry.controler.defaultkit
{
	using System;
	using System.ComponentModel;
	using java.util;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.PPRNBregistry.controler.interfaces.type;
	using com.quavanex.catjsystem;
	
	[JavaInterfaces("1;com/quavanex/PPRNBregistry/controler/interfaces/type/WSResultSetExtended;")]
	public class DefaultWSResultSet : WSResultSetExtended
	{
		[JavaFlags(0)]
		public Vector set_lines;
		
		[JavaFlags(0)]
		public int cursor;
		
		public DefaultWSResultSet()
		{
			this.set_lines = null;
			this.cursor = -1;
			this.set_lines = new Vector(0);
		}
		
		public DefaultWSResultSet(int lines)
		{
			this.set_lines = null;
			this.cursor = -1;
			this.set_lines = new Vector(lines);
		}
		

		public virtual object getRow()
		{
			// next or fetch must be called first, because with the cursor at -1 Vector.elementAt
			// throws.
			return this.set_lines.elementAt(this.cursor);
		}
		
		
		public virtual void addRow(object line)
		{
			// Any object is accepted, but getValue, getStringValue and sort cast rows to object[],
			// so a row of another type fails there.
			this.set_lines.addElement(line);
		}
		
		
		public virtual string getStringValue(int column)
		{
			// A null cell and a missing cell both give "".
			object obj = this.getValueInLine((object[])this.set_lines.elementAt(this.cursor), column);
			if (obj != null)
			{
				return obj.ToString();
			}
			return "";
		}
		
		
		public virtual object getValue(int column)
		{
			return this.getValueInLine((object[])this.set_lines.elementAt(this.cursor), column);
		}
		
		
		private object getValueInLine(object[] line, int column)
		{
			if (line == null)
			{
				return null;
			}
			// For a three-element row, column 3 or above returns null rather than throwing. A
			// negative column still throws.
			if (line.Length <= column)
			{
				return null;
			}
			return line[column];
		}
		
		
		public virtual bool fetch(int position)
		{
			// Only the upper bound is checked. fetch(-1) succeeds and moves the cursor back before
			// the first row, so next then returns row 0.
			if (position >= this.set_lines.size())
			{
				return false;
			}
			this.cursor = position;
			return true;
		}
		
		
		public virtual bool next()
		{
			// With three rows the cursor moves -1, 0, 1, 2, and then 2 + 1 == 3 returns false. An
			// empty set returns false on the first call.
			if (this.cursor + 1 == this.set_lines.size())
			{
				return false;
			}
			this.cursor++;
			return true;
		}
		
		
		public virtual void resetPosition()
		{
			this.cursor = -1;
		}
		

		public virtual int getRowCount()
		{
			if (this.set_lines != null)
			{
				return this.set_lines.size();
			}
			return 0;
		}
		
		
		public virtual void sort(int column, bool ascending)
		{
			if (this.set_lines != null && !this.set_lines.isEmpty())
			{
				// The cursor is not changed. After sorting it points at whichever row now occupies
				// that index.
				object[] array = new object[this.set_lines.size()];
				this.set_lines.copyInto(array);
				CATSortServices.sort(array, new DefaultWSResultSet.ResultSetComparator(this, column), ascending);
				this.set_lines.removeAllElements();
				for (int i = 0; i < array.Length; i++)
				{
					this.set_lines.addElement(array[i]);
				}
			}
		}
		
		[JavaInterfaces("1;com/quavanex/catjsystem/CATIComparator;")]
		[JavaFlags(34)]
		[InnerAttribute]
		private class ResultSetComparator : CATIComparator
		{
			private int _column;
			
			private java.text.Collator _collator;
			
			[JavaFlags(32770)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			private DefaultWSResultSet _owner;
			
			public ResultSetComparator(DefaultWSResultSet owner, int column)
			{
				this._owner = owner;
				this._column = -1;
				this._collator = null;
				this._column = column;
				this._collator = java.text.Collator.getInstance();
				// SECONDARY strength uses the default locale's rules. Accent differences count,
				// but case differences do not.
				this._collator.setStrength(java.text.Collator.SECONDARY);
			}

			public virtual int compareIntegers(java.lang.Integer arg0, java.lang.Integer arg1)
			{
				if (arg0 == null)
				{
					// A null value sorts before a non-null one. compare only reaches this method
					// when both values are Integers, so these null branches are not hit from
					// there.
					return (arg1 != null) ? -1 : 0;
				}
				if (arg1 == null)
				{
					return 1;
				}
				int value0 = arg0.intValue();
				int value1 = arg1.intValue();
				int result;
				if (value0 < value1)
				{
					result = -1;
				}
				else if (value0 == value1)
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
				return result;
			}
			
			public virtual int compareDates(java.util.Date arg0, java.util.Date arg1)
			{
				if (arg0 == null)
				{
					return (arg1 != null) ? -1 : 0;
				}
				if (arg1 == null)
				{
					return 1;
				}
				int result;
				if (arg0.before(arg1))
				{
					result = -1;
				}
				else if (arg0.Equals(arg1))
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
				return result;
			}
			

			public virtual int compare(object arg0, object arg1)
			{
				object valueInLine = this._owner.getValueInLine((object[])arg0, this._column);
				object valueInLine2 = this._owner.getValueInLine((object[])arg1, this._column);
				// Only Integer pairs compare numerically, and only Date pairs compare
				// chronologically. Other numbers and mixed types fall to text: Double 10.0 against
				// 9.0 compares "10.0" with "9.0", which puts 10.0 first in ascending order.
				if (valueInLine is java.lang.Integer && valueInLine2 is java.lang.Integer)
				{
					return this.compareIntegers((java.lang.Integer)valueInLine, (java.lang.Integer)valueInLine2);
				}
				if (valueInLine is java.util.Date && valueInLine2 is java.util.Date)
				{
					return this.compareDates((java.util.Date)valueInLine, (java.util.Date)valueInLine2);
				}
				// Null or missing cells become "", which the collator orders before non-empty
				// text.
				string text = (valueInLine != null) ? valueInLine.ToString() : "";
				string text2 = (valueInLine2 != null) ? valueInLine2.ToString() : "";
				return this._collator.compare(text, text2);
			}
		}
	}
}
