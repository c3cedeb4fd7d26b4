using TELRETIA.Common.Enums;
using TELRETIA.Portable.Application.Interface.Model;
using System;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Document file model
    /// </summary>
    public class DocumentFileModel : TELRETIA.Portable.Application.Interface.Model.IDocumentFile, TELRETIA.Portable.Application.Interface.Model.IDocumentFileReference
    {
        /// <summary>
        /// Initializes a new instance of the DocumentFileModel class
        /// </summary>
        public DocumentFileModel()
        {
            // Defaults to DocumentFileType.Default until the caller sets a type.
            Type = DocumentFileType.Default;
        }

        /// <summary>
        /// Gets or sets the unique id for the document file model
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the original name of the document file
        /// </summary>
        public string OriginalName { get; set; }

        /// <summary>
        /// Gets the document file name and extension
        /// </summary>
        public string FullName { get { return string.Format("{0}.{1}", Name, Extension); } }

        /// <summary>
        /// Gets or sets the document file name without the extension
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the document file alternative name
        /// </summary>
        public string CustomName { get; set; }

        /// <summary>
        /// Gets or sets the document file extension
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the document file size
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the document file bytes
        /// </summary>
        public byte[] Content { get; set; }

        /// <summary>
        /// Gets or sets the document file content type such as excel, pdf, images etc
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the document file's recorder by user id
        /// </summary>
        public int Recorder { get; set; }

        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public Guid Reference { get; set; }

        /// <summary>
        /// Gets or sets the file checksum
        /// </summary>
        public string Checksum { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if document file must be overwritten
        /// </summary>
        public bool Overwrite { get; set; }

        /// <summary>
        /// Gets or sets document file type
        /// </summary>
        public DocumentFileType Type { get; set; }
    }
}
