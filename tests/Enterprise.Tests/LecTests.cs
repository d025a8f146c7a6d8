using System;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using Xunit;

namespace Enterprise.Tests;

/// <summary>
/// The cloud link (LEC): how the message handler job's commands find their handler.
/// </summary>
public class LecTests
{
    [Fact]
    public void EdgeCommand_GoesToTheHandlerOfItsEntityType_AndOneNoHandlerTakesIsRefused()
    {
        var ipRanges = Fake<IMessageHandler>.Of((member, args) => member == "TypeName" ? "IpRangeScanningTarget" : null);
        var factory = new LecMessageHandlerFactory(new[] { ipRanges });

        // The cloud names entity types in its own case.
        Assert.Same(ipRanges, factory.GetMessageHandler(new LecCommand { Action = "CREATE", EntityType = "iprangescanningtarget" }));
        var refused = Assert.Throws<NotImplementedException>(() => factory.GetMessageHandler(new LecCommand { Action = "CREATE", EntityType = "Sitesx" }));
        Assert.Equal("Sitesx", refused.Message);
        // A command without an action is malformed, whatever its entity type.
        Assert.Throws<ArgumentException>(() => factory.GetMessageHandler(new LecCommand { EntityType = "IpRangeScanningTarget" }));
    }
}
