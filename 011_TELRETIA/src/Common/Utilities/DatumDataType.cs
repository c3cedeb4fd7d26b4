using System;

namespace TELRETIA.Common.Utilities
{
    /// <summary>
    /// Datum data types
    /// </summary>
	public static class DatumDataType
	{
		/// <summary>
		/// AD Server Name
		/// </summary>
		public const string ADServerName = "ADServerName";

		/// <summary>
		/// LDAP Domain Controller
		/// </summary>
		public const string LDAPDomainController = "LDAPDomainController";

		/// <summary>
		/// LDAP Search String
		/// </summary>
		public const string LDAPSearchString = "LDAPSearchString";

		/// <summary>
		/// AD Server Base Domain
		/// </summary>
		public const string ADServerBaseDomain = "ADServerBaseDomain";

		/// <summary>
		/// Authentication Mode
		/// </summary>
		public const string AuthenticationMode = "AuthenticationMode";

		/// <summary>
		/// Ping Fedarate Encryption Password
		/// </summary>
		public const string PingFederateEncryptionPassword = "PingFederateEncryptionPassword";

		/// <summary>
		/// Ping Fedarate Encryption Cipher Suite
		/// </summary>
		public const string PingFederateEncryptionCipherSuite = "PingFederateEncryptionCipherSuite";

		/// <summary>
		/// Ping Federate Token Name
		/// </summary>
		public const string PingFederateTokenName = "PingFederateTokenName";

		/// <summary>
		/// Ping Federate SSO Url
		/// </summary>
		public const string PingFederateSSOUrl = "PingFederateSSOUrl";

		/// <summary>
		/// Enable review sets
		/// </summary>
		public const string ReviewSetsEnable = "ReviewSetsEnable";

		/// <summary>
		/// Enable Review Messages
		/// </summary>
		public const string EnableReviewMessages = "EnableReviewMessages";

		/// <summary>
		/// Password Attempts enabled
		/// </summary>
		public const string PasswordAttemptsEnable = "PasswordAttemptsEnable";

		/// <summary>
		/// Password Attempts
		/// </summary>
		public const string PasswordAttempts = "PasswordAttempts";

		/// <summary>
		/// Password Expiration Enable
		/// </summary>
		public const string PasswordExpirationEnable = "PasswordExpirationEnable";

		/// <summary>
		/// Date Format Override
		/// </summary>
		public const string DateFormatOverride = "DateFormatOverride";

		/// <summary>
		/// Time Mode
		/// </summary>
		public const string TimeMode = "TimeMode";

		/// <summary>
		/// Measurement System
		/// </summary>
		public const string MeasurementSystem = "MeasurementSystem";

		/// <summary>
		/// Single Group Selection
		/// </summary>
		public const string SingleGroupSelection = "SingleGroupSelection";

		/// <summary>
		/// Timeout
		/// </summary>
		public const string Timeout = "timeout";

		/// <summary>
		/// Application Name
		/// </summary>
		public const string ApplicationName = "ApplicationName";

		/// <summary>
		/// Hide Juvenile Records
		/// </summary>
		public const string HideJuvenileRecords = "HideJuvenileRecords";

		/// <summary>
		/// Enable Single Field Address
		/// </summary>
		public const string EnableSingleFieldAddress = "EnableSingleFieldAddress";

		/// <summary>
		/// Auditing Level
		/// </summary>
		public const string AuditingLevel = "AuditingLevel";

		/// <summary>
		/// Email Report PDF Password
		/// </summary>
		public const string MailPDFPassword = "MailPDFPassword";	// email report PDF password

		/// <summary>
		/// Login Disclaimer Enable
		/// </summary>

		public const string LoginDisclaimerEnable = "LoginDisclaimerEnable";

		/// <summary>
		/// Login Disclaimer Message
		/// </summary>
		public const string LoginDisclaimerMessage = "LoginDisclaimerMessage";

		/// <summary>
		/// EmailReportsNonImageDM will decide whether the non-image digital medias
		/// are emailed as an attachment or not.
		/// </summary>
		public const string EmailReportsNonImageDM = "EmailReportsNonImageDM";

		/// <summary>
		/// The maximum size of attachment included in the email message.
		/// Reports with a total size of attachments (including email) higher
		/// than this variable will be split into multiple emails with no more
		/// total email size than this "latest" variable.
		/// </summary>
		public const string EmailReportsMaxAttachmentSize = "EmailReportsMaxAttachmentSize";

		/// <summary>
		/// This variable controls whether all of the attachments for email are zipped or not.
		/// </summary>
		public const string EmailReportsZipAttachments = "EmailReportsZipAttachments";


		/// <summary>
		/// Email Report After Written Enable
		/// </summary>
		public const string EmailReportsAfterWrittenEnable = "EmailReportsAfterWrittenEnable";

		/// <summary>
		/// Email Report After Review Enable
		/// </summary>
		public const string EmailReportsAfterReviewEnable = "EmailReportsAfterReviewEnable";

		/// <summary>
		/// Max Upload File Size
		/// </summary>
		public const string MaxUploadFileSize = "MaxDigitalMediaSize";

		/// <summary>
		/// Returns a guid that is unique to the customer
		/// </summary>
		public const string CustomerUniqueID = "CustomerUniqueID";

		#region Blert

		/// <summary>
		/// Blert Alert Email Addresses
		/// </summary>
		public const string BlertAlertEmailAddresses = "BlertAlertEmailAddresses";

		/// <summary>
		/// Blert Last Email Sent Date Time
		/// </summary>
		public const string BlertLastEmailSentDateTime = "BlertLastEmailSentDateTime";

		/// <summary>
		/// Blert Json Backgrounds Migrated
		/// </summary>
		public const string BlertJsonBackgroundsMigrated = "BlertJsonBackgroundsMigrated";
		/// <summary>
		/// The default CC addredss for all blerts
		/// </summary>
		public const string BlertCcAddress = "BlertCcAddress";
		#endregion

		#region iTrak

		/// <summary>
		/// Server URL for iTrak user linking
		/// </summary>
		public const string ITrakServerUrl = "ITrakServerUrl";

		/// <summary>
		/// API Key, used to push information to iTrak
		/// </summary>
		public const string ITrakApiKey = "ITrakApiKey";

		/// <summary>
		/// Should daily event logs be pushed to iTrak
		/// </summary>
		public const string ITrakEnableDailyLogPush = "ITrakEnableDailyLogPush";

		/// <summary>
		/// User name used to sign in and synchronize users from iTrak
		/// </summary>
		public const string ITrakAccountUserName = "iTrakAccountUserName";

		/// <summary>
		/// User password used to sign in and synchronize users from iTrak
		/// </summary>
		public const string ITrakAccountPassword = "iTrakAccountPassword";

		/// <summary>
		/// Schedule used to synchronize users from iTrak
		/// </summary>
		public const string ITrakUserSynchronizationSchedule = "ITrakUserSynchronizationSchedule";

        /// <summary>
        /// Enables the iTrak Integration for this enterprise
        /// </summary>
        public const string ITrakEnableIntegration = "ITrakEnableIntegration";
        #endregion

        #region GuardTour

        /// <summary>
        /// Name of the Gaurd Tour User role
        /// </summary>
        public const string GUARDTOUR_USER_ROLE = "GUARD TOUR USER";

		/// <summary>
		/// Name of the Guard Tour Admin role
		/// </summary>
        public const string GUARDTOUR_ADMIN_ROLE = "GUARD TOUR ADMIN";

		/// <summary>
		/// Name of the Guard Tour User and Admin role
		/// </summary>
		public const string GUARDTOUR_USERANDADMIN_ROLE = "GUARD TOUR USER AND ADMIN";

		#endregion

		#region SafeRoads Locations Integration

		/// <summary>
		/// Frequency (in minutes) to run the location integration with SafeRoads
		/// </summary>
		public const string SafeRoadsIntegrationJobInterval = "SafeRoadsIntegrationJobInterval";
		/// <summary>
		/// Endpoint used to obtain an access token 
		/// </summary>
		public const string SafeRoadsIntegrationAuthEndpoint = "SafeRoadsIntegrationAuthEndpoint";
		/// <summary>
		/// Endpoint used to push locations to SafeRoads 
		/// </summary>
		public const string SafeRoadsIntegrationDataEndpoint = "SafeRoadsIntegrationDataEndpoint";
		/// <summary>
		/// SafeRoads Username 
		/// </summary>
		public const string SafeRoadsIntegrationUserName = "SafeRoadsIntegrationUserName";
		/// <summary>
		/// SafeRoads Password 
		/// </summary>
		public const string SafeRoadsIntegrationPassword = "SafeRoadsIntegrationPassword";
		/// <summary>
		/// The timestamp the job last ran. Necessary to determine deltas.
		/// </summary>
		public const string SafeRoadsIntegrationLastRun = "SafeRoadsIntegrationLastRun";
		/// <summary>
		/// The authentication toten used to connect to SafeRoads API.  
		/// </summary>
		public const string SafeRoadsIntegrationAuthToken = "SafeRoadsIntegrationAuthToken";
		/// <summary>
		/// The datetime the authToken was requested. Necessary to determien expiration 
		/// </summary>
		public const string SafeRoadsIntegrationAuthTokenRequestDateTime = "SafeRoadsIntegrationAuthTokenRequestDateTime";
		/// <summary>
		/// The timeframe in seconds the current authtoken is valid.  
		/// </summary>
		public const string SafeRoadsIntegrationAuthTokenExpiresIn = "SafeRoadsIntegrationAuthTokenExpiresIn";

		/// <summary>
		/// The default blert group for incidents pulled from SafeRoads. It will be chosen if
		/// no location match is found.
		/// </summary>
		public const string SafeRoadsIntegrationDefaultGroup = "SafeRoadsIntegrationDefaultGroup";

		#endregion

		#region Mobile Options

		/// <summary>
		/// The interval that a mobile device takes a GPS coordinates and saves them on the device
		/// </summary>
		public const string MobileGeoRefreshInterval = "MobileGeoRefreshInterval";
        /// <summary>
        /// Show/hide the Geolocation feature on the Mobile App.
        /// </summary>
        public const string EnableGeolocation = "EnableGeolocation";


		/// <summary>
		/// Allow Barcode Scanning and Matching feature on the Mobile App.
		/// </summary>
		public const string EnableBarcode = "EnableBarcode";

		/// <summary>
		/// Allow Bluetooth Beacon Scanning and Detection feature on the Mobile App.
		/// </summary>
		public const string EnableBeacon = "EnableBeacon";

		/// <summary>
		/// Allow Near Field Communication (NFC) Scanning and Matching feature on the Mobile App.
		/// </summary>
		public const string EnableNfc = "EnableNfc";

		/// <summary>
		/// Show all Site Waypoint map pins on Officer Map, not just the pins within a 1 mile radius.
		/// </summary>
		public const string ShowAllGeolocationMapPins = "ShowAllGeolocationMapPins";
        #endregion

        #region Guard Tour Mobile options

        /// <summary>
        /// Controls if Guard Tour activities get logged in the daily events
        /// </summary>
        public const string GuardTourEnableDailyEventLogging = "GuardTourEnableDailyEventLogging";
        /// <summary>
        /// Controls the default Activity Type ID for activities created from the mobile device
        /// </summary>
        public const string GuardTourDefaultActivityTypeId = "GuardTourDefaultActivityTypeId";
		/// <summary>
		/// Controls if there's a validation on the mobile device to ask the user to add a reason when
		/// pausing a tour
		/// </summary>
		public const string GuardTourEnableReasonForPauseRequired = "GuardTourEnableReasonForPauseRequired";
		/// <summary>
		/// Controls whether the mobile app will, by default, enable the guard tours as the main page
		/// </summary>
		public const string GuardTourEnableAsFirstPage = "GuardTourEnableAsFirstPage";

		#endregion

		#region Mobile Safety Check Options
		/// <summary>
		/// Enables or disables the functionality
		/// </summary>
		public const string MobileEnableSafetyCheck = "MobileEnableSafetyCheck";
		/// <summary>
		/// The interval (in minutes) to 'check' the officer
		/// </summary>
		public const string MobileSafetyCheckIntervalMinutes = "MobileSafetyCheckIntervalMinutes";
		/// <summary>
		/// The interval (in seconds) up to go before we take the lack of acknowledgment as an indication of distress
		/// </summary>
		public const string MobileSafetyCheckAcknowledgeIntervalSeconds = "MobileSafetyCheckAcknowledgeIntervalSeconds";
		/// <summary>
		/// The subject line to use on the email to the officer
		/// </summary>
		public const string MobileSafetyCheckMessageSubject = "MobileSafetyCheckMessageSubject";
		/// <summary>
		/// The message to send the officer, Original: "There has been no official update in over {0} minutes, are you ok? Please responde to the attached"
		/// </summary>
		public const string MobileSafetyCheckMessageBody = "MobileSafetyCheckMessageBody";
		/// <summary>
		/// Enables the check for a potentially slow internet connection.  Optional.	
		/// </summary>
		public const string MobileEnableSlowConnectionCheck = "MobileEnableSlowConnectionCheck";
		#endregion

		/// <summary>
		/// Config Key to control whether or not we show the Property Tab on Mobile CaseReport and ShiftInfo
		/// </summary>
		public const string EnablePropertyTabOnMobileTabbedPages = "EnablePropertyTabOnMobileTabbedPages";

		#region AdfsSecurity

		/// <summary>
		/// Identifies whether the Melberel Security is enabled
		/// </summary>
		public const string MelberelSecurityEnabled = "MelberelSecurityEnabled";

		/// <summary>
		/// URL to the authority server used for external identification
		/// </summary>
		public const string MelberelSecurityAuthority = "MelberelSecurityAuthority";

		/// <summary>
		/// The claim used to identify a user in the Melberel security context
		/// </summary>
		public const string MelberelSecurityExternalIdentifier = "MelberelSecurityExternalIdentifier";

		/// <summary>
		/// Client ID used with admin web app to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityAdminClientId = "MelberelSecurityAdminClientId";

		/// <summary>
		/// Client secret used with admin web app to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityAdminClientSecret = "MelberelSecurityAdminClientSecret";

		/// <summary>
		/// Admin web app redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityAdminRedirectUri = "MelberelSecurityAdminRedirectUri";

		/// <summary>
		/// Admin web app post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityAdminPostLogoutRedirectUri = "MelberelSecurityAdminPostLogoutRedirectUri";

		/// <summary>
		/// Client ID used with WEB API's to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityWebApiClientId = "MelberelSecurityWebApiClientId";

		/// <summary>
		/// Client secret used with WEB API's to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityWebApiClientSecret = "MelberelSecurityWebApiClientSecret";

		/// <summary>
		/// Client ID used with user web app to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityUserClientId = "MelberelSecurityUserClientId";

		/// <summary>
		/// Client secret used with user web app to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityUserClientSecret = "MelberelSecurityUserClientSecret";

		/// <summary>
		/// User web app redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityUserRedirectUri = "MelberelSecurityUserRedirectUri";

		/// <summary>
		/// User web app post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityUserPostLogoutRedirectUri = "MelberelSecurityUserPostLogoutRedirectUri";

		/// <summary>
		/// 360 Client ID used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurity360ClientId = "MelberelSecurity360ClientId";

		/// <summary>
		/// 360 Client secret used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurity360ClientSecret = "MelberelSecurity360ClientSecret";

		/// <summary>
		/// 360 Redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurity360RedirectUri = "MelberelSecurity360RedirectUri";

		/// <summary> 
		/// 360 Post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurity360PostLogoutRedirectUri = "MelberelSecurity360PostLogoutRedirectUri";

		/// <summary>
		/// Dispatch Client ID used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityDispatchClientId = "MelberelSecurityDispatchClientId";

		/// <summary>
		/// Dispatch Redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityDispatchRedirectUri = "MelberelSecurityDispatchRedirectUri";

		/// <summary> 
		/// Dispatch Post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityDispatchPostLogoutRedirectUri = "MelberelSecurityDispatchPostLogoutRedirectUri";

		/// <summary>
		/// Mobile Client ID used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityMobileClientId = "MelberelSecurityMobileClientId";

		/// <summary>
		/// Mobile Redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityMobileRedirectUri = "MelberelSecurityMobileRedirectUri";

		/// <summary> 
		/// Mobile Post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityMobilePostLogoutRedirectUri = "MelberelSecurityMobilePostLogoutRedirectUri";

		/// <summary>
		/// Community Client ID used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityCommunityClientId = "MelberelSecurityCommunityClientId";

		/// <summary>
		/// Community Client secret used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityCommunityClientSecret = "MelberelSecurityCommunityClientSecret";

		/// <summary>
		/// Community Redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityCommunityRedirectUri = "MelberelSecurityCommunityRedirectUri";

		/// <summary> 
		/// Community Post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityCommunityPostLogoutRedirectUri = "MelberelSecurityCommunityPostLogoutRedirectUri";

		/// <summary>
		/// Community Client ID used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityCommunityWebClientId = "MelberelSecurityCommunityWebClientId";

		/// <summary>
		/// Community Client secret used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityCommunityWebClientSecret = "MelberelSecurityCommunityWebClientSecret";

		/// <summary>
		/// Community Redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityCommunityWebRedirectUri = "MelberelSecurityCommunityWebRedirectUri";

		/// <summary> 
		/// Community Post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityCommunityWebPostLogoutRedirectUri = "MelberelSecurityCommunityWebPostLogoutRedirectUri";

		/// <summary>
		/// Dispatch Mobile Client ID used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityDispatchMobileClientId = "MelberelSecurityDispatchMobileClientId";

		/// <summary>
		/// Dispatch Mobile Client secret used to identify the client with the authority server
		/// </summary>
		public const string MelberelSecurityDispatchMobileClientSecret = "MelberelSecurityDispatchMobileClientSecret";

		/// <summary>
		/// Dispatch Mobile Redirect Uri used when authenticating via the authority server
		/// </summary>
		public const string MelberelSecurityDispatchMobileRedirectUri = "MelberelSecurityDispatchMobileRedirectUri";

		/// <summary> 
		/// Dispatch Mobile Post logout redirect Uri used with external authority server
		/// </summary>
		public const string MelberelSecurityDispatchMobilePostLogoutRedirectUri = "MelberelSecurityDispatchMobilePostLogoutRedirectUri";

		#endregion

		#region SMTP Settings

		/// <summary>
        /// Mail Server
        /// </summary>
        public const string MailServer = "MailServer";

		/// <summary>
		/// Mail Port
		/// </summary>
		public const string MailPort = "MailPort";

		/// <summary>
		/// Mail UserName
		/// </summary>
		public const string MailUserName = "MailUserName";

		/// <summary>
		/// Mail Password
		/// </summary>
		public const string MailPassword = "MailPassword";

		/// <summary>
		/// Mail From
		/// </summary>
		public const string MailFrom = "MailFrom";

		/// <summary>
		/// Error Notification Email 
		/// </summary>
		public const string ErrorNotificationEmail = "ErrorNotificationEmail";

		/// <summary>
		/// Enter and email address to receive error notifications of mobile issues
		/// </summary>
		public const string ErrorNotificationEmailCopyto = "ErrorNotificationEmailCopyto";

		#endregion

		#region Mobile Diag SFTP Settings
		/// <summary>
		/// The SFTP Server where the files will be stored
		/// </summary>
		public const string MobileDiagnosticSFTPServer = "MobileDiagnosticSFTPServer";

		/// <summary>
		/// The Usernamed used to login to the SFTP server
		/// </summary>
		public const string MobileDiagnosticSFTPUser = "MobileDiagnosticSFTPUser";

		/// <summary>
		/// The Password used to login to the SFTP server
		/// </summary>
		public const string MobileDiagnosticSFTPPassword = "MobileDiagnosticSFTPPassword";

		/// <summary>
		/// The FOLDER on the SFTP server where the files will be stored.
		/// </summary>
		public const string MobileDiagnosticSFTPFolder = "MobileDiagnosticSFTPFolder";
		#endregion


		#region Digital Media Resize
		/// <summary>
		/// Maximum Height for Digital Media. 
		/// </summary>
		public const string MaxDigitalMediaHeight = "MaxDigitalMediaHeight";

		/// <summary>
		/// Maximum Width for Digital Media. 
		/// </summary>
		public const string MaxDigitalMediaWidth = "MaxDigitalMediaWidth";

		/// <summary>
		/// Maximum Size for Digital Media. 
		/// </summary>
		public const string MaxDigitalMediaSize = "MaxDigitalMediaSize";

		#endregion

		#region Prirotix Integration
		/// <summary>
		/// The URL for Prirotix integraiton
		/// </summary>
		public const string PrirotixApiUrl = "PrirotixApiUrl";

		/// <summary>
		/// Prirotix integration username
		/// </summary>
		public const string PrirotixUserName = "PrirotixUserName";

		/// <summary>
		/// Prirotix integration secret/password
		/// </summary>
		public const string PrirotixSecret = "PrirotixSecret";

		/// <summary>
		/// The URL for creating an incident with Prirotix integraiton
		/// </summary>
		public const string PrirotixApiUrlIncidentCreate = "PrirotixApiUrlIncidentCreate";

		/// <summary>
		/// Prirotix enabled
		/// </summary>
		public const string PrirotixEnabled = "PrirotixEnabled";
		/// <summary>
		/// Prirotix mobile integration username
		/// </summary>
		public const string PrirotixMobileUserName = "PrirotixMobileUserName";

		/// <summary>
		/// Prirotix mobile integration secret/password
		/// </summary>
		public const string PrirotixMobileSecret = "PrirotixMobileSecret";
		#endregion

		/// <summary>
		/// Alert button related constants
		/// </summary>
		#region
			/// <summary>
			///  [Alert Button] Broker - Key  lifetime
			/// </summary>
			public const string AlertButtonKeyLifetime = "AlertButtonKeyLifetime";
		
			/// <summary>
			/// Hide Mobile Alert button Feature
			/// </summary>
			public const string AlertButtonLicenseEnabled = "AlertButtonLicenseEnabled";

			/// <summary>
			/// Hide PremiumMobile Alert button Feature
			/// </summary>
			public const string PremiumAlertButtonLicenseEnabled = "PremiumAlertButtonLicenseEnabled";
		#endregion

		/// <summary>
		/// For Blert Dashaboard
		/// </summary>
		#region

			/// <summary>
			/// [Blert Dashboard] Only Show Unread bolos
			/// </summary>
			public const string OnlyShowUnreadBolos = "OnlyShowUnreadBolos";

			/// <summary>
			/// [Blert Dashboard] DashboardUnreadBolosDaysBack
			/// </summary>
			public const string DashboardUnreadBolosDaysBack = "DashboardUnreadBolosDaysBack";

			/// <summary>
			/// [Blert Dashboard] DashboardReadBolosDaysBack
			/// </summary>
			public const string DashboardReadBolosDaysBack = "DashboardReadBolosDaysBack";
		#endregion
	}
}
