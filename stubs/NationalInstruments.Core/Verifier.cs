// Stand-in for the host's argument verifier.
using System;

namespace NationalInstruments
{
    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class Verifier
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when <paramref name="argument"/> is null.
        /// </summary>
        public static void VerifyArgumentIsNotNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
