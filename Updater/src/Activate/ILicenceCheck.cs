namespace Updater.Activate
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    /// <summary>
    /// Represents function for licence checking.
    /// </summary>
    [Obfuscation(Exclude=true)]
    public interface ILicenceCheck
    {
        /// <summary>
        /// Deactivates actual licence for application and package.
        /// </summary>
        /// <param name="AppKey">GUID of package.</param>
        /// <returns> 1 - success, 0 - fail deactivate. </returns>
        /// <exception cref="Updater.Exception.LicenceException">Throws on any errors.</exception>
        int DeactivateLicence(string AppKey);

        /// <summary>
        /// Checks validity of package licence.
        /// </summary>
        /// <param name="AppKoef">Integer string value that clients send to server before receiving hash.</param>
        /// <param name="AppKey">GUID of package.</param>
        /// <returns>0 - invalid licence, -x licence waiting for teleport event from floating license,
        /// +X valid licence</returns>
        int CheckLicence(string AppKoef, string AppKey);
  
        /// <summary>
        /// Exposed read-only, so through this interface callers can only read it and only the
        /// implementation can change it.
        /// </summary>
        string ExpireMsg { get; }

        string StatusMsg { get; }

        int ExpireDays { get; }

        /// <summary>
        /// Returned as a mutable List, so any caller can add or remove entries unless the
        /// implementation hands out a copy.
        /// </summary>
        List<string> AppModules { get; }
    }
}
