using System;

namespace Share
{
    /// <summary>
    /// A failure while talking to the update server or reading its reply.
    /// </summary>
    public class InstallException : Exception
    {
        public InstallException(string message) : base(message)
        {
        }
    }
}
