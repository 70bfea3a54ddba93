using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.wec;

namespace com.quavanex.PPRNBregistry.wec.interfaces
{
    /// <summary>
    /// Repository backing for documents. uploadDoc stores the bytes and returns a PortalUID for
    /// them. declareDoc instead registers a document already at a given uid without passing its
    /// content, so the bytes are first read when loadDoc is called. Both iData and the loadDoc
    /// result are signed bytes, so 0xFF appears as -1. iSearchType selects my, shared or all
    /// documents.
    /// </summary>
    public interface  WECPersistencyIF {

        /**
        * This method is called by Portal FW to hold an upload the thumbnail into repository 
        * @param iSession 
        * @param iName 
        * @param iType 
        * @param iData 
        * @return PortalUID 
        * @throws WECException 
        **/
    	PortalUID uploadDoc( CATSession iSession,  String iName,  String iType,  sbyte[] iData) ;    


        /**
        * This method is called by Portal FW to hold onto a document retrieval into your respository.
        * @param iSession 
        * @param iUID 
        * @return sbyte[] 
        * @throws WECException 
        **/
        sbyte[] loadDoc( CATSession iSession,  PortalUID iUID) ;

        /**
        * This method is called when the document is removed into on your repository.
        * @param iSession 
        * @param iUID 
        * @throws WECException 
        **/
        void removeDoc( CATSession iSession,  PortalUID iUID);

        /**
        * Register a document into data base, the document is not loaded (assuming a huge document)
        * So it will be loaded when the load method is called
        * @param iSession The session, you can used it to got the UserKey
        * @param iName The Document's name IE : Abc.txt
        * @param iUID  the URI in the Adhoc repository
        * @param iMeta Metadata array, relative to the Adhoc repository, ie : Created date, size....
        *             @throws WECException If the model of the persistency return an error.
        */
        void declareDoc( CATSession iSession,  String iName,  PortalUID iUID,  String[] iMeta);

        /**
        *  Documents query, using metadata or/and document type
        * @param iSession The session, you can used it to got the UserKey
        * @param iMeta Metadatas's queryis made with a kind of SQL query, ie : "date<'01/01/2008'"
        * @param iType May be null
        * @param iSearchType May be : WE_MYDOCS/ WE_SHAREDDOCS/ WE_ALLDOCS
        * @return PortalUID[] the result of the query
        * @throws WECException If the model of the persistency return an error.
        */
        PortalUID[] queryDoc( CATSession iSession,  String[] iMeta,  String iType,  int iSearchType) ;
        
}
}
