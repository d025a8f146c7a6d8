using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes rights-management license data; each flag with a Specified companion is written only
	/// when that companion is set.
	/// </summary>
	internal class RightsManagementLicenseDataXmlWriter : TPC<MAY>
	{
		public RightsManagementLicenseDataXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static RightsManagementLicenseDataXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		RightsManagementLicenseDataXmlWriter instance=VE.T<RightsManagementLicenseDataXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new RightsManagementLicenseDataXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, MAY value)
		{
		if(ElementName!=null) {
		// A null element name writes the children directly into the caller's element.
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Each Specified check lets an unset value be left out entirely instead of being written
		// with its default.
		if(value.C) {
		ValueWriter.Write(writer, value.D, "RightsManagedMessageDecryptionStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// RmsTemplateId, TemplateName and TemplateDescription have no Specified flag, so they are
		// always passed to ValueWriter.
		ValueWriter.Write(writer, value.O, "RmsTemplateId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.A, "TemplateName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.T, "TemplateDescription", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// The permission flags are written in this fixed order; reordering the blocks reorders the
		// XML.
		if(value.R) {
		ValueWriter.Write(writer, value.J, "EditAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.U) {
		ValueWriter.Write(writer, value.Q, "ReplyAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.N) {
		ValueWriter.Write(writer, value.L, "ReplyAllAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.Z) {
		ValueWriter.Write(writer, value.V, "ForwardAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.B) {
		ValueWriter.Write(writer, value.I, "ModifyRecipientsAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.DC) {
		ValueWriter.Write(writer, value.M, "ExtractAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.YC) {
		ValueWriter.Write(writer, value.WC, "PrintAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.AC) {
		ValueWriter.Write(writer, value.OC, "ExportAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(value.JC) {
		ValueWriter.Write(writer, value.TC, "ProgrammaticAccessAllowed", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// IsOwner follows the same Specified rule as the permission flags.
		if(value.QC) {
		ValueWriter.Write(writer, value.RC, "IsOwner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		// ContentOwner and ContentExpiryDate are always passed to ValueWriter, with no Specified
		// check.
		ValueWriter.Write(writer, value.KC, "ContentOwner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.UC, "ContentExpiryDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
