/*
 * Tests the storage service for the WEC type by saving objects, restoring them, querying them
 * through bookmarks and the query model, and deleting them. Each test opens its own Platform,
 * which the using declaration disposes at the end of the test. Report builds a filled-in WEC, and
 * Bytes makes content that is the same each time for given arguments, so expected arrays can be
 * rebuilt rather than kept. Several tests set content just above or below
 * WEC.MAX_SIZE_FOR_INTERNAL to check both ways of storing it: with the WEC itself, or in separate
 * documents that the exported XML lists as Content children.
 */
using System.Linq;
using com.quavanex.catjsystem;
using com.quavanex.ENOVIAWEC;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.services.query;
using com.quavanex.PPRNBregistry.wec;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class WECTests
	{
		/// <summary>
		/// Element i is (sbyte)(i * seed), so Bytes(4, 3) gives 0, 3, 6, 9. Two calls with the same
		/// arguments give equal arrays, and the assertions depend on that.
		/// </summary>
		private static sbyte[] Bytes(int size, int seed) { return Enumerable.Range(0, size).Select(i => (sbyte)(i * seed)).ToArray(); }

		/// <summary>
		/// The description holds the characters &lt;, &gt; and &amp;, and the tests assert it comes
		/// back unchanged. The specifications are always 100 bytes, so only resultSize decides
		/// whether the results cross MAX_SIZE_FOR_INTERNAL.
		/// </summary>
		private static WEC Report(CATSession session, string name, int resultSize)
		{
			WEC wec = new WEC("Report");
			wec.setName(name);
			wec.setDescription("Quarter <figures> & notes");
			wec.setMetadata(new[] { "finance", "2024" });
			wec.setSpecifications(session, Bytes(100, 3));
			wec.setResults(session, Bytes(resultSize, 7));
			return wec;
		}

		[Fact]
		public void SavedWecIsRestoredQueriedAndDeleted()
		{
			using Platform p = new Platform();
			// The results are 500 bytes over the internal limit. The returned UID carries adapter
			// "wec", environment "default" and the WEC's own type as its type.
			PortalUID uid = WECServices.saveAndBookmarkWEC(p.Session, Report(p.Session, "Q3", WEC.MAX_SIZE_FOR_INTERNAL + 500));
			Assert.Equal(("wec", "default", "Report"), (uid.getAdapter(), uid.getEnvironment(), uid.getType()));

			WEC restored = WECServices.restoreWEC(p.Session, uid);
			Assert.Equal(("Report", "Q3", "Quarter <figures> & notes"), (restored.getType(), restored.getName(), restored.getDescription()));
			Assert.Equal(new[] { "finance", "2024" }, restored.getMetadata());
			Assert.Equal(Bytes(100, 3), restored.getSpecifications(p.Session));
			Assert.Equal(Bytes(WEC.MAX_SIZE_FOR_INTERNAL + 500, 7), restored.getResults(p.Session));

			// The query model finds the object by the UID's string form. Its "READ" attribute
			// definition is expected to hold exactly 2 attributes.
			PPRObjectModelIF model = PPRQueryServices.getQueryResultModel(p.Session, "wec").getObject(p.Session, uid.ToString());
			Assert.Equal((true, "Q3", "Quarter <figures> & notes"), (model.isObjectValid(), model.getObjectAttributeValue("Name"), model.getObjectAttributeInternalValue("Description")));
			Assert.Equal(2, model.getAttributesDefinition(p.Session, "READ").getAttributeCount());

			// After the delete, restoring returns null and both validity checks fail. The bookmark
			// query with null metadata and null type finds nothing, so deleting also drops the
			// bookmark.
			WECServices.deleteWEC(p.Session, uid);
			Assert.Null(WECServices.restoreWEC(p.Session, uid));
			Assert.False(PPRQueryServices.getQueryResultModel(p.Session, "wec").getObject(p.Session, uid.ToString()).isObjectValid());
			Assert.False(PPRQueryServices.isObjectValid(p.Session, uid));
			Assert.Empty(WECServices.queryWEC(p.Session, null, null, WECServices.SEARCH_AT_LEAST_ONE));
		}

		[Fact]
		public void ExternalContentGoesToItsOwnDocumentsAndLeavesWithTheWec()
		{
			using Platform p = new Platform();
			// The specifications and the results are both one byte over the limit, so two external
			// documents are expected.
			WEC wec = Report(p.Session, "Big", WEC.MAX_SIZE_FOR_INTERNAL + 1);
			wec.setSpecifications(p.Session, Bytes(WEC.MAX_SIZE_FOR_INTERNAL + 1, 5));
			PortalUID uid = WECServices.saveWEC(p.Session, wec);
			// Each Content child of the exported XML holds, as text, the UID of one external
			// document.
			CATXMLNode stored = WEC.exportToXMLDocument(p.Session, wec);
			PortalUID[] external = WidgetTests.List(stored.getChildren()).Cast<CATXMLNode>().Where(n => n.tagIs("Content"))
				.Select(n => PortalUID.getPortalUID(n.getContent())).ToArray();
			Assert.Equal(2, external.Length);
			// The repository loads the external documents directly, which shows they exist on
			// their own before the delete and are gone after it.
			ENOVIAWECPersistency repository = new ENOVIAWECPersistency();
			Assert.All(external, e => Assert.NotNull(repository.loadDoc(p.Session, e)));

			WECServices.deleteWEC(p.Session, uid);
			Assert.All(external, e => Assert.Null(repository.loadDoc(p.Session, e)));
		}

		[Fact]
		public void SmallContentReplacingExternalContentIsStoredWithTheWec()
		{
			using Platform p = new Platform();
			WEC wec = Report(p.Session, "Big", WEC.MAX_SIZE_FOR_INTERNAL + 1);
			wec.setSpecifications(p.Session, Bytes(WEC.MAX_SIZE_FOR_INTERNAL + 1, 5));
			PortalUID before = WECServices.saveWEC(p.Session, wec);

			// Both new contents are far below the limit, yet they replace content that was stored
			// externally.
			wec.setSpecifications(p.Session, Bytes(10, 9));
			wec.setResults(p.Session, Bytes(20, 11));
			WEC restored = WECServices.restoreWEC(p.Session, WECServices.saveWEC(p.Session, wec));
			Assert.Equal(Bytes(10, 9), restored.getSpecifications(p.Session));
			Assert.Equal(Bytes(20, 11), restored.getResults(p.Session));
			// Restoring the first UID still yields its large results, so saving again did not
			// remove content the earlier save refers to.
			Assert.Equal(Bytes(WEC.MAX_SIZE_FOR_INTERNAL + 1, 7), WECServices.restoreWEC(p.Session, before).getResults(p.Session));
		}

		[Fact]
		public void BookmarkedWecsAreFoundByMetadataAndType()
		{
			using Platform p = new Platform();
			// Q3 has metadata "finance" and "2024", Plan has only "finance", and Draft is saved
			// without a bookmark, so no query returns Draft.
			PortalUID q3 = WECServices.saveAndBookmarkWEC(p.Session, Report(p.Session, "Q3", 10));
			WEC plan = new WEC("Plan");
			plan.setMetadata(new[] { "finance" });
			PortalUID budget = WECServices.saveAndBookmarkWEC(p.Session, plan);
			WECServices.saveWEC(p.Session, Report(p.Session, "Draft", 10));

			// With SEARCH_AT_LEAST_ONE, "finance" alone matches both bookmarks. Results come back
			// in the order they were saved.
			Assert.Equal(new[] { q3, budget }, WECServices.queryWEC(p.Session, new[] { "finance", "legal" }, null, WECServices.SEARCH_AT_LEAST_ONE));
			// SEARCH_AT_LEAST_ALL needs both "finance" and "2024", which only Q3 has.
			Assert.Equal(new[] { q3 }, WECServices.queryWEC(p.Session, new[] { "finance", "2024" }, null, WECServices.SEARCH_AT_LEAST_ALL));
			// SEARCH_EXACTLY leaves out Q3, because Q3 has "2024" on top of "finance".
			Assert.Equal(new[] { budget }, WECServices.queryWEC(p.Session, new[] { "finance" }, null, WECServices.SEARCH_EXACTLY));
			Assert.Equal(new[] { budget }, WECServices.queryWEC(p.Session, null, "Plan", WECServices.SEARCH_AT_LEAST_ONE));
			// The metadata and type filters combine: Plan has the type but not "2024", so nothing
			// matches.
			Assert.Empty(WECServices.queryWEC(p.Session, new[] { "2024" }, "Plan", WECServices.SEARCH_AT_LEAST_ONE));
		}

		[Fact]
		public void WecNeedsAType()
		{
			// A null type and an empty type both throw with reason code INVALID_TYPE.
			Assert.Equal(WECException.INVALID_TYPE, Assert.Throws<WECException>(() => new WEC(null)).getReasonCode());
			Assert.Equal(WECException.INVALID_TYPE, Assert.Throws<WECException>(() => new WEC("")).getReasonCode());
		}
	}
}
