/*
 * Class with no members, so an instance carries no data.
 */
using SQLite;

namespace TELRETIA.Dto
{
    public class ReportSearch
    {
    }
}
