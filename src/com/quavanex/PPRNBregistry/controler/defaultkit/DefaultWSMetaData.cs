/*
 * Describes the columns of a result by position: an array of column names and a parallel array of
 * column definitions. Out-of-range definition indices are ignored on set and return null on get.
 * Names are resolved to indices by exact match. Labels are names with the last parenthesised
 * suffix removed.
 */
namespace com.quavanex.PPRNBregistry.controler.defaultkit
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.PPRNBregistry.controler.interfaces.type;
	
	[JavaInterfaces("1;com/quavanex/PPRNBregistry/controler/interfaces/type/WSMetaData;")]
	public class DefaultWSMetaData : WSMetaData
	{
		[JavaFlags(0)]
		public string[] meta_columns;
		
		[JavaFlags(0)]
		public WSColumnDefinition[] definitions;
		
		public DefaultWSMetaData(string[] columns)
		{
			this.meta_columns = null;
			this.definitions = null;
			this.meta_columns = columns;
			if (this.meta_columns != null)
			{
				// Definitions are sized to match the columns, with every slot null until
				// setColumnDefinition fills it. A null column array leaves definitions null.
				this.definitions = new WSColumnDefinition[this.meta_columns.Length];
			}
		}
		
		public DefaultWSMetaData(string[] columns, WSColumnDefinition[] defs)
		{
			this.meta_columns = null;
			this.definitions = null;
			this.meta_columns = columns;
			// The two arrays are stored as given, with no check that their lengths agree.
			this.definitions = defs;
		}
		

		public virtual void setColumnDefinition(int column, WSColumnDefinition def)
		{
			// Only the upper bound is checked, so a negative column index throws.
			if (this.definitions != null && this.definitions.Length > column)
			{
				this.definitions[column] = def;
			}
		}
		
		
		public virtual WSColumnDefinition getColumnDefinition(int column)
		{
			if (this.definitions != null && this.definitions.Length > column)
			{
				return this.definitions[column];
			}
			return null;
		}
		
		
		public virtual int getColumnCount()
		{
			if (this.meta_columns != null)
			{
				return this.meta_columns.Length;
			}
			return 0;
		}
		
		
		public virtual int getColumnIndex(string name)
		{
			int index = -1;
			if (this.meta_columns != null && name != null)
			{
				int count = this.meta_columns.Length;
				// The loop stops at the first match, so a duplicate name returns the lowest index.
				// A null name, or no match, returns -1, and the comparison is case-sensitive.
				for (int i = 0; i < count && index == -1; i++)
				{
					if (name.Equals(this.meta_columns[i]))
					{
						index = i;
					}
				}
			}
			return index;
		}
		
		
		public virtual string getColumnLabel(int column)
		{
			if (this.meta_columns == null)
			{
				return "";
			}
			// Text is cut at the last "(": for example, "Weight(kg)" gives "Weight" and "A(b)(c)"
			// gives "A(b)". A name without "(" is returned whole, and an out-of-range column
			// throws.
			int index = this.meta_columns[column].LastIndexOf("(", StringComparison.Ordinal);
			if (index != -1)
			{
				return this.meta_columns[column].Substring(0, index);
			}
			return this.meta_columns[column];
		}
	}
}
