/*
 * Carries the parameters of a media call: group, Id, item type, parent, title, description, search
 * term, a result cap, an optional media payload, and image and thumbnail options.
 */
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Dto
{
    public class DigitalMediaManagerRequest : IServiceDto
    {
        /// <summary>
        /// Both flags start false, so a request has neither set unless the caller turns one on.
        /// </summary>
        public DigitalMediaManagerRequest()
        {
            isImageRequest = false;
            isThumbnailRequest = false;
        }
        
        public int? GroupId { get; set; }
        public Guid? Id { get; set; }
        public DigitalMediaManager digitalMedia { get; set; }
        public int? itemType { get; set; }
        public string parentId { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public bool isImageRequest { get; set; }
        public bool isThumbnailRequest { get; set; }
        /// <summary>
        /// Thumbnail width and height are non-nullable and are 0 when unset.
        /// </summary>
        public int thumbnailWidth { get; set; }
        public int thumbnailHeight { get; set; }
        public string searchTerm { get; set; }
        public int? MaxRecordsReturned { get; set; }
    }
}
