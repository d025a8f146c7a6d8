/*
 * Converts "Default" or "Compact" into PreviewItemBaseShapeType. Only these two exact strings
 * succeed; null, the empty string and any other spelling throw InvalidOperationException carrying
 * the input.
 */
namespace Rebex.Exchange {
    internal class PreviewItemBaseShapeTypeParser {
        public PreviewItemBaseShapeTypeParser() {
        }
        public static PreviewItemBaseShapeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Default") return PreviewItemBaseShapeType.Default;
                if (text == "Compact") return PreviewItemBaseShapeType.Compact;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PreviewItemBaseShapeType'.", value));
        }
    }
}
