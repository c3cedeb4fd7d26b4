/*
 * Wraps the message endpoints of a REST service: Create, Update, Get and Delete each forward to
 * one private GetResponse, which builds the request, sends it synchronously on the inherited
 * HttpClient and fills Messages from the JSON reply. Every call first empties Messages and clears
 * the inherited Exception. It then sets the inherited ReasonPhrase and StatusCode from the reply,
 * or from a caught exception, so callers read those after the bool result. Messages only ever
 * holds the outcome of the latest call.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Client
{
    public class Message<T> : CodeRedBase, IMessage<T> where T : class, IMessageModel, new()
    {
        /// <summary>
        /// After a list Get this property holds a new list object, so a reference taken earlier no
        /// longer follows it.
        /// </summary>
        public List<T> Messages { get; set; }

        public Message(HttpClient httpClient) : base(httpClient)
        {
            this.Messages = new List<T>();
        }

        public bool Create(string MessageName)
        {
            // -1 is passed as the id, but the Create branch never puts an id in the URL.
            return GetResponse(Function.Create, -1, MessageName);
        }

        public bool Update(int MessageID, string NewMessageName)
        {
            return GetResponse(Function.Update, MessageID, NewMessageName);
        }

        public bool Get(int MessageID)
        {
            // An id of zero or less requests the whole collection at api/message; a positive id
            // requests one message.
            return GetResponse(Function.Get, MessageID, "");
        }

        public bool Delete(int MessageID)
        {
            return GetResponse(Function.Delete, MessageID, "");
        }

        bool GetResponse(Function function, int MessageID = -1, string MessageName = "")
        {
            HttpContent content = null;
            // The previous call's results are dropped before anything is sent, so a failed call
            // leaves Messages empty.
            this.Messages.Clear();
            base.Exception = null;
            try
            {
                if ((function == Function.Create) || (function == Function.Update))
                {
                    // Only Create and Update send a body, a single form-encoded Name field; Get
                    // and Delete send none.
                    content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("Name", MessageName) });
                }
                switch (function)
                {
                    case Function.Create:
                        // .Result blocks the calling thread until the request completes.
                        this.Response = this.Client.PostAsync("api/message", content).Result;
                        break;
                    case Function.Update:
                        this.Response = this.Client.PutAsync($"api/message/{MessageID}", content).Result;
                        break;
                    case Function.Get:
                        this.Response = this.Client.GetAsync(($"api/message" + ((MessageID > 0) ? ($"/{MessageID}") : ""))).Result;
                        break;
                    case Function.Delete:
                        this.Response = this.Client.DeleteAsync($"api/message/{MessageID}").Result;
                        break;
                    default:
                        this.Response.ReasonPhrase = "Invalid function code.";
                        this.Response.StatusCode = (HttpStatusCode)0;
                        return false;
                }
                if (this.Response.IsSuccessStatusCode)
                {
                    // Create, Update and a single-item Get return one JSON object, added as the
                    // only entry; a successful Delete adds nothing.
                    if ((function == Function.Create) || (function == Function.Update) || ((function == Function.Get) && (MessageID > 0)))
                    {
                        this.Messages.Add(JsonConvert.DeserializeObject<T>(this.Response.Content.ReadAsStringAsync().Result));
                    }
                    else if ((function == Function.Get) && (MessageID <= 0))
                    {
                        this.Messages = JsonConvert.DeserializeObject<List<T>>(this.Response.Content.ReadAsStringAsync().Result);
                    }
                }
                base.ReasonPhrase = this.Response.ReasonPhrase;
                base.StatusCode = this.Response.StatusCode;
                return this.Response.IsSuccessStatusCode;
            }
            catch (Exception aException)
            {
                // Any failure, whether in transport, a timeout or JSON parsing, is reported as
                // BadRequest with the exception text. Because .Result wraps errors, the real cause
                // sits inside the stored Exception.
                base.ReasonPhrase = aException.Message;
                base.StatusCode = HttpStatusCode.BadRequest;
                base.Exception = aException;
                return false;
            }
        }
    }
}
