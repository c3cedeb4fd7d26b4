/*
 * Lets the user choose or remove the print logo, which is held on the parent print settings model
 * as LogoToSave and previewed here through LogoSource. Init subscribes to the parent's property
 * changes and loads the current logo, so the preview follows each change of LogoToSave. Changing
 * the logo asks for confirmation and storage permission, picks a photo, rejects large files,
 * resizes the image and stores it as base64 on the parent. Removing it clears the parent value and
 * shows the bundled print.png.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Resources;
using TELRETIA.Common.Extensions;
using TELRETIA.Dto;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;
using Plugin.Media.Abstractions;

namespace TalroNor.Mobile.Forms.PageModels
{
	public class PrintSettingsLogoPageModel : TalroNorBasePageModel
	{
		private readonly IImageResizer _imageResizer;

		public PrintSettingsLogoPageModel(IImageResizer imageResizer)
		{
			_imageResizer = imageResizer;
			ChangeLogoCommand = GetTapCommand(async () => await ExecuteChangeLogoCommand());
            // Runs on the calling (UI) thread, so LogoSource and the parent's property change are
            // raised on the UI thread.
            RemoveLogoCommand = GetTapCommand(ExecuteRemoveLogoCommand);
		}

		private ImageSource _logoSource;
		public ImageSource LogoSource
		{
			get => _logoSource;
			set
			{
				_logoSource = value;
				// Raises a change on every assignment, even when the value is the same.
				RaisePropertyChanged(nameof(LogoSource));
			}
		}

		public PrintSettingsTabbedPageModel Parent => (PrintSettingsTabbedPageModel)PreviousPageModel;

		public ICommand ChangeLogoCommand { get; private set; }
        public ICommand RemoveLogoCommand { get; private set; }

		public void Init()
		{
			Parent.PropertyChanged += HandleParentPropertyChanged;
			LoadLogo();
		}

        public async Task ExecuteChangeLogoCommand()
        {
            if (!await DisplayConfirmation("Caution:", "Changing this logo will change it for ALL groups. Are you sure you want to change the logo?", "Yes", "Cancel"))
            {
                return;
            }
            var result = await RequestReadOnlyStoragePermission();
            if (!result)
            {
                await DisplayAlert(NotificationResources.PermissionRequired, NotificationResources.PermissionNoAccessStorage, "OK");
                return;
            }

            // The picker limits the image to 400 pixels on its longest side and returns null when
            // the user cancels.
            using (var selectedImage = await SelectPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions { MaxWidthHeight = 400 }))
            {
                if (selectedImage != null)
                {
                    var logoByte = MediaFileToByteArray(selectedImage);
                    // The 50000-byte limit is checked on the picked bytes before resizing.
                    if (logoByte.Length > 50000)
                    {
                        ErrorToastNotification("Logo must be less than 50 kB");
                        return;
                    }

                    var resizedLogo = _imageResizer.ResizeImage(logoByte, 100, 100);

                    // LogoSource is not set here; the preview changes through
                    // HandleParentPropertyChanged when the parent reports the LogoToSave change.
                    Parent.LogoToSave = new DigitalMediaManager()
					{
						IsInactive = false,
						Title = "Citation Print Logo",
						Detail = "Citation Print Logo",
						GroupId = -1,
						ParentId = "-1",
						RecordDate = DateTime.Now.ToUnixTime().ToString(),
						DigitalMediaData = System.Convert.ToBase64String(resizedLogo),
						itemTypeId = 153
					};
                }
            }
        }

		public void ExecuteRemoveLogoCommand()
		{
			Parent.LogoToSave = null;
			// LoadLogo ignores a null LogoToSave, so the placeholder image has to be set here
			// directly.
			LogoSource = ImageSource.FromFile("print.png");
		}

		private void HandleParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Parent.LogoToSave))
			{
				LoadLogo();
			}
		}

		private void LoadLogo()
		{
			// When there is no logo data, LogoSource keeps its current value.
			if (Parent.LogoToSave != null && Parent.LogoToSave.DigitalMediaData != null)
			{
				var byteimage = System.Convert.FromBase64String(Parent.LogoToSave.DigitalMediaData);
				// The factory opens a new MemoryStream over the decoded bytes each time it is
				// called, so the image can be loaded more than once.
				LogoSource = ImageSource.FromStream(() => new MemoryStream(byteimage));
			}
		}
	}
}
