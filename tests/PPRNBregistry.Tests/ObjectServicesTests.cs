/*
 * Tests the object services: icons, names, type parents, help URLs, viewer formats, document
 * extensions and adapter lists, plus the result-set kit and the engine controller. Most tests
 * build a Platform with adapter declarations and resource files, then check service results
 * against them. Uid fixes the environment to Env1, so each call varies only the adapter, id and
 * type. Row and Column serve the result-set test: Row makes a rank, date and name row, and Column
 * rewinds the set and joins one column's string values.
 */
using System;
using System.Linq;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.controler.defaultkit;
using com.quavanex.PPRNBregistry.services.adapter;
using com.quavanex.PPRNBregistry.services.document;
using com.quavanex.PPRNBregistry.services.icon;
using com.quavanex.PPRNBregistry.services.implementation;
using com.quavanex.PPRNBregistry.services.naming;
using com.quavanex.PPRNBregistry.services.setting.model;
using com.quavanex.PPRNBregistry.services.type;
using com.quavanex.PPRNBregistry.services.viewer;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class ObjectServicesTests
	{
		private static PortalUID Uid(string adapter, string id, string type) { return PortalUID.getPortalUID(adapter, "Env1", id, type); }

		[Fact]
		public void IconsComeFromTheAdapterModelAndTheInstalledFiles()
		{
			using Platform p = new Platform().Adapter("PDM", null, "<Impl id=\"listicon\" value=\"TRUE\"/>")
				.Adapter("Files", null, "<Impl id=\"IconModel\" value=\"com.quavanex.PPRNBregistry.services.implementation.PPRFileBasedIconModelImpl\"/>")
				.Resource("graphic/icons/small/I_Part.gif", "").Resource("graphic/icons/normal/I_Part.gif", "")
				.Resource("graphic/icons/I_Bolt.gif", "").Resource("graphic/pdf.gif", "");
			SettingsTests.Save(p.Env, "PPRNavigator", "IconsMTSettings",
				"<IconsMTSettings><Icon name=\"pdf.gif\" types=\"pdf\"/><Icon name=\"missing.gif\" types=\"Gear\"/></IconsMTSettings>");

			// PDM has listicon set to TRUE, and the small I_Part.gif is installed, so that file is
			// returned.
			Assert.Equal("icons/small/I_Part.gif", PPRObjectIconServices.getIconName(p.Session, Uid("PDM", "P-1", "Part")));
			// Only icons/I_Bolt.gif is installed, with no small or normal variant, and that path
			// is returned. The uid's string form is accepted too.
			Assert.Equal("icons/I_Bolt.gif", PPRObjectIconServices.getIconName(p.Session, Uid("PDM", "B-1", "Bolt").ToString()));
			// Files uses the file-based icon model. Its settings map Gear to missing.gif, which is
			// not installed, so the default icon comes back.
			Assert.Equal("icons/small/I_PPRDefault.gif", PPRObjectIconServices.getIconName(p.Session, Uid("Files", "G-1", "Gear")));
			Assert.Equal("icons/small/I_PPRDefault.gif", PPRObjectIconServices.getIconName(p.Session, Uid("PDM", "N-1", "Nut")));
			// The settings map type pdf to pdf.gif for Files. Under PDM the same type gives the
			// default icon, while a Document carrying an Extension parameter of pdf reaches
			// pdf.gif.
			Assert.Equal("pdf.gif", PPRObjectIconServices.getIconName(p.Session, Uid("Files", "a.pdf", "pdf")));
			Assert.Equal("icons/small/I_PPRDefault.gif", PPRObjectIconServices.getIconName(p.Session, Uid("PDM", "a.pdf", "pdf")));
			PortalUID document = Uid("PDM", "a.pdf", "Document");
			document.addParameter("Extension", "pdf");
			Assert.Equal("pdf.gif", PPRObjectIconServices.getIconName(p.Session, document));
			// Called directly with size argument 0, the model returns the normal-size file,
			// whereas the service above returned the small one.
			Assert.Equal("icons/normal/I_Part.gif", new PPRObjectIconModelImpl().getIconName(p.Session, Uid("PDM", "P-1", "Part"), 0));
			Assert.Equal((true, false), (PPRObjectIconServices.isListIconSupported(p.Session, "PDM"), PPRObjectIconServices.isListIconSupported(p.Session, "Files")));
			// A null session throws CATPPRAccessError instead of falling back to a default icon.
			Assert.Throws<CATPPRAccessError>(() => PPRObjectIconServices.getIconName(null, Uid("PDM", "P-1", "Part")));
		}

		[Fact]
		public void NamesComeFromTheUidAndTheAdapterCatalog()
		{
			using Platform p = new Platform().Adapter("PDM", "PDMCatalog", "").Resource("msgcatalog/PDMCatalog.CATNls", "Type.Part = \"Part number\";");
			PortalUID named = Uid("PDM", "lib/P-1", "Part");
			named.addParameter("NickName", "Wheel");
			PPRObjectNameModelImpl names = new PPRObjectNameModelImpl();
			// A NickName parameter wins. Otherwise "lib/P-1" gives the part after the slash, an
			// empty id gives the catalog type name, and an id with no slash gives an empty string.
			Assert.Equal(("Wheel", "P-1", "Part number", ""), (names.getObjectName(p.Session, named), names.getObjectName(p.Session, Uid("PDM", "lib/P-1", "Part")),
				names.getObjectName(p.Session, Uid("PDM", "", "Part")), names.getObjectName(p.Session, Uid("PDM", "P-1", "Part"))));
			PortalUID document = Uid("PDM", "docs/D-1", "Document");
			document.addParameter("Extension", "pdf");
			// With an Extension parameter, the name is still the part of the id after the slash,
			// "D-1".
			Assert.Equal("D-1", names.getObjectName(p.Session, document));
			// Type names come from "Type.<type>" keys in the adapter's catalog. Bolt has no such
			// key, so its type string is returned unchanged.
			Assert.Equal(("Part number", "Bolt"), (PPRObjectNameServices.getTypeName(p.Session, Uid("PDM", "x", "Part")), PPRObjectNameServices.getTypeName(p.Session, Uid("PDM", "x", "Bolt"))));
			// A full uid string yields the type name. A bare id such as "P-1" yields null.
			Assert.Equal(("Part number", null), (PPRObjectNameServices.getListIconTooltip(p.Session, Uid("PDM", "x", "Part").ToString()), PPRObjectNameServices.getListIconTooltip(p.Session, "P-1")));
			// "PDM/Env1/Part" resolves to the type's catalog name, while a bare type name gives
			// null.
			Assert.Equal(("Part number", null), (PPRObjectNameServices.getTypeTupleName(p.Session, "PDM/Env1/Part"), PPRObjectNameServices.getTypeTupleName(p.Session, "Part")));
		}

		[Fact]
		public void TypesWalkUpToGenericAndHelpUrlsFollowThem()
		{
			using Platform p = new Platform("CATHelpURL=http://help/doc").Adapter("PDM", null, "<Impl id=\"TypeModel\" value=\"PPRNBregistry.Tests.PdmTypeModel\"/>")
				.Resource("help/uri/pdm.XMLHelp", "<Help Adapter=\"PDM\"><Entry Type=\"Part\" URI=\"pdm/part.htm\"/><Entry Type=\"Generic\" URI=\"/pdm/generic.htm\"/></Help>")
				.Resource("help/uri/all.XMLHelp", "<Help><Entry Type=\"Generic\" URI=\"all.htm\"/><Entry Adapter=\"Files\" Type=\"Doc\" URI=\"files/doc.htm\"/></Help>");
			// Part.V5 goes up one step through PdmTypeModel and keeps its adapter and environment.
			Assert.Equal(new[] { "PDM", "Env1", "Part" }, PPRTypeServices.parentAdapterEnvType("PDM", "Env1", "Part.V5", p.Session));
			// When the model gives no parent, the next step is the adapter's Generic type in a
			// Generic environment. After that comes ALL, and ALL's parent has a null type, which
			// ends the chain.
			Assert.Equal(new[] { "PDM", "Generic", "Generic" }, PPRTypeServices.parentAdapterEnvType("PDM", "Env1", "Item", p.Session));
			Assert.Equal(new[] { "Files", "Generic", "Generic" }, PPRTypeServices.parentAdapterEnvType("Files", "Env1", "Doc", p.Session));
			Assert.Equal(new[] { "ALL", "Generic", "Generic" }, PPRTypeServices.parentAdapterEnvType("PDM", "Generic", "Generic", p.Session));
			Assert.Equal(new[] { "ALL", "Generic", null }, PPRTypeServices.parentAdapterEnvType("ALL", "Generic", "Generic", p.Session));
			// The parent uid keeps the adapter and environment, takes the parent type, and has an
			// empty id.
			Assert.Equal(Uid("PDM", "", "Part"), PPRTypeServices.parentPortalUID(Uid("PDM", "x", "Part.V5"), p.Session));

			PPRTypeBasedHelpURIModelImpl.reset();
			// A URL joins CATHelpURL, the language of the session locale, and the entry URI. As
			// the next two lines show, URIs with and without a leading slash both get exactly one
			// slash.
			string help = "http://help/doc/" + CATCodePageV5Map.getLanguage(p.Session.getLocale());
			// Part.V5 has no entry of its own and takes the Part entry through its parent.
			Assert.Equal(help + "/pdm/part.htm", PPRTypeBasedHelpURIServices.getTypeBasedHelpURL(p.Session, Uid("PDM", "x", "Part.V5")));
			Assert.Equal(help + "/pdm/generic.htm", PPRTypeBasedHelpURIServices.getTypeBasedHelpURL(p.Session, "PDM", "Env1", "Item"));
			// An entry in all.XMLHelp can name an adapter through its Adapter attribute.
			Assert.Equal(help + "/files/doc.htm", PPRTypeBasedHelpURIServices.getTypeBasedHelpURL(p.Session, "Files", "Env1", "Doc"));
			// Files has no Sheet entry and no Generic entry of its own, so the adapterless Generic
			// entry is used.
			Assert.Equal(help + "/all.htm", PPRTypeBasedHelpURIServices.getTypeBasedHelpURL(p.Session, "Files", "Env1", "Sheet"));
			using Platform noHelp = new Platform();
			// Without CATHelpURL the result is an empty string, not null.
			Assert.Equal("", PPRTypeBasedHelpURIServices.getTypeBasedHelpURL(new CATSession(noHelp.Env, "bob"), "PDM", "Env1", "Part"));
		}

		[Fact]
		public void ViewerExtensionsAndFormatsComeFromSettingsAndTheFormatFile()
		{
			using Platform p = new Platform();
			SettingsTests.Save(p.Env, "PPRNavigator", "3DViewerMTSettings", "<ViewerMT><MimeType value=\"CATPart\"/><MimeType value=\"CGR\"/></ViewerMT>");
			Assert.Equal(new object[] { "CATPart", "CGR" }, WidgetTests.List(PPRViewerServices.getListOfSupported3DExtensions(p.Session).elements()));
			Assert.Empty(WidgetTests.List(PPRViewerServices.getListOfSupported2DExtensions(p.Session).elements()));
			Assert.Equal(7, PPRViewerServices.getListOfSupportedOpenExtensions(p.Session).size());
			// Extension checks ignore case, and a null extension is treated as unsupported.
			Assert.Equal((true, false, true, false), (PPRViewerServices.is3DExtension(p.Session, "catpart"), PPRViewerServices.is2DExtension(p.Session, "CATPart"),
				PPRViewerServices.isOpenExtension(p.Session, "pdf"), PPRViewerServices.isOpenExtension(p.Session, null)));

			PortalUID cgr = Uid("Files", "a.cgr", "Document");
			cgr.addParameter("Extension", "cgr");
			Assert.Equal((true, false, false), (PPRViewerServices.isViewerFormatNative(p.Session, "catpart"), PPRViewerServices.isViewerFormatNative(p.Session, "pdf"),
				PPRViewerServices.isViewerFormatNative(p.Session, "step")));
			// The cgr uid is resolved through its Extension parameter, which gives the native
			// flag, the description and the OS.
			Assert.Equal((true, "CATIA graphical representation", "All"), (PPRViewerServices.isViewerFormatNative(p.Session, cgr),
				PPRViewerServices.getViewerFormatInfo(p.Session, cgr), PPRViewerServices.getViewerFormatOS(p.Session, cgr)));
			// With no Extension parameter, the uid is resolved through its type CATPart. step has
			// the OS "All" but a null description.
			Assert.Equal(("Unix", "All", "CATIA V5 part", null), (PPRViewerServices.getViewerFormatOS(p.Session, "model"), PPRViewerServices.getViewerFormatOS(p.Session, "step"),
				PPRViewerServices.getViewerFormatInfo(p.Session, Uid("PDM", "x", "CATPart")), PPRViewerServices.getViewerFormatInfo(p.Session, "step")));
			// Format types are bit flags. A value that combines the 3D and assembly bits still
			// counts as 3D.
			Assert.True(PPRViewerServices.isViewerFormatType3D(PPRViewerServices.FORMAT_TYPE_3D | PPRViewerServices.FORMAT_TYPE_ASM));
		}

		[Fact]
		public void DocumentExtensionsAdapterNamesAndFunctionalities()
		{
			// A name with a leading dot, no dot or a trailing dot gives an empty extension.
			Assert.Equal(new[] { "CATPart", "pdf.3", "gz", "", "", "" }, new[] { "wheel.CATPart", "report.pdf.3", "a.tar.gz", ".profile", "notes", "file." }
				.Select(PPRDocumentServices.getDocumentExtension));
			using Platform p = new Platform().Adapter("PDM", "PDMCatalog", "<Impl id=\"Export\" value=\"TRUE\"/><Impl id=\"Import\" value=\"FALSE\"/>")
				.Resource("msgcatalog/PDMCatalog.CATNls", "Adapter = \"Product data\";\nWidget.SimpleSearch = \"Find parts\";");
			// The list holds PDM, QueryAdapter and wec, and their names come back in that order in
			// the next assertion.
			Assert.Equal(new object[] { "PDM", "QueryAdapter", "wec" }, WidgetTests.List(PPRAdapterServices.getAdapterList(p.Session)));
			com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF names = PPRAdapterServices.getAdapterNLSList(p.Session);
			Assert.Equal(new[] { "Product data", "Saved queries", "Web entities" }, Enumerable.Range(0, names.getNameCount()).Select(i => names.getNLSName(p.Session, i)));
			// Widget names come from "Widget.<name>" keys in the adapter catalog, and a widget
			// without a key comes back as its own name. Files has no catalog, so its display name
			// is its ID.
			Assert.Equal(("PDMCatalog", "Find parts", "Files", "QuickSearch"), (PPRAdapterServices.getMessageCatalogNameForAdapter(p.Session, "PDM"),
				PPRAdapterServices.getWidgetNLSNameForAdapter(p.Session, "PDM", "SimpleSearch"), PPRAdapterServices.getAdapterName(p.Session, "Files").getNLSName(p.Session),
				PPRAdapterServices.getWidgetNLSNameForAdapter(p.Session, "PDM", "QuickSearch")));
			// Functions marked TRUE are supported. Functions marked FALSE or not listed at all
			// read as unsupported.
			Assert.Equal((true, false, false), (PPRAdapterModelSetting.isFonctionalitySupported(p.Session, "PDM", "Export"),
				PPRAdapterModelSetting.isFonctionalitySupported(p.Session, "PDM", "Import"), PPRAdapterModelSetting.isFonctionalitySupported(p.Session, "PDM", "Print")));
		}

		/// <summary>
		/// day is multiplied by the milliseconds in a day. The rows below therefore carry day 30
		/// for beta, 10 for Alpha and 20 for gamma.
		/// </summary>
		private static object[] Row(int rank, long day, string name) { return new object[] { new java.lang.Integer(rank), new java.util.Date(day * 86400000L), name }; }

		private static string Column(DefaultWSResultSet rows, int column)
		{
			System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
			// Rewinds the cursor first, because earlier fetch calls and sorts may have moved it.
			rows.resetPosition();
			while (rows.next()) values.Add(rows.getStringValue(column));
			return string.Join(",", values);
		}

		[Fact]
		public void ResultSetKitNavigatesLabelsAndSorts()
		{
			DefaultWSResultSet rows = new DefaultWSResultSet();
			rows.addRow(Row(2, 30, "beta"));
			rows.addRow(Row(10, 10, "Alpha"));
			rows.addRow(Row(1, 20, "gamma"));
			// hidden is assigned to column 0 and name to column 2, while column 1 gets no
			// definition, so its lookup returns null.
			DefaultWSColumnDef hidden = new DefaultWSColumnDef(1);
			hidden.setName("Hidden_Id");
			DefaultWSColumnDef name = new DefaultWSColumnDef(0);
			name.setName("Name");
			// Labels drop the parenthesised type suffix ("Rank(int)" becomes Rank). getColumnIndex
			// matches only the full header, so "Name" gives -1.
			DefaultWSMetaData meta = new DefaultWSMetaData(new[] { "Rank(int)", "Day", "Name(string)" });
			meta.setColumnDefinition(0, hidden);
			meta.setColumnDefinition(2, name);
			DefaultWSDatasResultSet data = new DefaultWSDatasResultSet("Parts", meta, rows);

			// fetch is zero-based: fetch(1) lands on Alpha, whose rank is 10. A column index past
			// the end gives an empty string and a null value.
			Assert.Equal((3, true, "10", "", null), (rows.getRowCount(), rows.fetch(1), rows.getStringValue(0), rows.getStringValue(7), rows.getValue(7)));
			// With three rows, index 3 lies past the end and fetch returns false.
			Assert.False(rows.fetch(3));
			Assert.Equal(("Rank", "Day", 2, -1, 3), (meta.getColumnLabel(0), meta.getColumnLabel(1), meta.getColumnIndex("Name(string)"), meta.getColumnIndex("Name"), meta.getColumnCount()));
			Assert.Equal((false, true), (meta.getColumnDefinition(0).isVisible(), meta.getColumnDefinition(2).isVisible()));
			Assert.Null(meta.getColumnDefinition(1));

			// Sorting through the data set reorders the same rows object that Column reads.
			data.sort(0, true);
			// Rank sorts as a number (1, 2, 10) rather than as text.
			Assert.Equal("1,2,10", Column(rows, 0));
			rows.sort(0, false);
			Assert.Equal("10,2,1", Column(rows, 0));
			rows.sort(1, true);
			// Sorting by the date column orders the rows Alpha (day 10), gamma (20), beta (30).
			Assert.Equal("Alpha,gamma,beta", Column(rows, 2));
			rows.sort(2, true);
			Assert.Equal("Alpha,beta,gamma", Column(rows, 2));
			rows.sort(2, false);
			Assert.Equal("gamma,beta,Alpha", Column(rows, 2));
		}

		[Fact]
		public void EngineControllerGivesOneEngineOfEachKind()
		{
			using Platform p = new Platform();
			// Repeated calls return the same engine instance, and the same holds for the WS engine
			// below.
			Assert.Same(PPREngineControler.getPPREngine(), PPREngineControler.getPPREngine());
			Assert.IsType<com.quavanex.PPRGenericWS.controler.PPRWSEngine>(PPREngineControler.getPPRWSEngine());
			Assert.Same(PPREngineControler.getPPRWSEngine(), PPREngineControler.getPPRWSEngine());

			// Notifications compare by step name, and passing a null dialog is equal to passing
			// none.
			Assert.Equal(new PPRProcessStepNotification("Logon"), new PPRProcessStepNotification(null, "Logon"));
			Assert.NotEqual(new PPRProcessStepNotification("Logon"), new PPRProcessStepNotification("Logout"));
			Assert.Equal(new PPRProcessStepNotification(), new PPRProcessStepNotification((com.quavanex.catjdialog.CATDialog)null));
			Assert.NotEqual(new PPRProcessStepNotification(), new PPRProcessStepNotification("Logon"));
		}
	}
}
