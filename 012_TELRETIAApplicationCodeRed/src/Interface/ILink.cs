/*
 * Describes a link record with four text properties whose names are lowercase: rel, href,
 * description and type.
 */
namespace TELRETIA.Application.CodeRed.Interface
{
    public interface ILink
    {
        string rel { get; set; }
        string href { get; set; }
        string description { get; set; }
        string type { get; set; }
    }
}
