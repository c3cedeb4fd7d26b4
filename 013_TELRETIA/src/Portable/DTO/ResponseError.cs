/*
 * A single error entry with a code, the field it concerns and a message, all as text.
 */
namespace TELRETIA.Portable.DTO
{
    public class ResponseError
    {
        public string ErrorCode { get; set; }
        public string FieldName { get; set; }
        public string Message { get; set; }
    }
}
