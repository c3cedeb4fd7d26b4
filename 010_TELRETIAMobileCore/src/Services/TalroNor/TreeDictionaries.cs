/*
 * Serves the Location, Violation and Incident Type picker trees from tables in the local database
 * by building raw SQL over the table named after T. Nodes form a tree through a parentId column,
 * and a NodePath column lists the ids of the nodes above a node between commas. The row with Id 1
 * is never returned as a child or search result, and a top-level id of 1 means the whole tree is
 * searched. Both list queries sort by the type's text column and page with LIMIT, and all queries
 * skip inactive rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public abstract class TreeDictionaries : BaseData
    {
        public abstract ITreeNode LoadNode(int? nodeId);
        public abstract bool HasChildNodes(int? nodeId);
        public abstract List<ITreeNode> LoadChildNodes(int? nodeId, int page, int numberOfRecords);
        public abstract List<ITreeNode> SearchNodes(string searchText, int page, int numberOfRecords, int topLevelNodeId);
    }

    /// <summary>
    /// Tree Dictionaries are used on the Data Management tab - specifically the Location, Violation and Incident Type pickers.
    /// This utilizes the local SQLite db since the locations, violations and incident types need to be available offline.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class TreeDictionaries<T> : TreeDictionaries where T : class, ITreeNode, new()
    {
        /// <summary>
        /// Resolved from the DI container when the instance is created, not passed in.
        /// </summary>
        private readonly IDataClient _dataClient = DI.Get<IDataClient>();

        public override ITreeNode LoadNode(int? nodeId)
        {
            // Returns null when the id is absent or inactive; a null nodeId yields "Id = " with no
            // value.
            var sql = "Select * from " + typeof(T).Name + " WHERE Id = " + nodeId + " AND IsInactive = 0 ";

            return _dataClient.OfflineDB.Query<T>(sql).FirstOrDefault();
        }

        public override bool HasChildNodes(int? nodeId)
        {
            // Any single active child with Id above 1 is enough, so LIMIT 1 stops the scan early.
            var sql = "SELECT 1 FROM " + typeof(T).Name + " WHERE Id > 1 AND parentId = " + nodeId + " AND IsInactive = 0  LIMIT 1"; 
            return _dataClient.OfflineDB.ExecuteScalar<int>(sql) > 0;
        }

        public override List<ITreeNode> LoadChildNodes(int? nodeId, int page, int numberOfRecords)
        {
            var sql = "SELECT * FROM " + typeof(T).Name + @"
                        WHERE Id > 1 " + $@"
                          AND parentId = {nodeId} " + @"
                          AND IsInactive = 0  ORDER BY " + GetNodeTextColumn() + " ASC ";

            // Pages start at 1. For example, page 1 with 20 records gives offset 0 and "LIMIT 20",
            // and page 3 gives offset 40 and "LIMIT 40, 20". Page 0 or below makes the offset
            // negative and falls back to the first page.
            var offset = (page - 1) * numberOfRecords;
            if (offset <= 0)
            {
                sql += $" LIMIT {numberOfRecords}";
            }
            else
            {
                sql += $" LIMIT {offset}, {numberOfRecords}";
            }
            
           return _dataClient.OfflineDB.Query<T>(sql).Cast<ITreeNode>().ToList();
        }

        // above function does not do a join with Hierarchy table since that causes timeout issue
        // meaning we would get a en empty node list even though there are child nodes that match search text.
        public override List<ITreeNode> SearchNodes(string searchText, int page, int numberOfRecords, int topLevelNodeId)
        {
            var sql = string.Empty;
            var nodeTextColumn = GetNodeTextColumn();
            // The search text is lowered and wrapped in % so it matches anywhere in the lowered
            // name, and it is bound to the ? parameter rather than joined into the SQL.
            var searchPattern = "%" + searchText.ToLower() + "%";
            if (topLevelNodeId == 1)
            {
                sql = "SELECT * FROM " + typeof(T).Name + @"
                        WHERE LOWER(" + nodeTextColumn + @") LIKE ?
                          AND ID != 1
                          AND IsInactive = 0  ORDER BY " + nodeTextColumn + " ASC ";
            }
            else
            {
                // Limits results to the subtree: rows whose NodePath holds ",id," plus the top
                // node itself. For example, with top id 12 a path ",1,12,40," matches and
                // ",1,120," does not.
                sql = "SELECT * FROM " + typeof(T).Name + @"
                        WHERE LOWER(" + nodeTextColumn + @") LIKE ?
                          AND ID != 1 " + $@"
                          AND (NodePath LIKE '%,{topLevelNodeId},%' OR Id = {topLevelNodeId}) " + @"
                          AND IsInactive = 0  ORDER BY " + nodeTextColumn + " ASC ";
            }

            var offset = (page - 1) * numberOfRecords;
            if (offset <= 0)
            {
                sql += $" LIMIT {numberOfRecords}";
            }
            else
            {
                sql += $" LIMIT {offset}, {numberOfRecords}";
            }

            return _dataClient.OfflineDB.Query<T>(sql, searchPattern).Cast<ITreeNode>().ToList();
        }

        private string GetNodeTextColumn()
        {
            // Picks the column used for matching and sorting: Name for locations and incident
            // types, Violation for violations. Any other type gets an empty string.
            if (typeof(T) == typeof(HLocation))
            {
                return nameof(HLocation.Name);
            }

            if (typeof(T) == typeof(HViolation))
            {
                return nameof(HViolation.Violation);
            }

            if (typeof(T) == typeof(HIncidentType))
            {
                return nameof(HIncidentType.Name);
            }

            return "";
        }
    }
}
