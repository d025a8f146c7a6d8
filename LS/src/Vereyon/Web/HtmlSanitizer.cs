using HtmlAgilityPack;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Vereyon.Web
{
  /// <summary>
  /// Defines the possible sanitizer operations to be performed on a node.
  /// </summary>
  public enum SanitizerOperation
  {
    /// <summary>
    /// Do not perform any operation on the node. Will keep the node but clean its contents.
    /// </summary>
    DoNothing,

    /// <summary>
    /// Flatten the node. When the node is flattened the contents remain but the tag is removed.
    /// </summary>
    FlattenTag,

    /// <summary>
    /// Remove the entire node including all its contents from the html.
    /// </summary>
    RemoveTag,

    /// <summary>
    /// Attempts to remove a specific attribute. Keeps the rest of the tag and its contents intact.
    /// </summary>
    RemoveAttribute
  }

  /// <summary>
  /// Defines the possible actions the sanitizer checker will perform.
  /// </summary>
  public enum HtmlSanitizerCheckType
  {
    /// <summary>
    /// Specifies the url attriute is being checked.
    /// </summary>
    Url,

    /// <summary>
    /// Specifies an attribute is being checked against the options allowedAttributes and removeAttributes options.
    /// RemoveAttributes takes precedence.
    /// </summary>
    AllowAttribute
  }
}
