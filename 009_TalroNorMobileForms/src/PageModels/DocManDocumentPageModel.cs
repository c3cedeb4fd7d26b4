using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The documents tab of a document set: the files of the category chosen on the tabbed page;
    /// tapping one downloads it (once) and opens it in the device's viewer.
    /// </summary>
    public class DocManDocumentPageModel : TalroNorBasePageModel
    {
        private readonly DocumentFiles _documentFiles = new DocumentFiles();

        public DocManTabbedPageModel Parent => (DocManTabbedPageModel)PreviousPageModel;

        public ObservableRangeCollection<DocumentItem> Documents { get; } = new ObservableRangeCollection<DocumentItem>();

        /// <summary>
        /// A tap opens the document; the selection is cleared so it can be opened again.
        /// </summary>
        public DocumentItem DocumentSelected
        {
            get => null;
            set
            {
                if (value != null)
                {
                    OpenDocument(value).FireAndForgetSafe();
                }

                RaisePropertyChanged();
            }
        }

        public void Init()
        {
            Parent.PropertyChanged += HandleParentPropertyChanged;
            RefreshDocuments();
        }

        public async Task OpenDocument(DocumentItem document)
        {
            // A document already downloading is not asked for again.
            if (document.Downloading)
            {
                return;
            }

            Analytics.TrackEvent("DocMan Document Opened");

            document.Downloading = true;
            try
            {
                if (!await _documentFiles.Open(document.File))
                {
                    ErrorToastNotification("The document could not be opened", 3);
                }
            }
            finally
            {
                document.Downloading = false;
            }
        }

        private void HandleParentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Parent.SelectedCategory))
            {
                RefreshDocuments();
            }
        }

        /// <summary>
        /// The files of the set that belong to the chosen category, by its document set id.
        /// </summary>
        private void RefreshDocuments()
        {
            var documentSetId = Parent.SelectedCategory?.DocumentSetId;
            var files = Parent.DocumentSet.Files?
                .Where(f => documentSetId.HasValue && f.DocumentSetId == documentSetId.Value)
                .Select(f => new DocumentItem(f))
                .ToList();

            RunOnUiThread(() => Documents.ReplaceRange(files ?? Enumerable.Empty<DocumentItem>()));
        }

        /// <summary>
        /// One file of the list: its name, size and an icon for its kind.
        /// </summary>
        public class DocumentItem : BaseModel
        {
            private bool _downloading;

            public EntityMappedDocumentFile File { get; }

            public string Name => File.Name;

            public string Size => File.Size >= 1024 * 1024
                ? $"{File.Size / (1024d * 1024d):0.0} MB"
                : $"{File.Size / 1024d:0.0} KB";

            /// <summary>
            /// A FontAwesome glyph: PDF, image, word-processor, spreadsheet or plain file.
            /// </summary>
            public string Icon
            {
                get
                {
                    switch (File.Extension?.ToLowerInvariant())
                    {
                        case "pdf": return "\uf1c1";
                        case "png":
                        case "jpg":
                        case "jpeg":
                        case "gif":
                        case "bmp": return "\uf1c5";
                        case "doc":
                        case "docx":
                        case "rtf": return "\uf1c2";
                        case "xls":
                        case "xlsx":
                        case "csv": return "\uf1c3";
                        default: return "\uf15b";
                    }
                }
            }

            public bool Downloading
            {
                get => _downloading;
                set
                {
                    if (_downloading != value)
                    {
                        _downloading = value;
                        OnPropertyChanged();
                    }
                }
            }

            public DocumentItem(EntityMappedDocumentFile file)
            {
                File = file;
            }
        }
    }
}
