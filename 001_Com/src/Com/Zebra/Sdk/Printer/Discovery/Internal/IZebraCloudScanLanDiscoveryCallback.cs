namespace Com.Zebra.Sdk.Printer.Discovery.Internal
{
	/// <summary>
	/// The callback of a cloud scan of the LAN: a reply, or an error. Metadata.xml removes the Java
	/// interface from the binding, so this is a managed interface.
	/// </summary>
	public interface IZebraCloudScanLanDiscoveryCallback
	{
		void OnError (string error);

		void OnResponse (string response);
	}
}
