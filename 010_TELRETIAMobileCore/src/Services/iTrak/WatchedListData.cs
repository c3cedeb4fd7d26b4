/*
 * Keeps a local copy of the server's watched-person list in the offline database.
 * LoadWatchedListData downloads the list at most once successfully per process, using the static
 * CacheStatus shared by all instances. Single-person insert and remove calls change the local copy
 * directly. Every change, and every download, stamps the last-refresh time in application
 * settings.
 */
namespace TELRETIA.Mobile.Core.Services.iTrak
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Bases;
	using global::Common.Mobile.Core.Interfaces;
	using global::Common.Mobile.Core.Utilities;
	using DataManagement;
	using global::iTrak.Mobile.DTO;

	public class WatchedListData : BaseData, IWatchedListData
	{
		public const string WatchedListUrl = "/api/v1/WatchedList";

		private readonly IDataClient _dataClient;
		private readonly IApplicationSettings _applicationSettings;

		/// <summary>
		/// Static, so one status is shared by every instance.
		/// </summary>
		public static CacheStatus CacheStatus { get; set; }

		public WatchedListData(IDataClient dataClient, IApplicationSettings applicationSettings)
		{
			_dataClient = dataClient;
			_applicationSettings = applicationSettings ?? throw new ArgumentNullException(nameof(applicationSettings));
		}

		public IList<WatchedPerson> GetWatchedListFromCache()
		{
			return _dataClient.OfflineDB.Table<WatchedPerson>().ToList();
		}

		public async Task RetrieveFromServerAndInsertWatchedPersonsIntoCache()
		{
			var response = await _dataClient.GetAsync<Response<WatchedPerson>>(WatchedListUrl, true);
			// An empty or missing result leaves the existing cache untouched, yet the refresh time
			// is still updated below.
			if (response.Results != null && response.Results.Count > 0)
			{
				SaveWatchedListCache(response.Results);
			}

			SaveLastRefreshDateTime();
		}

		public async Task LoadWatchedListData()
		{
			// Only success short-circuits, so a Started or CompletedFailed status lets a later
			// call try again.
			if (CacheStatus == CacheStatus.CompletedSuccessfully)
			{
				return;
			}

			CacheStatus = CacheStatus.Started;
			try
			{
				await RetrieveFromServerAndInsertWatchedPersonsIntoCache();
				CacheStatus = CacheStatus.CompletedSuccessfully;
			}
			catch (Exception e)
			{
				Logger.Log(e);
				if (CacheStatus != CacheStatus.CompletedSuccessfully)
				{
					CacheStatus = CacheStatus.CompletedFailed;
				}
			}
		}

		public void InsertWatchedPersonIntoCache(WatchedPerson watchedPerson)
		{
			// The refresh time is updated even when the person is already cached and nothing is
			// inserted.
			SaveLastRefreshDateTime();

			// Duplicates are detected by PersonGuid, not by the whole record.
			if (_dataClient.OfflineDB.Table<WatchedPerson>().Any(x => x.PersonGuid == watchedPerson.PersonGuid))
			{
				return;
			}

			_dataClient.OfflineDB.Insert(watchedPerson);
		}

		public void RemoveWatchedPersonFromCache(WatchedPerson watchedPerson)
		{
			SaveLastRefreshDateTime();
			_dataClient.OfflineDB.Delete(watchedPerson);
		}

		private void SaveLastRefreshDateTime()
		{
			//Update the Setting for Last Refresh.
			_applicationSettings.Load();
			// Uses local time.
			_applicationSettings.WatchedListLastRefreshDateTime = DateTime.Now;
			_applicationSettings.Save();
		}

		private void SaveWatchedListCache(List<WatchedPerson> watchedPersons)
		{
			Retry(retry =>
			{
				// On the pass numbered 1, the table is dropped and recreated before reloading,
				// which rebuilds its schema.
				if (retry == 1)
				{
					_dataClient.OfflineDB.DropTable<WatchedPerson>();
					_dataClient.OfflineDB.CreateTable<WatchedPerson>();
				}

				// Clearing before inserting replaces the cache wholesale, so people no longer on
				// the server list disappear.
				_dataClient.OfflineDB.DeleteAll<WatchedPerson>();
				_dataClient.OfflineDB.InsertAll(watchedPersons, true);
			}, 3, true);
		}
	}
}
