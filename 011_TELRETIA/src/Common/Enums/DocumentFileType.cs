namespace TELRETIA.Common.Enums
{
    public enum DocumentFileType
    {
        /// <summary>
        /// A file not yet given a type.
        /// </summary>
        Default = 0,

        /// <summary>
        /// These codes differ from DocManType, so the two enums cannot be cast into each other.
        /// </summary>
        DocManEnterprise = 149,

        DocManBlert = 150
    }
}
