/*
 * Manages the text-to-speech part of an existing message at api/message/{id}/tts. Create, Update,
 * Get and Delete forward to a private GetResponse that is keyed by the owning message id. Create
 * and Update send the spoken text together with the Language and Voice enums, which two small
 * mapping helpers turn into the words the form carries. JSON replies fill Messages, which is
 * emptied before every call, and the inherited ReasonPhrase, StatusCode and Exception describe the
 * latest outcome.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Client
{
    public class TTSMessage<T> : CodeRedBase, ITTSMessage<T> where T : class, ITTSMessageModel, new()
    {
        public List<T> Messages { get; set; }

        public TTSMessage(HttpClient httpClient) : base(httpClient)
        {
            this.Messages = new List<T>();
        }

        public bool Create(int MessageID, string PrimaryMessageText, Language Language, Voice Voice)
        {
            return GetResponse(Function.Create, MessageID, PrimaryMessageText, Language, Voice);
        }

        public bool Update(int MessageID, string PrimaryMessageText, Language Language, Voice Voice)
        {
            return GetResponse(Function.Update, MessageID, PrimaryMessageText, Language, Voice);
        }

        public bool Get(int MessageID)
        {
            return GetResponse(Function.Get, MessageID);
        }

        public bool Delete(int MessageID)
        {
            return GetResponse(Function.Delete, MessageID);
        }

        /// <summary>
        /// The Spanish and Male defaults are only used when building the form, which Get and Delete
        /// skip, so those defaults never reach the server.
        /// </summary>
        bool GetResponse(Function function, int MessageID, string PrimaryMessageText = "", Language Language = Language.Spanish, Voice Voice = Voice.Male)
        {
            HttpContent content = null;
            this.Messages.Clear();
            base.Exception = null;
            try
            {
                if ((function == Function.Create) || (function == Function.Update))
                {
                    // For example, Create(5, "Hello", Language.English, Voice.Female) posts
                    // PrimaryMessageText=Hello&Language=English&Voice=Female to api/message/5/tts.
                    content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("PrimaryMessageText", PrimaryMessageText),
                        new KeyValuePair<string, string>("Language", LanguageToString(Language)),
                        new KeyValuePair<string, string>("Voice", VoiceToString(Voice))
                    });
                }
                switch (function)
                {
                    case Function.Create:
                        this.Response = this.Client.PostAsync(($"api/message/{MessageID}/tts"), content).Result;
                        break;
                    case Function.Update:
                        this.Response = this.Client.PutAsync(($"api/message/{MessageID}/tts"), content).Result;
                        break;
                    case Function.Get:
                        this.Response = this.Client.GetAsync(($"api/message/{MessageID}/tts")).Result;
                        break;
                    case Function.Delete:
                        this.Response = this.Client.DeleteAsync(($"api/message/{MessageID}/tts")).Result;
                        break;
                    default:
                        this.Response.ReasonPhrase = "Invalid function code.";
                        this.Response.StatusCode = (HttpStatusCode)0;
                        return false;
                }
                if (this.Response.IsSuccessStatusCode)
                {
                    // With a positive id, a successful Create, Update or Get yields one object; a
                    // successful Delete leaves Messages empty.
                    if ((function == Function.Create) || (function == Function.Update) || ((function == Function.Get) && (MessageID > 0)))
                    {
                        this.Messages.Add(JsonConvert.DeserializeObject<T>(this.Response.Content.ReadAsStringAsync().Result));
                    }
                    else if ((function == Function.Get) && (MessageID <= 0))
                    {
                        // Reached only for a Get with an id of zero or less, where the body is
                        // read as a JSON array into a new list.
                        this.Messages = JsonConvert.DeserializeObject<List<T>>(this.Response.Content.ReadAsStringAsync().Result);
                    }
                }
                base.ReasonPhrase = this.Response.ReasonPhrase;
                base.StatusCode = this.Response.StatusCode;
                return this.Response.IsSuccessStatusCode;
            }
            catch (Exception aException)
            {
                // Every failure is turned into BadRequest with the exception text, and the
                // exception itself is kept in Exception.
                base.ReasonPhrase = aException.Message;
                base.StatusCode = HttpStatusCode.BadRequest;
                base.Exception = aException;
                return false;
            }
        }

        /// <summary>
        /// Maps Language to the text sent in the Language field; a value cast from an integer
        /// outside the enum maps to an empty string.
        /// </summary>
        string LanguageToString(Language Language)
        {
            switch (Language)
            {
                case Language.Spanish:
                    return "Spanish";
                case Language.English:
                    return "English";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps Voice to the text sent in the Voice field; a value outside the enum maps to an
        /// empty string.
        /// </summary>
        string VoiceToString(Voice Voice)
        {
            switch (Voice)
            {
                case Voice.Male:
                    return "Male";
                case Voice.Female:
                    return "Female";
                default:
                    return "";
            }
        }
    }
}
