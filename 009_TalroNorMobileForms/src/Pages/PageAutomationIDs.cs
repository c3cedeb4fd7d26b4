/*
 * Maps short element keys to accessibility data for login and server-URL screens: a has-ID flag,
 * automation ID, readable name, hint and an empty address. Callers index the static table by key,
 * and an unlisted key throws from the indexer.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Pages
{
	/// <summary>
	/// Keys are not always the automation IDs, as "Remember" yields "RememberUsername" and
	/// "URLSetup" yields "URL", so look up by key rather than by ID.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static class PageAutomationIDs
	{
		/// <summary>Create dictionary from page elements.</summary>
		public static readonly IReadOnlyDictionary<string, (bool HasID, string ID, string Name, string Hint, string Address)> ElementId
			= new Dictionary<string, (bool, string, string, string, string)>
		{
			{ "Login"      , (true , $"Login"                      , "Login Button"      , "Press to Login"                        , "") },
			{ "Username"   , (true , $"Username"                   , "Username field"    , "Enter username"                        , "") },
			{ "Password"   , (true , $"Password"                   , "Password field"    , "Enter password"                        , "") },
			{ "Remember"   , (true , $"RememberUsername"           , "Remember switch"   , "Click to remember username"            , "") },
			{ "URLSetup"   , (true , $"URL"                        , "URL"               , "Enter server URL."                     , "") },
			{ "Next"       , (true , $"Next"                       , "Next button"       , "Press to validate URL and proceed"     , "") },
			{ "Back"       , (true , $"Back"                       , "Back button"       , "Press to go back to previous screen"   , "") },
		};
	}
}
