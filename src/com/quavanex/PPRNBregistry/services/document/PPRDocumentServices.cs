using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.services.adapter;
namespace com.quavanex.PPRNBregistry.services.document
{
	/// <summary>
	/// Services to handle documents
	/// @since 1.6.CV1
	/// </summary>
	public class PPRDocumentServices
	{
		/// <summary>
		/// Tracing outputs for streams
		/// </summary>
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRDocumentServices));

		/// <summary>
		/// Retrieves the extension of a document.
		/// </summary>
		/// <param name="iDocumentName">name of the document.</param>
		/// <returns>
		/// candidate extension or "" if no lead as to the meaning of the extension found in the document name.
		/// </returns>
		[JavaFlags(25)]
		public static System.String getDocumentExtension(System.String iDocumentName)
		{
			// Returns "" when there is no dot, the dot is first, or the dot is last, as in "a",
			// ".cfg" or "a.". An all-digit last segment pulls in the segment before it:
			// "part.tar.12" gives "tar.12". "file.7", which has no earlier dot, gives "7".
			System.String result = "";

			int lastDot = StringImpl.lastIndexOf(iDocumentName, ".");

			if (lastDot < StringImpl.length(iDocumentName) - 1 && lastDot != -1 && lastDot != 0)
			{
				result = StringImpl.substring(iDocumentName, lastDot + 1);

				for (int i = 0; i < StringImpl.length(result); i++)
				{
					// The first non-digit character proves a real extension, and it is returned as
					// is.
					if (!java.lang.Character.isDigit(StringImpl.charAt(result, i)))
					{
						return result;
					}
				}

				// The search starts before the current dot, so it finds the previous dot if there
				// is one.
				lastDot = StringImpl.lastIndexOf(iDocumentName, ".", lastDot - 1);

				if (lastDot < StringImpl.length(iDocumentName) - 1 && lastDot != -1 && lastDot != 0)
				{
					result = StringImpl.substring(iDocumentName, lastDot + 1);
				}
			}

			return result;
		}

		/// <summary>
		/// asserts the object is initialized
		/// </summary>
		/// <param name="iSession">session ref.</param>
		/// <exception cref="CATPPRAccessError">if error occurs</exception>
		[JavaFlags(26)]
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private static void assertSession(CATSession iSession)
		{

			if (iSession == null)
			{
				CATPPRAccessError anErr = new CATPPRAccessError(new java.lang.Exception("PPRDocumentServices.assertSession"), "PPRNBregistry", "no_session_error");

				// The error is traced before the throw, so it is logged even if a caller swallows
				// it.
				_trace.traceException("PPRDocumentServices.assertSession", anErr);

				throw anErr;
			}
		}

		/// <summary>
		/// asserts the adapter ID is defined
		/// </summary>
		/// <param name="iAdapter">adapter ID</param>
		/// <exception cref="CATPPRAccessError">if error occurs</exception>
		[JavaFlags(26)]
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private static void assertAdapter(System.String iAdapter)
		{
			if (iAdapter == null)
			{
				CATPPRAccessError anErr = new CATPPRAccessError(new java.lang.Exception("PPRDocumentServices.assertAdapter"), "PPRNBregistry", "no_adapter_error");

				_trace.traceException("PPRDocumentServices.assertAdapter", anErr);

				throw anErr;
			}
		}

		/// <summary>
		/// asserts the class name is defined
		/// </summary>
		/// <param name="iSession">session ref.</param>
		/// <param name="iKey">document key.</param>
		/// <param name="iAdapter">adapter ID</param>
		/// <param name="iClassName">class name as declared in the mdl file</param>
		/// <exception cref="CATPPRAccessError">if error occurs</exception>
		[JavaFlags(26)]
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private static void assertClassName(CATSession iSession, System.String iKey, System.String iAdapter, System.String iClassName)
		{
			if (iClassName == null)
			{
				CATPPRAccessError anErr = new CATPPRAccessError(new java.lang.Exception("PPRDocumentServices.assertClassName"), "PPRNBregistry", "no_adapter_info_error");
				// The message takes the adapter's display name as parameter 1 and the document key
				// as parameter 2. The name is looked up only on this failure path.
				anErr.setParameter(1, PPRAdapterServices.getAdapterNLSName(iSession, iAdapter));
				anErr.setParameter(2, iKey);

				_trace.traceException("PPRDocumentServices.assertClassName", anErr);

				throw anErr;
			}
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}

	}
}
