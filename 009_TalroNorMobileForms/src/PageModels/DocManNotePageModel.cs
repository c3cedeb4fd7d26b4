/*
 * Builds the HTML for the notes tab from the category selected on the parent tabbed page model.
 * Notes takes the selected category's notes, or a placeholder when they are blank. It points image
 * sources that end in /api at the configured server URL and wraps everything in a page whose
 * stylesheet resolves against the bundle URL. Init must run after the parent is set, so that a
 * change to the parent's SelectedCategory raises a change for Notes and the view reads it again.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Common.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels
{
	public class DocManNotePageModel : TalroNorBasePageModel
	{
		public const string NO_NOTES = "<p class='lead text-center' style='margin-top: 30px; height: 100%; width: 100%;'>There are no Notes associated to the selected Category.</p>";
		private readonly IApplicationSettings _appSettings;
		private readonly Regex _imgRemoteUrlRegex = new Regex("src=\"([^\"]*?/api)", RegexOptions.IgnoreCase | RegexOptions.Multiline);

		public DocManTabbedPageModel Parent => (DocManTabbedPageModel)PreviousPageModel;
		public string BaseUrl => _appSettings.BundleUrl;
		public HtmlWebViewSource Notes
		{
			get
			{
				var url = _appSettings.TalroNorUrl;
				// The schemes are swapped only on iOS, so image requests there use the custom
				// schemes; other platforms keep the plain URL.
				if (IsiOS())
				{
					url = url.Replace("https://", "secure-telretia-image://")
						.Replace("http://", "telretia-image://");
				}
				var notes = string.IsNullOrWhiteSpace(Parent.SelectedCategory?.Notes) ? NO_NOTES : Parent.SelectedCategory.Notes;
				notes = _imgRemoteUrlRegex.Replace(notes, $"src=\"{url}/api");

				// An event is logged on every read of Notes, including each re-read after a
				// category change.
				Analytics.TrackEvent("DocMan Notes");
				return new HtmlWebViewSource
				{
					Html = "<html><head><meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1'/>" +
						   "<link href='bootstrap.min.css' type='text/css' rel='stylesheet'></head>" +
						   $"<body style='padding: 10px;'>{notes}</body></html>",
					BaseUrl = _appSettings.BundleUrl
				};
			}
		}

		public DocManNotePageModel(IApplicationSettings appSettings)
		{
			_appSettings = appSettings;
			// Settings are loaded at construction so that TalroNorUrl and BundleUrl have values
			// before the view first reads Notes or BaseUrl.
			_appSettings.Load();
		}

		public void Init()
		{
			Parent.PropertyChanged += HandleParentPropertyChanged;
		}

		private void HandleParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Parent.SelectedCategory))
			{
				RaisePropertyChanged(nameof(Notes));
			}
		}
	}
}
