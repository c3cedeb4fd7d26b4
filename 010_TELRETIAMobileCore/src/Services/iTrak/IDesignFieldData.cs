/*
 * Declares an asynchronous load of design fields and a lookup of one field's info by name and
 * design record type.
 */
using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IDesignFieldData : IBaseData
    {
        Task LoadDesignFields();

        DesignFieldInfo GetDesignField(string fieldName, DesignRecordType designType);
    }
}
