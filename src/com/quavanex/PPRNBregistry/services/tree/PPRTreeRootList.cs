using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.services.tree
{
	/// <G ENERIC> PPRTreeRootList
	/// <br>
	/// <b>Role:</b>The PPRTreeRootList  service manages the external registry.
	/// </p>
	/// @version 1.2 
	/// @since W20CR2
	/// </G>
	public class PPRTreeRootList
	{
	private const System.String COMPONENT_NAME = "PPRNBRegistry";
	public const System.String SETTING_NAME = "RootList";
	private const System.String EMPTY_TREE_ROOT_LIST = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><TreeRoots></TreeRoots>";

	/// @roseuid 40A408F10000
	/// <G ENERIC>loadTreeRootList
	/// <br>
	/// <b>Role:</b> This methods loads the classic tree root list.
	/// </G>
	/// <G EXCEP>CATPPRAccessError
	///	<li>if the configurationName parameter has not been set</li>
	/// <li>if a trouble is occurred when accessing to the registry</li>
	/// </G>
	/// @param env [input]
	/// @param repoName [input]
	/// @param uid2walker [input]
	/// @param orderedUid [output]
	/// 		the root uid list of the classic tree sorted on the tree root name
	/// @exception CATPPRAccessError
	public static void  loadTreeRootList(CATEnvironment env, System.String repoName, java.util.Hashtable uid2walker, java.util.Vector orderedUid)
	{
		CATXMLNode treeRoots = loadTreeRootList(env, repoName);
		
		if (treeRoots != null)
		{
			CATXMLNode child = null;
			System.String uid = null;
            java.util.Enumeration e = treeRoots.getChildren();
            while (e.hasMoreElements())
            {
                child = (CATXMLNode) e.nextElement();
                uid = child.getAttr("Uid", null);
                
                // Uids keep the order of the stored list and are appended after what orderedUid
                // already holds. A Uid already present, or a root without a Uid, is skipped. A
                // null orderedUid leaves nothing to fill.
                if (uid != null && orderedUid != null)
                {
                    int isContains = orderedUid.indexOf(uid);
                    if (isContains == -1)
                        orderedUid.addElement(uid);
                }
            }
		}
	}

	/// @roseuid 40A408F10000
	/// <G PRIVATE>loadTreeRootList
	/// <br>
	/// <b>Role:</b>This methods loads the classic tree root list.
	/// </G>
	/// <G EXCEP>CATPPRAccessError
	///	<li>if the configurationName parameter has not been set</li>
	/// <li>if a trouble is occurred when accessing to the registry</li>
	/// </G>
	/// @param env [input]
	/// @param repoName [input]
	/// @return CATXMLNode
	/// @exception CATPPRAccessError   
	private static CATXMLNode loadTreeRootList(CATEnvironment env, System.String repoName)
	{
        CATXMLNode treeRoots = null;
        bool failIfNotFound = false;
		CATSetting s = new CATSetting(env, failIfNotFound);
		try
		{
			// The empty list is the default value, so a missing setting parses to an empty
			// TreeRoots node instead of giving null.
			sbyte[] data = s.getXML(repoName, SETTING_NAME, com.ms.vjsharp.lang.StringImpl.getBytes(EMPTY_TREE_ROOT_LIST));
			
			if (data != null)
			{
                System.String text = com.ms.vjsharp.lang.StringImpl.createString(data);
                java.io.StringReader reader = new java.io.StringReader(text);
                treeRoots = CATXMLNode.createNode(reader);
			}
		}
		catch (System.Exception cause)
		{
            // Any failure, a parse error included, reaches the caller as CATPPRAccessError
            // "load_root_list_error".
            java.lang.Throwable ce = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(cause);
			CATPPRAccessError e = new CATPPRAccessError(ce, COMPONENT_NAME, "load_root_list_error");
			throw e;
		}
		
		return treeRoots;
	}

	/// @roseuid 40A40B560192
	/// <G ENERIC>saveTreeRootList
	/// <br>
	/// <b>Role:</b>This methods saves the classic tree root list.
	/// </G>
	/// <G EXCEP>CATPPRAccessError
	///	<li>if the configurationName parameter has not been set</li>
	/// <li>if a trouble is occurred when accessing to the registry</li>
	/// </G>
	/// @param env [input]
	/// @param repoName [input]
    /// @param roots [input]
	/// @exception CATPPRAccessError   
	private static void  saveTreeRootList(CATEnvironment env, System.String repoName, CATXMLNode roots)
	{
		// dump the complete tree
		
		java.io.StringWriter strOut = new java.io.StringWriter();
		
		strOut.write("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n");
        
		try
		{
			roots.streamNode(strOut, "");

			sbyte[] bytes = com.ms.vjsharp.lang.StringImpl.getBytes(strOut.ToString());
			
			CATSetting s = new CATSetting(env, false);
			// setXML changes the setting and saveRepo then writes the repository. A failure in
			// either surfaces as "save_root_list_error".
			s.setXML(repoName, SETTING_NAME, bytes, 0);
			s.saveRepo(repoName);
		}
		catch (System.Exception cause)
		{
			java.lang.Throwable ce = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(cause);
			CATPPRAccessError e = new CATPPRAccessError(ce, COMPONENT_NAME, "save_root_list_error");
			throw e;
		}
	}

	/// @roseuid 40A409430154
	/// <G ENERIC>addTreeRoot
	/// <br>
	/// <b>Role:</b> This methods adds a classic tree root to the list.
	///	The list is then sorted by tree root alphabetical order.
	/// </G>
	/// <G EXCEP>CATPPRAccessError
	///	<li>if the configurationName parameter has not been set</li>
	/// <li>if a trouble is occurred when accessing to the registry</li>
	/// </G>
	/// @param env [input]
	/// @param repoName [input]
	/// @param rootUid [input]
	/// @param treeWalkerClassName [input]
	/// @exception CATPPRAccessError   
	public static void  addTreeRoot(CATEnvironment env, System.String repoName, System.String rootUid, System.String treeWalkerClassName)
	{
		CATXMLNode roots = loadTreeRootList(env, repoName);

		if (roots != null)
		{
			// create new classic tree root
            CATXMLNode newRoot = new CATXMLNode("TreeRoot");
            // There is no duplicate check: adding a Uid already in the list stores a second entry,
            // which the Uid list read by loadTreeRootList drops.
            newRoot.setAttr("Uid", rootUid);
            newRoot.setAttr("TW", treeWalkerClassName);
			
            roots.addChild(newRoot);
			
			// sort it on the tree root name
			PPRTreeRootList pptrl = new PPRTreeRootList();
			
			// sortChildren returns a new TreeRoots node with only the children carried over, and
			// this new node is what gets saved.
			roots = pptrl.sortChildren(roots);
			
			// save it
			saveTreeRootList(env, repoName, roots);
		}
	}

	// used by TreeRootComparator
    private static System.String getChildName(CATXMLNode child)
		{
			// Roots whose Uid is missing, cannot be converted or carries no Nickname get an empty
			// name and sort together.
			System.String nick = "";
			
			System.String childUid = child.getAttr("Uid", null);
			
			if (childUid != null)
			{
				PortalUID uid = PortalUIDServices.convertToUID(childUid);
				
				if (uid != null)
				{
					java.util.Hashtable parameters = uid.extractParameters();
					// we got the display name as the nickname in the tree view
					if (parameters != null && parameters.get("Nickname") != null)
						nick = (System.String) (parameters.get("Nickname"));
				}
			}
			
			return nick;
		}

	/// @roseuid 40A409430154
	/// <G PRIVATE>sortChildren
	/// <br>
	/// <b>Role:</b> This methods sorts the tree roots of the roots node on the tree root name.
	/// </G>
	/// @param roots [input]
	/// @return CATXMLNode
    private CATXMLNode sortChildren(CATXMLNode roots)
    {
        // The array is sized by countChildren, so the enumeration must yield exactly that many
        // children.
        CATXMLNode[] children = new CATXMLNode[roots.countChildren()];
        int i = 0;
        java.util.Enumeration e = roots.getChildren();
        while (e.hasMoreElements())
        {
            children[i++] = (CATXMLNode) e.nextElement();
        }
        CATSortServices.sort(children, new TreeRootComparator(this), true);
        CATXMLNode sortedRoots = new CATXMLNode("TreeRoots");
		for (i = 0; i < children.Length; i++)
		{
			// add them back to the tree roots
            sortedRoots.addChild(children[i]);
		}
        
		return sortedRoots;
	}


	/// @roseuid 40A41B4F000F
	/// <G ENERIC>removeTreeRoot
	/// <br>
	/// <b>Role:</b> This methods removes a classic tree root to the classic tree root list.
	/// </G>
	/// <G EXCEP>CATPPRAccessError
	///	<li>if the configurationName parameter has not been set</li>
	/// <li>if a trouble is occurred when accessing to the registry</li>
	/// </G>
	/// @param env [input]
	/// @param repoName [input]
	/// @param rootUid [input]
	/// @exception CATPPRAccessError   
	public static void  removeTreeRoot(CATEnvironment env, System.String repoName, System.String rootUid)
	{
		CATXMLNode roots = loadTreeRootList(env, repoName);

		if (roots != null)
		{
			CATXMLNode child = null;
			System.String childUid = null;
			
			java.util.Enumeration e = roots.getChildren();
			
            while (e.hasMoreElements())
            {
				child = (CATXMLNode) e.nextElement();
				
				childUid = child.getAttr("Uid", null);
				
				// rootUid must not be null. Every root with that Uid is removed and the order of
				// the others is kept. The list is saved even when nothing matched.
				if (rootUid.Equals(childUid))
                {
                    roots.removeNode(child);
                }
			}
			
			saveTreeRootList(env, repoName, roots);
		}
	}

	/// @roseuid 40A4070501E5
    public PPRTreeRootList()
    {
    }
	
	/// @roseuid 40A4070501C2
	/// <G PRIVATE>TreeRootComparator
	/// <br>
	/// <b>Role: compares two tree roots on their name
	/// </G>
	/// <ul>
	/// <li>TreeRootComparator       constructor   </li>
	/// <li>compare                  compares the names of two tree roots</li>
	/// </ul>
	private class TreeRootComparator : CATIComparator
	{
		private java.text.Collator _collator;

		/// <G PRIVATE>TreeRootComparator
		/// <br>
		/// <b>Role:creates the collator of the default locale</b> 
		/// </G>
		/// <operations>
		/// @param none
		/// @exception no exception
		/// @return nothing
		/// @roseuid 40A4070501C2
		/// </operation>
		public TreeRootComparator(PPRTreeRootList outerPPRTreeRootListInstance)
		{
			_collator = java.text.Collator.getInstance();
			// SECONDARY strength makes names that differ only in case compare equal, while accents
			// still count: "abc" equals "ABC" but not "ábc". The collator uses the default locale.
			_collator.setStrength(java.text.Collator.SECONDARY);
		}

		public virtual int  compare(System.Object arg0, System.Object arg1)
		{
            System.String children0 = getChildName((CATXMLNode)arg0);
            System.String children1 = getChildName((CATXMLNode)arg1);
			
			return _collator.compare(children0,children1);
		}
	}
	}
}
