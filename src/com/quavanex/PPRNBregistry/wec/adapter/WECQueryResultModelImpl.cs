/*
 * Serves queries for the WEC adapter. getAttributesDefinition builds the column list with names
 * looked up in the session's message catalog: Name is always included, and Description is added
 * only for the READ mask. getObject parses a UID string and wraps it in a WECObjectModelImpl,
 * which loads the stored WEC as soon as it is built.
 */
using System;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.wec;


namespace com.quavanex.PPRNBregistry.wec.adapter
{
	public class WECQueryResultModelImpl  : PPRQueryResultModelIF 
	{
		
		/**
		* Retrieves <tt>PPRAttributeDefinitionIF</tt> attributes instance.
		*/
		public virtual PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession,String iEnvironment,String iType,String iMask) 
		{
			CATMessageCatalog catalog=iSession.getMessageCatalog();

			PPRAttributesDefinition attributes=new PPRAttributesDefinition(2);

			PPRAttributeDefinition referenceColumn=new PPRAttributeDefinition(getAttributeNLSName(catalog,"Name"),0);
			// Criteria on the Name column may use only the "=" operator.
			referenceColumn.setOperators(new PPRNLSStringArray(new String[] { "=" }));

			attributes.add(referenceColumn);
			
			// The comparison is on the literal, so a null mask or any other mask gives the Name
			// column alone.
			if ( "READ".Equals(iMask) ) {
				PPRAttributeDefinition descriptionColumn=new PPRAttributeDefinition(getAttributeNLSName(catalog,"Description"),0);
				attributes.add(descriptionColumn);
			} 
			
			return attributes;
		}
 
		/**
		* Retrieves query object row count.
		*/
		public virtual int getQueryObjectsCount(CATSession iSession,PPRCriteria criteria) 
		{
			return 0;
		}

		/**
		* Retrieves query object instance.
		*/
		public virtual PPRQueryObjectsIF getQueryObjects(CATSession iSession,PPRCriteria criteria,int startRange,int endRange) 
		{
			return null;
		}

		/**
		* Retrieves <tt>PPRObjectModelImpl</tt> instance.
		*/
		public virtual PPRObjectModelIF getObject(CATSession iSession,String iPortalUID) 
		{
			PortalUID uid=PortalUID.getPortalUID(iPortalUID);
			// The object model swallows a WECException while restoring, so an unknown id returns
			// an object whose isObjectValid is false instead of throwing.
			return new WECObjectModelImpl(iSession,uid);
		}
		
		/**
		* Retrieves localized message for the defined attribute.
		*/
		private PPRNLSString getAttributeNLSName(CATMessageCatalog msgCatalog,String attribute) 
		{
			// For example, "Description" is looked up as "attribute.Description" in the
			// "PPRAccess_WEC" catalog.
			String str=msgCatalog.get("PPRAccess_WEC","attribute."+attribute);
			// Falls back to the raw attribute name, so a missing catalog entry still gives a
			// usable label.
			if ( str == null ) str=attribute;
			return new PPRNLSString(attribute,str);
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
