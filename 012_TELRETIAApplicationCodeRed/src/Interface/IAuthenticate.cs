/*
 * Login contract taking a username, password and base address; it returns a bool, and the ref
 * parameter lets it replace the caller's links array.
 */
using System;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IAuthenticate : IDisposable
    {
        string Username { get; set; }
        string Password { get; set; }
        string DefaultBaseAddress { get; set; }
        string[] Links { get; set; }

        bool Login(string username, string password, string baseAddress, ref string[] links);
    }
}
