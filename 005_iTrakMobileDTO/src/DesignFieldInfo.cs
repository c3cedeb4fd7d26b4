namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// How a field of a record type is set up on the server.
    /// </summary>
    public class DesignFieldInfo
    {
        public DesignRecordType DesignRecordType { get; set; }
        public string FieldName { get; set; }
    }
}
