/*
 * Holds one guard tour note: its id, the officer as plain text, the time it was recorded and the
 * note text.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    public class GuardTourNoteModel
    {
        public int Id { get; set; }
        public string Officer { get; set; }
        public DateTime RecordDate { get; set; }
        public string Notes { get; set; }
    }


}
