/*
 * Runs the query side of the registry against a new Platform in each test, whose temporary
 * install, settings folder and database go away when its using scope ends. The tests cover several
 * areas: saved queries and saved selections kept in the persistency database, the QueryAdapter
 * result model that shows them as objects, query settings groups and setting queries resolved from
 * portal UIDs, the PPRQueryServices helpers, and the filter editor support. Server reaches both
 * persistency managers through the environment's CATPPRPersistencyQuery server, and Names flattens
 * a Vector of either saved kind into names for comparison.
 */
using System;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.PPRNBregistry.services.persistency.selectunder;
using com.quavanex.PPRNBregistry.services.query;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class QueryTests
	{
		/// <summary>
		/// Inner XML of the PDM adapter declaration, passed to Platform.Adapter. It names the
		/// criteria and result model classes by type name, sets three switches and declares three
		/// access widgets, and only AdvancedSearch carries a type. The QueryListSettings defaults
		/// built from it list SimpleSearch and AdvancedSearch but not QuickSearch.
		/// </summary>
		internal const string PDM = "<Impl id=\"CriteriaModel\" value=\"PPRNBregistry.Tests.PdmCriteriaModel\"/>"
			+ "<Impl id=\"QueryResultModel\" value=\"PPRNBregistry.Tests.PdmResultModel\"/>"
			+ "<Impl id=\"delobjcheck\" value=\"true\"/><Impl id=\"QueryCount\" value=\"TRUE\"/><Impl id=\"CaseSensitive\" value=\"TRUE\"/>"
			+ "<AccessWidget id=\"SimpleSearch\" command=\"PdmSearch\"/><AccessWidget id=\"AdvancedSearch\" command=\"PdmAdvanced\" type=\"Part\"/>"
			+ "<AccessWidget id=\"QuickSearch\" command=\"PdmQuick\"/>";

		/// <summary>
		/// Parses criteria XML through a java StringReader; a malformed string makes readCriteria
		/// raise while the static fields are set up, before any test runs.
		/// </summary>
		internal static PPRCriteria Criteria(string xml) { return PPRCriteria.readCriteria(new java.io.StringReader(xml)); }

		/// <summary>
		/// Criteria with searchType 2, two contexts and two conditions joined by OR; the &amp;gt;
		/// escape gives operator "&gt;". The attribute test expects it shown as "[Part name = A*]
		/// OR [Rev &gt; B] in Bikes;Cars".
		/// </summary>
		internal static readonly PPRCriteria NAME = Criteria("<Criteria searchType=\"2\" adapter=\"PDM\" environment=\"Env1\" type=\"Part\" multiOperator=\"OR\">"
			+ "<Context rootLabel=\"Bikes\"/><Context rootLabel=\"Cars\"/><Condition attribute=\"Name\" operator=\"=\" operand=\"A*\"/>"
			+ "<Condition attribute=\"Revision\" operator=\"&gt;\" operand=\"B\"/></Criteria>");

		/// <summary>
		/// Criteria with searchType 1 holding only a search string; the list and count filters by
		/// search type tell it apart from NAME.
		/// </summary>
		internal static readonly PPRCriteria QUICK = Criteria("<Criteria searchType=\"1\" adapter=\"PDM\" environment=\"Env1\" type=\"Document\" searchString=\"bolt\"/>");

		/// <summary>
		/// The cast raises InvalidCastException if the server registered under that name is of
		/// another type.
		/// </summary>
		private static PPRPersistencyQueryServer Server(Platform p) { return (PPRPersistencyQueryServer)CATServerManager.getServer(p.Env, "CATPPRPersistencyQuery"); }

		private static string[] Names(java.util.Vector queries)
		{
			// Anything that isn't a PPRPersistencyQuery is cast to PPRPersistencySelectUnder, so
			// the Vector can mix both kinds but no third one; element order is kept.
			return WidgetTests.List(queries.elements()).Select(q => q is PPRPersistencyQuery query ? query.getQueryName() : ((PPRPersistencySelectUnder)q).getSelectionName()).ToArray();
		}

		[Fact]
		public void SavedQueriesAreListedCountedUpdatedAndDeleted()
		{
			using Platform p = new Platform();
			// The database file lives under this Platform's own root, so lists start empty.
			PPRPersistencyQueryManager manager = Server(p).getPersistencyQueryManager();
			PPRPersistencyQuery beta = new PPRPersistencyQuery(p.Session, "PDM", "Beta parts", NAME, false);
			PPRPersistencyQuery alpha = new PPRPersistencyQuery(p.Session, "PDM", "alpha documents", QUICK, true);
			manager.store(beta);
			manager.store(alpha);
			// Stored under bob's session, this query must not appear in alice's lists, which is
			// why the lists below hold two names and not three.
			manager.store(new PPRPersistencyQuery(new CATSession(p.Env, "bob"), "PDM", "bob's parts", NAME, false));

			java.util.Vector all = manager.getPersistencyQueryListFor(p.Session);
			// The list comes back sorted by name without regard to case: "alpha documents" comes
			// before "Beta parts" although an ordinal sort would put 'B' first.
			Assert.Equal(new[] { "alpha documents", "Beta parts" }, Names(all));
			Assert.Equal(("PDM", QUICK, "alice"), (((PPRPersistencyQuery)all.elementAt(0)).getAdapterId(), ((PPRPersistencyQuery)all.elementAt(0)).getCriteria(), ((PPRPersistencyQuery)all.elementAt(0)).getUserName()));
			// With the extra true flag the entries come back without criteria, while the plain
			// list just above carries the full criteria.
			Assert.Null(((PPRPersistencyQuery)manager.getPersistencyQueryListFor(p.Session, true).elementAt(0)).getCriteria());
			// Filtering by adapter and searchType 2 keeps only the query built on NAME; searchType
			// 1 counts only alpha, and an adapter with no stored query counts 0.
			Assert.Equal(new[] { "Beta parts" }, Names(manager.getPersistencyQueryListFor(p.Session, "PDM", 2)));
			Assert.Equal((1, 0), (manager.getPersistencyQueryCountFor(p.Session, "PDM", 1), manager.getPersistencyQueryCountFor(p.Session, "Files", 1)));

			beta.setQueryName("Gamma parts");
			// update rewrites the stored row under the same id; reading it back shows the new
			// name, the unchanged criteria and SAVED status.
			manager.update(beta);
			PPRPersistencyQuery gamma = manager.getPersistencyQuery(p.Session, beta.getId());
			Assert.Equal(("Gamma parts", NAME, PPRPersistencyQuery.SAVED), (gamma.getQueryName(), gamma.getCriteria(), gamma.getSaveStatus()));

			// Deleting by object sets the object's status to TO_IGNORE; deleting by id is the
			// other overload, and afterwards a lookup of that id returns null instead of raising.
			manager.delete(alpha);
			Assert.Equal(PPRPersistencyQuery.TO_IGNORE, alpha.getSaveStatus());
			manager.delete(beta.getId());
			Assert.Equal(0, manager.getPersistencyQueryListFor(p.Session).size());
			Assert.Null(manager.getPersistencyQuery(p.Session, beta.getId()));
		}

		[Fact]
		public void SavedSelectionsAreListedCountedUpdatedAndDeleted()
		{
			using Platform p = new Platform();
			// Selections follow the same store, list, count, update and delete rules as saved
			// queries, through their own manager.
			PPRPersistencySelectUnderManager manager = Server(p).getPersistencySelectUnderManager();
			PPRPersistencySelectUnder bikes = new PPRPersistencySelectUnder(p.Session, "PDM", "bikes", NAME, false);
			PPRPersistencySelectUnder axles = new PPRPersistencySelectUnder(p.Session, "PDM", "Axles", QUICK, false);
			manager.store(bikes);
			manager.store(axles);

			// The same case-insensitive ordering puts "Axles" before "bikes".
			Assert.Equal(new[] { "Axles", "bikes" }, Names(manager.getPersistencySelectUnderListFor(p.Session)));
			// After sorting, index 1 is bikes, and the lite flag drops its criteria.
			Assert.Null(((PPRPersistencySelectUnder)manager.getPersistencySelectUnderListFor(p.Session, true).elementAt(1)).getCriteria());
			Assert.Equal(new[] { "bikes" }, Names(manager.getPersistencySelectUnderListFor(p.Session, "PDM", 2)));
			Assert.Equal(1, manager.getPersistencySelectUnderCountFor(p.Session, "PDM", 1));
			bikes.setSelectionName("cars");
			manager.update(bikes);
			// The renamed selection keeps NAME as its criteria after the round trip through the
			// database.
			Assert.Equal(("cars", NAME), (manager.getPersistencySelectUnder(p.Session, bikes.getId()).getSelectionName(), manager.getPersistencySelectUnder(p.Session, bikes.getId()).getCriteria()));
			manager.delete(axles);
			manager.delete(bikes.getId());
			// After one delete by object and one by id, nothing of searchType 2 is left.
			Assert.Equal(0, manager.getPersistencySelectUnderCountFor(p.Session, "PDM", 2));
		}

		[Fact]
		public void WithoutUsableConnectionEveryCallRaises()
		{
			// This folder is never created, so the database can't be opened. The line is written
			// after Platform's default PPRPersistencyConnection line, and the expected message
			// shows that this later value wins.
			string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pprnb-" + Guid.NewGuid().ToString("N"), "queries.db");
			using Platform p = new Platform("PPRPersistencyConnection=" + missing);
			PPRPersistencyQueryManager queries = Server(p).getPersistencyQueryManager();
			PPRPersistencySelectUnderManager selections = Server(p).getPersistencySelectUnderManager();
			PPRPersistencyQuery query = new PPRPersistencyQuery(p.Session, "PDM", "parts", NAME, false);
			// Reads, writes and deletes on both managers each raise CATPPRAccessError, and every
			// message names the unusable path.
			foreach (Action call in new Action[] { () => queries.store(query), () => queries.getPersistencyQueryListFor(p.Session),
				() => queries.getPersistencyQueryCountFor(p.Session, "PDM", 2), () => queries.delete("x"), () => queries.getPersistencyQuery(p.Session, "x"),
				() => selections.getPersistencySelectUnderListFor(p.Session), () => selections.delete("x") })
				Assert.Equal("The saved queries database " + missing + " can't be used.", Assert.Throws<CATPPRAccessError>(call).getMessage());
			// The QueryAdapter result model does not raise for the same query UID. It returns an
			// object whose name is null and leaves the error in the session's volatile properties
			// under the query's id.
			PPRObjectModelIF stored = PPRQueryServices.getQueryResultModel(p.Session, "QueryAdapter").getObject(p.Session, query.getPortalUid().ToString());
			Assert.Null(stored.getObjectAttributeValue("AttrName"));
			Assert.IsType<CATPPRAccessError>(p.Session.getVolatileProperty("PPRObjectPersistenciesModel.Object." + query.getId()));
		}

		[Fact]
		public void QueryObjectsAnswerTheirAttributes()
		{
			using Platform p = new Platform().Adapter("PDM", "PDMCatalog", PDM).Resource("msgcatalog/PDMCatalog.CATNls", "Adapter = \"Product data\";");
			// The PDM declaration names PDMCatalog as its message catalog, and that catalog's
			// Adapter entry gives the Source text "Product data".
			PPRPersistencyQuery query = new PPRPersistencyQuery(p.Session, "PDM", "Bike parts", NAME, false);
			PPRPersistencySelectUnder selection = new PPRPersistencySelectUnder(p.Session, "PDM", "Bolts", QUICK, false);
			Server(p).getPersistencyQueryManager().store(query);
			Server(p).getPersistencySelectUnderManager().store(selection);
			PPRQueryResultModelIF results = PPRQueryServices.getQueryResultModel(p.Session, "QueryAdapter");

			// Attribute definitions exist only for the SELECTPERSIST type: five attributes in the
			// order shown, while the Part type gives null.
			PPRAttributesDefinitionIF attributes = results.getAttributesDefinition(p.Session, "PersistQuery", "SELECTPERSIST", "READ");
			Assert.Equal(new[] { "Name", "Source", "Environment", "Type", "Criteria" },
				Enumerable.Range(0, attributes.getAttributeCount()).Select(i => attributes.getAttributeName(i).getNLSName(p.Session)));
			Assert.Null(results.getAttributesDefinition(p.Session, "PersistQuery", "Part", "READ"));
			// A plain PDM object UID is not a saved query, so the query adapter returns null for
			// it.
			Assert.Null(results.getObject(p.Session, PortalUID.getPortalUID("PDM", "Env1", "1", "Part").ToString()));

			PPRObjectModelIF queryObject = results.getObject(p.Session, query.getPortalUid().ToString());
			// Displayed values go through NLS: the adapter's catalog name, the environment and
			// type names, and the criteria with attribute names in place of ids and each condition
			// in brackets.
			Assert.Equal(new object[] { "Bike parts", "Product data", "Engineering", "Part number", "[Part name = A*] OR [Rev > B] in Bikes;Cars" },
				new[] { "AttrName", "AttrSource", "AttrEnv", "AttrType", "AttrValue" }.Select(queryObject.getObjectAttributeValue));
			Assert.Equal(5, queryObject.getAttributesDefinition(p.Session, "READ").getAttributeCount());
			PPRObjectModelIF selectionObject = results.getObject(p.Session, selection.getPortalUid().ToString());
			// Internal values skip NLS, so the type stays "Document" and the value is QUICK's raw
			// search string.
			Assert.Equal(new object[] { "Bolts", "Document", "bolt" }, new[] { "AttrName", "AttrType", "AttrValue" }.Select(selectionObject.getObjectAttributeInternalValue));

			// A PPRAccess_Query catalog changes the patterns: "{0} {1} {2}" joins a condition's
			// parts and "{1}: {0}" puts the contexts first. Read through a new session for bob,
			// the value loses its brackets and its " in " joiner.
			p.Resource("msgcatalog/PPRAccess_Query.CATNls", "CdtnValue = \"{0} {1} {2}\";\nCritCtxtValue = \"{1}: {0}\";");
			CATSession bob = new CATSession(p.Env, "bob");
			Assert.Equal("Bikes;Cars: Part name = A* OR Rev > B", results.getObject(bob, query.getPortalUid().ToString()).getObjectAttributeValue("AttrValue"));
		}

		[Fact]
		public void QuerySettingsLoadSaveAndDefaultFromAdapters()
		{
			using Platform p = new Platform().Adapter("PDM", null, PDM).Adapter("Files", null, "<AccessWidget id=\"Properties\"/>");
			// With nothing saved, QuerySettings still yields seven entries, the first tagged
			// "RemoteFile SimpleQuery" with dialog RemoteFileSimpleQuery.
			PPRSettingQueryGroup old = PPRSettingQueryGroup.loadQueryGroup(p.Session, "QuerySettings");
			PPRSettingQuery first = (PPRSettingQuery)old.getQueries().elementAt(0);
			Assert.Equal((7, "RemoteFile SimpleQuery", "RemoteFileSimpleQuery"), (old.getQueries().size(), first.getTag(), first.getXmlDlg()));

			// With nothing saved, QueryListSettings is built from the declared adapters' access
			// widgets. Only PDM's SimpleSearch and AdvancedSearch appear, not QuickSearch nor the
			// Properties widget of Files.
			PPRSettingQueryGroup defaults = PPRSettingQueryGroup.loadQueryGroup(p.Session, "QueryListSettings");
			Assert.Equal(new[] { "PDM SimpleSearch SimpleSearch", "PDM AdvancedSearch AdvancedSearch" },
				WidgetTests.List(defaults.getQueries().elements()).Cast<PPRSettingQuery>().Select(q => q.getTag() + " " + q.getWidget()));

			PPRSettingQuery mine = new PPRSettingQuery();
			mine.setTag("My parts");
			mine.setAdapter("PDM");
			mine.setWidget("AdvancedSearch");
			java.util.Vector queries = defaults.getQueries();
			// The Vector from getQueries is extended in place and handed back whole to
			// saveQueryGroup.
			queries.addElement(mine);
			PPRSettingQueryGroup.saveQueryGroup(p.Session, queries, "QueryListSettings");
			// Loading through a new session reads the saved list instead of the defaults. The
			// added entry keeps its tag, adapter and widget and reports query type 2.
			PPRSettingQueryGroup loaded = PPRSettingQueryGroup.loadQueryGroup(new CATSession(p.Env, "alice"), "QueryListSettings");
			PPRSettingQuery last = (PPRSettingQuery)loaded.getQueries().elementAt(2);
			Assert.Equal((3, "My parts", "PDM", "AdvancedSearch", 2), (loaded.getQueries().size(), last.getTag(), last.getAdapter(), last.getWidget(), last.getQueryType()));
			// Lookup by portal UID returns the very instance held in the group, not a copy.
			Assert.Same(last, loaded.getSettingQuery(last.getPortalUid()));

			// A saved Query with a Tag but no adapter makes the next load raise CATPPRAccessError.
			SettingsTests.Save(p.Env, "PPRNavigator", "QueryListSettings", "<Queries><Query Tag=\"no adapter\"/></Queries>");
			Assert.Throws<CATPPRAccessError>(() => PPRSettingQueryGroup.loadQueryGroup(new CATSession(p.Env, "alice"), "QueryListSettings"));
		}

		[Fact]
		public void SettingQueriesResolveFromTheirUids()
		{
			using Platform p = new Platform().Adapter("PDM", null, PDM);
			PPRPersistencyQuery stored = new PPRPersistencyQuery(p.Session, "PDM", "Bike parts", NAME, false);
			Server(p).getPersistencyQueryManager().store(stored);
			// Four UID shapes are covered: a CATSetting dialog query, a CATSetting admin query
			// keyed "6#PDM", the stored query's own UID, and a QueryAdapter FindIn UID whose
			// object part is a PDM folder UID. Each resolves to a setting query whose UID,
			// parameters included, equals the one asked for.
			PortalUID dialog = PortalUID.getPortalUID("CATSetting", "PPRNavigator", "ENOVIAvpm AdvancedQuery", "QUERYXMLDlg");
			PortalUID admin = PortalUID.getPortalUID("CATSetting", "PPRNavigator", "6#PDM", "QUERYAdmin");
			admin.addParameter("Nickname", "PDM search");
			PortalUID findIn = PortalUID.getPortalUID("QueryAdapter", "FindIn", PortalUID.getPortalUID("PDM", "Env1", "F-1", "Folder").ToString(), "QUERYFindIn");
			findIn.addParameter("Nickname", "In folder F-1");
			findIn.addParameter("QueryType", "2");

			foreach (PortalUID uid in new[] { dialog, admin, stored.getPortalUid(), findIn })
				Assert.Equal(uid, PPRSettingQuery.getSettingQuery(p.Session, uid).getPortalUid());
			// The dialog UID resolves to an ADMIN_SETTING entry whose XML dialog is
			// VPMIntermediateQuery.
			Assert.Equal(("VPMIntermediateQuery", PPRSettingQuery.ADMIN_SETTING), (PPRSettingQuery.getSettingQuery(p.Session, dialog).getXmlDlg(), PPRSettingQuery.getSettingQuery(p.Session, dialog).getSettingQueryType()));
			Assert.Equal(("SimpleSearch", "PPRSimpleIdCardQuery"), (PPRSettingQuery.getSettingQuery(p.Session, admin).getWidget(), PPRSettingQuery.getSettingQuery(p.Session, admin).getLazyQueryXmlDlg()));
			Assert.Equal((PPRSettingQuery.USER_PERSIST, 2), (PPRSettingQuery.getSettingQuery(p.Session, stored.getPortalUid()).getSettingQueryType(), PPRSettingQuery.getSettingQuery(p.Session, stored.getPortalUid()).getQueryType()));
			// For the FindIn UID, the expected query type 2 is the value of its QueryType
			// parameter.
			Assert.Equal((PPRSettingQuery.USER_FIND_IN, 2), (PPRSettingQuery.getSettingQuery(p.Session, findIn).getSettingQueryType(), PPRSettingQuery.getSettingQuery(p.Session, findIn).getQueryType()));
			// A QueryAdapter UID of an unrecognised type resolves to null rather than raising.
			Assert.Null(PPRSettingQuery.getSettingQuery(p.Session, PortalUID.getPortalUID("QueryAdapter", "x", "y", "QUERYOther")));
		}

		[Fact]
		public void QueryServicesGiveCriteriaValidityAndCounts()
		{
			using Platform p = new Platform("SearchResultsOpenness=true").Adapter("PDM", null, PDM).Adapter("Files", null, "");
			PPRPersistencyQuery stored = new PPRPersistencyQuery(p.Session, "PDM", "Bike parts", NAME, false);
			Server(p).getPersistencyQueryManager().store(stored);
			PortalUID admin = PortalUID.getPortalUID("CATSetting", "PPRNavigator", "6#PDM", "QUERYAdmin");

			// Setting and stored-query UIDs have search criteria; a plain PDM object UID does not.
			Assert.Equal((true, true, false), (PPRQueryServices.hasSearchCriteria(p.Session, admin), PPRQueryServices.hasSearchCriteria(p.Session, stored.getPortalUid()),
				PPRQueryServices.hasSearchCriteria(p.Session, PortalUID.getPortalUID("PDM", "Env1", "1", "Part"))));
			// For the admin UID, the criteria carry searchType 6 and adapter PDM, matching its
			// "6#PDM" key, and caseSensitive true, matching the CaseSensitive switch in the PDM
			// declaration.
			Assert.Equal(Criteria("<Criteria searchType=\"6\" adapter=\"PDM\" caseSensitive=\"true\"/>"), PPRQueryServices.getSearchCriteria(p.Session, admin));
			Assert.Equal(NAME, PPRQueryServices.getSearchCriteria(p.Session, stored.getPortalUid()));

			// PDM answers validity per object id, invalid for "gone" and valid for "here". Files
			// declares nothing, and its objects count as valid even for "gone".
			Assert.False(PPRQueryServices.isObjectValid(p.Session, PortalUID.getPortalUID("PDM", "Env1", "gone", "Part")));
			Assert.True(PPRQueryServices.isObjectValid(p.Session, PortalUID.getPortalUID("PDM", "Env1", "here", "Part")));
			Assert.True(PPRQueryServices.isObjectValid(p.Session, PortalUID.getPortalUID("Files", "Env1", "gone", "File")));
			// Counting NAME through PDM gives 42; Files, which declares nothing, gives -1.
			Assert.Equal((42, -1), (PPRQueryServices.getQueryObjectsCount(p.Session, NAME), PPRQueryServices.getQueryObjectsCount(p.Session, Criteria("<Criteria searchType=\"1\" adapter=\"Files\"/>"))));
			// Openness is read from the SearchResultsOpenness line given to the Platform.
			Assert.True(PPRQueryServices.isOpennessEnabled(p.Session));

			// An adapter without a CriteriaModel raises, and the message names the adapter.
			CATPPRAccessError error = Assert.Throws<CATPPRAccessError>(() => PPRQueryServices.getCriteriaModel(p.Session, "Files"));
			Assert.Equal("Adapter Files declares no CriteriaModel.", error.getMessage());
		}

		[Fact]
		public void FilterEditorFindsTheCriteriaOfItsAccessWidget()
		{
			using Platform p = new Platform();
			SearchWidget search = new SearchWidget(new CATDocumentManager(p.Session, "Root"), "search");
			search.setCriteria(NAME);
			// The editor is a dialog created under the search widget's Results, and
			// getCurrentCriteria finds the widget's criteria instance from it.
			CATDialog editor = new CATDialog(search.Results, "filterEditor");
			Assert.Same(NAME, PPRSearchResultsAdvFilterEditorSupport.getCurrentCriteria(editor));
			Assert.Null(PPRSearchResultsAdvFilterEditorSupport.getCurrentFilterValue(editor));
			// The filter value is stored so that another dialog under the same Results reads it
			// back.
			PPRSearchResultsAdvFilterEditorSupport.setFilterValue(editor, "Name = A*");
			Assert.Equal("Name = A*", PPRSearchResultsAdvFilterEditorSupport.getCurrentFilterValue(new CATDialog(search.Results, "other")));
			// A table with no search widget above it has no criteria, so the result is null.
			Assert.Null(PPRSearchResultsAdvFilterEditorSupport.getCurrentCriteria(new CATTable(new CATDocumentManager(p.Session, "Page"), "alone")));
		}
	}
}
