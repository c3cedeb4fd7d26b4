namespace TELRETIA.Portable.Common.Enums.Nibrs
{
    /// <summary>
    /// Nibrs file data type that is stored on server as licence file, this is to select file type agains value
    /// </summary>
    public enum NibrsFileType
    {
        /// <summary>
        /// Numbering is explicit, and XMLFile is 0, so an uninitialized value of this type means
        /// XML.
        /// </summary>
        TextFile = 1,

        XMLFile = 0

    }
}
