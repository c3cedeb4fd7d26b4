using TELRETIA.Common.Enums;
using TELRETIA.Portable.Application.Interface.Model;
using System;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document file details model
    /// </summary>
    public class DocumentFileDetailModel : TELRETIA.Portable.Application.Interface.Model.IDocumentFileDetail, TELRETIA.Portable.Application.Interface.Model.IDocumentFileReference
    {
        /// <summary>
        /// Initializes a new instance of the DocumentFileDetailModel class
        /// </summary>
        public DocumentFileDetailModel()
        {
            // The map goes from entity to set type to a string map. It has a private setter, so
            // callers fill the dictionary that is created here.
            Associations = new Dictionary<string, IDictionary<DocumentSetType, IDictionary<string, string>>>();
            // Defaults to DocumentFileType.Default until the caller sets a type.
            Type = DocumentFileType.Default;
        }

        /// <summary>
        ///  Gets the document set associations grouped per entity
        /// </summary>
        public IDictionary<string, IDictionary<DocumentSetType, IDictionary<string, string>>> Associations { get; private set; }

        /// <summary>
        /// Gets or sets the content type of the document file
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the extension of the document file
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the unique id of the document file
        /// </summary>
        public int ID { get; set; }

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

        /// <summary>
        /// Get the user name of the user who recorded the document file
        /// </summary>
        public string Recorder { get; set; }

        /// <summary>
        /// Gets the date with seconds that the document file was recorded
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// Gets the date with seconds that the document file was recorded and is excluded from serialization.
        /// Instead, use this property to display dates via razor views
        /// </summary>
        public string RecordDateFormatted { get; set; }

        /// <summary>
        /// Gets or sets the document file type
        /// </summary>
        public DocumentFileType Type { get; set; }
    }
}
