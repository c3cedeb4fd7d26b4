/*
 * Raised for missing or invalid shortener settings; because it derives from ArgumentNullException,
 * handlers for that type or for ArgumentException also catch it.
 */
using System;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase.Exceptions
{
    public class FirebaseParametersException : ArgumentNullException
    {
        public FirebaseParametersException(string paramName)
            : base(paramName, "The parameter is required and configured on Firebase Console: https://firebase.google.com/")
        {

        }
    }
}
