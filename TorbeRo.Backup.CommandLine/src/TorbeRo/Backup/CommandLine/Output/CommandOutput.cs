/*
 * Writes command results to the console. ToOutputContentType writes a header naming JSON or XML,
 * ToOutput writes the data itself, and both go through ToStdOutput. StdOut and Pipe are treated
 * the same, and any other OutputType value writes nothing.
 */
using System;
using System.Reflection;

namespace TorbeRo.Backup.CommandLine.Output
{
    [Obfuscation]
    public static class CommandOutput
    {
        private const string JsonContentTypeLine = "Content-Type: application/json; charset=UTF-8";
        private const string XmlContentTypeLine = "Content-Type: application/xml; charset=UTF-8";
        /// <summary>
        /// Appended to each text before writing. Console.WriteLine then adds its own line
        /// terminator, so every write ends with this pair followed by the platform newline.
        /// </summary>
        private const string Return = "\n\r";

        /// <summary>
        /// Call this before ToOutput so the header comes before the data.
        /// </summary>
        public static void ToOutputContentType(bool json, OutputType output)
        {
            switch (output)
            {
                case OutputType.StdOut:
                    {
                        ToStdOutput((json? JsonContentTypeLine: XmlContentTypeLine) + Return);
                        break;
                    }
                case OutputType.Pipe:
                    {
                        ToStdOutput((json? JsonContentTypeLine: XmlContentTypeLine) + Return);
                        break;
                    }
            }
        }

        public static void ToOutput(string data, bool json, OutputType output)
        {
            switch(output)
            {
                case OutputType.StdOut:
                {
                    ToStdOutput(data + Return);
                    break;
                }
                case OutputType.Pipe:
                {
                    ToStdOutput(data + Return);
                    break;
                }
            }
        }

        public static void ToStdOutput(string output)
        {
            Console.WriteLine(output);
        }
    }
}
