namespace Rebex.Net
{
    /// <summary>
    /// Byte-backed, so values must stay within 0-255. KexDhInit, KexDhGexRequestOld and KexEcdhInit share 30, and UserauthPkOk, UserauthPasswdChangeReq, UserauthInfoRequest and UserauthGssapiResponse
    /// share 60, so these names are indistinguishable at runtime.
    /// </summary>
    internal enum SshMessageNumber : byte
    {
        Disconnect = 1,
        Ignore,
        Unimplemented,
        Debug,
        ServiceRequest,
        ServiceAccept,
        KexInit = 20,
        NewKeys,
        KexDhInit = 30,
        KexDhReply,
        KexDhGexRequestOld = 30,
        KexDhGexGroup,
        KexDhGexInit = 32,
        KexDhGexReply,
        KexDhGexRequest,
        KexEcdhInit = 30,
        KexEcdhReply,
        UserauthRequest = 50,
        UserauthFailure,
        UserauthSuccess,
        UserauthBanner,
        UserauthPkOk = 60,
        UserauthPasswdChangeReq = 60,
        UserauthInfoRequest = 60,
        UserauthInfoResponse,
        UserauthGssapiResponse = 60,
        UserauthGssapiToken,
        UserauthGssapiExchangeComplete = 63,
        UserauthGssapiError,
        UserauthGssapiErrtok,
        UserauthGssapiMic,
        GlobalRequest = 80,
        RequestSuccess,
        RequestFailure,
        ChannelOpen = 90,
        ChannelOpenConfirmation,
        ChannelOpenFailure,
        ChannelWindowAdjust,
        ChannelData,
        ChannelExtendedData,
        ChannelEof,
        ChannelClose = 97,
        ChannelRequest,
        ChannelSuccess,
        ChannelFailure
    }
}
