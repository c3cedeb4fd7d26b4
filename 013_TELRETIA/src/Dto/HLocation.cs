/*
 * Maps one location node to the SQLite table HLocation, keeping its tree fields Left, Right,
 * ParentID, ChildLevel and NodePath as ordinary columns.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
    [Table("HLocation")]
    public class HLocation : ITreeNode
    { 
      [PrimaryKey]
      public int? Id { get; set; }
      public bool? IsInactive { get; set; }
      public string RecordDate { get; set; }
      public int? Recorder { get; set; }
      public string Name { get; set; }
      public int? Left { get; set; }
      public int? Right { get; set; }
      public string FullString { get; set; }
      public string Abbreviation { get; set; }
      public int? ParentID { get; set; }
      public string Notes { get; set; }
      public int? ChildLevel { get; set; }
      /// <summary>
      /// LocationAddress and Children are Ignore-marked, so neither is saved with the row, and
      /// after a load both hold only what other code sets.
      /// </summary>
      [Ignore]
      public LocationAddress LocationAddress { get; set; }
      public string NodePath { get; set; }
      [Ignore]
      public List<int> Children { get; set; }

      public HLocation()
      {
          Children = new List<int>();
      }
    }
}
