using System;
using System.Collections;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.controler.interfaces.type;
using com.quavanex.PPRNBbase.exception;

namespace com.quavanex.PPRNBregistry.controler.interfaces
{
    public interface PPRServiceEngine
    {
        /** 
        *  Get all the attributes of a given object
        *  @param _session : The session
        *  @param id: uid to get
        * @return A result set containing all the attributes to get the selected attributes uses the proxy
        *  @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error occurs
        *  @deprecated use getObjectProperties( CATSession _session,  PortalUID uid,  String _mask, ReplicaHolder replicaHolder)
        */
		[Obsolete("use getObjectProperties( CATSession _session,  PortalUID uid,  String _mask, ReplicaHolder replicaHolder)")]
        WSDatasResultSet getObjectProperties(CATSession _session, PortalUID uid, String _mask);

        
        /** 
        *   Get all the attributes of a given object. The properties, with
        *   the Miller format, are replicated. you can use parser called : "ReplicaParserHandler".
        *
        *  @param _session session in which is executed the request
        *  @param uid  : the PortalUID to expand
        *  @param _mask string which correspond to the mask
        *  @param replicaHolder Synchronous - to get value in respond - Returned
        *  @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        */
 		void getObjectProperties(CATSession _session, PortalUID uid, String _mask, ReplicaHolder replicaHolder);


        /** 
        *   Get all the attributes of a given object. The properties, with
        *   the Miller format, are replicated. you can use parser called : "ReplicaParserHandler".
        *
        *  @param _session session in which is executed the request
        *  @param uids  all the PortalUID to expand
        *  @param _mask string which correspond to the mask
        *  @param replicaHolder Synchronous - to get value in respond - Returned
        */
 		void getObjectsProperties(CATSession _session, PortalUID[] uids, String _mask, ReplicaHolder replicaHolder);

        /** 
        * Get the list of the domains of one adpter
        * @param _session the current CATSession
        * @param adapterID The id of the adapter
        *  @return  The structure as a result set of strings.
        *  @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        **/
        String[] getDomain(CATSession _session, String adapterID);

        /** Get the list of the environments
          * @param iSession the current CATSession
         * @param adapter the identifier of the adapter
         * @return  The environment list as a NLSStringArray.
         * @exception CATPPRCtrlError if an error arised
         */
        PPRNLSStringArrayIF getEnvironmentList(CATSession iSession, String adapter);

        /** 
        * Get the list of the types of a given adpter
        * @param _session the current CATSession
        * @param adapterID The id of the adper
        * @param domain The name of the domain
        *  @return  The structure as a result set of strings.
        *  @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        **/
        String[] getTypes(CATSession _session, String adapterID, String domain);

        /** Get the list of the types
         * @param iSession the current CATSession
         * @param adapter the identifier of the adapter
         * @param environment the name of the environment
         * @return the list of name as a NLSStringArray for the types into the structure.
         * @exception CATPPRCtrlError if an error arised
         */
        PPRNLSStringArrayIF getTypeList(CATSession iSession, String adapter, String environment);

        /** 
        * Get the list of the attributes of a given adapter
        * @param iSession the current CATSession
        * @param adapterID : the identifier of the adapter
        * @param env : the name of the environment
        * @param type the name of the type
        * @param modeClause modeClause, to be added to the request
        * @param replicaHolder Synchronous - to get value in respond - Returned
        * @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        **/
        void getAttributesDefinition(CATSession iSession, String adapterID, String env, String type, com.quavanex.pprgenericws.ModeClause modeClause, ReplicaHolder replicaHolder);

		/** 
        * Expand from a PortalUID node in a structure. 
        * 
        * @param _session the current CATSession
        * @param uid The PortalUID to expand
        * @param iRelationName the name of the relation
        * @param filters : The filter is a PPRCriteria. It is used to restrict, in the tree, the nodes which need to appear. 
        * if PPRCriteria object is used, only the update of all PPRNodeSet's column is done.
        * @param direction int which define the direction of the expand
		* @param iNumberOfLevels : The number of level you want to expand. This number has to be >=0 or defined as an unlimited depth with a constant ALL_LEVELS_EXP. 
        *  @param replicaHolder Synchronous - to get value in respond - Returned
		* @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        */
		void expandObject(CATSession _session, PortalUID uid, String iRelationName, PPRCriteria filters, int direction, int iNumberOfLevels, ReplicaHolder replicaHolder);

        /** 
        * Expand from a PortalUID node in a structure. 
        * 
        * @param _session the current CATSession
        * @param id The PortalUID to expand
        * @param iRelationName the name of the relation
        * @param filters : The filter is a PPRCriteria. It is used to restrict, in the tree, the nodes which need to appear. 
        * if PPRCriteria object is used, only the update of all PPRNodeSet's column is done.
        * @param direction int which define the direction of the expand
        * @param iNumberOfLevels: The number of level you want to expand. This number has to be >=0 or defined as an unlimited depth with a constant ALL_LEVELS_EXP. 
        * @return A table of interface PPRWSDataSetIF
		* @exception com.quavanex.adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        */
        [Obsolete("use PPRServiceAssembly", false)]
        WSDatasResultSet expandObject(CATSession _session, PortalUID id, String iRelationName, PPRCriteria filters, int direction, int iNumberOfLevels);

        /**
        * Execute a process on the adapter with the parameters entered
        * @param _session the CATSession
        * @param adapterID The name of the adapter
        * @param processID The id of the processus
        * @param parameters parameters
        * @exception com.quavanex.Adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        * @since CATIA V5R13
        **/
        void executeProcess(CATSession _session, String adapterID, String processID, java.util.Hashtable parameters);

       /**
        * Get stream document
        * @param _session the CATSession 
        * @param uid The uid PortalUID
        * @return sbyte[] the document
        * @exception com.quavanex.Adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        **/
    	sbyte[] getDocumentStream(CATSession _session, PortalUID uid);

        /**
          * Get URL document
        * @param _session the CATSession 
        * @param uid The PortalUID
        * @return String the URL
        * @exception com.quavanex.Adapters.exception.PPRNBbase.exception.CATPPRCtrlError if an error arised
        **/
        String getDocumentURL(CATSession _session, PortalUID uid);
    }
}
