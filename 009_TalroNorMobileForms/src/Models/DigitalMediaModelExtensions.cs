/*
 * Copies a digital media model field by field into the media manager object that carries an
 * attachment, and returns null for a null model.
 */
using TELRETIA.Mobile.Core.Models;

namespace TalroNor.Mobile.Forms.Models
{
    public static class DigitalMediaModelExtensions
    {
        /// <summary>
        /// Only names change on the way across. Data becomes DigitalMediaData, and DigitalMediaId
        /// and ItemTypeId land in the lower-case digitalMediaId and itemTypeId. The payload is
        /// assigned without being transformed.
        /// </summary>
        public static MobileDigitalMediaManager ToMobileDigitalMediaManager(this DigitalMediaModel model)
        {
            if (model == null)
            {
                return null;
            }

            return new MobileDigitalMediaManager
            {
                ContentType = model.ContentType,
                Detail = model.Detail,
                DigitalMediaData = model.Data,
                DigitalMediaHasBeenChanged = model.DigitalMediaHasBeenChanged,
                digitalMediaId = model.DigitalMediaId,
                Extension = model.Extension,
                FormerFilename = model.FormerFilename,
                GroupId = model.GroupId,
                ID = model.ID,
                itemTypeId = model.ItemTypeId,
                RecordDate = model.RecordDate,
                ParentId = model.ParentId,
                Recorder = model.Recorder,
                Title = model.Title,
                SqliteId = model.SqliteId,
                ParentSqliteId = model.ParentSqliteId,
                IsInactive = model.IsInactive
            };
        }
    }
}
