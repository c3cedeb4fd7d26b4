/*
 * Maps a Java interface with five overloads of one method onto managed code. Every overload takes
 * an IConnection and either returns a byte array or, when it also takes a Stream, returns nothing.
 */
using Android.Runtime;

namespace Com.Zebra.Sdk.Comm.Internal
{
	/// <summary>
	/// A command sent over a connection whose response is waited for, returned or written to a stream.
	/// </summary>
	[Register ("com/zebra/sdk/comm/internal/PrinterCommand")]
	public partial interface IPrinterCommand : global::Java.Lang.IObject
	{
		/// <summary>
		/// In the descriptor, [B marks a Java byte[] result. The third attribute value names the
		/// handler the runtime looks up for managed implementations.
		/// </summary>
		[Register ("sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;)[B", "GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_Handler")]
		byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0);

		/// <summary>
		/// The same call with two extra int arguments, which pass to Java unchanged.
		/// </summary>
		[Register ("sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;II)[B", "GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IIHandler")]
		byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0, int p1, int p2);

		[Register ("sendAndWaitForResponse", "(Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)[B", "GetSendAndWaitForResponse_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler")]
		byte[] SendAndWaitForResponse (global::Zebra.Communications.IConnection p0, int p1, int p2, string p3);

		/// <summary>
		/// The Stream overloads map to java.io.OutputStream and return void, so any result reaches
		/// the caller through the stream.
		/// </summary>
		[Register ("sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;)V", "GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_Handler")]
		void SendAndWaitForResponse (global::System.IO.Stream p0, global::Zebra.Communications.IConnection p1);

		[Register ("sendAndWaitForResponse", "(Ljava/io/OutputStream;Lcom/zebra/sdk/comm/Connection;IILjava/lang/String;)V", "GetSendAndWaitForResponse_Ljava_io_OutputStream_Lcom_zebra_sdk_comm_Connection_IILjava_lang_String_Handler")]
		void SendAndWaitForResponse (global::System.IO.Stream p0, global::Zebra.Communications.IConnection p1, int p2, int p3, string p4);
	}
}
