using TELRETIA.Portable.Application.Interface.Model;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document set file reference
    /// </summary>
    public class DocumentSetFileModel : IDocumentSetFile
    {
        /// <summary>
        /// Gets or sets the document set group id
        /// </summary>
        public int? GroupId { get; set; }

        /// <summary>
        /// Gets or sets the document file id
        /// </summary>
        public int FileId { get; set; }

        /// <summary>
        /// Gets or sets the content type of the document file
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the extension of the document file
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the name of the document file
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the custom name of the document file
        /// </summary>
        public string CustomName { get; set; }

        /// <summary>
        /// Gets or sets the original name for the document file
        /// </summary>
        public string OriginalName { get; set; }

        /// <summary>
        /// Gets or sets the size of the document file
        /// </summary>
        public long Size { get; set; }
    }
}
