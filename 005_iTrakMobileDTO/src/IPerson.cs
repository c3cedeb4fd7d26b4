/*
 * Read-only person fields shared by DailyLogInfoFrom, its selection history and Person, so callers
 * can handle any of them alike.
 */
using System;

namespace iTrak.Mobile.DTO
{
    public interface IPerson
    {
        Guid PersonGuid { get; }
        PersonType PersonType { get; }
        string PersonId { get; }
        string FirstName { get; }
        string MiddleName { get; }
        string LastName { get; }
        string FullName { get; }
        Guid PropertyGUID { get; }
    }
}
