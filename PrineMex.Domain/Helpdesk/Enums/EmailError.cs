namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum EmailError
    {
        NoError = 0,
        None = 1,
        NONE = None,
        GraphUserNotFound = 2,
        OutgoingConnection_TlsException = 3,
        OutgoingConnection_GenericFailure = 4,
        IncomingConnection_GenericFailure = 5,
        IncomingAuthentication_GenericFailure = 6,
        IncomingInbox_NonExistingFolder = 7,
        IncomingArchive_NonExistingFolder = 8,
        IncomingTrash_NonExistingFolder = 9,
        IncomingConnection_Unknown = 10,
        UserDoesntExist = 11,
        InvalidSettings = 12,
        ReceivingEmailFailed = 13,
        CantConnectToImapServer = 14,
        IncomingCredentialsAreNotCorrect = 15,
        InboxFolderWasNotFound = 16,
        ArchiveFolderWasNotFound = 17,
        TrashFolderWasNotFound = 18,
        ErrorDuringPolling = 19,
        SmartHostError = 20,
        HostSslConfigurationIncorrect = 21,
        OutgoingCredentialsAreNotCorrect = 22,
        ConnectFailed = 23,
        GeneralError = 24,
        IncorrectOutgoingCredentials = 25,
        SSLHandshakeError = 26,
        FailedToConnectToOutboundMailServer = 27,
        InvalidCredentialsOrPasswordExpired = 28,
        CouldNotObtainAzureUserId = 29,
        CreatedTokenCachedWithOtherEncryptionKey = 30
    }
}
