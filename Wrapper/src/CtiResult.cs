namespace Wrapper
{
    /// <summary>
    /// Only Ok is pinned to 0. The rest are numbered by position, so inserting a code renumbers
    /// every code after it.
    /// </summary>
    public enum CtiResult
    {
        Ok = 0,                    // The message is accepted.
        InvalidCallId,             // The call identity is invalid.
        MandatoryIeMissing,        // A mandatory information element is missing.
        InvalidObject,             // The object type in the address is invalid.
        Rejected,                  // The action is rejected.
        InvalidState,              // Invalid state for the action.
        Proceeding,                // The command is in progress.
        UserCancel,                // User canceled.
        InvalidUser,               // User specified error.
        DestinationInvalid,        // A number, extension, etc. is invalid.
        DestinationUnknown,        // A number, extension, etc. is unknown.
        DbError,                   // The reason is an internal db error.
        LoginAlreadyExists,        // The login already exists
        TerminalAlreadyExists,     // The terminal address already exists.
        NoProxyDefined,            // No proxy defined for this user.
        NameLengthInvalid,         // Allow between 1 and 64 characters.
        NumberLengthInvalid,       // Allow between 1 and 24 characters.
        GroupNotFound,             // As long as a group is missing to many termial couldn't be found.
        UserNotFound,              // A user couldn't be found.
        BundleNotFound,
        /// <summary>
        /// The trailing comma after Unknown is legal C# and adds no member.
        /// </summary>
        Unknown,

    }
}
