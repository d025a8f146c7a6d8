/*
 * Plain record for one language: id, name, code and English name, plus separate Enabled and
 * Supported flags that nothing here ties together.
 */
using System;

namespace LS.Models
{
    public class LanguageModel
    {

        public LanguageModel() { }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public Boolean Enabled { get; set; }

        public Boolean Supported { get; set; }

        public string EnglishName { get; set; }

    }
}
