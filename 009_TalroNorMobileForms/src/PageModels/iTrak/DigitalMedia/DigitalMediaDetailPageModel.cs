/*
 * Edits a single digital media item, filling it from a picked image and checking it against the
 * data client's size limit before saving. Init sets the baseline copy that the base class's change
 * tracking compares against, and RevertChanges copies the same four fields that StoreSelectedImage
 * and the title edit affect. VerifyRequiredFields returns null when the item may be saved, or
 * otherwise a message listing each failed rule.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using iTrak.Mobile.DTO;
using Plugin.Media.Abstractions;
using TELRETIA.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using TalroNor.Mobile.Forms.Base;
using Common.Mobile.Resources;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DigitalMedia
{
    public class DigitalMediaDetailPageModel : DigitalMediaDetailBasePageModel<DigitalMediaBase>
    {
        private readonly IDataClient _dataClient;

        public DigitalMediaDetailPageModel(ICacheManagerBase cacheManager, IDataClient dataClient) :
            base(cacheManager)
        {
            _dataClient = dataClient;
        }

        public override void Init(DigitalMediaBase digitalMedia = null)
        {
            base.Init(digitalMedia);
            // For an item passed in with an empty id, the baseline becomes a fresh item from the
            // parent, so change checks compare against a blank item instead of the clone.
            if (digitalMedia != null && CurrentDigitalMedia.DigitalMediaId == Guid.Empty)
            {
                _originalDigitalMedia = (DigitalMediaBase)Parent.CreateDigitalMedia();
            }
        }

        public override async Task ExecuteCloseCommand()
        {
            // The toast appears only for editable pages with no changes, and closing still goes
            // ahead either way.
            if (!IsReadOnly && !HasChanges())
            {
                InfoToastNotification(NotificationResources.InfoNoChangesWereMade, 3d);
            }
            await base.ExecuteCloseCommand();
        }

        protected override void RevertChanges(DigitalMediaBase current, DigitalMediaBase original)
        {
            current.Data = original.Data;
            current.Title = original.Title;
            current.FormerFilename = original.FormerFilename;
            current.Size = original.Size;
        }

        protected override void StoreSelectedImage(byte[] buffer, MediaFile image)
        {
            // Size records the raw byte count, not the length of the longer Base64 text.
            CurrentDigitalMedia.Data = Convert.ToBase64String(buffer);
            CurrentDigitalMedia.Size = buffer.Length;
            CurrentDigitalMedia.FormerFilename = Path.GetFileName(image.Path);
        }

        protected override DigitalMediaBase Clone(DigitalMediaBase reference)
        {
            if (reference == null)
                return null;
            return reference.Clone();
        }

        protected override string VerifyRequiredFields()
        {
            var canSave = true;
            var errorMessage = new StringBuilder();
            errorMessage.AppendLine("The following are required:");

            // A missing Size counts as zero bytes, so it always passes the limit check.
            long bytes = CurrentDigitalMedia.Size.HasValue ? (int)CurrentDigitalMedia.Size.Value : 0;
            var fileSizeInKb = bytes.ToByteSize(SizeUnits.KB);

            canSave &= ValidateFileSize(errorMessage, fileSizeInKb);
            return canSave ? null : errorMessage.ToString();
        }

        private bool ValidateFileSize(StringBuilder errorMessage, double fileSize)
        {
            var maxFileSize = (_dataClient as DataClientBase).MaxFileSize;
            // The comparison is strict, so a file exactly at the limit is accepted.
            if (fileSize > maxFileSize)
            {
                errorMessage.AppendLine(string.Format("File size must not be greater than {0} KB", maxFileSize));
                return false;
            }
            return true;
        }
    }
}
