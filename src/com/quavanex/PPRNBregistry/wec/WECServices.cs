using System;
using java.io;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.wec.interfaces;


namespace com.quavanex.PPRNBregistry.wec
{
	/**
	* Manipulates <tt>WEC</tt> objects.
	*/
	public class WECServices
	{
		/* no more metadata used when searching WECs */
		public const int SEARCH_AT_LEAST_ONE=0;

		/* constrain all metadata when searching WECs */
		public const int SEARCH_AT_LEAST_ALL=1;

		/* match exactly metadata when searching WECs */
		public const int SEARCH_EXACTLY=2;

		/// <summary>
		/// Declares UTF-8, which must match the writer encoding in saveWEC and the reader in
		/// restoreWEC.
		/// </summary>
		private const String XML_HEADER="<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n";

		/**
		* Saves WEC given its interned representation.
		* @param iSession Valid CATSession.
		* @param wec WEC object to save.
		* @result Returns the unique identifier of the saved WEC.
		*/
		public static PortalUID saveWEC(CATSession iSession,WEC wec)
		{
			return saveWEC(iSession,wec,false);
		}
	
		/**
		* Saves the WEC object and create an entry item <tt>WECBookmark</tt>.
		* @param iSession Valid CATSession.
		* @param wec  Web Entity Container object.
		* @result Returns the unique identifier of the stored WEC.
		*/
		public static PortalUID saveAndBookmarkWEC(CATSession iSession,WEC wec)
		{
			return saveWEC(iSession,wec,true);
		}

		/**
		* Restores a WEC . 
		* @param iSession Valid CATSession.
		* @param pUid Identifier set by method <tt>saveWEC</tt>.
		* @result Reconstituted WEC object.
		*/
		public static WEC restoreWEC(CATSession iSession,PortalUID pUid) 
		{
			
			// Only UIDs of the wec adapter are handled. Their ID is the text of the stored
			// document's UID, as saveWEC builds it, and is parsed back here.
			if ( pUid != null && WEC.ADAPTER_NAME.Equals(pUid.getAdapter()) && pUid.getID() != null ) {
				PortalUID uid=PortalUID.getPortalUID(pUid.getID());

				sbyte []buffer=WECPersistencyFactory.getWECPersistency(iSession).loadDoc(iSession, uid);
				if (buffer != null ) { 
					/* Build XML Document from stored buffer */
					CATXMLNode root=null;
																					

					/* the underlying character stream is UTF8 */
					ByteArrayInputStream bis = new ByteArrayInputStream(buffer);
					try 
					{
						// Only an unsupported encoding is mapped to WECException; other parse
						// errors propagate.
						Reader stream= new InputStreamReader(bis, "UTF8");
						root=CATXMLNode.createNode(stream);
     					}
					catch(UnsupportedEncodingException ex){
						throw new WECException(WECException.INVALID_FORMAT,ex);
					}

					/* check it */
					if ( root != null ) return WEC.importFromXMLDocument(root);
				
				}
			}
			// Null for a null or foreign UID, a missing document or an unparsable root.
			return null;
		}

		/**
		* Deletes WEC representation
		* @param iSession Valid CATSession.
		* @param pUid Identifier requested to delete.
		* @result  None.
		*/
		public static void deleteWEC(CATSession iSession,PortalUID pUid) 
		{
			
			if ( pUid != null && WEC.ADAPTER_NAME.Equals(pUid.getAdapter()) && pUid.getID() != null ) {
				PortalUID uid=PortalUID.getPortalUID(pUid.getID());
				if ( uid == null ) return;
				
				// The WEC is restored first so its external documents are removed before the WEC
				// document itself; a WEC that cannot be loaded is not deleted.
				WEC wec=restoreWEC(iSession,pUid);
				if ( wec == null ) return;
				
				wec.cleanup(iSession);
				
				
				/* Delete WEC */
				WECPersistencyFactory.getWECPersistency(iSession).removeDoc(iSession,uid);
			}
		}

		/**
		* Retrieves identifier collection
		* @param metadata  keyword array. Consider the whole array as 
		*        a OR. Each element of array  will be searched as a 'AND' condition.
		*        Set 'null' if metadata is useless.
		* @param iType  Web Entity type. Could be use as a AND constraint to meta.
		*        Set 'null' if type is useless.
		* @param searchType  metadata constraint search mode.
		* @result  Collection of unique identifiers .
		*/
		public static PortalUID []queryWEC(CATSession iSession,String []iMeta,String iType,int iSearchType) 
		{
			return WECPersistencyFactory.getWECPersistency(iSession).queryDoc(iSession,iMeta,iType,iSearchType);
		}


		/**
		* Internal method to save WEC and create a bookmark.
		* @param wec Web Entity Container object to save.
		* @param createBookmark True to save and create a WECBookmark entry item, False to save only.
		*/
		private static PortalUID saveWEC(CATSession iSession,WEC wec,bool createBookmark) 
		{
			// A null wec stores nothing and returns null.
			if ( wec == null ) return null;

			/* Export WEC into XML Tree */
			CATXMLNode root=WEC.exportToXMLDocument(iSession,wec);

			/* Build character stream */
			sbyte []buffer=null;

			/* the underlying character stream is UTF8 */
			ByteArrayOutputStream bos = new ByteArrayOutputStream();
			// Exporting has already committed the WEC, so oversized content is uploaded before the
			// WEC document.
			try {
				Writer stream=new OutputStreamWriter(bos, "UTF8");
				stream.write(XML_HEADER);
				root.streamNode(stream);
				stream.write("\r\n");
				stream.flush();
				// Flush and close before toByteArray so the writer's buffered characters reach
				// bos.
				stream.close();
				bos.close();
				buffer=bos.toByteArray();
				
			}
			catch(IOException ex){
				throw new WECException(WECException.INVALID_FORMAT,ex);
			}
			
			/* Call persistency service to save it */
			PortalUID uid=WECPersistencyFactory.getWECPersistency(iSession).uploadDoc(iSession,wec.getName(),wec.getType(),buffer);

			// The returned UID wraps the stored document's UID with the WEC name as Nickname. No
			// bookmark is declared when the upload returns no UID.
			PortalUID returnUID = null;
		
			if ( uid != null ) {
				/* Build UID from requested one*/
				returnUID=PortalUID.getPortalUID(WEC.ADAPTER_NAME,"default",uid.ToString(),wec.getType());
				returnUID.addParameter("Nickname",wec.getName());
			} 
			
			if ( returnUID != null ) {
				/* Need to create a bookmark */
				if ( createBookmark ) WECPersistencyFactory.getWECPersistency(iSession).declareDoc(iSession,wec.getName(),returnUID,wec.getMetadata());
			}
			return returnUID;
		}
	}
}
