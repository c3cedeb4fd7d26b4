namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Digital media clone data transfer object
    /// </summary>
    public class DigitalMediaCloneDto
    {
        /// <summary>
        /// Initializes a new instance of the DigitalMediaCloneDto class
        /// </summary>
        public DigitalMediaCloneDto()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DigitalMediaCloneDto class
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="pSourceGuid"></param>
        /// <param name="pDestinationGuid"></param>
        public DigitalMediaCloneDto(int groupId, string pSourceGuid, string pDestinationGuid)
        {
            // The arguments are stored as given. Neither guid string is validated or parsed.
            GroupId = groupId;
            SourceGuid = pSourceGuid;
            DestinationGuid = pDestinationGuid;
        }

        /// <summary>
        /// Gets or sets the group id
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// Gets or sets the destination guid
        /// </summary>
        public string DestinationGuid { get; set; }

        /// <summary>
        /// Gets or sets the source guid
        /// </summary>
        public string SourceGuid { get; set; }
    }
}
