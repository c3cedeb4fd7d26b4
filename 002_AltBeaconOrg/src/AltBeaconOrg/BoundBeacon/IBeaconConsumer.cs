/*
 * Maps the Java BeaconConsumer callback interface to .NET. The implementer supplies an application
 * context and binds or unbinds a service connection. Once the beacon service is connected,
 * OnBeaconServiceConnect is called on it.
 */
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace AltBeaconOrg.BoundBeacon
{
	/// <summary>
	/// Binds to the beacon scanning service through its own context, and is told when the service is
	/// connected.
	/// </summary>
	[Register ("org/altbeacon/beacon/BeaconConsumer")]
	public partial interface IBeaconConsumer : IJavaObject, IJavaPeerable
	{
		global::Android.Content.Context ApplicationContext {
			[Register ("getApplicationContext", "()Landroid/content/Context;", "GetGetApplicationContextHandler")] get;
		}

		/// <summary>
		/// The Bind flags travel as the Android int flags of the Java bindService. The bool result
		/// is passed back to the Java caller.
		/// </summary>
		[Register ("bindService", "(Landroid/content/Intent;Landroid/content/ServiceConnection;I)Z", "GetBindService_Landroid_content_Intent_Landroid_content_ServiceConnection_IHandler")]
		bool BindService (Intent intent, IServiceConnection serviceConnection, [GeneratedEnum] Bind flags);

		[Register ("onBeaconServiceConnect", "()V", "GetOnBeaconServiceConnectHandler")]
		void OnBeaconServiceConnect ();

		[Register ("unbindService", "(Landroid/content/ServiceConnection;)V", "GetUnbindService_Landroid_content_ServiceConnection_Handler")]
		void UnbindService (IServiceConnection serviceConnection);
	}
}
