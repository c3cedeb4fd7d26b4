/*
 * Defines an audience record, its contact counts per channel, and the client contract for
 * creating, renaming, reading, deleting and counting audiences. Each call returns a bool, and
 * records are exposed through the Audiences list.
 */
using System.Collections.Generic;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IAudienceModel
    {
        int AudienceID { get; set; }
        string Name { get; set; }
        string Url { get; set; }
    }

    public interface IAudienceCountModel
    {
        int Contacts { get; set; }
        int Email { get; set; }
        int Phone { get; set; }
        int SMS { get; set; }
    }

    public interface IAudience<T> where T : class, IAudienceModel, new()
    {
        bool Create(string AudienceName);
        bool Update(int AudienceID, string NewAudienceName);
        bool Get(int AudienceID);
        bool Delete(int AudienceID);
        bool GetCount(int AudienceID);

        List<T> Audiences { get; set; }
    }
}
