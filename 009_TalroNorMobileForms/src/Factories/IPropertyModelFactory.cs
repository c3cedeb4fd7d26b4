/*
 * Factory contract for property models: one from a Property DTO and group id, or a list for a
 * report id and group id.
 */
using TELRETIA.Portable.DTO.Property;
using TalroNor.Mobile.Forms.Models;
using System;
using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Factories
{
    public interface IPropertyModelFactory
    {
        PropertyModel Create(Property property, int groupId);
        List<PropertyModel> Create(Guid reportId, int groupId);
    }
}
