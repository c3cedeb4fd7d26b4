/*
 * Defines a contact with its phones, emails, SMS numbers, addresses and group names, and a
 * contract that adds or updates a whole contact and reads or deletes one by CustomKey rather than
 * by a numeric id.
 */
using System.Collections.Generic;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IContactModel
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string CustomKey { get; set; }
        IPhoneModel[] Phones { get; set; }
        IEmailModel[] Emails { get; set; }
        ISMSModel[] SMSes { get; set; }
        IAddressModel[] Addresses { get; set; }
        string[] ContactGroups { get; set; } 
    }

    public interface IContact<T> where T : class, IContactModel, new()
    {
        bool AddUpdate(T contactModel);
        bool Get(string customKey);
        bool Delete(string customKey);

        List<T> Contacts { get; set; }
    }
}
