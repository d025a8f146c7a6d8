/*
 * Writes a SuggestionQuality value as one of four names through XmlWriter.WriteValue. It compares
 * the value's integer with the members in a fixed order and returns after the first match.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
    internal class SuggestionQualityWriter
    {
        public static void Write(XmlWriter writer, SuggestionQuality value)
        {
            SuggestionQuality current = value;
            if (current == ((int)(SuggestionQuality.Excellent)))
            {
                writer.WriteValue("Excellent");
                return;
            }
            else
            {
                if (((int)current) == ((int)(SuggestionQuality.Good)))
                {
                    writer.WriteValue("Good");
                    return;
                }
                else
                {
                    if (((int)current) == ((int)(SuggestionQuality.Fair)))
                    {
                        writer.WriteValue("Fair");
                        return;
                    }
                    else
                    {
                        // Poor is the fourth and last accepted value.
                        if (((int)current) == ((int)(SuggestionQuality.Poor)))
                        {
                            writer.WriteValue("Poor");
                            return;
                        }
                        else
                        {
                            // Values matching none of the four members throw
                            // ArgumentOutOfRangeException, and nothing is written.
                            throw new System.ArgumentOutOfRangeException("value", string.Format("Argument value \'{0}\' is out of range of valid values.", value));
                        }
                    }
                }
            }
        }
    }
}
