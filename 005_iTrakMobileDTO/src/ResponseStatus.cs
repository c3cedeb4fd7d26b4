namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Status of an iTrak service call; Message tells why a call failed.
    /// </summary>
    public class ResponseStatus
    {
        public string Message { get; set; }
    }
}
