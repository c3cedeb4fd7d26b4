/*
 * Plain location model with the same tree and address fields as HLocation but no SQLite attributes
 * on its members, a non-nullable Id and IsInactive, and a Children list the constructor starts
 * empty.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;
using SQLite;

namespace TELRETIA.Dto
{
   public class Location 
   {
      public bool IsInactive { get; set; }
      public string RecordDate { get; set; }
      public int Recorder { get; set; }
      public int Id { get; set; }
      public string Name { get; set; }
      public int? Left { get; set; }
      public int? Right { get; set; }
      public string FullString { get; set; }
      public string Abbreviation { get; set; }
      public int? ParentID { get; set; }
      public string Notes { get; set; }
      public int? ChildLevel { get; set; }
      public LocationAddress LocationAddress { get; set; }
      public List<int> Children { get; set; }

       public Location()
       {
           Children = new List<int>();
       }
   }
}
