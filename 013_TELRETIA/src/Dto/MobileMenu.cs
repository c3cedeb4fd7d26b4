/*
 * Menu node that nests its child nodes directly in Children, which the constructor starts empty,
 * while also carrying a nullable ParentId and GroupId.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
  public class MobileMenu : IServiceDto
  {
    public MobileMenu()
    {
        Children = new List<MobileMenu>();
    }

    public int? Id { get; set; }
    public string Name { get; set; }
    public int? ParentId { get; set; }
    public List<MobileMenu> Children { get; set; }
    public int? GroupId { get; set; }
  }
}
