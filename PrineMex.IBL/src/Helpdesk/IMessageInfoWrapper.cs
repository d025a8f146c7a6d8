/*
 * Exposes a message's subject, body, attachment, sender and domain, each as a string array.
 */
namespace PrineMex.IBL.Helpdesk
{
    public interface IMessageInfoWrapper
    {
        string[] Subject { get; }
        string[] Body { get; }
        string[] Attachment { get; }
        string[] Sender { get; }
        string[] Domain { get; }
    }
}
