/*
 * Provides fixed PDM adapter models: criteria, query results, objects, a type hierarchy and a
 * search widget. The criteria model offers one environment and two types, and the label of its
 * Revision attribute depends on the mask. The result model reports 42 objects and builds each
 * object from a uid string. PdmTypeModel is the one the type tests plug in through the TypeModel
 * setting of the PDM adapter.
 */
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.interfaces;

namespace PPRNBregistry.Tests
{
	/// <summary>The criteria model of the PDM adapter: one environment, parts and documents, attributes Name and Revision.</summary>
	public class PdmCriteriaModel : PPRCriteriaModelIF
	{
		/// <summary>
		/// Fills parallel name and text vectors by index. texts must be at least as long as names,
		/// or the loop throws.
		/// </summary>
		private static PPRNLSStringArrayIF Names(string[] names, string[] texts)
		{
			java.util.Vector n = new java.util.Vector(), t = new java.util.Vector();
			for (int i = 0; i < names.Length; i++) { n.addElement(names[i]); t.addElement(texts[i]); }
			return new PPRNLSStringArray(n, t);
		}

		public PPRNLSStringArrayIF getEnvironmentList(CATSession iSession) { return Names(new[] { "Env1" }, new[] { "Engineering" }); }

		public PPRNLSStringArrayIF getTypeList(CATSession iSession, string iEnvironment) { return Names(new[] { "Part", "Document" }, new[] { "Part number", "Document" }); }

		public PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iEnvironment, string iType, string iMask)
		{
			PPRAttributesDefinition attributes = new PPRAttributesDefinition(2);
			attributes.add(new PPRAttributeDefinition(new PPRNLSString("Name", "Part name"), 0));
			// The QUERY mask gets the short label "Rev". Any other mask, null included, gets
			// "Revision"; C# == compares the string values.
			attributes.add(new PPRAttributeDefinition(new PPRNLSString("Revision", iMask == "QUERY" ? "Rev" : "Revision"), 0));
			return attributes;
		}
	}

	/// <summary>The query results of the PDM adapter: 42 objects; the object of id "gone" was deleted.</summary>
	public class PdmResultModel : PPRQueryResultModelIF
	{
		public PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iEnvironment, string iType, string iMask) { return null; }

		public PPRQueryObjectsIF getQueryObjects(CATSession iSession, PPRCriteria criteria, int startRange, int endRange) { return null; }

		public int getQueryObjectsCount(CATSession iSession, PPRCriteria criteria) { return 42; }

		/// <summary>
		/// A new PdmObject is created on every call from the parsed uid string.
		/// </summary>
		public PPRObjectModelIF getObject(CATSession iSession, string iPortalUID) { return new PdmObject(PortalUIDServices.convertToUID(iPortalUID)); }
	}

	public class PdmObject : PPRObjectModelIF
	{
		private readonly PortalUID _uid;

		public PdmObject(PortalUID uid) { _uid = uid; }

		public PPRAttributesDefinitionIF getAttributesDefinition(CATSession iSession, string iMask) { return null; }
		public object getObjectAttributeInternalValue(string attributeName) { return null; }
		public object getObjectAttributeValue(string attributeName) { return null; }
		public string getObjectID() { return _uid.ToString(); }
		public PortalUID getPortalUID() { return _uid; }
		public PPRTabRenderingIF getTabRendering(CATSession iSession) { return null; }
		/// <summary>
		/// Only a uid whose id is exactly "gone" is reported invalid.
		/// </summary>
		public bool isObjectValid() { return _uid.getID() != "gone"; }
	}

	/// <summary>The types of the PDM adapter: Part.V5 under Part, Part under Item.</summary>
	public class PdmTypeModel : PPRTypeModelIF
	{
		public string getParentType(string iAdapter, string iType)
		{
			// Moves one step up: Part.V5 becomes Part, and Part becomes Item. Every other type,
			// Item included, gets null, and the type services then fall back to Generic.
			return iType == "Part.V5" ? "Part" : iType == "Part" ? "Item" : null;
		}
	}

	/// <summary>A search widget holding its criteria and a result table.</summary>
	public class SearchWidget : CATDialog, PPRAccessWidgetIF
	{
		public readonly CATTable Results;
		private PPRCriteria _criteria;

		/// <summary>
		/// The result table is created as a child of this dialog and exposed through the readonly
		/// Results field.
		/// </summary>
		public SearchWidget(CATDialog parent, string name) : base(parent, name) { Results = new CATTable(this, "results"); }

		public void setAdapter(string iAdapter) { }
		public void setEnvironment(string iEnvironment) { }
		public void setType(string iType) { }
		/// <summary>
		/// Only the criteria are kept. The adapter, environment and type setters ignore their
		/// values.
		/// </summary>
		public void setCriteria(PPRCriteria iCriteria) { _criteria = iCriteria; }
		public ActionDescription[] getAccessSupportedActions() { return null; }
		public PPRCriteria getCriteria() { return _criteria; }
	}
}
