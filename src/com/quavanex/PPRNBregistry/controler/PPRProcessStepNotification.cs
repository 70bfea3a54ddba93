/*
 * A notification about a process step. It carries the dialog that raised it, an optional exception
 * and a process key. Equality and hash code depend only on the exact runtime type and the process
 * key. Two notifications with the same key are therefore equal even when their sources or
 * exceptions differ.
 */
namespace com.quavanex.PPRNBregistry.controler
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.catjdialog;
	
	public class PPRProcessStepNotification : CATNotification
	{
		private const string DESCR = "PPR Process Step Notification";
		
		private CATDialog _source;
		
		private java.lang.Exception _exception;
		
		private string _processKey;
		
		public PPRProcessStepNotification() : base(DESCR)
		{
			this._source = null;
			this._exception = null;
			this._processKey = null;
		}
		
		public PPRProcessStepNotification(string iProcessKey) : base(DESCR)
		{
			this._source = null;
			this._exception = null;
			this._processKey = null;
			this._processKey = iProcessKey;
		}
		
		public PPRProcessStepNotification(CATDialog source) : base(DESCR)
		{
			this._source = null;
			this._exception = null;
			this._processKey = null;
			this._source = source;
		}
		
		public PPRProcessStepNotification(CATDialog source, string iProcessKey) : base(DESCR)
		{
			this._source = null;
			this._exception = null;
			this._processKey = null;
			this._source = source;
			this._processKey = iProcessKey;
		}
		
		public virtual CATDialog getSource()
		{
			return this._source;
		}
		
		public virtual void setSource(CATDialog source)
		{
			this._source = source;
		}
		
		public override bool Equals(object obj)
		{
			bool result = false;
			// The runtime types must match exactly, so an instance of a subclass never equals an
			// instance of this class.
			if (obj != null && obj.GetType() == this.GetType())
			{
				string processKey = ((PPRProcessStepNotification)obj).getProcessKey();
				// Two null keys count as equal. A null key never equals a non-null one.
				result = (this._processKey == null) ? (processKey == null) : this._processKey.Equals(processKey);
			}
			return result;
		}
		
		public override int GetHashCode()
		{
			int result;
			if (this._processKey == null)
			{
				// All null-key instances of one type share the type's hash code, which matches
				// Equals treating them as equal.
				result = this.GetType().GetHashCode();
			}
			else
			{
				result = this._processKey.GetHashCode();
			}
			return result;
		}
		
		public virtual java.lang.Exception getException()
		{
			return this._exception;
		}
		
		public virtual void setException(java.lang.Exception exception)
		{
			this._exception = exception;
		}
		
		public virtual string getProcessKey()
		{
			return this._processKey;
		}
		
		/// <summary>
		/// Changing the key changes Equals and GetHashCode. An instance already held in a
		/// hash-based collection would then be looked up under the wrong hash.
		/// </summary>
		public virtual void setProcessKey(string iProcessKey)
		{
			this._processKey = iProcessKey;
		}
	}
}
