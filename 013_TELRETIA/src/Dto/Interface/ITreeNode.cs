/*
 * Describes a tree node by its own Id and a nullable ParentID that points to its parent, plus name
 * and path strings.
 */
namespace TELRETIA.Dto.Interface
{
	public interface ITreeNode
	{
		string Abbreviation { get; set; }
		int? Id { get; set; }
		bool? IsInactive { get; set; }
		string FullString { get; set; }
		string Name { get; set; }
		int? ParentID { get; set; }
		string NodePath { get; set; }
	}
}
