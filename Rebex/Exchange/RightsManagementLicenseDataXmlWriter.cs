/*
 * Writes RightsManagementLicenseData as a flat sequence of child elements. The order is decryption
 * status, template id, name and description, nine permission flags, an owner flag, then content
 * owner and expiry date. The decryption status, each permission flag and the owner flag are
 * guarded by a matching Specified property, so unset ones are left out rather than written with a
 * default. The template fields, content owner and expiry date are passed on every call.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class RightsManagementLicenseDataXmlWriter : XmlObjectWriter<RightsManagementLicenseData>
	{
		public RightsManagementLicenseDataXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static RightsManagementLicenseDataXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		RightsManagementLicenseDataXmlWriter instance=XmlWriterCache.Find<RightsManagementLicenseDataXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new RightsManagementLicenseDataXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, RightsManagementLicenseData value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// The decryption status is written only when its Specified flag is true.
		if(value.RightsManagedMessageDecryptionStatusSpecified) {
		ValueWriter.Write(writer, value.RightsManagedMessageDecryptionStatus, "RightsManagedMessageDecryptionStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// The three template values sit between the decryption status and the permission flags.
		ValueWriter.Write(writer, value.RmsTemplateId, "RmsTemplateId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.TemplateName, "TemplateName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.TemplateDescription, "TemplateDescription", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// Each permission below follows the same pattern. For example, with only
		// EditAllowedSpecified and PrintAllowedSpecified set, the output holds EditAllowed and
		// PrintAllowed and none of the other permission elements or IsOwner.
		if(value.EditAllowedSpecified) {
		ValueWriter.Write(writer, value.EditAllowed, "EditAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ReplyAllowedSpecified) {
		ValueWriter.Write(writer, value.ReplyAllowed, "ReplyAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ReplyAllAllowedSpecified) {
		ValueWriter.Write(writer, value.ReplyAllAllowed, "ReplyAllAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ForwardAllowedSpecified) {
		ValueWriter.Write(writer, value.ForwardAllowed, "ForwardAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ModifyRecipientsAllowedSpecified) {
		ValueWriter.Write(writer, value.ModifyRecipientsAllowed, "ModifyRecipientsAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ExtractAllowedSpecified) {
		ValueWriter.Write(writer, value.ExtractAllowed, "ExtractAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.PrintAllowedSpecified) {
		ValueWriter.Write(writer, value.PrintAllowed, "PrintAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ExportAllowedSpecified) {
		ValueWriter.Write(writer, value.ExportAllowed, "ExportAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.ProgrammaticAccessAllowedSpecified) {
		ValueWriter.Write(writer, value.ProgrammaticAccessAllowed, "ProgrammaticAccessAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// IsOwner is guarded in the same way as the permissions.
		if(value.IsOwnerSpecified) {
		ValueWriter.Write(writer, value.IsOwner, "IsOwner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// ContentOwner and ContentExpiryDate have no Specified check and always come last.
		ValueWriter.Write(writer, value.ContentOwner, "ContentOwner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ContentExpiryDate, "ContentExpiryDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
