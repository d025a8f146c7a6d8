using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>A kind of scanning credential the first-run wizard asks for: its titles (with icons), its input fields and a note.</summary>
    public class FirstrunCredential
    {
        public FirstrunCredential(int id, CredentialType type, string name, List<FirstrunCredentialTitle> titles, List<FirstrunCredentialField> fields, string description)
        {
            Id = id;
            Type = type;
            Name = name;
            Titles = titles;
            Fields = fields;
            Description = description;
        }

        public int Id { get; set; }
        public CredentialType Type { get; set; }
        public string Name { get; set; }
        public List<FirstrunCredentialTitle> Titles { get; set; }
        public List<FirstrunCredentialField> Fields { get; set; }
        public string Description { get; set; }
    }

    /// <summary>A title shown for a credential kind, with its icon file.</summary>
    public class FirstrunCredentialTitle
    {
        public FirstrunCredentialTitle(string title, string icon)
        {
            Title = title;
            Icon = icon;
        }

        public string Title { get; set; }
        public string Icon { get; set; }
    }

    /// <summary>An input of a credential kind: label, input name, placeholder, password or not, default value and CSS classes.</summary>
    public class FirstrunCredentialField
    {
        public FirstrunCredentialField(string label, string name, string placeholder, bool isPassword, string defaultValue, string cssClass)
        {
            Label = label;
            Name = name;
            Placeholder = placeholder;
            IsPassword = isPassword;
            DefaultValue = defaultValue;
            CssClass = cssClass;
        }

        public string Label { get; set; }
        public string Name { get; set; }
        public string Placeholder { get; set; }
        public bool IsPassword { get; set; }
        public string DefaultValue { get; set; }
        public string CssClass { get; set; }
    }
}
