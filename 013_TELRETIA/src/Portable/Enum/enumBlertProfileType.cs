namespace TELRETIA.Portable.Enum
{
    /// <summary>
    /// Same values as BlertProfileType, so the two convert by number.
    /// </summary>
    public enum enumBlertProfileType
    {
        DistpatchUser = 1, //your contacts when you are a mobile user
        MobileUser = 2,    //your contact list when you are a dispatch user
        WebUser = 3        //our BlertWeb control users

    }
}
