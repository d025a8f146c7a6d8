using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace PrineMex.Utilities.HttpMultipartParser
{
    /// <summary>
    /// Reads a whole multipart/form-data body (the Echo relay's replies, the OT hub's uploads): parts with a
    /// file name go to Files, the others to Parameters by part name. The boundary is the body's first line
    /// without its leading "--".
    /// </summary>
    public class MultipartFormDataParser
    {
        public Dictionary<string, ParameterPart> Parameters { get; } = new Dictionary<string, ParameterPart>();

        public List<FilePart> Files { get; } = new List<FilePart>();

        public MultipartFormDataParser(Stream stream)
        {
            var body = new MemoryStream();
            stream.CopyTo(body);
            body.Position = 0;

            var firstLine = new StreamReader(body, Encoding.UTF8, false, 1024, leaveOpen: true).ReadLine() ?? "";
            if (!firstLine.StartsWith("--"))
            {
                throw new InvalidDataException("The body does not start with a multipart boundary.");
            }
            body.Position = 0;

            var reader = new MultipartReader(firstLine.Substring(2).TrimEnd(), body);
            MultipartSection section;
            while ((section = reader.ReadNextSectionAsync().GetAwaiter().GetResult()) != null)
            {
                if (!ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var disposition))
                {
                    continue;
                }

                var name = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
                if (disposition.IsFileDisposition())
                {
                    var data = new MemoryStream();
                    section.Body.CopyTo(data);
                    data.Position = 0;
                    Files.Add(new FilePart(name, data));
                }
                else
                {
                    using var text = new StreamReader(section.Body, Encoding.UTF8);
                    Parameters[name] = new ParameterPart(text.ReadToEnd());
                }
            }
        }
    }

    /// <summary>
    /// A form field of the body.
    /// </summary>
    public class ParameterPart(string data)
    {
        public string Data { get; } = data;
    }

    /// <summary>
    /// A file part of the body; Data is a MemoryStream at position 0.
    /// </summary>
    public class FilePart(string name, Stream data)
    {
        public string Name { get; } = name;

        public Stream Data { get; } = data;
    }
}
