using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// Contains safety timer results that determine violation process setups.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SafetyTimerResult
    {
        /// <summary>
        /// Private setter keeps the result fixed after construction.
        /// </summary>
        public bool IsSafe { get; private set; }

        /// <summary>
        /// The only way to set IsSafe, so every result carries an explicit answer.
        /// </summary>
        public SafetyTimerResult(bool isSafe)
        {
            IsSafe = isSafe;
        }
    }
}
