/*
 * Flattens any object into a URL query string. Json.NET serializes the object and reads it back as
 * a JObject. The tree is then walked: a scalar is added under its JSON path, an array of scalars
 * repeats its path once for each value, and nested objects recurse, giving keys such as
 * "Filter.Name" or "Items[0].Id".
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.Mobile.Core.Services.DataManagement
{
	internal static class QueryStringHelper
	{
		public static String ToQueryString(object request)
		{
			// ParseQueryString on an empty string gives a collection whose ToString URL-encodes
			// the entries and joins them as name=value pairs with &.
			NameValueCollection nameValueCollection = HttpUtility.ParseQueryString(string.Empty);
			var serializedRequest = JsonConvert.SerializeObject(request);
			var deserializedRequestObject = JsonConvert.DeserializeObject<JObject>(serializedRequest);
			ToQueryString(deserializedRequestObject, nameValueCollection);
			return nameValueCollection.ToString();
		}

		private static void ToQueryString(JObject data, NameValueCollection queryString)
		{
			foreach (var property in data)
			{
				if (property.Value is JValue)
				{
					AddNameValueToQueryString(property.Value.Path, GetValue(property.Value), queryString);
				}
				else if (property.Value is JArray)
				{
					ProcessJArrayToQueryString(property.Value as JArray, queryString);
				}
				else
				{
					ToQueryString(property.Value as JObject, queryString);
				}
			}
		}

		private static void ProcessJArrayToQueryString(JArray array, NameValueCollection queryString)
		{
			// The first element picks the branch; an empty array has none and adds nothing.
			if (array.First is JValue)
			{
				foreach (var value in array.Values())
				{
					AddNameValueToQueryString(array.Path, GetValue(value), queryString);
				}
			}
			else
			{
				foreach (var element in array)
				{
					ToQueryString(element as JObject, queryString);
				}
			}
		}

		private static void AddNameValueToQueryString(string path, string value, NameValueCollection queryString)
		{
			// A null serializes to empty text, so null properties drop out of the query along with
			// blank strings.
			if (string.IsNullOrWhiteSpace(value) == false)
			{
				queryString.Add(path, value);
			}
		}

		private static string GetValue(JToken fieldValue)
		{
			string value = ((JValue)fieldValue).ToString(CultureInfo.InvariantCulture);
			var fieldValueAsJValue = (JValue)fieldValue;
			if (fieldValueAsJValue.Type == JTokenType.Date)
			{
				var dateTime = (DateTime)fieldValueAsJValue.Value;
				// A value at exactly midnight is sent date-only, as yyyy-MM-dd.
				if (dateTime.TimeOfDay == TimeSpan.FromSeconds(0))
				{
					value = dateTime.ToString("yyyy-MM-dd");
				}
				else
				{
					// Other times keep whole seconds: a UTC value ends in Z and any other kind
					// carries an offset such as +02:00.
					var format = string.Format(dateTime.Kind == DateTimeKind.Utc ? @"yyyy-MM-ddTHH\:mm\:ssZ" : @"yyyy-MM-ddTHH\:mm\:sszzz");
					value = dateTime.ToString(format);
				}
			}

			return value;
		}
	}
}
