using System;
using System.Diagnostics;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// The effect the Code Contracts binary rewriter gave <see cref="System.Diagnostics.Contracts.Contract"/>, as the
    /// rewriter can't be had: <c>Requires&lt;TException&gt;</c> throws <c>TException</c> when its condition fails, and
    /// the other members stay compiled out unless CONTRACTS_FULL is defined.
    /// </summary>
    internal static class Contract
    {
        public static void Requires<TException>(bool condition) where TException : Exception, new()
        {
            if (!condition)
                throw new TException();
        }

        public static void Requires<TException>(bool condition, string userMessage) where TException : Exception
        {
            if (!condition)
                throw (TException)Activator.CreateInstance(typeof(TException), userMessage);
        }

        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Requires(bool condition, string userMessage) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Ensures(bool condition) { }

        [Conditional("CONTRACTS_FULL")]
        public static void Invariant(bool condition) { }

        public static T Result<T>() { return default(T); }
    }
}
