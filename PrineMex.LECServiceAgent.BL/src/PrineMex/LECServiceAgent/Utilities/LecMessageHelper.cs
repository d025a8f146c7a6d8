using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.Utilities.Strings;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.Utilities;
using System.Collections.Generic;

public static class LecMessageHelper
{
    /// <summary>
    /// This method is used for sending to the cloud only. This only is needed because the cloud has a restriction
    /// of 4000 characters per text field. Instead of that, we are splitting the text field in two or more text fields
    /// of max 4000 characters. The class <see cref="LecAcknowledgement"/> has been created to handle
    /// the GraphQl operations will multiple text fields.
    /// </summary>
    /// <param name="lecAcknowledgement"> The DTO needed for sending to the cloud</param>
    public static List<string> SerializeToBatch(LecAcknowledgement lecAcknowledgement)
    {
        // Output below 4000 characters is sent as a single string. At 4000 or more it is split at
        // the first "[" and the last "]", so this assumes the JSON has a single array holding the
        // items.
        var serializeObject = JsonConvert.SerializeObject(lecAcknowledgement);

        if (serializeObject.Length >= 4000)
        {
            // Find the positions of these keys
            string tail = serializeObject.Substring(0, serializeObject.IndexOf("[", StringComparison.Ordinal) + 1);
            // Here "tail" is really the prefix up to and including the first "[", and "head" is
            // the suffix from the last "]" to the end; every batch is wrapped in both.
            string head = serializeObject.Substring(serializeObject.LastIndexOf("]", StringComparison.Ordinal));

            // Get middle items

            var middleItems = Regex.Split(
                    serializeObject.Substring(serializeObject.IndexOf("[", StringComparison.Ordinal) + 1, serializeObject.Length - tail.Length - head.Length),
                    @"(?<=\}),(?=\{)", RegexOptions.None, TimeSpan.FromMilliseconds(200))
                .Where(e => !string.IsNullOrEmpty(e)).ToArray();

            var sbInternal = new StringBuilder(tail);
            var result = new List<string>();

            // An item that alone goes past 4000 characters still becomes a batch of its own, so a
            // batch can be longer than the limit.
            foreach (var item in middleItems)
            {
                // Check if we have enough space to write all items in middleItems in one request, even closing for example a "]}"
                if (sbInternal.Length + (item + ",").Length + head.Length >= 4000)
                {
                    // Remove the last character, that is a comma ",". Doesn't matter because this will be a valid json and the cloud will deserialize
                    // it not by comma but by what it's after this string ex:[{Date = "2025-08-26"}, {Date = "2025-08-26"}].
                    // As now, sbInternal is somewhat of this structure: [{Date = "2025-08-26"}, {Date = "2025-08-26"}, ... , {Date = "2025-08-26"},]
                    sbInternal = sbInternal.RemoveSpecificCharFromStringIfIsLastChar(@"},");

                    // Add the last item without the characters "]}" to head
                    result.Add(sbInternal.Append(head).ToString());
                    sbInternal = new StringBuilder(tail);

                    sbInternal.Append($"{item}" + @",");
                }
                // If we have enough space, simple keep adding the items to the sbInternal string builder containing the first characters "{History:["
                else
                {
                    sbInternal.Append($"{item}" + @",");
                }
            }

            // If the string builder only has the initial characters, it means we didn't make any next attempts. So, no more data to insert
            if (sbInternal.ToString() == tail) return result;

            // Register the last history item(s) or all history item(s)
            sbInternal = sbInternal.RemoveSpecificCharFromStringIfIsLastChar(@"},");

            // Add the last item without the characters "]]"
            result.Add(sbInternal.Append(head).ToString());

            return result;
        }

        return new List<string> { serializeObject };
    }
}
