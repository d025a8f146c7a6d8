using System.Xml;



using Rebex.Exchange;

#pragma warning disable CS1591
#pragma warning disable IDE1006

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a folder that adds no fields of its own beyond the FolderXmlWriter folder fields, wrapped in this
    /// element.
    /// </summary>
    internal class TasksFolderXmlWriter : XmlObjectWriter<TasksFolder>
    {

        FolderXmlWriter J = null;

        public TasksFolderXmlWriter(string ElementName, string XmlNamespace)
            : base(ElementName, XmlNamespace)
        {
            J = FolderXmlWriter.GetWriter(null, XmlNamespace);
        }
        public static TasksFolderXmlWriter GetWriter(string ElementName, string XmlNamespace)
        {
            TasksFolderXmlWriter serializer = XmlWriterCache.Find<TasksFolderXmlWriter>(XmlNamespace + "/" + ElementName);
            if (serializer == null)
            {
                serializer = new TasksFolderXmlWriter(ElementName, XmlNamespace);
                XmlWriterCache.Add(serializer);
            }
            return serializer;
        }
        public override void Write(XmlWriter xw, TasksFolder value)
        {
            if (ElementName != null)
                xw.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);

            // The cast routes the value through the FolderXmlWriter fields, which are inlined because that
            // writer was created with a null element name.
            J.Write(xw, value);

            if (ElementName != null)
                xw.WriteEndElement();
        }
    }
}
