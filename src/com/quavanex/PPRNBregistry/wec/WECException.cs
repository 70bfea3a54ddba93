using System;
using java.io;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;


namespace com.quavanex.PPRNBregistry.wec
{
	/**
	* Exception raised when processing a Web Entity (PPR Entity).
	*/
	public class WECException : java.lang.Exception {
		/* undefined (default) reason */
		public const int UNDEFINED        = -1;
		
		/* Invalid Format of data retrieved */
		public const int INVALID_FORMAT	  = 0;

		/* Invalid type Web Element */
		public const int INVALID_TYPE     = 5;
		
		/* Save Web Entity has failed */
		public const int SAVE_FAILED      = 10;

		/* Restore Web Entity has failed */
		public const int RESTORE_FAILED   = 20;
		
		/* Bookmark Web Entity has failed */
		public const int BOOKMARK_FAILED  = 30;

		/* Delete Web Entity has failed */
		public const int DELETE_FAILED    = 40;

		private int reason=UNDEFINED;
		private java.lang.Throwable parent=null;

		/**
		* Constructs an instance of <tt>WECException</tt>.
		* @param reason Reason Code (WECException.<constant>).
		*/
		public WECException(int reason) : this(reason,null) {}

		/**
		* Constructs an instance of <tt>WECException</tt>.
		* @param reason Reason Code (WECException.<constant>).
		* @param parent Parent exception (which has thrown WECException).
		*/
		public WECException(int reason,java.lang.Throwable parent) {
			// The reason is stored as given with no check against the constants, and parent may be
			// null.
			this.reason=reason;
			this.parent=parent;
		}

		/**
		* Retrieves reason code of Web Entity exception.
		* @return Reason Code (WECException.<constant>).
		*/
		public virtual int getReasonCode() {
			return reason;
		}

		/**
		* Retrieves message error.
		* @return Message error.
		*/
		public override String ToString() {
			java.lang.StringBuffer reasonText=new java.lang.StringBuffer("WECException : ");
			
			/* Determine the reson string */
			switch ( reason ) {
				case INVALID_FORMAT : reasonText.append("INVALID_FORMAT"); break;
				case INVALID_TYPE   : reasonText.append("INVALID_TYPE");   break;
				case SAVE_FAILED    : reasonText.append("SAVE_FAILED");    break;
				case RESTORE_FAILED : reasonText.append("RESTORE_FAILED"); break;
				case BOOKMARK_FAILED: reasonText.append("BOOKMARK_FAILED");  break;
				case DELETE_FAILED  : reasonText.append("DELETE_FAILED");  break;
				default             : reasonText.append("UNDEFINED");      break;
			}
			
			// The text is the reason name, then the base exception text on the next line, then the
			// parent's text only when a parent was given.
			reasonText.append('\n');
			reasonText.append(base.ToString());
			
			if ( parent != null ) {
				reasonText.append("parent error :\n");
				reasonText.append(parent.ToString());
			}
			
			return reasonText.ToString();
		}

		/**
		* Prints stack trace to a <tt>PrintStream</tt>
		*/
		public override void printStackTrace(PrintStream printstream) {
			base.printStackTrace(printstream);
			// The parent trace is printed after this one, so the output reads from this exception
			// down to its cause. A null parent adds nothing.
			if ( parent != null ) {
				printstream.println("Parent error :");
				parent.printStackTrace(printstream);
			}
		}


		/**
		* Prints stack trace to a <tt>PrintWriter</tt>
		*/
		public override void printStackTrace(PrintWriter printwriter) {
			base.printStackTrace(printwriter);
			if ( parent != null ) {
				printwriter.println("Parent error :");
				parent.printStackTrace(printwriter);
			}
		}

		/**
		  * Returns a new object that is a clone of this instance.
		  */
		public override Object MemberwiseClone() {
			ObjectImpl.clone(this); // overrided to call super.clone() in JVM
			return base.MemberwiseClone();
		}
	}
}
