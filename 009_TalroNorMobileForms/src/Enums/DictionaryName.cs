/*
 * Dictionary names as enum members, covering activity, citation, street, contact, person
 * description, phone, address, vehicle, item, caution, quick note, disposition, property and
 * ownership values.
 */
namespace TalroNor.Mobile.Forms.Enums
{
    public enum DictionaryName
    {
        ActivityType,
        CitationType,
        Direction,
        C_StreetType,
        ContactType,
        Gender,
        Demeanor,
        Age,
        HairColor,
        Build,
        C_Race,
        EyeColor,
        PhoneType,
        AddressType,
        PlateType,
        C_VehicleColor,
        VehicleStyle,
        VehicleMake,
        ItemType,
        CautionType,
        QuickNotes,
        Disposition,
        C_PropertyCategory,
        C_PropertyType,
        C_UCRPropertyCode,
        C_PropertyColor,
        Ownership,
       
    }
}
