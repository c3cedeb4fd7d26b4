using System;
using Com.Zebra.Sdk.Util.Internal;
using Org.Json;
using static Com.Zebra.Sdk.Util.Internal.JSONParser;

namespace Com.Zebra.Sdk.Printer.Discovery.Internal
{
    /// <summary>
    /// Implements the cloud-scan callback interface; Metadata.xml removes the generated binding of
    /// that Java interface.
    /// </summary>
    public class ZebraCloudScanLanDiscoveryCallback : IZebraCloudScanLanDiscoveryCallback
    {
        public void OnError(string error)
        {
        }

        /// <summary>
        /// Replies are never stored or forwarded.
        /// </summary>
        public void OnResponse(string response)
        {
            // Quick check to ensure we are dealing with a JSON object
            if (!(response.IndexOf("{") >= 0))
                return;
        }
    }
}
