/*
 * Reads and writes report data. It fetches one report from the server, submits a report, hands out
 * offline report numbers, and builds pull operations that copy the report table and its child
 * tables (addresses, dates, digital media, narratives) into the local offline store. It also looks
 * reports up in that store. Each PullX method builds its query from the matching
 * GetXPullOperation, with the report id list filled into the filter. It then pulls through the
 * cache manager's offline sync table, logging any failure and rethrowing it.
 */
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Report;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class ReportData : BaseData, IReportData
    {
        /// <summary>
        /// Used only for the direct server calls and, through DI, by the static OfflineNumber
        /// getter's own instance.
        /// </summary>
        private readonly IDataClient _dataClient;
        /// <summary>
        /// Source of the offline sync tables that every Pull method fills and every local lookup
        /// reads.
        /// </summary>
        private readonly ICacheManager _cacheManager;

        public ReportData(IDataClient dataClient, ICacheManager cacheManager)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
        }

		/// <summary>
		/// A blank or whitespace id returns null without a request. Any exception, including one
		/// raised by indexing an empty or missing Results collection, is logged and also turned
		/// into null, so null covers both "not found" and "request failed".
		/// </summary>
		public TELRETIA.Dto.Report GetReportFromServerById(string reportId)
		{
			if (string.IsNullOrWhiteSpace(reportId))
				return null;

			try
			{
				string requestUrl = $"/api/report/?groupId=-1&id={reportId}";

				var dto = _dataClient.Get<ResponseDTO<TELRETIA.Dto.Report>>(requestUrl, true);

				// Only the first result is used; any further results are ignored.
				return dto.Results[0];
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(ex);
				return null;
			}
		}

		/// <summary>
		/// Request failures never reach the caller as exceptions: they come back as a response
		/// whose ErrorMessage is the exception message. A null reviewSet is sent as null.
		/// </summary>
		public async Task<TELRETIA.Portable.DTO.Report.SubmitReportResponse> SubmitReport(Guid reportId, ReportType reportType, int? reviewSet = null)
		{
			try
			{
				var requestUrl = "/api/Report/Submit/";
				var request = new TELRETIA.Portable.DTO.Report.SubmitReportRequest { ReportId = reportId, ReportType = reportType, ReviewSet = reviewSet };
				var responseDTO = await _dataClient.CreateAsync<ResponseDTO<TELRETIA.Portable.DTO.Report.SubmitReportResponse>>(requestUrl, request);
				return responseDTO.Result;
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(ex);
				return new TELRETIA.Portable.DTO.Report.SubmitReportResponse { ErrorMessage = ex.Message };
			}
		}

		/// <summary>
		/// Reading this property has a side effect: it returns the stored number and writes the
		/// next one back. For example, a stored "X-7" is returned, and the row becomes "X-8". With
		/// no login row, the result is an empty string.
		/// </summary>
		public static string OfflineNumber
		{
			get
			{
				// The getter is static, so it cannot use the instance field and resolves its own
				// data client.
				IDataClient _dataClient = global::Common.Mobile.Core.Utilities.DI.Get<IDataClient>();
				var loginRecord = _dataClient.OfflineDB.Table<TELRETIA.Dto.MobileLogin>().FirstOrDefault();
				if (loginRecord != null)
				{
					// Captured before incrementing, so the caller gets the pre-increment value
					// even if the update below fails.
					string result = loginRecord.ReportOfflineNumber;

					try
					{
						// Expects "prefix-number". With no dash, a non-numeric part or a counter
						// that overflows int, the exception is logged, the stored value is left
						// unchanged, and later reads keep returning the same number.
						string[] data = loginRecord.ReportOfflineNumber.Split('-');
						int incremental = int.Parse(data[1]);
						incremental++;

						string newOfflineNumber = data[0] + "-" + incremental.ToString();
						loginRecord.ReportOfflineNumber = newOfflineNumber;
						_dataClient.OfflineDB.Update(loginRecord);
					}
					catch (Exception ex)
					{
						global::Common.Mobile.Core.Utilities.Logger.Log(new Exception("Error trying update ReportOfflineNumber in MobileLogin SQLite table", ex));
					}

					return result;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// The order is fixed: Report first, then its children. dependOn and dependOnProperty apply
		/// only to the Report operation, and dateTypeList applies only to the date operation.
		/// </summary>
		public PullOperation[] GetReportPullOperations(Type dependOn = null, string dependOnProperty = null, List<ReportDateType> dateTypeList = null)
		{
			return new[]
			{
				GetReportPullOperation(dependOn, dependOnProperty),
				GetReportAddressPullOperation(),
				GetReportDatePullOperation(dateTypeList),
				GetReportDigitalMediaPullOperation(),
				GetReportNarrativePullOperation(),
			};
		}

		/// <summary>
		/// The {0} slot in the filter is filled from the id list against column pk_report, and
		/// inactive rows are excluded. There is no dependency by default.
		/// </summary>
		public PullOperation GetReportPullOperation(Type dependeOn=null, string dependOnProperty=null)
		{
			return new PullOperation
			{
				DataType = typeof(Portable.DTO.Report.Report),
				FilterExpression = "({0}) and IsInactive = False",
				FilterReplacement = new InOperatorFilterReplacement("pk_report", typeof(Guid)),
				DependOn = dependeOn,
				DependOnProperty = dependOnProperty
			};
		}
		
		/// <summary>
		/// A null or empty id list returns without pulling. The Guids are cast to object because
		/// CreateSyncQueryOptions takes an object sequence.
		/// </summary>
		public async Task PullReport(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
		{
			if (reportIdList == null || reportIdList.Count <=0)
				return;

			var query = GetReportPullOperation().CreateSyncQueryOptions(reportIdList.Cast<object>());

			try
			{
				var syncTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.Report>();
				await syncTable.PullAsync(syncKey, query, shouldIgnoreDelta);
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(new Exception($"Error pulling data from ReportTable, expression: '{query.FilterExpression}'", ex));

				// Rethrown after logging the filter expression, so callers awaiting several pulls
				// together still see the failure.
				throw;
			}
		}
		
		/// <summary>
		/// Children are matched on fk_report and are marked as depending on Report through its
		/// ReportId property.
		/// </summary>
		public PullOperation GetReportAddressPullOperation()
		{
			return new PullOperation
			{
				DataType = typeof(Portable.DTO.Report.ReportAddress),
				FilterExpression = "({0}) and IsInactive = False",
				FilterReplacement = new InOperatorFilterReplacement("fk_report", typeof(Guid)),
				DependOn = typeof(Portable.DTO.Report.Report),
				DependOnProperty = "ReportId"
			};
		}
		
		public async Task PullReportAddress(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
		{
			if (reportIdList == null || reportIdList.Count <= 0)
				return;

			var query = GetReportAddressPullOperation().CreateSyncQueryOptions(reportIdList.Cast<object>());

			try
			{
				var syncTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportAddress>();
				await syncTable.PullAsync(syncKey, query, shouldIgnoreDelta);
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(new Exception($"Error pulling data from ReportAddressTable, expression: '{query.FilterExpression}'", ex));

				throw;
			}
		}
		
		/// <summary>
		/// Without date types, the filter has the same shape as the other children's. With types,
		/// an OR group on fk_dateType is appended. For example, types whose integer values are 1
		/// and 3 give "({0}) and IsInactive = False and (fk_dateType = 1 or fk_dateType = 3)".
		/// </summary>
		public PullOperation GetReportDatePullOperation(List<ReportDateType> dateTypeList = null)
		{
			var filterExpression = "({0}) and IsInactive = False";

			// True for both null and empty lists, since a null Count compares as not greater than
			// 0.
			if (!(dateTypeList?.Count > 0))
			{
				return new PullOperation
				{
					DataType = typeof(Portable.DTO.Report.ReportDate),
					FilterExpression = filterExpression,
					FilterReplacement = new InOperatorFilterReplacement("fk_report", typeof(Guid)),
					DependOn = typeof(Portable.DTO.Report.Report),
					DependOnProperty = "ReportId"
				};
			}
			
			// Enum values are written as their integer values, joined so that the first
			// "fk_dateType = " comes from the appended text and each later one comes from the
			// separator.
			var dateTypeListString = string.Join(" or fk_dateType = ", dateTypeList.Select(p => (int)p).ToList());
			filterExpression += $" and (fk_dateType = {dateTypeListString})";

			return new PullOperation
			{
				DataType = typeof(Portable.DTO.Report.ReportDate),
				FilterExpression = filterExpression,
				FilterReplacement = new InOperatorFilterReplacement("fk_report", typeof(Guid)),
				DependOn = typeof(Portable.DTO.Report.Report),
				DependOnProperty = "ReportId"
			};
		}
		
		public async Task PullReportDate(string syncKey, List<Guid> reportIdList, List<ReportDateType> dateTypeList = null, bool shouldIgnoreDelta = false)
		{
			if (reportIdList == null || reportIdList.Count <= 0)
				return;

			var query = GetReportDatePullOperation(dateTypeList).CreateSyncQueryOptions(reportIdList.Cast<object>());

			try
			{
				var syncTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportDate>();
				await syncTable.PullAsync(syncKey, query, shouldIgnoreDelta);
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(new Exception($"Error pulling data from ReportDateTable, expression: '{query.FilterExpression}'", ex));

				throw;
			}
		}
		
		/// <summary>
		/// Media rows point at their report through the string column ParentId, so the ids are
		/// matched as strings rather than Guids.
		/// </summary>
		public PullOperation GetReportDigitalMediaPullOperation()
		{
			return new PullOperation
			{
				DataType = typeof(Portable.DTO.Report.ReportDigitalMedia),
				FilterExpression = "({0}) and IsInactive = False",
				FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string)),
				DependOn = typeof(Portable.DTO.Report.Report),
				DependOnProperty = "ReportId"
			};
		}
		
		public async Task PullReportDigitalMedia(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
		{
			if (reportIdList == null || reportIdList.Count <= 0)
				return;

			var query = GetReportDigitalMediaPullOperation().CreateSyncQueryOptions(reportIdList.Cast<object>());

			try
			{
				var syncTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportDigitalMedia>();
				await syncTable.PullAsync(syncKey, query, shouldIgnoreDelta);
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(new Exception($"Error pulling data from ReportDigitalMediaTable, expression: '{query.FilterExpression}'", ex));

				throw;
			}
		}
		
		public List<Portable.DTO.Report.ReportDigitalMedia> GetDigitalMediaByReportId(Guid reportId)
		{
			// Guid.ToString() gives the lowercase hyphenated form, and the comparison is exact
			// string equality, so ParentId must be stored in that same form to match.
			var reportIdString = reportId.ToString();
			return _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportDigitalMedia>()
				.Where(p => p.ParentId == reportIdString)
				.ToList();
		}
		
		/// <summary>
		/// Narratives are matched on fk_Report.
		/// </summary>
		public PullOperation GetReportNarrativePullOperation()
		{
			return new PullOperation
			{
				DataType = typeof(Portable.DTO.Report.ReportNarrative),
				FilterExpression = "({0}) and IsInactive = False",
				FilterReplacement = new InOperatorFilterReplacement("fk_Report", typeof(Guid)),
				DependOn = typeof(Portable.DTO.Report.Report),
				DependOnProperty = "ReportId"
			};
		}
		
		public async Task PullReportNarrative(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
		{
			if (reportIdList == null || reportIdList.Count <= 0)
				return;

			var query = GetReportNarrativePullOperation().CreateSyncQueryOptions(reportIdList.Cast<object>());

			try
			{
				var syncTable = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportNarrative>();
				await syncTable.PullAsync(syncKey, query, shouldIgnoreDelta);
			}
			catch (Exception ex)
			{
				global::Common.Mobile.Core.Utilities.Logger.Log(new Exception($"Error pulling data from ReportNarrativeTable, expression: '{query.FilterExpression}'", ex));

				throw;
			}
		}
		
		/// <summary>
		/// Reads only the local sync table; nothing is pulled from the server here.
		/// </summary>
		public List<Portable.DTO.Report.ReportNarrative> GetReportNarrativesByReportId(Guid reportId)
		{
			return _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportNarrative>()
				.Where(p => p.ReportId == reportId)
				.ToList();
		}
		
		/// <summary>
		/// Reads only the local store. Returns null if the report has not been pulled. Otherwise,
		/// it attaches the first matching address, or null if there is none; any further addresses
		/// are not attached.
		/// </summary>
		public Portable.DTO.Report.Report GetReportById(Guid reportId)
		{
			var report = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.Report>()
				.Where(p => p.ReportId == reportId)
				.FirstOrDefault();

			if (report == null)
				return null;

			report.ReportAddress = _cacheManager.GetOfflineSyncTable<Portable.DTO.Report.ReportAddress>()
				.Where(x => x.ReportId == reportId)
				.FirstOrDefault();

			return report;
		}
	}
}
