namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// Whether the user runs guard tours, and the address of the guard tour service.
    /// </summary>
    public class GuardTourSettings
    {
        public bool HasGuardTour { get; set; }
        public string GuardTourWebApiUrl { get; set; }
    }
}
