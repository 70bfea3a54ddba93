using System;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.wec;
using com.quavanex.PPRNBregistry.services.query;


namespace com.quavanex.PPRNBregistry.wec.adapter
{
	public class WECObjectModelImpl  : PPRObjectModelIF 
	{
		private WEC wec;
		private PortalUID uid;
		
		public WECObjectModelImpl(CATSession iSession,PortalUID iUid) 
		{
			wec=null;
			this.uid=iUid;
			// A failed restore is silenced. Then wec stays null, isObjectValid returns false and
			// attribute values come back null, but the uid is still kept for getObjectID.
			try {
				this.wec=WECServices.restoreWEC(iSession,iUid);
			} catch ( WECException e ) {}
		}

		/**
		* Tests whether WEC is valid or not.
		*/
		public virtual bool isObjectValid() 
		{
			bool valid;
			if ( wec == null ) valid=false; else valid=true;
			return valid;
		}
		
		/**
		* Retrieves unique identifier of WEC
		*/
		public virtual String getObjectID() 
		{
			return uid.ToString();
		}

		public virtual PortalUID getPortalUID() 
		{
			return uid;
		}
		

		/**
		* Retrieves <tt>PPRAttributeDefinitionIF</tt> attributes instance.
		*/
		public virtual PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession,String iMask) 
		{
			
			// This relies only on the uid, so it works even when the WEC could not be restored.
			PPRQueryResultModelIF result=PPRQueryServices.getQueryResultModel(iSession,uid.getAdapter());
			return result.getAttributesDefinition(iSession,uid.getEnvironment(),uid.getType(),iMask);
		}

		public virtual Object getObjectAttributeInternalValue(String attributeName) 
		{  
			// null when WEC object is invalid
			 
			if ( wec != null ) {
				// Only these two names are mapped, and the match is case-sensitive. Any other name
				// yields null.
				if ( "Name".Equals(attributeName) ) return wec.getName();
				if ( "Description".Equals(attributeName) ) return wec.getDescription();
			}
			return null;
		}

		public virtual Object getObjectAttributeValue(String attributeName) 
		{  
			return getObjectAttributeInternalValue(attributeName);
		}

		/**
		* Retrieves <tt>PPRTabRenderingIF</tt> tab (explorer).
		*/
		public virtual PPRTabRenderingIF getTabRendering(CATSession iSession) 
		{
			// WECs have no explorer tab, so callers always get null here.
			return null;
		}


		/**
		  * Returns a new object that is a clone of this instance.
		  */
		public new virtual Object MemberwiseClone() {
			ObjectImpl.clone(this); // overrided to call super.clone() in JVM
			return base.MemberwiseClone();
		}
	}
}
