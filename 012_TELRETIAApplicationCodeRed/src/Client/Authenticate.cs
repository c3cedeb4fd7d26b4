/*
 * Posts the credentials as a form to api/login on the shared HttpClient and blocks until the reply
 * arrives. It records the outcome in the base class's StatusCode, ReasonPhrase and Exception. On
 * success it keeps the href of every returned link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using TELRETIA.Application.CodeRed.Interface;
using TELRETIA.Application.CodeRed.Models;

namespace TELRETIA.Application.CodeRed.Client
{
    /// <summary>
    /// Logs in to the CodeRed service on the shared client; the links the service returns are kept in
    /// Links and handed back through the ref array.
    /// </summary>
    public class Authenticate : CodeRedBase, IAuthenticate
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string DefaultBaseAddress { get; set; }
        public string[] Links { get; set; }

        public Authenticate(HttpClient httpClient) : base(httpClient)
        {
        }

        public bool Login(string username, string password, string baseAddress, ref string[] links)
        {
            Username = username;
            Password = password;
            DefaultBaseAddress = baseAddress;
            base.Exception = null;
            try
            {
                // A base address already set on the shared client wins, so baseAddress only takes
                // effect on a client that has none yet.
                if (this.Client.BaseAddress == null)
                {
                    this.Client.BaseAddress = new Uri(baseAddress);
                }
                var content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("Username", username), new KeyValuePair<string, string>("Password", password) });
                this.Response = this.Client.PostAsync("api/login", content).Result;
                if (this.Response.IsSuccessStatusCode)
                {
                    // A null parse result leaves Links null, and the caller's array null as well.
                    // On an unsuccessful status the caller's array is left unchanged.
                    Links = JsonConvert.DeserializeObject<List<Link>>(this.Response.Content.ReadAsStringAsync().Result)?.Select(l => l.href).ToArray();
                    links = Links;
                }
                base.ReasonPhrase = this.Response.ReasonPhrase;
                base.StatusCode = this.Response.StatusCode;
                return this.Response.IsSuccessStatusCode;
            }
            catch (Exception aException)
            {
                // Because .Result wraps failures in an AggregateException, this message can be the
                // aggregate's. Any thrown error is reported as BadRequest, including an invalid
                // baseAddress.
                base.ReasonPhrase = aException.Message;
                base.StatusCode = HttpStatusCode.BadRequest;
                base.Exception = aException;
                return false;
            }
        }
    }
}
