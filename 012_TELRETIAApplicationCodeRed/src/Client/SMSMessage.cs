/*
 * Manages the SMS part of an existing message through api/message/{id}/sms. Create, Update, Get
 * and Delete all forward to a private GetResponse that is keyed by the owning message id. Create
 * and Update post Sender, Subject and Body as form fields, and JSON replies are parsed into
 * Messages. Messages is emptied before every call, and the inherited ReasonPhrase, StatusCode and
 * Exception describe only the last call, so read them before making the next one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Client
{
    public class SMSMessage<T> : CodeRedBase, ISMSMessage<T> where T : class, ISMSMessageModel, new()
    {
        public List<T> Messages { get; set; }

        public SMSMessage(HttpClient httpClient) : base(httpClient)
        {
            this.Messages = new List<T>();
        }

        public bool Create(int MessageID, string Sender, string Subject, string Body)
        {
            // MessageID names the parent message whose SMS path is used; it is not a separate SMS
            // id.
            return GetResponse(Function.Create, MessageID, Sender, Subject, Body);
        }

        public bool Update(int MessageID, string Sender, string Subject, string Body)
        {
            return GetResponse(Function.Update, MessageID, Sender, Subject, Body);
        }

        public bool Get(int MessageID)
        {
            return GetResponse(Function.Get, MessageID);
        }

        public bool Delete(int MessageID)
        {
            return GetResponse(Function.Delete, MessageID);
        }

        bool GetResponse(Function function, int MessageID, string Sender = "", string Subject = "", string Body = "")
        {
            HttpContent content = null;
            // Earlier results are discarded up front, so any failure leaves Messages empty.
            this.Messages.Clear();
            base.Exception = null;
            try
            {
                if ((function == Function.Create) || (function == Function.Update))
                {
                    // The empty-string defaults are never sent, because Get and Delete build no
                    // body.
                    content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string, string>("Sender", Sender),
                        new KeyValuePair<string, string>("Subject", Subject),
                        new KeyValuePair<string, string>("Body", Body)
                    });
                }
                switch (function)
                {
                    case Function.Create:
                        // Create and Update use the same path and differ only in POST versus PUT.
                        this.Response = this.Client.PostAsync(($"api/message/{MessageID}/sms"), content).Result;
                        break;
                    case Function.Update:
                        this.Response = this.Client.PutAsync(($"api/message/{MessageID}/sms"), content).Result;
                        break;
                    case Function.Get:
                        this.Response = this.Client.GetAsync(($"api/message/{MessageID}/sms")).Result;
                        break;
                    case Function.Delete:
                        this.Response = this.Client.DeleteAsync(($"api/message/{MessageID}/sms")).Result;
                        break;
                    default:
                        this.Response.ReasonPhrase = "Invalid function code.";
                        this.Response.StatusCode = (HttpStatusCode)0;
                        return false;
                }
                if (this.Response.IsSuccessStatusCode)
                {
                    // With a positive id, a successful Create, Update or Get puts one object in
                    // Messages; a successful Delete leaves it empty.
                    if ((function == Function.Create) || (function == Function.Update) || ((function == Function.Get) && (MessageID > 0)))
                    {
                        this.Messages.Add(JsonConvert.DeserializeObject<T>(this.Response.Content.ReadAsStringAsync().Result));
                    }
                    else if ((function == Function.Get) && (MessageID <= 0))
                    {
                        // Only an id of zero or less reaches this branch, and the body is then
                        // parsed as a JSON array into a new list.
                        this.Messages = JsonConvert.DeserializeObject<List<T>>(this.Response.Content.ReadAsStringAsync().Result);
                    }
                }
                base.ReasonPhrase = this.Response.ReasonPhrase;
                base.StatusCode = this.Response.StatusCode;
                return this.Response.IsSuccessStatusCode;
            }
            catch (Exception aException)
            {
                base.ReasonPhrase = aException.Message;
                // Failures of any kind report BadRequest with the exception message, and the
                // exception is kept for the caller to inspect.
                base.StatusCode = HttpStatusCode.BadRequest;
                base.Exception = aException;
                return false;
            }
        }
    }
}
