/*
 * Every method writes mappings into the static DI container, which holds the only state here; none
 * returns anything or keeps a field. InitTalroNor and InitITrak take the same three steps:
 * TalroNor's services, then UseCacheManager with the product's pair, then Prirotix's services.
 * InitITrak adds iTrak's own services between the first two. A page that asks for
 * ICacheManagerBase or IDataClientBase reaches the product's cache manager or client through a
 * factory, without naming the product.
 */
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Services.DataManagement;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Factories;
using Melberel.DataSync.Client;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Shiny;
using Shiny.Locations;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Factories.TalroNor;
using TalroNor.Mobile.Forms.Factories.iTrak;
using TalroNor.Mobile.Forms.Handlers;
using TELRETIA.Mobile.Core;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Services.DataManagement;
using ITrak = TELRETIA.Mobile.Core.Services.iTrak;
using ITrakData = TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using PrirotixServices = Prirotix.Mobile.Core.Services;
using PrirotixData = Prirotix.Mobile.Core.Services.DataManagement;
using TalroNorServices = TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNorData = TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;

namespace TalroNor.Mobile.Forms
{
    /// <summary>
    /// The app's registrations of what its services, pages and page models resolve: the common
    /// ones at start-up (the Android ones are MainApplication's), each product's services once the
    /// product is known (TalroNor and iTrak from their blank start page, Prirotix from its root),
    /// then the model factories. Each service is shared (one instance) but for the HTTP service,
    /// whose base address is its client's.
    /// </summary>
    public class CommonAppContext : ICommonAppContext
    {
        /// <summary>
        /// The constructor is private, so this is the one object; it holds no fields, so which
        /// methods have run shows only in what the DI container holds.
        /// </summary>
        public static CommonAppContext Instance { get; } = new CommonAppContext();

        private CommonAppContext()
        {
        }

        /// <summary>
        /// These are the registrations no product choice changes; the plugin and Shiny entries are
        /// factories, so the objects behind them are fetched only when those interfaces are
        /// resolved.
        /// </summary>
        public void Init()
        {
            DI.MapClassToInterfaceSingleton<TelretiaLogger, ILogger>();
            DI.MapClassToInterfaceSingleton<DeviceManager, IDeviceManager>();
            DI.MapClassToInterfaceSingleton<ToastService, IToastService>();
            DI.MapClassToInterface<HttpService, IHttpService>();
            DI.MapClassToInterfaceSingleton<AuthenticationManager, IAuthenticationManager>();
            DI.MapClassToInterfaceSingleton<OfflineManager, IOfflineManager>();
            // CrossConnectivity.Current and CrossGeolocator.Current are each plugin's own shared
            // instance; the lambdas defer reading them until IConnectivity or IGeolocator is
            // resolved.
            DI.MapFactoryToInterface<IConnectivity>(() => CrossConnectivity.Current);
            DI.MapFactoryToInterface<IGeolocator>(() => CrossGeolocator.Current);
            // This passes a method group, not a call: ShinyHost is asked for the GPS manager when
            // IGpsManager is resolved, so Shiny's start-up, which sets up the GPS, needs to have
            // run by then, not before Init.
            DI.MapFactoryToInterface<IGpsManager>(ShinyHost.Resolve<IGpsManager>);
            DI.MapClassToInterfaceSingleton<GpsListenerManager, IGpsListenerManager>();
            DI.MapClassToInterfaceSingleton<GpsService, IGpsService>();
            DI.MapClassToInterfaceSingleton<LocationManager, ILocationManager>();
            DI.MapClassToInterfaceSingleton<DataSyncManager, IDataSyncManager>();
            DI.MapClassToInterfaceSingleton<OidcClientFactory, IOidcClientFactory>();
            // The barcode scanner is its scan page's model, one per scan.
            DI.MapClassToInterface<PageModels.BarcodeScanPageModel, IBarcodeScanner>();
        }

        /// <summary>
        /// UseCacheManager's factories only name TalroNorData.ICacheManager and IDataClient; they
        /// reach them through the mappings RegisterTalroNorServices adds when a page first asks for
        /// a base interface.
        /// </summary>
        public void InitTalroNor()
        {
            RegisterTalroNorServices();
            UseCacheManager<TalroNorData.ICacheManager, TalroNorData.IDataClient>();
            InitPrirotixWithProduct();
        }

        /// <summary>
        /// iTrak's services stand on TalroNor's too: its cache manager keeps TalroNor's guard tour
        /// cache, and the shared controls read TalroNor's settings and field definitions.
        /// </summary>
        public void InitITrak()
        {
            // TalroNor's full set is mapped first, including its own cache manager and data
            // client; iTrak's pair follows, and UseCacheManager gets iTrak's, so the base
            // interfaces lead to iTrak's while TalroNor's stay reachable through their own
            // interfaces.
            RegisterTalroNorServices();
            DI.MapClassToInterfaceSingleton<ITrakData.DataClient, ITrakData.IDataClient>();
            DI.MapClassToInterfaceSingleton<ITrakData.CacheManager, ITrakData.ICacheManager>();
            DI.MapClassToInterfaceSingleton<ITrak.ConnectivityData, ITrak.IConnectivityData>();
            DI.MapClassToInterfaceSingleton<ITrak.DailyLogData, ITrak.IDailyLogData>();
            DI.MapClassToInterfaceSingleton<ITrak.DesignFieldData, ITrak.IDesignFieldData>();
            DI.MapClassToInterfaceSingleton<ITrak.DropdownData, ITrak.IDropdownData>();
            DI.MapClassToInterfaceSingleton<ITrak.GlobalSettingsData, ITrak.IGlobalSettingsData>();
            DI.MapClassToInterfaceSingleton<ITrak.IncidentFileData, ITrak.IIncidentFileData>();
            DI.MapClassToInterfaceSingleton<ITrak.PersonData, ITrak.IPersonData>();
            DI.MapClassToInterfaceSingleton<ITrak.UserData, ITrak.IUserData>();
            DI.MapClassToInterfaceSingleton<ITrak.UserPermissionData, ITrak.IUserPermissionData>();
            DI.MapClassToInterfaceSingleton<ITrak.WatchedListData, ITrak.IWatchedListData>();
            UseCacheManager<ITrakData.ICacheManager, ITrakData.IDataClient>();
            // Unlike the others, ConnectivityData is resolved and initialised here at once; it
            // comes after the TalroNor and iTrak mappings so that whatever its construction
            // resolves is already registered.
            DI.Get<ITrak.IConnectivityData>().Initialize();
            InitPrirotixWithProduct();
        }

        /// <summary>
        /// This maps only Prirotix's own interfaces; it does not point the shared base interfaces
        /// at Prirotix's cache manager or client.
        /// </summary>
        public void InitPrirotix()
        {
            DI.MapClassToInterfaceSingleton<PrirotixData.DataClient, PrirotixData.IDataClient>();
            DI.MapClassToInterfaceSingleton<PrirotixData.CacheManager, PrirotixData.ICacheManager>();
            DI.MapClassToInterfaceSingleton<PrirotixServices.UserData, PrirotixServices.IUserData>();
            // The global:: prefix makes the name resolve from the root namespace, so no nearer
            // namespace called Prirotix can capture it; this interface sits outside the namespace
            // the PrirotixServices alias names.
            DI.MapClassToInterfaceSingleton<PrirotixServices.IncidentData, global::Prirotix.Mobile.Core.Interfaces.Services.IIncidentData>();
        }

        /// <summary>
        /// Every factory here is mapped with MapClassToInterface, as HttpService and the barcode
        /// scanner are, not as a shared singleton.
        /// </summary>
        public void InitFactories()
        {
            DI.MapClassToInterface<CaseReportModelFactory, ICaseReportModelFactory>();
            DI.MapClassToInterface<CitationModelFactory, ICitationModelFactory>();
            DI.MapClassToInterface<CitationPrintModelFactory, ICitationPrintModelFactory>();
            DI.MapClassToInterface<ContactModelFactory, IContactModelFactory>();
            DI.MapClassToInterface<DailyEventModelFactory, IDailyEventModelFactory>();
            DI.MapClassToInterface<DispatchCallInfoFactory, IDispatchCallInfoFactory>();
            DI.MapClassToInterface<PropertyModelFactory, IPropertyModelFactory>();
            DI.MapClassToInterface<VehicleModelFactory, IVehicleModelFactory>();
            DI.MapClassToInterface<BoloModelFactory, IBoloModelFactory>();
            DI.MapClassToInterface<PassDownLogModelFactory, IPassDownLogModelFactory>();
            DI.MapClassToInterface<DailyLogModelFactory, IDailyLogModelFactory>();
            DI.MapClassToInterface<IncidentFileModelFactory, IIncidentFileModelFactory>();
            DI.MapClassToInterface<WatchedListModelFactory, IWatchedListModelFactory>();
            DI.MapClassToInterface<NotificationHandlerFactory, INotificationHandlerFactory>();
        }

        /// <summary>
        /// InitTalroNor and InitITrak both call this; it only maps and resolves nothing.
        /// </summary>
        private static void RegisterTalroNorServices()
        {
            // These are TalroNor's own client and cache manager; under iTrak they stay mapped, but
            // UseCacheManager points the base interfaces at iTrak's pair instead.
            DI.MapClassToInterfaceSingleton<TalroNorData.DataClient, TalroNorData.IDataClient>();
            DI.MapClassToInterfaceSingleton<TalroNorData.CacheManager, TalroNorData.ICacheManager>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.AlertButtonData, TalroNorServices.IAlertButtonData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.BoloData, TalroNorServices.IBoloData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.CaseReportData, TalroNorServices.ICaseReportData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.CitationData, TalroNorServices.ICitationData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.ContactData, TalroNorServices.IContactData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.DailyEventData, TalroNorServices.IDailyEventData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.DictionaryData, TalroNorServices.IDictionaryData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.DigitalMediaData, TalroNorServices.IDigitalMediaData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.DispatchCallInfoData, TalroNorServices.IDispatchCallInfoData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.DispositionData, TalroNorServices.IDispositionData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.FieldDefFieldData, TalroNorServices.IFieldDefFieldData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.GroupData, TalroNorServices.IGroupData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.GroupDictionaryMappingData, TalroNorServices.IGroupDictionaryMappingData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.GroupModuleReportTypeData, TalroNorServices.IGroupModuleReportTypeData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.GuardTourData, TalroNorServices.IGuardTourData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.GuardTourOfficerData, TalroNorServices.IGuardTourOfficerData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.IncidentTypeData, TalroNorServices.IIncidentTypeData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.LocationBeaconData, TalroNorServices.ILocationBeaconData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.LocationData, TalroNorServices.ILocationData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.MasterVehicleData, TalroNorServices.IMasterVehicleData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.PassDownLogData, TalroNorServices.IPassDownLogData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.PrinterSettingsData, TalroNorServices.IPrinterSettingsData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.PropertyData, TalroNorServices.IPropertyData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.PropertyHistoryData, TalroNorServices.IPropertyHistoryData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.ReportData, TalroNorServices.IReportData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.ReportMiscData, TalroNorServices.IReportMiscData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.ReportUserData, TalroNorServices.IReportUserData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.SubReportTypeData, TalroNorServices.ISubReportTypeData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.SystemSettingsData, TalroNorServices.ISystemSettingsData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.UserData, TalroNorServices.IUserData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.UserPermissionData, TalroNorServices.IUserPermissionData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.VehicleData, TalroNorServices.IVehicleData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.VehicleHistoryData, TalroNorServices.IVehicleHistoryData>();
            DI.MapClassToInterfaceSingleton<TalroNorServices.ViolationData, TalroNorServices.IViolationData>();
        }

        /// <summary>
        /// What every product's pages share (the server's client, the cache and its completion)
        /// is the product's own cache manager and client.
        /// </summary>
        private static void UseCacheManager<TCacheManager, TDataClient>()
            where TCacheManager : class, ICacheManagerBase, ICacheCompletionHandler
            where TDataClient : class, IDataClientBase
        {
            // Each factory resolves the product's interface again on every call, so
            // ICacheManagerBase and ICacheCompletionHandler both come back as whatever that
            // interface's mapping gives, one object in both roles when it is a singleton. Under
            // iTrak, for instance, ICacheCompletionHandler goes to DI.Get<ITrakData.ICacheManager>
            // and then to ITrakData.CacheManager. The constraints make the product's manager
            // implement both base interfaces, so each factory's result fits the interface it is
            // mapped to.
            DI.MapFactoryToInterface<ICacheManagerBase>(DI.Get<TCacheManager>);
            DI.MapFactoryToInterface<ICacheCompletionHandler>(DI.Get<TCacheManager>);
            DI.MapFactoryToInterface<IDataClientBase>(DI.Get<TDataClient>);
        }

        /// <summary>
        /// TalroNor and iTrak can come with Prirotix, whose pages then open from their root; Admin
        /// Settings turns it on and off while the app runs, so its services are there either way.
        /// </summary>
        private void InitPrirotixWithProduct()
        {
            // InitTalroNor and InitITrak both run this last, with the same registrations as
            // InitPrirotix. It touches none of the interfaces UseCacheManager sets, so the
            // product's cache manager and client stay behind the base ones.
            InitPrirotix();
        }
    }
}
