/*
 * Answers permission questions from the offline database's RolePermission, RoleAssignment,
 * Department, PropertyGroup and iTrakProperty tables, with no network call. The module checks scan
 * RolePermission rows by substring. HasSpecificPermission counts exact matches, narrowed by an
 * optional department, property group and property. The property lookups join role assignments to
 * permissions, filtered by the first cached department. Results depend entirely on what those
 * tables hold at call time.
 */
namespace TELRETIA.Mobile.Core.Services.iTrak
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DataManagement;
	using global::iTrak.Mobile.DTO;
	using Enums.iTrak;

	public class UserPermissionData : Bases.BaseData, IUserPermissionData
	{
		readonly IDataClient _dataClient;

		public UserPermissionData(IDataClient dataClient)
		{
			_dataClient = dataClient;
		}

		public bool HasPermission(ITrakModuleType moduleType)
		{
			var hasPermission = false;

			// Module types other than DailyLog and IncidentFile leave this empty, so the method
			// returns false without querying.
			var permission = string.Empty;
			switch (moduleType)
			{
				case ITrakModuleType.DailyLog:
					permission = "DailyLog";
					break;
				case ITrakModuleType.IncidentFile:
					permission = "IncidentFile";
					break;
			}

			if (!string.IsNullOrWhiteSpace(permission))
			{
				// This is a substring test, so any permission containing the module name counts,
				// e.g. "Create_DailyLog" or "ViewMyOwn_DailyLog" both grant DailyLog.
				hasPermission = _dataClient.OfflineDB
	                                       .Table<RolePermission>()
	                                       .Any(p => p.Permission.IndexOf(permission) >= 0);
			}

			return hasPermission;
		}

		public bool HasCreatePermission(ITrakModuleType moduleType)
		{
			var hasCreatePermission = false;

			// The whole table is loaded before the switch, even for module types that match no
			// case and return false.
			var rolePermissions = _dataClient.OfflineDB.Table<RolePermission>().ToList();

			switch (moduleType)
			{
				case ITrakModuleType.DailyLog:
					hasCreatePermission = rolePermissions.Exists(x => x.Permission.Contains("Create_DailyLog"));
					break;
				case ITrakModuleType.IncidentFile:
					hasCreatePermission = rolePermissions.Exists(x => x.Permission.Contains("Create_IncidentFile"));
					break;
			}

			return hasCreatePermission;
		}

		public bool HasSearchPermission(ITrakModuleType moduleType)
		{
			var hasSearchPermission = false;

			var rolePermissions = _dataClient.OfflineDB.Table<RolePermission>().ToList();

			switch (moduleType)
			{
				case ITrakModuleType.DailyLog:
					// Either the general or the own-records view permission is enough to allow
					// searching.
					hasSearchPermission = rolePermissions.Exists(x => x.Permission.Contains("View_DailyLog") || x.Permission.Contains("ViewMyOwn_DailyLog"));
					break;
				case ITrakModuleType.IncidentFile:
					hasSearchPermission = rolePermissions.Exists(x => x.Permission.Contains("View_IncidentFile") || x.Permission.Contains("ViewMyOwn_IncidentFile"));
					break;
			}

			return hasSearchPermission;
		}

		public IList<Property> GetPropertiesWithCreatePermission(ITrakModuleType moduleType)
		{
			// Every module type other than DailyLog maps to the incident file permission.
			var permission = moduleType == ITrakModuleType.DailyLog ? "Create_DailyLog" : "Create_IncidentFile";

			return GetPropertiesWithPermission(permission);
		}

		public IList<Property> GetPropertiesWithCreatePermission(PersonType personType)
		{
			// A person type with no case keeps this empty, and GetPropertiesWithPermission then
			// returns an empty list.
			var permission = string.Empty;
			switch (personType)
			{
				case PersonType.Other:
					permission = "Create_GenericParticipants";
					break;
				case PersonType.Subject:
					permission = "CreateAtProperty_SubjectRecords";
					break;
				case PersonType.Personnel:
					permission = "Create_PersonnelRecords";
					break;
			}

			return GetPropertiesWithPermission(permission);
		}

		public bool HasSpecificPermission(string permission)
		{
			return HasSpecificPermission(permission, null, null, null);
		}

		public bool HasSpecificPermission(string permission, Guid? propertyId, Guid departmentId)
		{
			return HasSpecificPermission(permission, null, propertyId, departmentId);
		}

		/// <summary>
		/// Unlike the module checks, this needs an exact permission match and is true when at least
		/// one joined row exists.
		/// </summary>
		public bool HasSpecificPermission(string permission, Guid? propertyGroupId, Guid? propertyId, Guid? departmentId)
		{
			// The arguments are appended in the same order as the placeholders added below
			// (permission, department, group, property), and the two must stay aligned.
			var args = new List<object> {permission};

			var query = @"SELECT Count(*)
                        FROM RoleAssignment ra
                        INNER JOIN RolePermission rp ON rp.RoleId = ra.RoleId
                        WHERE rp.Permission = ? ";
			if (departmentId.HasValue)
			{
				query += " AND rp.DepartmentId = ? ";
				args.Add(departmentId.Value);
			}

			if (propertyGroupId.HasValue)
			{
				query += " AND ra.PropertyGroupId = ? ";
				args.Add(propertyGroupId.Value);
			}

			if (propertyId.HasValue)
			{
				query += " AND ra.PropertyId = ? ";
				args.Add(propertyId.Value);
			}

			var count = _dataClient.OfflineDB.ExecuteScalar<int>(query, args.ToArray());

			return count > 0;
		}

		public IList<PropertyGroup> GetPropertyGroupsWithPermission(string permission)
		{
			if (string.IsNullOrWhiteSpace(permission))
			{
				return new List<PropertyGroup>();
			}

			// Only the first cached department is used. With no Department row the second
			// parameter is null, and the SQL equality against null matches no rows.
			var department = _dataClient.OfflineDB.Table<Department>().FirstOrDefault();

			const string query = @"SELECT * 
                    FROM PropertyGroup p
                   WHERE p.Id IN (
                      SELECT DISTINCT PropertyGroupId
                        FROM RoleAssignment ra
                       INNER JOIN RolePermission rp ON rp.RoleId = ra.RoleId
                       WHERE rp.Permission = @0
                         AND rp.DepartmentId = @1
                   )
                  ORDER BY p.Name";

			// Groups come back sorted by name in SQL.
			var propertyGroups = _dataClient.OfflineDB.Query<PropertyGroup>(query, permission, department?.Id);

			return propertyGroups;
		}

		public IList<Property> GetPropertiesWithPermission(string permission)
		{
			if (string.IsNullOrWhiteSpace(permission))
			{
				return new List<Property>();
			}

			var department = _dataClient.OfflineDB.Table<Department>().FirstOrDefault();

			const string query = @"SELECT * 
                    FROM iTrakProperty p
                   WHERE p.Id IN (
                      SELECT DISTINCT PropertyId
                        FROM RoleAssignment ra
                       INNER JOIN RolePermission rp ON rp.RoleId = ra.RoleId
                       WHERE rp.Permission = @0
                         AND rp.DepartmentId = @1
                   )";

			var properties = _dataClient.OfflineDB.Query<Property>(query, permission, department?.Id);
			// Properties are sorted by name in memory instead. A null query result is passed
			// through as null.
			return properties?.OrderBy(x => x.Name).ToList();
		}

		public bool IsPropertyGroupGuid(Guid propertyGuid)
		{
			// Tells a property group id apart from a property id by looking it up among cached
			// groups.
			return _dataClient.OfflineDB.Table<PropertyGroup>().Any(x => x.Id == propertyGuid);
		}
	}
}
