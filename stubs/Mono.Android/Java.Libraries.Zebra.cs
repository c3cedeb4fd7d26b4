// Stand-in for the Java side of the Zebra Link-OS SDK that 001 binds (com.zebra.sdk), as the Java VM
// (JavaVM) runs it: a Bluetooth connection to a printer paired with the phone, by its address; SGD gets and
// sets over it; the printer factory, which gives a ZPL printer for a printer that reads ZPL; the printer
// sending a file's contents and printing a stored format. What goes over the connection is the printer's
// (Android.Bluetooth's ZebraPrinterDevice): SGD command lines and ZPL, as bytes. A connection that can't
// reach a paired printer, or a closed one, throws the SDK's ConnectionException.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.Bluetooth;

namespace Android.Runtime
{
    internal static partial class JavaLibraries
    {
        private const string ConnectionException = "com/zebra/sdk/comm/ConnectionException";

        internal static IEnumerable<JavaClass> Zebra()
        {
            yield return new JavaClass("com/zebra/sdk/comm/BluetoothConnection",
                construct: (signature, args) => new ZebraBluetoothConnection((string)args[0]));
            yield return new JavaClass("com/zebra/sdk/printer/SGD", invokeStatic: Sgd);
            yield return new JavaClass("com/zebra/sdk/printer/ZebraPrinterFactory", invokeStatic: (method, signature, args) =>
            {
                if (method != "getInstance" || !(args.LastOrDefault() is ZebraBluetoothConnection connection))
                    return JavaVM.NotStoodIn;
                var languages = (string)Sgd("GET", null, new object[] { "device.languages", connection });
                if (!languages.Contains("zpl"))
                    throw new JavaThrowable("com/zebra/sdk/printer/ZebraPrinterLanguageUnknownException", "Unknown printer language: " + languages);
                return new ZebraPrinterZpl(connection);
            });
        }

        /// <summary>
        /// SGD's GET, SET and DO: a command line sent over the connection, a getvar's or do's answer
        /// read back without its quotes.
        /// </summary>
        private static object Sgd(string method, string signature, object[] args)
        {
            if (!(args.OfType<ZebraBluetoothConnection>().FirstOrDefault() is ZebraBluetoothConnection connection))
                return JavaVM.NotStoodIn;
            var setting = args.OfType<string>().First();
            switch (method)
            {
                case "GET":
                    return Unquoted(connection.Send($"! U1 getvar \"{setting}\"\r\n"));
                case "SET":
                    connection.Send($"! U1 setvar \"{setting}\" \"{args[1]}\"\r\n");
                    return null;
                case "DO":
                    return Unquoted(connection.Send($"! U1 do \"{setting}\" \"{args.OfType<string>().ElementAtOrDefault(1)}\"\r\n"));
                default:
                    return JavaVM.NotStoodIn;
            }
        }

        private static string Unquoted(string answer) => answer.Trim().Trim('"');

        /// <summary>
        /// com.zebra.sdk.comm.BluetoothConnection: opens to the paired printer of its address.
        /// </summary>
        private sealed class ZebraBluetoothConnection : JavaObject
        {
            private readonly string _address;
            private ZebraPrinterDevice _printer;

            public ZebraBluetoothConnection(string address)
                : base("com/zebra/sdk/comm/BluetoothConnection")
            {
                _address = address;
            }

            public override object Invoke(string method, string signature, object[] args)
            {
                switch (method)
                {
                    case "open":
                        _printer = BluetoothAdapter.BondedDevice(_address) as ZebraPrinterDevice
                                   ?? throw new JavaThrowable(ConnectionException, "Could not connect to device: " + _address);
                        return null;
                    case "close":
                        _printer = null;
                        return null;
                    case "isConnected":
                        return _printer != null;
                    case "getSimpleConnectionName":
                    case "toString":
                        return "Bluetooth:" + _address;
                    default:
                        return JavaVM.NotStoodIn;
                }
            }

            /// <summary>
            /// Writes to the printer; its answer.
            /// </summary>
            public string Send(string text) => Send(Encoding.UTF8.GetBytes(text));

            public string Send(byte[] data)
            {
                var printer = _printer ?? throw new JavaThrowable(ConnectionException, "The connection is not open");
                return Encoding.UTF8.GetString(printer.Take(data));
            }
        }

        /// <summary>
        /// The ZPL printer the factory gives over a connection.
        /// </summary>
        private sealed class ZebraPrinterZpl : JavaObject
        {
            private readonly ZebraBluetoothConnection _connection;

            public ZebraPrinterZpl(ZebraBluetoothConnection connection)
                : base("com/zebra/sdk/printer/internal/ZebraPrinterZpl")
            {
                _connection = connection;
            }

            public override object Invoke(string method, string signature, object[] args)
            {
                switch (method)
                {
                    case "getConnection":
                        return _connection;
                    case "sendCommand":
                        _connection.Send((string)args[0]);
                        return null;
                    case "sendFileContents":
                        _connection.Send(File.ReadAllBytes((string)args[0]));
                        return null;
                    case "printStoredFormat":
                        // The stored format recalled. Its variable fields would follow as ^FN fields;
                        // the arrays and numbers they come in carry no values across this JNI surface.
                        _connection.Send("^XA^XF" + (string)args[0] + "^FS^XZ");
                        return null;
                    default:
                        return JavaVM.NotStoodIn;
                }
            }
        }
    }
}
