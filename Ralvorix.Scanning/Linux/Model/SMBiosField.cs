/*
 * Pairs a value with the label it is read under and a length limit, which nothing in this class
 * enforces.
 */
using System;

namespace Ralvorix.Scanning.Linux.Model
{
    public class SMBiosField 
    {
        
        /// <summary>
        /// Virtual, so derived field types can change how the value is stored or read.
        /// </summary>
        public virtual string Value { get; set; }

        public string BiosName { get; private set; }
        public int MaxLength { get; private set; }

        public override string ToString()
        {
            return Value;
        }
        public SMBiosField(String biosname, int maxLength)
        {
            this.BiosName = biosname;
            this.MaxLength = maxLength;
        }

    }
}
