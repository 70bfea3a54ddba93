using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
namespace com.quavanex.PPRNBregistry.services.adapter
{

	/// <summary>
	/// Adapters setting group handler
	/// </summary>
	public class PPRSettingAdapterGroup
	{

		/// <summary>
		/// Starts with an empty adapter list. createEmptyGroup uses this.
		/// </summary>
		private PPRSettingAdapterGroup() : this(null)
		{
		}

		private PPRSettingAdapterGroup(CATXMLNode node)
		{
			adapters = new java.util.Vector();

			// Keeps Adapter children with a non-empty Name, in document order. Unlike addAdapter,
			// it does not filter duplicates.
			if (node != null)
			{
				java.util.Enumeration children = node.getChildren();
				while (children.hasMoreElements())
				{
					CATXMLNode adapter = (CATXMLNode)children.nextElement();
					if (adapter.tagIs("Adapter"))
					{
						System.String adapterName = adapter.getAttributeValue("Name");
						if (adapterName != null && StringImpl.length(adapterName) > 0)
							adapters.addElement(adapterName);
					}
				}
			}
		}

		/// <summary>
		/// Inverse of the node constructor: one Adapter element with a Name attribute per entry, in
		/// list order, so a save and load keeps the order.
		/// </summary>
		private CATXMLNode getAsXML()
		{
			CATXMLNode result = new CATXMLNode("Adapters");

			java.util.Enumeration adapterList = adapters.elements();
			while (adapterList.hasMoreElements())
			{
				System.String adapterName = (System.String)adapterList.nextElement();

				CATXMLNode adapter = new CATXMLNode("Adapter");
				adapter.setAttr("Name", adapterName);

				result.addChild(adapter);
			}

			return result;
		}

		/// <summary>
		/// Load the adapters settings for a client
		/// </summary>
		/// <param name="settings">reference to Settings</param>
		/// <returns>the adapters setting</returns>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static PPRSettingAdapterGroup loadAdapterGroup(CATSetting settings)
		{
			PPRSettingAdapterGroup result = null;
			CATXMLNode groupNode = null;

			try
			{
				sbyte[] settingBytes = settings.getXML(SETTING_REPO_NAME, SETTING_NAME, null);
				// Nothing stored yields an empty group rather than null. Parse failures are
				// rethrown as "load_adapters_setting_error".
				if (settingBytes != null)
				{
					java.io.ByteArrayInputStream inputStream = new java.io.ByteArrayInputStream(settingBytes);
					java.io.Reader reader = new java.io.InputStreamReader(inputStream, "UTF8");

					groupNode = CATXMLNode.createNode(reader);
					result = new PPRSettingAdapterGroup(groupNode);
				}
				else
					result = createEmptyGroup();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable exceptions;
				CATPPRAccessError sessionException;

				exceptions = ThrowableWrapper.wrapThrowable(e);
				sessionException = new CATPPRAccessError(exceptions, COMPONENT_NAME, "load_adapters_setting_error");

				throw sessionException;
			}

			return result;
		}

		/// <summary>
		/// Create a new empty adapters setting group
		/// </summary>
		/// <returns>new empty group</returns>
		public static PPRSettingAdapterGroup createEmptyGroup()
		{
			return new PPRSettingAdapterGroup();
		}

		/// <summary>
		/// save the adapters settings for a client
		/// </summary>
		/// <param name="settings">reference to Settings</param>
		/// <param name="doSave">internal flag to know if we must save the setting on file</param>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public virtual void saveAdapterGroup(CATSetting settings, bool doSave)
		{
			java.io.ByteArrayOutputStream outputStream = new java.io.ByteArrayOutputStream();
			java.io.Writer writer = new java.io.OutputStreamWriter(outputStream, "UTF8");

			sbyte[] adapterBytes = null;

			try
			{
				writer.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				CATXMLNode adaptersNode = getAsXML();
				adaptersNode.streamNode(writer, "");
				writer.write("\r\n");
				writer.flush();
				writer.close();
				outputStream.close();

				adapterBytes = outputStream.toByteArray();
			}
			catch (java.io.IOException exc)
			{
				//no need to pursue
			}

			int _saveflag = 0;

			try
			{
				// The whole list is stored under the fixed key AdapterSettings in the same
				// repository as the per-adapter settings.
				settings.setXML(SETTING_REPO_NAME, SETTING_NAME, adapterBytes, _saveflag);
				if (doSave)
					settings.saveRepo(SETTING_REPO_NAME);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable exceptions;
				CATPPRAccessError sessionException;

				exceptions = ThrowableWrapper.wrapThrowable(e);
				sessionException = new CATPPRAccessError(exceptions, COMPONENT_NAME, "save_adapters_setting_error");

				throw sessionException;
			}
		}

		/// <summary>
		/// Add an adapter in the list of available ones
		/// </summary>
		/// <param name="adapterId">ID(type) of the adapter</param>
		private void addAdapter(System.String adapterId)
		{
			// Null and empty IDs are ignored, and an ID already present is not added twice.
			if (adapterId == null || StringImpl.length(adapterId) <= 0)
				return;
			if (adapters.contains(adapterId))
				return;

			adapters.addElement(adapterId);
		}

		/// <summary>
		/// Remove an adaper in the list of available ones
		/// </summary>
		/// <param name="adapterId">ID(type) of the adapter</param>
		private void removeAdapter(System.String adapterId)
		{
			if (adapterId == null || StringImpl.length(adapterId) <= 0)
				return;

			// Vector.removeElement drops only the first equal entry.
			adapters.removeElement(adapterId);
		}

		/// <summary>
		/// Set the list of adpaters available
		/// </summary>
		/// <param name="adapterList">list of available adapters</param>
		private void setAdapters(System.String[] adapterList)
		{
			// A null array leaves the list unchanged. Otherwise the list is replaced by the array
			// exactly, with no filtering of null, empty or repeated entries.
			if (adapterList == null)
				return;

			adapters.removeAllElements();

			for (int i = 0; i < adapterList.Length; i++)
				adapters.addElement(adapterList[i]);
		}

		/// <summary>
		/// Indicate if the adapter is in the available group of adapters
		/// </summary>
		/// <param name="adapterId">ID(type) of the adapter</param>
		/// <returns>true if the adapter is in the list of available ones</returns>
		public virtual bool isAdapterInGroup(System.String adapterId)
		{
			if (adapters == null)
				return false;

			if (adapterId == null || StringImpl.length(adapterId) <= 0)
				return false;

			return adapters.contains(adapterId);
		}

		/// <summary>
		/// Set the authorized or not value of an adapter
		/// </summary>
		/// <param name="adapterId">adapter id, in other words the adapter type</param>
		/// <param name="state">state or adapater availibility to set</param>
		public virtual void setAdapterStatus(System.String adapterId, bool state)
		{
			// true grants the adapter and false withdraws it. Both paths ignore null and empty
			// IDs.
			if (state)
				addAdapter(adapterId);
			else
				removeAdapter(adapterId);
		}

		/// <summary>
		/// Get the list of adaper available with this product
		/// </summary>
		/// <returns>the available adapters array</returns>
		public virtual System.String[] getAdapterList()
		{
			int count = adapters.size();
			System.String[] strings = new System.String[count];
			adapters.copyInto(strings);

			return strings;
		}

		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}

		private java.util.Vector adapters;
		private const System.String COMPONENT_NAME = "PPRNBRegistry";
		public const System.String SETTING_REPO_NAME = "PPRNavigator";
		public const System.String SETTING_NAME = "AdapterSettings";
	}
}
