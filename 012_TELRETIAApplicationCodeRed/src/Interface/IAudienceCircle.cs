/*
 * Defines a circular audience area, given as integer latitude, longitude and radius, and a
 * contract that creates, updates, reads or deletes an audience's circle by AudienceID, exposing
 * results through AudienceCircles.
 */
using System.Collections.Generic;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IAudienceCircleModel
    {
        int AudienceID { get; set; }
        int Latitude { get; set; }
        int Longitude { get; set; }
        int Radius { get; set; }
        string Url { get; set; }
    }

    public interface IAudienceCircle<T> where T : class, IAudienceCircleModel, new()
    {
        bool Create(int AudienceID, int Latitude, int Longitude, int Radius);
        bool Update(int AudienceID, int Latitude, int Longitude, int Radius);
        bool Get(int AudienceID);
        bool Delete(int AudienceID);

        List<T> AudienceCircles { get; set; }
    }
}
