/*
 * Pairs a table name with column metadata and a result set. A sort request is passed on only when
 * the result set supports sorting.
 */
namespace com.quavanex.PPRNBregistry.controler.defaultkit
{
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.PPRNBregistry.controler.interfaces.type;
	
	[JavaInterfaces("1;com/quavanex/PPRNBregistry/controler/interfaces/type/WSDatasResultSetExtended;")]
	public class DefaultWSDatasResultSet : WSDatasResultSetExtended
	{
		[JavaFlags(4)]
		public WSMetaData _metadata;
		
		[JavaFlags(4)]
		public WSResultSet _resultset;
		
		private string _tableName;
		
		public DefaultWSDatasResultSet(string tableName)
		{
			this._metadata = null;
			this._resultset = null;
			// The table name can only be set through a constructor; there is no setter.
			this._tableName = tableName;
		}
		
		public DefaultWSDatasResultSet(string tableName, WSMetaData metadata, WSResultSet resultset)
		{
			this._metadata = null;
			this._resultset = null;
			this._metadata = metadata;
			this._resultset = resultset;
			this._tableName = tableName;
		}
		

		public virtual string getTableName()
		{
			return this._tableName;
		}
		
		
		public virtual void setMetaData(WSMetaData metadata)
		{
			this._metadata = metadata;
		}
		
		
		public virtual WSMetaData getMetaData()
		{
			return this._metadata;
		}
		
		
		public virtual void setResultSet(WSResultSet resultset)
		{
			this._resultset = resultset;
		}
		
		
		public virtual WSResultSet getResultSet()
		{
			return this._resultset;
		}
		
		
		public virtual void sort(int column, bool ascending)
		{
			// If the result set is null or does not implement WSResultSetExtended, sort does
			// nothing.
			if (this._resultset is WSResultSetExtended)
			{
				((WSResultSetExtended)this._resultset).sort(column, ascending);
			}
		}
	}
}
