/*
 * Carries the foreign-key ids that link a location to an area and a group, an optional map id, and
 * the coordinates as text.
 */
namespace TELRETIA.Portable.DTO
{
    public class DispatchLocationArea
    {
        public int fk_Location { get; set; }

        public int fk_Area { get; set; }

        public int fk_Group { get; set; }

        public int? fk_Map { get; set; }

        public string Coordinates { get; set; }
    }
}
