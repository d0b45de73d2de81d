using System;

namespace Updater
{
    /// <summary>
    /// A failure while reading or writing the stored user data.
    /// </summary>
    public class UpdaterException : Exception
    {
        public UpdaterException(string message) : base(message)
        {
        }
    }
}
