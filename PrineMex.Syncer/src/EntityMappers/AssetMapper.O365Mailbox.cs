/*
 * Turns a dynamic entity into a gRPC O365Mailbox message. Each of ten string fields is wrapped in
 * a NullableString only when the entity carries that field; otherwise it stays null. Key fields
 * are then built from those IDs through KeyMapper.BuildKey, which combines each ID with a type
 * label and the install key.
 */
using System.Linq.Expressions;
using Google.Protobuf;
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{ 
   /// <summary>
   /// The installKey is not used to read the entity. It is used only when building the mailbox and
   /// organization keys.
   /// </summary>
   private static Asset.GRPC.O365Mailbox DynamicToO365Mailbox(dynamic entity, string installKey)
   {
      // A field is wrapped only if CheckFieldExists finds it. A missing field stays null, which is
      // different from a wrapper that holds whatever GetStringProperty returns.
      var model = new Asset.GRPC.O365Mailbox()
      {
         O365MailboxId = TypesMapper.CheckFieldExists(entity, "o365MailboxId")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "o365MailboxId") } 
            : null,
         O365OrganizationId = TypesMapper.CheckFieldExists(entity, "o365OrganizationId")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "o365OrganizationId") } 
            : null,
         DisplayName = TypesMapper.CheckFieldExists(entity, "displayName")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "displayName") }
            : null,
         PrimaryEmail = TypesMapper.CheckFieldExists(entity, "primaryEmail")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "primaryEmail") } 
            : null,
         EmailAddress = TypesMapper.CheckFieldExists(entity, "emailAddress")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "emailAddress") } 
            : null,
         Alias = TypesMapper.CheckFieldExists(entity, "alias")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "alias") } 
            : null,
         RecipientType = TypesMapper.CheckFieldExists(entity, "recipientType")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "recipientType") } 
            : null,
         RecipientTypeDetails = TypesMapper.CheckFieldExists(entity, "recipientTypeDetails")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "recipientTypeDetails") } 
            : null,
         UserPrincipalName = TypesMapper.CheckFieldExists(entity, "userPrincipalName")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "userPrincipalName") } 
            : null,
         Identity = TypesMapper.CheckFieldExists(entity, "identity")
            ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity, "identity") } 
            : null
      };

		// This has to run after the initializer because it reads the mailbox ID that was just
		// copied. The "O365Mailbox" label marks the type of the key built from that ID.
		model.O365MailboxKey = new Stream.GRPC.NullableString() { Data = KeyMapper.BuildKey(model.O365MailboxId.Data, "O365Mailbox", installKey) };
		
		// A mailbox without an organization ID keeps its organization key unset rather than
		// getting a key built from a null ID.
		if (model.O365OrganizationId != null)
		   model.O365OrganizationKey = new Stream.GRPC.NullableString() { Data = KeyMapper.BuildKey(model.O365OrganizationId.Data, "O365Organization", installKey) };
		
      // The returned message has its mapped fields and keys already filled in.
      return model;
   }
}
