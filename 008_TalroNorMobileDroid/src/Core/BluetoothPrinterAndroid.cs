/*
 * Prints a label on a paired Zebra printer over Bluetooth, and lists the device's bonded Bluetooth
 * devices so one can be chosen as that printer. The print method shows a progress overlay and
 * opens a connection to the printer id stored in settings. It stores the printer's model on the
 * shared PrintHelper, has the helper build the ZPL, and configures the printer. It then writes the
 * ZPL to a private app file, sends that file and prints the stored format. Finally it closes the
 * connection and dismisses the overlay. The device list maps bonded device names to their
 * addresses.
 */
using System;
using System.Collections.Generic;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Java.Util;
using Plugin.Permissions;
using TELRETIA.Mobile.Core.Utilities;

namespace TalroNor.Mobile.Droid.Core {
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using Android.Bluetooth;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Zebra.Communications;
    using Zebra.Device;
    using Zebra.Printer;
    using System.Text;

    [ExcludeFromCodeCoverage]
    public class BluetoothPrinterAndroid : Java.Lang.Object, IBluetoothPrinter
    {

        /// <summary>
        /// Reassigned by every print call; the finally block closes whichever connection this field
        /// holds at that moment.
        /// </summary>
        private Zebra.Communications.IConnection _connection;

        readonly PrintHelper _printHelper = Common.Mobile.Core.Utilities.DI.Get<PrintHelper>();
        readonly IApplicationSettings settings = DI.Get<IApplicationSettings>();

        private readonly IHudDisplay _hudDisplay = DI.Get<IHudDisplay>();
        public async Task<bool> HandlePrintDynamicButtonClick(string[] labelsToPrintArray, string[] infoToPrintArray, bool[] fieldIsVisibleArray, string headerText, string footerText, bool includeContactInPrint, string logoZpl= null)
        {
            
            var returnValue = false;
            // The work runs off the UI thread, and the overlay calls are sent back with
            // BeginInvokeOnMainThread. Awaiting the ContinueWith task means returnValue is read
            // only after the print body has ended. An exception other than the two caught faults
            // the inner task, the continuation does not rethrow it, and the method then returns
            // false.
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _hudDisplay.Show("Printing...", MaskType.Black);
                });
                // Reloaded on each call, so a printer id changed in settings since the last print
                // is picked up.
                settings.Load();
                _connection = new BluetoothConnection(settings.BluetoothPrinterId);
                try
                {
                    _connection.Open();
                    IZebraPrinter printer = null;

                    if (_connection.IsConnected)
                    {
                        // The model name is read over SGD and stored on the helper before the ZPL
                        // is built.
                        var zplSettings = SGD.GET("device.product_name", _connection);
                        _printHelper.PrinterModel = zplSettings;
                        printer = ZebraPrinterFactory.GetInstance(_connection);
                        if (printer != null)
                        {

                            var context = Android.App.Application.Context;

                            //get the working directory for our app
                            var file = context.GetFileStreamPath("ZENMERELDynamicAndroid.ZPL");

                            //create the file stream
                            var fileStream = context.OpenFileOutput("ZENMERELDynamicAndroid.ZPL",
                                Android.Content.FileCreationMode.Private);
                            byte[] bytearray = null;
                            // Header, footer and contact flag go onto the shared helper first,
                            // because GetZPLStringForPrint takes only the arrays and the logo.
                            _printHelper.CustomHeaderText = headerText;
                            _printHelper.CustomFooterText = footerText;
                            _printHelper.IncludeContactInPrint = includeContactInPrint;
                            var zpl = _printHelper.GetZPLStringForPrint(labelsToPrintArray, infoToPrintArray, fieldIsVisibleArray, logoZpl);
                                
                            // These settings switch the printer to ZPL and continuous media, and
                            // set the label length the helper computed, before the file is sent.
                            SGD.SET("device.languages", "zpl", _connection);
                            SGD.SET("ezpl.media_type", "continuous", _connection);
                            SGD.SET("zpl.label_length", _printHelper.DynamicLabelLength, _connection);

                            // UTF-8 bytes match the "utf8" encoding passed to PrintStoredFormat
                            // below.
                            bytearray = System.Text.Encoding.UTF8.GetBytes(zpl);
                            fileStream.Write(bytearray, 0, bytearray.Length);
                            fileStream.Flush();
                            fileStream.Close();
                            printer.SendFileContents(file.AbsolutePath);



                            // An empty variable map: no fields are substituted into the stored
                            // format.
                            IDictionary<Java.Lang.Integer, String> vars = new Dictionary<Java.Lang.Integer, String>();

                            // The format name is the file name sent above with an E: prefix.
                            printer.PrintStoredFormat("E:ZENMERELDynamicAndroid.ZPL", vars, "utf8");
                            returnValue = true;
                        }




                    }
                }
                catch (ConnectionException e)
                {
                    // Only connection and printer-language errors are caught here and written to
                    // the console.
                    Console.WriteLine("Exception: " + e.Message);
                }
                catch (ZebraPrinterLanguageUnknownException e)
                {
                    Console.WriteLine("Unknown: " + e.Message);
                }
                finally
                {
                    // Runs even when Open throws, so the connection is closed on every path.
                    _connection.Close();
                }
            }).ContinueWith(t=> {
                // The continuation runs whether the task faulted or not, so the overlay is always
                // dismissed.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _hudDisplay.Dismiss();
                });

            }
        );

            return returnValue;

        }

       
        public Dictionary<string, string> GetBluetoothDevicesList()
        { 
            var adapter = BluetoothAdapter.DefaultAdapter;
            Dictionary<string, string> bluetoothDeviceList = new Dictionary<string, string>();
            // With no Bluetooth adapter on the device, an empty dictionary is returned.
            if (adapter != null)
            {
                System.Collections.Generic.ICollection<BluetoothDevice> devices = adapter.BondedDevices;
                foreach (BluetoothDevice device in devices)
                {
                    // TryAdd keeps the first address when two bonded devices share a name; later
                    // ones are dropped.
                    bluetoothDeviceList.TryAdd(device.Name, device.Address);
                }
            }

            return bluetoothDeviceList;
        }
    }
}
