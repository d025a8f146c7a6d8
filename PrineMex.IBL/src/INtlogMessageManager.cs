/*
 * Declares returning an NtlogMessage for a given event message text.
 */
using PrineMex.Domain;

namespace PrineMex.IBL;

public interface INtlogMessageManager
{
    NtlogMessage GetOrCreateNtLogMessage(string eventMessage);
}
