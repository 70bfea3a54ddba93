/*
 * Tests WSRegisterManager, the registry of adapters kept for each session, in two areas. The first
 * is how an adapter starts, either at once or only after the process named by its InitStep setting
 * runs, and how the started callbacks given to initAdapter are invoked. The second is how session
 * tokens, connection infos, token-based infos and data are registered per adapter and dropped
 * again.
 */
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.services.register;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class RegisterManagerTests
	{
		/// <summary>A dialog waiting for adapters to start.</summary>
		public class Waiting : CATDialog
		{
			/// <summary>
			/// Collects each notification's data followed by ';'; it stays null until the first
			/// call.
			/// </summary>
			public string Started;

			public Waiting(CATDialog parent) : base(parent, "waiting") { }

			/// <summary>
			/// initAdapter receives this method's name as the string "onStarted", so renaming it
			/// breaks the callback.
			/// </summary>
			public void onStarted(CATDialog iSource, CATNotification iNotification, object iData) { Started += iData + ";"; }
		}

		[Fact]
		public void AdaptersStartAtOnceOrThroughTheirLogonCommand()
		{
			using Platform p = new Platform().Adapter("PDM", null, "<Settings><Setting name=\"InitStep\" default=\"PdmLogon\"/></Settings>")
				.Adapter("Files", null, "<Settings><Setting name=\"InitStep\" default=\"auto\"/></Settings>").Adapter("Mail", null, "");
			WSRegisterManager registry = WSRegisterManager.getRegisterManager(p.Session);
			// There is one registry per session: the same session gets the same instance and bob's
			// session gets another.
			Assert.Same(registry, WSRegisterManager.getRegisterManager(p.Session));
			Assert.NotSame(registry, WSRegisterManager.getRegisterManager(new CATSession(p.Env, "bob")));
			Waiting waiting = new Waiting(new CATDialog(new CATDocumentManager(p.Session, "Root"), "panel"));

			// QueryAdapter and Files, whose InitStep is auto, start at once, so initAdapter
			// returns true.
			Assert.True(registry.initAdapter(waiting, "QueryAdapter", waiting, "onStarted"));
			Assert.True(registry.initAdapter(waiting, "Files", waiting, "onStarted"));
			Assert.True(registry.isAdapterStarted("QueryAdapter") && registry.isAdapterStarted("Files"));
			// PDM's InitStep names PdmLogon. The first call stacks that command, which prints to
			// standard output, and returns false; the second call prints nothing, so the command
			// is stacked only once while PDM waits.
			Assert.Equal("Stack command PdmLogon", Platform.Output(() => Assert.False(registry.initAdapter(waiting, "PDM", waiting, "onStarted"))).Trim());
			Assert.Equal("", Platform.Output(() => Assert.False(registry.initAdapter(waiting, "PDM", waiting, "onStarted"))));
			Assert.False(registry.isAdapterStarted("PDM"));

			// Only the process named by InitStep starts the adapter; OtherStep leaves the callback
			// uncalled.
			PPREngineControler.getPPRWSEngine().executeProcess(p.Session, "PDM", "OtherStep", null);
			Assert.Null(waiting.Started);
			PPREngineControler.getPPRWSEngine().executeProcess(p.Session, "PDM", "PdmLogon", null);
			Assert.True(registry.isAdapterStarted("PDM"));
			// Both waiting initAdapter calls are notified, each with the adapter name as data,
			// which gives "PDM;PDM;"; once started, initAdapter returns true.
			Assert.Equal("PDM;PDM;", waiting.Started);
			Assert.True(registry.initAdapter(waiting, "PDM", waiting, "onStarted"));

			// Mail declares no InitStep and raises CATPPRCtrlError, as do null adapter names.
			Assert.Throws<CATPPRCtrlError>(() => registry.initAdapter(waiting, "Mail", waiting, "onStarted"));
			Assert.Throws<CATPPRCtrlError>(() => registry.initAdapter(waiting, null, waiting, "onStarted"));
			Assert.Throws<CATPPRCtrlError>(() => registry.isAdapterStarted(null));
		}

		[Fact]
		public void RegistryKeepsTokensInfosAndDatasOfAdapters()
		{
			using Platform p = new Platform().Adapter("PDM", null, "<Settings><Setting name=\"WebService\" default=\"PdmServices\"/></Settings>");
			WSRegisterManager registry = WSRegisterManager.getRegisterManager(p.Session);
			SessionToken token = new SessionToken();
			registry.registerSessionToken("PDM", token);
			java.util.Hashtable infos = new java.util.Hashtable();
			infos.put("Server", "pdm.local");
			// Connection info stored under the token's session id is what getLogonProxy returns
			// for the adapter.
			infos.put(token.getSessionId(), "proxy");
			registry.registerConnectionInfo("PDM", infos);
			java.util.Hashtable tokenInfos = new java.util.Hashtable();
			tokenInfos.put("Role", "designer");
			registry.registerTokenBasedConnectionInfo(token, tokenInfos);
			registry.register("PDM", "data");

			Assert.Equal((token, "pdm.local", "proxy", "designer", "data"), (registry.getSessionToken("PDM"), registry.getConnectionInfo("PDM", "Server"),
				registry.getLogonProxy("PDM"), registry.getTokenBasedConnectionInfo(token, "Role"), registry.getDatas("PDM")));
			Assert.Equal(new object[] { "PDM" }, WidgetTests.List(registry.getAllAdapters()));
			// Service names come from PDM's WebService setting, then "CATSettingAdapterServices"
			// and "QueryAdapterServices" for those two adapters, and null for the undeclared Mail.
			Assert.Equal(("PdmServices", "CATSettingAdapterServices", "QueryAdapterServices", null), (registry.getWebServiceForAdapter(p.Session, "PDM"),
				registry.getWebServiceForAdapter(p.Session, "CATSetting"), registry.getWebServiceForAdapter("QueryAdapter"), registry.getWebServiceForAdapter(p.Session, "Mail")));

			registry.removeTokenBasedConnectionInfo(token);
			Assert.Null(registry.getTokenBasedConnectionInfo(token, "Role"));
			// unregister drops the token, connection infos and data together.
			registry.unregister("PDM");
			Assert.Equal((null, null, null, (object)null), (registry.getSessionToken("PDM"), registry.getConnectionInfo("PDM", "Server"), registry.getLogonProxy("PDM"), registry.getDatas("PDM")));
		}
	}
}
