using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one rule: its condition, action, name, user override flag and priority.
    /// </summary>
    internal class GM : BE<DRY>
    {
        private LM conditionReader;
        private VM actionReader;

        public GM(string elementName)
            : base(elementName)
        {
        }

        public static GM UE(string elementName)
        {
            GM instance = ZE.R<GM>(elementName);
            if (instance == null)
            {
                instance = new GM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, DRY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    // There is no default branch, so unknown elements inside a rule are ignored
                    // and not passed to any base reader.
                    switch (reader.LocalName)
                    {
                    case "Condition":
                        conditionReader = LM.UE("Condition");
                        target.D = conditionReader.WE(reader.ReadSubtree());
                        TE(reader, "Condition");
                        break;
                    case "Action":
                        actionReader = VM.UE("Action");
                        target.C = actionReader.WE(reader.ReadSubtree());
                        TE(reader, "Action");
                        break;
                    case "Name":
                        target.O = reader.ReadContentAsString();
                        break;
                    case "UserOverridable":
                        target.A = reader.ReadContentAsBoolean();
                        break;
                    case "Priority":
                        // ReadContentAsInt throws if Priority is not a valid xs:int.
                        target.T = reader.ReadContentAsInt();
                        break;
                    }
                }
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
}
