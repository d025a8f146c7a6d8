namespace PrineMex.Utilities.JSON
{
    /// <summary>
    /// Keeps JSON texts (a request and its answer) in a file, for diagnosis.
    /// </summary>
    public interface IJsonToFileSaver
    {
        void WriteJsonToFile(IList<string> jsonTexts, string folderName, string fileName);
    }

    /// <summary>
    /// Writes the texts, one after the other, to &lt;service folder&gt;/&lt;folderName&gt;/&lt;fileName&gt;.json.
    /// </summary>
    public class JsonToFileSaver : IJsonToFileSaver
    {
        public void WriteJsonToFile(IList<string> jsonTexts, string folderName, string fileName)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, folderName);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, fileName + ".json"), jsonTexts ?? new List<string>());
        }
    }
}
