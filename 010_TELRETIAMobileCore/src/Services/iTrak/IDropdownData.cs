/*
 * Declares the dropdown data service: dropdowns are loaded by any number of type names and read
 * back filtered by property, department and parent.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IDropdownData : IBaseData
    {
        Task LoadDropdownData(params string[] types);
        /// <summary>
        /// parentId is optional and defaults to null.
        /// </summary>
        IList<Dropdown> GetByType(string type, Guid? propertyId, Guid? departmentId, Guid? parentId = null);
    }
}
