/*
 * Factory contract for contact models: a list for a report id and group, one model from a Contact
 * DTO, and an asynchronous cautions-and-trespasses lookup that takes and returns a ContactModel.
 */
using TELRETIA.Portable.DTO.Contact;
using TalroNor.Mobile.Forms.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalroNor.Mobile.Forms.Factories
{
    public interface IContactModelFactory
    {
        List<ContactModel> Create(Guid reportId, int groupId);
        ContactModel Create(Contact contact, int groupId);
        Task<ContactModel> GetCautionsAndTrespasses(ContactModel contactModel);
    }
}
