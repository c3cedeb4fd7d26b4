namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// The kind of a person record. Contacts are the generic participants (other people), and
    /// staff are personnel, so each pair shares one value.
    /// </summary>
    public enum PersonType
    {
        Contact,
        Personnel,
        Subject,
        GenericParticipant = Contact,
        Other = Contact,
        Staff = Personnel
    }
}
