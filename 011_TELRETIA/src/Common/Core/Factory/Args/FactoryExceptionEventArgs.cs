/*
 * Event arguments carrying an exception, the payload type of the weak factory's OnError event.
 */
namespace TELRETIA.Common.Core.Factory.Args
{
    using System;

    public class FactoryExceptionEventArgs : EventArgs
    {
        public FactoryExceptionEventArgs( Exception exception )
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
