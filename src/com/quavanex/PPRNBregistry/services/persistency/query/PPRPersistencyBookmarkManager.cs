/*
 * Declares the abstract contract for bookmark handling on stored objects: an implementation is set
 * up by init for an environment and released by destroy. In between it answers whether a session
 * may bookmark into a folder type, creates a named bookmark for a PortalUID, and creates or clears
 * bookmarks in an admin folder. Both create methods return the new bookmark's PortalUID.
 */
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.persistency.query
{
	public abstract class PPRPersistencyBookmarkManager
	{
		public PPRPersistencyBookmarkManager() {
		}
		/**
		 * @roseuid 432BBA6C01B3
		 */
		public abstract void init(CATEnvironment iEnv);
		
		/**
		 * @roseuid 432BBA72029F
		 */
		public abstract void destroy();
		
		/**
		 * @roseuid 432BBA7D02F5
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public abstract bool isAuthorizedToBookmark(CATSession iSession, string iFolderType);
		
		/**
		 * @roseuid 432BBA7D0391
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public abstract PortalUID createBookmark(CATSession iSession, PortalUID uid, string bookmarkName, string iFolderType);
		
		/**
		 * @roseuid 432BBA7D03E7
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public abstract void deleteAdminFolderContent(CATSession iSession, string iFolderType);
		
		/**
		 * @roseuid 432BBA7D0485
		 */
		/*
		 * throws CATPPRAccessError
		 */
		public abstract PortalUID createBookmarkInAdminFolder(CATSession iSession, PortalUID uid, string bookmarkName, string iFolderType);
		
		/**	Component logger	*/
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRPersistencyBookmarkManager));
	}
}
