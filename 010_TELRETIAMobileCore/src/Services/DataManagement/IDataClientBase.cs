/*
 * Declares a client that sends create, get and update requests by relative or absolute URL, each
 * offered in a synchronous and a task-returning form. Every typed call constrains its response to
 * a class. BaseUri is settable, while AuthorizationHeader and the offline database are read-only.
 * The same contract also covers table checks on the offline store, keeping the session alive,
 * sign-out and sending diagnostic data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Mobile.Core.Services.DataManagement
{
    public interface IDataClientBase
    {
        /// <summary>
        /// Handlers receive the outgoing System.Net.Http.HttpRequestMessage itself as the event
        /// data.
        /// </summary>
        event EventHandler<System.Net.Http.HttpRequestMessage> OnBeforeRequest;

        OfflineDatabase OfflineDB { get; }
        string AuthorizationHeader { get; }
        string BaseUri { get; set; }

        TResponse Create<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class;
        Task<TResponse> CreateAsync<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class;

        /// <summary>
        /// The optional showServerIsUnavailablePage flag defaults to true; the overload that takes
        /// a request object has no such flag.
        /// </summary>
        TResponse Get<TResponse>(string relativeOrAbsoluteUrl, bool showServerIsUnavailablePage = true) where TResponse : class;
        TResponse Get<TResponse, TRequest>(TRequest request, string relativeOrAbsoluteUrl) where TResponse : class;
        Task<TResponse> GetAsync<TResponse>(string relativeOrAbsoluteUrl, bool showServerIsUnavailablePage = true) where TResponse : class;
        /// <summary>
        /// Only this overload takes a CancellationToken, and it gives the flag no default, so
        /// callers must pass it explicitly.
        /// </summary>
        Task<TResponse> GetAsync<TResponse>(string relativeOrAbsoluteUrl, bool showServerIsUnavailablePage, CancellationToken cancellationToken) where TResponse : class;
        Task<TResponse> GetAsync<TResponse, TRequest>(TRequest request, string relativeOrAbsoluteUrl) where TResponse : class;

        TResponse Update<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class;
        Task<TResponse> UpdateAsync<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class;

        bool KeepSessionAlive();
        Task LogoutMelberelOidcAsync();

        /// <summary>
        /// The new() constraint is required here but not by TableExists, which also has a
        /// non-generic Type overload for callers that lack a compile-time type.
        /// </summary>
        void EnsureTableIsMigrated<T>() where T : class, new();
        bool TableExists<T>() where T : class;
        bool TableExists(Type table);

        Task SendDiagnosticDataAsync();
    }
}
