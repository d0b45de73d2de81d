using System;

namespace Updater.Activate
{
    /// <summary>
    /// A licence that cannot be checked or was tampered with.
    /// </summary>
    public class LicenceException : Exception
    {
        public LicenceException(string message) : base(message)
        {
        }
    }
}
