/*
 * Cloud message data for encryption updates, with a settable CloudId and a read-only OnPremId
 * backed by a readonly field.
 */
using PrineMex.LECServiceAgent.Domain.Dto;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class CloudEncryptionDto : ICloudDto
{
    private readonly long? _onPremId;
    private string _cloudId;

    public CloudEncryptionDto()
    {
    }

    public long? OnPremId => _onPremId;

    public string CloudId
    {
        get => _cloudId;
        set => _cloudId = value;
    }
}
