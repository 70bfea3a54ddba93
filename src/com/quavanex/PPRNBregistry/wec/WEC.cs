using System;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;
using java.util;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.wec.interfaces;



namespace com.quavanex.PPRNBregistry.wec
{
	/**
	* Persistent Text Entity.
	*/
	public class WEC 
	{
		/**
		* Maximal Size for internal storage. If size of object data
		* is greater than this value, external stoarage will be used.
		* Size is internal storage of WEC object. As WEC is stored as a XML
		* document which is converted into a character stream unsing 'UTF8'
		* encoding. Size of the character stream must be lesser than 
		* MAX_SIZE_FOR_INTERNAL.
		*/
		public const int MAX_SIZE_FOR_INTERNAL=1024;

		/**
		* Reserved name of sub-adapter within PPRAccess environment 'wec'
		*/
		public const String ADAPTER_NAME="wec";
	
		/// <summary>
		/// External documents get these as a suffix of the WEC type, e.g. type "Plan" uploads
		/// "Plan.wec-specifications".
		/// </summary>
		private const String SPECIFICATIONS_MIMETYPE="wec-specifications";
		private const String RESULTS_MIMETYPE="wec-results";
	
		/// <summary>
		/// type is never null or empty once constructed. Content lives either in
		/// specStorage/resultStorage or in an external document named by specID/resultID; the need
		/// flags mark content set since the last commit.
		/// </summary>
		private String type;
		private String name;
		private String description;
		private String []metadata;
		private PortalUID specID;
		private sbyte []specStorage;
		private bool needSpecCommit;
		private PortalUID resultID;
		private sbyte []resultStorage;
		private bool needResultCommit;

		/**
		* Constructor.
		* @param Type of Web Entity to create. 
		*/
		public WEC(String type) 
		{
			needSpecCommit  = false;
			needResultCommit    = false;

			// Test Type must be defined
			if ( type==null || type.Length <= 0 ) throw new com.quavanex.PPRNBregistry.wec.WECException(WECException.INVALID_TYPE );
      				
			this.type=type;
		}    

		/**
		* Retrieves WEC type
		*/
		public virtual String getType() {
			return type;
		}

		/**
		* Defines WEC Name
		* @param Name of Web Entity
		*/
		public virtual void setName(String name) {
			this.name=name;
		}

		/**
		* Retrieves WEC name
		* @return WEC current name
		*/
		public virtual String getName() {
			return name;
		}

		/**
		*  Defines the description associated with the WEC
		*  @description WEC description
		*/
		public virtual void setDescription(String description) {
			this.description=description;
		}

		/**
		* Defines the metadata associated with the WEC
		* @param metadata  Array of string.
		*/
		public virtual void setMetadata(String []metadata) {
			this.metadata=metadata;
		}

		/**
		* Retrieves WEC current description
		*/
		public virtual String getDescription() {
			return description;
		}

		/**
		* Retrieves WEC current metadata
		*/
		public virtual String []getMetadata() {
			return metadata;
		}

	
		/**
		* Defines binary specifications associated with the WEC
		* @param  iSession valid CATIA Session.
		* @param data  Binary data.
		*/
		public virtual void  setSpecifications(CATSession iSession,sbyte []data) 
		{
			// The array is kept by reference, not copied. The next commit decides between internal
			// and external storage.
			specStorage=data;
			needSpecCommit=true;
		}

		
		/**
		* Defines binary results associated with the WEC
		* @param data  Binary data.
		*/
		public virtual void setResults(CATSession iSession,sbyte []data) 
		{
			resultStorage=data;
			needResultCommit=true;
		}


		
		/**
		* Retrieves the previours defined
		* specifications binary data .
		* needs a valid CATIA Session as parameter to get the service
		* factory to retrieve an instance of <tt>WECPersistency</tt>.
		* @param iSession Valid CATIA Session.
		* @result stream of bytes defining the spcification.
		*/
		public virtual  sbyte [] getSpecifications(CATSession iSession) 
		{
			/* get the persistency service */
			if ( specStorage == null && specID != null )
		   	 specStorage=WECPersistencyFactory.getWECPersistency(iSession).loadDoc(iSession, specID);			
			// Loaded from the external document only when nothing is held in memory; with neither,
			// null is returned.
			return specStorage;
		   
		}

		/**
		* Retrieves  the results associated with the WEC.<br>
		* needs a valid CATIA Session as parameter to get the service
		* factory to retrieve an instance of <tt>WECPersistency</tt>.
		* @param iSession Valid CATIA Session.
		* @result stream of bytes defining the computed results.
		*/
		public virtual sbyte[] getResults(CATSession iSession) 
		{
			/* get the persistency service */
			if ( resultStorage == null && resultID != null ) 
				resultStorage=WECPersistencyFactory.getWECPersistency(iSession).loadDoc(iSession, resultID);
			return resultStorage;			
		}

		/**
		* Commits WEC (internal method).
		*/
		public virtual void commit(CATSession iSession) 
		{
			
			/* Specifications */
			if ( needSpecCommit && specStorage != null && specStorage.Length > MAX_SIZE_FOR_INTERNAL ) 
 {
				// Content longer than 1024 bytes goes to an external document, e.g. 1025 bytes is
				// external and 1024 stays internal. The previous document is removed first; a
				// WECException there does not stop the upload.
				if ( specID != null ) 
 {
					try {
						/* remove old */
						WECPersistencyFactory.getWECPersistency(iSession).removeDoc(iSession, specID);
					} catch ( WECException e ) {}
				}
				
				// Nickname is the WEC name plus "_SPECS"; a null name gives "null_SPECS".
				specID=WECPersistencyFactory.getWECPersistency(iSession).uploadDoc(iSession,
										  getName()+"_SPECS", /* nickname */
										  getType()+"."+ SPECIFICATIONS_MIMETYPE,specStorage);
			} else if ( needSpecCommit && specStorage != null ) {
				/* stored internally, the old external document stays with the WECs saved before */
				specID=null;
			}
			// Cleared in every case, so null content leaves specID unchanged and getSpecifications
			// still loads from it.
			needSpecCommit = false;

			/* Results */			
			if ( needResultCommit && resultStorage != null && resultStorage.Length > MAX_SIZE_FOR_INTERNAL ) 
 {
				if ( resultID != null ) 
 {
					try {
						WECPersistencyFactory.getWECPersistency(iSession).removeDoc(iSession, resultID);
					} catch ( WECException e ) {}
				}

				resultID=WECPersistencyFactory.getWECPersistency(iSession).uploadDoc(iSession,
										getName()+"_RESULTS", /* nickname */
										getType()+"."+RESULTS_MIMETYPE, resultStorage);
			} else if ( needResultCommit && resultStorage != null ) {
				resultID=null;
			}
			needResultCommit  = false;
			
		}


		/* STATIC METHODS */
		
		/**
		*  Static method to transform to a XML <tt>CATXMLNode</tt> object from WEC object
		* @param wec  WEC object to transform.
		*/
		public static CATXMLNode exportToXMLDocument(CATSession iSession, WEC wec) 
		{
			/* commit it */
			wec.commit(iSession);
					
			// Commit has already run, so oversized content has an external ID. The type attribute
			// is always written, the name only when set.
			CATXMLNode root=new CATXMLNode("WEC");
			root.setAttr("type",wec.type);
			if ( wec.name != null ) root.setAttr("name",wec.name);

			CATXMLNode  parameters=new CATXMLNode("Parameters");

			/* description */
			if ( wec.description != null ) {
				CATXMLNode description=new CATXMLNode("Description");
				description.setContent(wec.description);
				parameters.addChild(description);
			}
			
			/* metadata */

			if ( wec.metadata != null ) {
				CATXMLNode metadata=new CATXMLNode("Metadata");
				for ( int i=0;i<wec.metadata.Length;i++ ) {
					CATXMLNode meta=new CATXMLNode("Meta");
					meta.setContent(wec.metadata[i]);
					metadata.addChild(meta);
				}
				parameters.addChild(metadata);
			}

			// Parameters is always added, even when it has no children.
			root.addChild(parameters);

			/* specification */
			if ( wec.specStorage != null || wec.specID != null ) {
				CATXMLNode spce=new CATXMLNode("Content");
				spce.setAttr("id","specification");
				// An external ID takes precedence over bytes still held in memory; internal bytes
				// are written as Base64 text.
				if ( wec.specID != null ) {
					spce.setAttr("storage","external");
					spce.setContent(wec.specID.ToString());
				} else {
					spce.setAttr("storage","internal");
					spce.setContent(CATBase64Utils.encode(wec.specStorage));
}
				root.addChild(spce);
			}

			/* result */
			if ( wec.resultStorage != null || wec.resultID != null ) {
				CATXMLNode result=new CATXMLNode("Content");
				result.setAttr("id","result");
				if ( wec.resultID != null ) {
					result.setAttr("storage","external");
					result.setContent(wec.resultID.ToString());
				} else {
					result.setAttr("storage","internal");
					result.setContent(CATBase64Utils.encode(wec.resultStorage));
				}
				root.addChild(result);
			}
			
			return root;
		}

		/**
		* Converts an XML Node transmitted from a decoded triplet
		* into a WEC object.
		* @param node  XML tree containing WEC acquisition items.
		* @result  Decoded WEC instance.
		*/
		public static WEC importFromXMLDocument(CATXMLNode root) 
		{
			// Null for a null root or a root not tagged WEC. A missing or empty type attribute
			// makes the constructor throw WECException.
			WEC wec=null;
			
			if ( root != null && root.tagIs("WEC") ) {
				wec=new WEC(root.getAttributeValue("type"));
				wec.name=root.getAttributeValue("name");
				
				for ( Enumeration e=root.getChildren();e.hasMoreElements();  ) {
					CATXMLNode node=(CATXMLNode)e.nextElement();

					String nodeTag=node.getTag();
					if ( nodeTag.Equals("Parameters") ) 
 {
						for ( Enumeration n=node.getChildren();n.hasMoreElements();  ) {
							CATXMLNode item=(CATXMLNode)n.nextElement();
							if ( item.tagIs("Description") ) {
								wec.description=item.getContent();
							} else if ( item.tagIs("Metadata") ) 
 {
								Enumeration md=item.getChildren();
								Vector v=new Vector();
								while ( md.hasMoreElements() ) {
									CATXMLNode meta=(CATXMLNode)md.nextElement();
									if ( meta.tagIs("Meta") ) v.addElement(meta.getContent());
								}
								
								// Only Meta children are kept, so the array may be shorter than
								// the child list, or empty.
								wec.metadata=new string[v.size()];
								v.copyInto(wec.metadata);
							}
						}
						
					} 

					/* specifiations or results */
					else if ( nodeTag.Equals("Content") ) 
 {
						String id=node.getAttributeValue("id");
						String storage=node.getAttributeValue("storage");
						
						// Content with an unknown id or storage is ignored; a later Content with
						// the same id overwrites an earlier one.
						if ( "specification".Equals(id) || "result".Equals(id) ) {
						if ( "internal".Equals(storage) ) 
 {
							String encodedContent=node.getContent();
							if ( encodedContent != null ) {
								if ( id.Equals("specification") )
								wec.specStorage=CATBase64Utils.decode(encodedContent);
								else wec.resultStorage=CATBase64Utils.decode(encodedContent);
}
} else if ( "external".Equals(storage) ) {
							       String uid=node.getContent();
							       if ( uid != null ) {
								       if ( id.Equals("specification") )
									       wec.specID=PortalUID.getPortalUID(uid);
								       else wec.resultID=PortalUID.getPortalUID(uid);
							       }
							}
						}
					}
				}
			}
			return wec;
		}

		public virtual void cleanup(CATSession iSession)
		{			
			// Removal failures are not caught here, unlike in commit; a failing spec removal
			// leaves all fields unchanged.
			if ( specID != null || resultID != null ) 
 {
				if ( specID != null ) WECPersistencyFactory.getWECPersistency(iSession).removeDoc(iSession, specID);
				specID=null;
				if ( resultID != null ) WECPersistencyFactory.getWECPersistency(iSession).removeDoc(iSession, resultID);
				resultID=null;
			}
			specStorage=null;
			resultStorage=null;
		}

		/**
		  * Returns a new object that is a clone of this instance.
		  */
		public new virtual Object MemberwiseClone() {
			// The result of ObjectImpl.clone is discarded. base.MemberwiseClone is a shallow copy,
			// so the clone shares the byte and metadata arrays.
			ObjectImpl.clone(this); // overrided to call super.clone() in JVM
			return base.MemberwiseClone();
		}
	}
}
