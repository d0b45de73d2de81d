/*
 * Holds only constant strings, with no logic. Each text takes effect where a caller formats it or
 * joins it to other text.
 */
namespace Share
{
    /// <summary>
    /// Texts of the updater's messages and log lines; the ones with {n} take the format arguments
    /// their callers pass, the others are joined with the text that follows them.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// The third format argument, {2}, comes first in the text, ahead of {0} and {1}, so
        /// callers must pass the application last.
        /// </summary>
        public const string ACTIVATE_APPLICATION_LOG = "Activating application {2}: status {0} {1}";
        public const string ACTIVATE_APPLICATION_LOG_2 = "Application {0} could not be activated: {1}";
        public const string APPLICATION_EXPIRED = "The application has expired.";
        public const string APPLICATION_IS_NOT_ACTIVATED = "The application is not activated.";
        /// <summary>
        /// This text ends with a space and DAYS starts with one, so joining them around a count
        /// gives "The application will expire in 5 days."
        /// </summary>
        public const string APPLICATION_WILL_EXPIRE_IN = "The application will expire in ";
        public const string CANT_READ_REGISTRY = "Cannot read the user settings: ";
        public const string CANT_WRITE_REGISTRY = "Cannot write the user settings: ";
        public const string DAYS = " days.";
        public const string DEACTIVATE_ERROR_LOG = "Deactivation failed: {0}";
        public const string DEACTIVATING_APPLICATION_LOG = "Application {0} deactivated";
        /// <summary>
        /// The leading comma and space mean this is appended to a preceding text and followed by
        /// the error's message.
        /// </summary>
        public const string ERROR = ", error: ";
        public const string ERROR_CANNOT_PARSE_XML = "The server's reply cannot be read.";
        public const string ERROR_USERXML_CANNOT_LOAD_USER_DATA = "Cannot load the user data: ";
        public const string ERROR_USERXML_CANNOT_WRITE_USER_DATA = "Cannot write the user data: ";
        /// <summary>
        /// Ends with a space so that the request joined after it reads as part of the sentence.
        /// </summary>
        public const string ERROR_XMLREQUEST_CANNOT_DOWNLOAD_XML = "Cannot download the reply to the request ";
        public const string LICENCE_HAS_BAD_FORMAT = "The licence has a bad format.";
        public const string YOU_DONT_HAVE_THESE_APPLICATION = "You don't have this application.";
    }
}
