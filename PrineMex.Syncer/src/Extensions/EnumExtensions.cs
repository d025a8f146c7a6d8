/*
 * Returns the text of a DescriptionAttribute on an enum member by finding the member's name, then
 * its field, then the attribute. It returns null when the value matches no named member, such as
 * an undefined number or a combined flags value, or when the member has no description.
 */
using System.ComponentModel;
using System.Reflection;

namespace PrineMex.Syncer.Extensions;

public static class EnumExtensions
{
    public static string GetDescription(this Enum value)
    {
        var type = value.GetType();
        var name = Enum.GetName(type, value);
        if (name is not null)
        {
            var field = type.GetField(name);
            if (field is not null)
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr)
                {
                    return attr.Description;
                }
            }
        }

        return null;
    }
}
