namespace TELRETIA.Blert.Enum
{
    public enum BlertProfileType
    {
        /// <summary>
        /// There is no value 0, so a default-initialized field matches no member.
        /// </summary>
        DistpatchUser = 1, //your contacts when you are a mobile user
        MobileUser = 2,    //your contact list when you are a dispatch user
        WebUser = 3        //our BlertWeb control users

    }
}
