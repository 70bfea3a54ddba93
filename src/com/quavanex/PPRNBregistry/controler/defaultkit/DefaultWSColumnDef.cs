/*
 * A mutable WSColumnDefinition. The value type is fixed at construction, while the name, mandatory
 * flag, read-only flag and operator list are set afterwards. New definitions start read-only and
 * not mandatory. Visibility is derived from the name prefix.
 */
namespace com.quavanex.PPRNBregistry.controler.defaultkit
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.PPRNBregistry.controler.interfaces.type;
	
	[JavaInterfaces("1;com/quavanex/PPRNBregistry/controler/interfaces/type/WSColumnDefinition;")]
	public class DefaultWSColumnDef : WSColumnDefinition
	{
		[JavaFlags(0)]
		public int _type;
		
		[JavaFlags(0)]
		public bool _mandatory;
		
		[JavaFlags(0)]
		public bool _readonly;
		
		[JavaFlags(0)]
		public string _name;
		
		[JavaFlags(0)]
		public string[] _operators;
		
		public DefaultWSColumnDef(int type)
		{
			this._type = 0;
			this._mandatory = false;
			// Columns default to read-only until setReadOnly(false) is called.
			this._readonly = true;
			this._operators = null;
			this._type = type;
		}
		
		
		public virtual void setName(string name)
		{
			this._name = name;
		}
		
		
		public virtual string getName()
		{
			return this._name;
		}
		
		
		public virtual int getValueType()
		{
			return this._type;
		}
		
		
		public virtual bool isMandatory()
		{
			return this._mandatory;
		}
		
		
		public virtual void setMandatory(bool mandatory)
		{
			this._mandatory = mandatory;
		}
		
		
		public virtual bool readOnly()
		{
			return this._readonly;
		}
		
		
		public virtual void setReadOnly(bool @readonly)
		{
			this._readonly = @readonly;
		}
		
		
		public virtual string[] getOperators()
		{
			return this._operators;
		}
		
		
		public virtual void setOperators(string[] operators)
		{
			this._operators = operators;
		}
		
		
		public virtual bool isVisible()
		{
			// The name must be set first, because a null _name throws here. The check is ordinal
			// and case-sensitive: "Hidden_Id" is hidden, while "hidden_Id" and "Id" are visible.
			return !this._name.StartsWith("Hidden_", StringComparison.Ordinal);
		}
	}
}
