/*
 * Models the formatting used when RTF is rendered as HTML. Abstract formats render themselves to
 * HTML and keep the source that owns them. Property objects for fonts, font sizes and text styles
 * compare by value, so identical settings match even when they are different instances. Font sizes
 * and colors produce CSS fragments, and the color setters keep each component within 0–255.
 */
using System;
using System.Globalization;
using System.Text;
namespace Rebex.Mail.Rtf
{
/// <summary>
/// Clone is a shallow member-wise copy, so the clone shares the original's Owner reference.
/// </summary>
internal abstract class RtfFormat{public readonly RtfSource Owner;internal abstract string ToHtml();public RtfFormat(RtfSource owner){Owner=owner;}public virtual RtfFormat Clone(){return(RtfFormat)MemberwiseClone();}}
internal abstract class RtfCharacterFormat:RtfFormat{public RtfCharacterFormat(RtfSource owner):base(owner){}public override RtfFormat Clone(){return(RtfFormat)MemberwiseClone();}}
/// <summary>
/// Contributes no markup: ToHtml returns an empty string.
/// </summary>
internal class RtfEmptyFormat:RtfCharacterFormat{public RtfEmptyFormat(RtfSource owner):base(owner){}internal override string ToHtml(){return"";}}
internal abstract class RtfProperty{public readonly RtfSource Owner;public RtfProperty(RtfSource owner){Owner=owner;}}
internal class RtfFont:RtfProperty{
string name;int number;
internal RtfFont(RtfSource owner):base(owner){name=null;number=0;}
internal RtfFont(string name,int number,RtfSource owner):base(owner){this.name=name;this.number=number;}
public string Name{get{return name;}set{name=value;}}
public int Number{get{return number;}set{number=value;}}
/// <summary>
/// Equality looks only at Name, so two fonts with the same name but different numbers are equal.
/// </summary>
public override bool Equals(object o){bool result=false;if(o is RtfFont){if(o!=null){RtfFont other=(RtfFont)o;if(Name==other.Name){result=true;}}}return result;}
/// <summary>
/// The hash comes from Name alone, which keeps it consistent with Equals.
/// </summary>
public override int GetHashCode(){return Name.GetHashCode();}}
internal class RtfFontSize:RtfProperty{
int size;
internal RtfFontSize(RtfSource owner):base(owner){size=-1;}
/// <summary>
/// A zero or negative size is stored as -1, the same "no size" marker the parameterless constructor
/// uses.
/// </summary>
internal RtfFontSize(int size,RtfSource owner):base(owner){if(size<=0){this.size=-1;}else{this.size=size;}}
internal int Size{get{return size;}set{size=value;}}
internal string ToCss(){return ToCss(false);}
/// <summary>
/// Example: Size 20 gives "font-size:20pt;" unscaled, and 20*0.6 = 12 gives "font-size:12pt;"
/// scaled. An unset size returns an empty string unscaled, but scaled it falls back to 12 and
/// yields "7.2pt". InvariantCulture keeps the decimal separator a period.
/// </summary>
internal string ToCss(bool scaled){double d;if(Size==-1){d=12.0;}else{d=Size;}if(Size==-1&&!scaled){return string.Empty;}if(scaled){d*=0.6;d=System.Math.Round(d,1);}return string.Format(CultureInfo.InvariantCulture,"font-size:{0}pt;",d);}
public override bool Equals(object o){bool result=false;if(o is RtfFontSize){if(o!=null){RtfFontSize other=(RtfFontSize)o;if(Size==other.Size){result=true;}}}return result;}
public override int GetHashCode(){return Size.GetHashCode();}}
internal class RtfColor{
private string name;private int red;private int green;private int blue;private int tint;private int shade;
/// <summary>
/// The constructor stores its arguments as given, without the clamping that the property setters
/// apply.
/// </summary>
public RtfColor(string name,int red,int green,int blue,int tint,int shade){this.name=name;this.red=red;this.green=green;this.blue=blue;this.tint=tint;this.shade=shade;}
public string Name{get{return name;}set{name=value;}}
public int Red{get{return red;}set{red=Clamp(value);}}
public int Green{get{return green;}set{green=Clamp(value);}}
public int Blue{get{return blue;}set{blue=Clamp(value);}}
public int Tint{get{return tint;}set{tint=Clamp(value);}}
public int Shade{get{return shade;}set{shade=Clamp(value);}}
/// <summary>
/// Formats each component as two uppercase hex digits, so 255, 128, 0 becomes "FF8000".
/// </summary>
private string ToHex(){return Red.ToString("X2")+Green.ToString("X2")+Blue.ToString("X2");}
/// <summary>
/// Produces a class rule such as ".name\t{color: #FF8000;}", where the rule name comes from Name.
/// </summary>
public string ToCssRule(){StringBuilder builder=new StringBuilder();builder.Append("."+Name+"\t{"+"color: #"+ToHex()+";"+"}");return builder.ToString();}
/// <summary>
/// Returns the bare hex digits with a trailing semicolon and no leading '#'.
/// </summary>
internal string ToColorValue(){return ToHex()+";";}
private int Clamp(int value){if(value<0){return 0;}if(value>255){return 255;}return value;}}
internal class RtfTextStyle:RtfProperty{
bool bold;bool italic;bool underline;bool strike;bool superscript;bool subscript;bool smallCaps;bool allCaps;bool hidden;bool outline;
internal RtfTextStyle(RtfSource owner):base(owner){}
public bool Bold{get{return bold;}set{bold=value;}}
public bool Underline{get{return underline;}set{underline=value;}}
public bool Italic{get{return italic;}set{italic=value;}}
public bool Strike{get{return strike;}set{strike=value;}}
public bool Superscript{get{return superscript;}set{superscript=value;}}
public bool Subscript{get{return subscript;}set{subscript=value;}}
public bool SmallCaps{get{return smallCaps;}set{smallCaps=value;}}
public bool AllCaps{get{return allCaps;}set{allCaps=value;}}
public bool Hidden{get{return hidden;}set{hidden=value;}}
public bool Outline{get{return outline;}set{outline=value;}}
/// <summary>
/// Styles are equal only when all ten flags match.
/// </summary>
public override bool Equals(object o){RtfTextStyle other=o as RtfTextStyle;if(other==null){return false;}return Bold==other.Bold&&Underline==other.Underline&&Italic==other.Italic&&Strike==other.Strike&&Superscript==other.Superscript&&Subscript==other.Subscript&&SmallCaps==other.SmallCaps&&AllCaps==other.AllCaps&&Hidden==other.Hidden&&Outline==other.Outline;}
/// <summary>
/// XORs the flag hashes, so equal styles always get equal hash codes.
/// </summary>
public override int GetHashCode(){bool first=Bold;return first.GetHashCode()^Underline.GetHashCode()^Italic.GetHashCode()^Strike.GetHashCode()^Superscript.GetHashCode()^Subscript.GetHashCode()^SmallCaps.GetHashCode()^AllCaps.GetHashCode()^Hidden.GetHashCode()^Outline.GetHashCode();}
internal enum UnderlineStyle{None,Single,Double,Dotted,Dash,Wave,Thick,Words,Other}}
}
