// Stand-in of the PPR Navigator base framework: com.quavanex.PPRNBbase.interfaces (the models adapters
// implement) and com.quavanex.PPRNBbase.interfaces.implementation, only what the project calls.
using System.Collections.Generic;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBbase.interfaces
{
	/// <summary>A name with its text in the user's language.</summary>
	public interface PPRNLSStringIF
	{
		string getInternalName();
		string getNLSName(CATSession iSession);
	}

	public interface PPRNLSStringArrayIF
	{
		int getNameCount();
		string getInternalName(int i);
		string getNLSName(CATSession iSession, int i);
	}

	public interface PPRAttributesDefinitionIF
	{
		int getAttributeCount();
		PPRNLSStringIF getAttributeName(int i);
	}

	/// <summary>The rendering of an object in an explorer tab.</summary>
	public interface PPRTabRenderingIF
	{
	}

	/// <summary>The objects a query found.</summary>
	public interface PPRQueryObjectsIF
	{
	}

	public interface PPRObjectModelIF
	{
		PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iMask);
		object getObjectAttributeInternalValue(string attributeName);
		object getObjectAttributeValue(string attributeName);
		string getObjectID();
		PortalUID getPortalUID();
		PPRTabRenderingIF getTabRendering(CATSession iSession);
		bool isObjectValid();
	}

	public interface PPRQueryResultModelIF
	{
		PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iEnvironment, string iType, string iMask);
		PPRQueryObjectsIF getQueryObjects(CATSession iSession, PPRCriteria criteria, int startRange, int endRange);
		int getQueryObjectsCount(CATSession iSession, PPRCriteria criteria);
		PPRObjectModelIF getObject(CATSession iSession, string iPortalUID);
	}

	public interface PPRCriteriaModelIF
	{
		PPRNLSStringArrayIF getEnvironmentList(CATSession iSession);
		PPRNLSStringArrayIF getTypeList(CATSession iSession, string iEnvironment);
		PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iEnvironment, string iType, string iMask);
	}

	public interface PPRObjectIconModelIF
	{
		string getIconName(CATSession iSession, PortalUID iUID, int iSize);
	}

	public interface PPRObjectNameModelIF
	{
		string getObjectName(CATSession iSession, PortalUID iPortalUID);
		string getTypeName(CATSession iSession, PortalUID iPortalUID);
	}

	public interface PPRTypeBasedHelpURIModelIF
	{
		string getTypeBasedHelpURI(string iAdapter, string iEnv, string iType, CATSession iSession);
	}

	public interface PPRTypeModelIF
	{
		/// <summary>The parent type of the type; null at the top.</summary>
		string getParentType(string iAdapter, string iType);
	}
}

namespace com.quavanex.PPRNBbase.interfaces.implementation
{
	using com.quavanex.PPRNBbase.interfaces;

	public class PPRNLSString : PPRNLSStringIF
	{
		private readonly string _internalName;
		private readonly string _nlsName;

		public PPRNLSString(string internalName, string nlsName)
		{
			_internalName = internalName;
			_nlsName = nlsName;
		}

		public virtual string getInternalName() { return _internalName; }

		public virtual string getNLSName(CATSession iSession) { return _nlsName; }
	}

	/// <summary>A name whose text is the key's text in a message catalog (the key without one).</summary>
	public class PPRMsgString : PPRNLSStringIF
	{
		private readonly string _key;
		private readonly string _catalog;

		public PPRMsgString(string key, string catalog)
		{
			_key = key;
			_catalog = catalog;
		}

		public virtual string getInternalName() { return _key; }

		public virtual string getNLSName(CATSession iSession)
		{
			return (iSession != null ? iSession.getMessageCatalog().get(_catalog, _key) : null) ?? _key;
		}
	}

	public class PPRNLSStringArray : PPRNLSStringArrayIF
	{
		private readonly string[] _names;
		private readonly string[] _nlsNames;

		/// <summary>Names that are their own texts.</summary>
		public PPRNLSStringArray(string[] names) : this(names, names) { }

		public PPRNLSStringArray(java.util.Vector names, java.util.Vector nlsNames) : this(toArray(names), toArray(nlsNames)) { }

		private PPRNLSStringArray(string[] names, string[] nlsNames)
		{
			_names = names;
			_nlsNames = nlsNames;
		}

		private static string[] toArray(java.util.Vector v)
		{
			string[] a = new string[v.size()];
			v.copyInto(a);
			return a;
		}

		public virtual int getNameCount() { return _names.Length; }

		public virtual string getInternalName(int i) { return _names[i]; }

		public virtual string getNLSName(CATSession iSession, int i) { return _nlsNames[i]; }
	}

	public class PPRAttributeDefinition
	{
		private readonly PPRNLSStringIF _name;
		private readonly int _type;
		private PPRNLSStringArrayIF _operators;

		public PPRAttributeDefinition(PPRNLSStringIF name, int type)
		{
			_name = name;
			_type = type;
		}

		public virtual void setOperators(PPRNLSStringArrayIF operators) { _operators = operators; }

		internal PPRNLSStringIF getAttributeName() { return _name; }
	}

	public class PPRAttributesDefinition : PPRAttributesDefinitionIF
	{
		private readonly List<PPRAttributeDefinition> _attributes;

		public PPRAttributesDefinition(int capacity) { _attributes = new List<PPRAttributeDefinition>(capacity); }

		public virtual void add(PPRAttributeDefinition attribute) { _attributes.Add(attribute); }

		public virtual int getAttributeCount() { return _attributes.Count; }

		public virtual PPRNLSStringIF getAttributeName(int i) { return _attributes[i].getAttributeName(); }
	}
}
