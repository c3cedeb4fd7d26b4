using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Builds the JSON payload strings sent for push notifications, either for one device or split
    /// into batches for many registration ids.
    /// </summary>
    public class GCMNotificationModel
    {
        string _dataJson = null;

        //android and iOS user this property
        public string Title { get; set; }

        //android and iOS user this property
        public string Message { get; set; }

        [Obsolete("API key will be defined in Send method")]
        public string ApiKey { get; set; }

        public string ToGCMToken { get; set; }

        public string ToDeviceId { get; set; }


        public bool ContentAvailable { get; set; }

        public int? ItemType { get; set; }

        public string DataJson
        {
            // Null is read back as an empty string, so callers never see null even before the
            // setter has run.
            get { return _dataJson == null ? "" : _dataJson; }
            set
            {
                // The stored value is always wrapped in braces, so it can be appended as a JSON
                // object after "data":. A null value throws here, because StartsWith is called on
                // it.
                if (value.StartsWith("{") && value.EndsWith("}"))
                {
                    _dataJson = value;
                }
                else
                {
                    if (!value.StartsWith("{"))
                    {
                        // Only the missing brace is added, so "a":1 becomes {"a":1} and {"a":1
                        // becomes {"a":1}. The content inside is not checked for valid JSON.
                        value = "{" + value;
                    }

                    if (!value.EndsWith("}"))
                    {
                        value = value + "}";
                    }

                    _dataJson = value;
                }
            }
        }

        public string[] RegistrationIds
        {
            get;
            set;
        }

        public int SentByUserId { get; set; }

        /// <summary>
        /// Single Notification
        /// </summary>
        public IList<string> ToJsonString()
        {
            // An empty list, not null, is returned when any of the required fields is missing.
            List<string> returnStringArray = new List<string>();

            // All four fields must be set, or no payload is built.
            if (Title != null && Message != null && ToGCMToken != null && ToDeviceId != null)
            {
                // JsonConvert.ToString quotes and escapes the token, so it can't break the JSON
                // structure.
                string jsonString = "{\"to\":" + JsonConvert.ToString(ToGCMToken) + ",";

                //FCM, dataLength is never more than 20
                if (ToDeviceId.Length > 20)
                {
                    if (ContentAvailable)//came from chained notification with jasgn push
                    {
                        //Payload = without "notification" property, Title and Message will be bundled in "data", notification will need to be manually created it not on the foreground
                        //android sdk requires "content_available" to be true to allow function onMessageReceived to run, iOS requires this as well.
                        jsonString += "\"content_available\":true,";
                    }
                    else//came from java task reminders
                    {
                        //android and iOS user this property
                        //http://stackoverflow.com/questions/37286142/fcm-not-work-when-notification-and-data-are-sent-together
                        jsonString += "\"notification\":{" +
                                          "\"sound\":\"default\"," +
                                          "\"badge\":\"0\"," +
                                          "\"title\":" + JsonConvert.ToString(Title) + "," +
                                          "\"body\":" + JsonConvert.ToString(Message) +
                                        "},";
                    }
                }

                // Each earlier piece ends with a comma, so priority must follow them, and data
                // starts with its own comma.
                jsonString += "\"priority\":10";

                if (!string.IsNullOrWhiteSpace(DataJson))
                {
                    // DataJson always carries its own braces from the setter, so it is appended
                    // raw as a JSON object.
                    jsonString += ",\"data\":" + DataJson;
                }

                jsonString += "}";

                returnStringArray.Add(jsonString);
            }

            return returnStringArray;
        }

        /// <summary>
        /// Mass Notification
        /// </summary>
        public IList<string> ToJsonString(List<string> androidGCMTokens, List<string> iOSGCMTokens)
        {
            List<string> returnJSONStringArray = new List<string>();

            // Android batches come first, then iOS batches, all in one flat list.
            returnJSONStringArray.AddRange(CreateMessagesAndroid(androidGCMTokens));

            returnJSONStringArray.AddRange(CreateMessagesIOS(iOSGCMTokens));

            return returnJSONStringArray;
        }

        private IList<string> CreateMessagesAndroid(List<string> androidGCMTokens)
        {
            // RegistrationIds must be non-null here or this throws. Only ids that also appear in
            // the given token list are kept, and the order of RegistrationIds is preserved.
            string[] androidWorkingRegistrationIds = RegistrationIds.Where(p => androidGCMTokens.Any(x => x == p)).ToArray();

            return CreateMessages(false, androidWorkingRegistrationIds);
        }

        private IList<string> CreateMessagesIOS(List<string> iOSGCMTokens)
        {
            string[] iOSWorkingRegistrationIds = RegistrationIds.Where(p => iOSGCMTokens.Any(x => x == p)).ToArray();

            return CreateMessages(true, iOSWorkingRegistrationIds);
        }

        private IList<string> CreateMessages(bool iOS, params string[] registrationIds)
        {
            List<string> jsonStringArray = new List<string>();

            // Registration ids are split into batches of at most 1000 per payload. For example,
            // 2500 ids give three payloads of 1000, 1000 and 500. Zero ids give an empty list.
            for (int slot = 0; slot < registrationIds.Length; slot += 1000)
            {
                StringBuilder jsonString = new StringBuilder();
                jsonString.Append("{\"registration_ids\": [");

                // The inner loop stops at 1000 ids or at the end of the array, whichever comes
                // first.
                for (int x = 0; x < 1000 && ((slot + x) < registrationIds.Length); x++)
                {
                    jsonString.Append(JsonConvert.ToString(registrationIds[slot + x]));

                    // A comma is written only when another id follows in the same batch, so no
                    // trailing comma is produced.
                    if (x + 1 < 1000 && slot + x + 1 < registrationIds.Length)
                    {
                        jsonString.Append(",");
                    }
                }

                jsonString.Append("]");

                //FCM
                if (iOS)
                {
                    // For iOS, a payload whose DataJson mentions PushNotificationId is sent
                    // data-only, just like one with ContentAvailable set. Android payloads never
                    // get a notification block in this method.
                    if ((DataJson ?? "").Contains("PushNotificationId") || ContentAvailable)//Chained Notification comes here, it would break here without this check
                    {
                        //Payload = without "notification" property, Title and Message will be bundled in "data", notification will need to be manually created it not on the foreground
                        //android sdk requires "content_available" to be true to allow function onMessageReceived to run, iOS requires this as well.
                        jsonString.Append(",\"content_available\":true");
                    }
                    else
                    {
                        //android and iOS user this property
                        //http://stackoverflow.com/questions/37286142/fcm-not-work-when-notification-and-data-are-sent-together
                        jsonString.Append(",\"notification\":");
                        jsonString.Append("{");
                        jsonString.Append("\"sound\":\"default\",");
                        jsonString.Append("\"badge\":\"0\",");
                        jsonString.Append("\"title\":" + JsonConvert.ToString(Title) + ",");
                        jsonString.Append("\"body\":" + JsonConvert.ToString(Message));
                        jsonString.Append("}");
                    }
                }

                // Every later piece starts with its own comma, because registration_ids is always
                // written first.
                jsonString.Append(",\"priority\":10");

                if (!string.IsNullOrWhiteSpace(DataJson))
                {
                    jsonString.Append(",\"data\":" + DataJson);
                }

                jsonString.Append("}");

                jsonStringArray.Add(jsonString.ToString());
            }

            return jsonStringArray;
        }

        public bool IsMassNotification()
        {
            // A single notification is used instead when this is false. Both null and an empty
            // array count as not mass.
            return RegistrationIds != null && RegistrationIds.Length > 0;
        }

        public GCMNotificationModel Clone()
        {
            // This makes a deep copy through a JSON round trip. Only serialisable public
            // properties survive. DataJson is assigned back through its setter, so its braces stay
            // the same.
            return JsonConvert.DeserializeObject<GCMNotificationModel>(JsonConvert.SerializeObject(this));
        }
    }
}
