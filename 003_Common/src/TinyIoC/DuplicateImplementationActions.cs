namespace TinyIoC
{
    /// <summary>
    /// Special Duplicate Implementation exception options
    /// </summary>
#if TINYIOC_PUBLIC
    public enum DuplicateImplementationActions : int
#else
    internal enum DuplicateImplementationActions : int
#endif
    {
        /// <summary>
        /// Register a single implementation of the service
        /// </summary>
        RegisterSingle = 0,

        /// <summary>
        /// Register multiple implementations of the service
        /// </summary>
        RegisterMultiple = 1,

        /// <summary>
        /// Fail with an exception
        /// </summary>
        Fail = 2,
    }
}
