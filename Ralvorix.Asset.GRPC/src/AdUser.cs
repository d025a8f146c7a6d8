/*
 * Holds one user record as a Protocol Buffers message with sixty-four numbered fields: sixty-three
 * single wrapper messages (mostly NullableString, plus four NullableBool, one NullableAdGroupList
 * and one NullableAdObject) and one repeated list of DirectReport entries. Each single field is a
 * reference that stays null until set, and null means absent, so the copy, equality, hash, write,
 * size and merge paths all handle null before touching a field. Writing goes from WriteTo into
 * InternalWriteTo, and CalculateSize must predict exactly the bytes that method emits. Reading
 * goes from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which dispatches on each
 * wire tag. Tags with no matching case are kept in _unknownFields and written out again after the
 * known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
[global::System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed partial class AdUser : pb::IMessage<AdUser>
    , pb::IBufferMessage
{
  /// <summary>
  /// A single parser instance is shared by all callers. Its factory builds a new empty AdUser for
  /// every parse, which InternalMergeFrom then fills, so two parsed messages do not share field
  /// objects through the parser.
  /// </summary>
  private static readonly pb::MessageParser<AdUser> _parser = new pb::MessageParser<AdUser>(() => new AdUser());
  /// <summary>
  /// Holds fields read from input whose tag matches no case in InternalMergeFrom. It stays null
  /// until the first such field arrives, which is why every method that uses it either tests for
  /// null or passes it to an UnknownFieldSet helper.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for turning bytes or streams into AdUser instances, for example
    /// AdUser.Parser.ParseFrom(bytes). The work ends up in InternalMergeFrom through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<AdUser> Parser { get { return _parser; } }

    /// <summary>
    /// Static schema lookup used by reflection-driven code such as the JsonFormatter call in
    /// ToString, which reads field names and numbers from the descriptor rather than from this
    /// class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // The index is this message's position among the message types of the file descriptor that
    // AssetReflection holds. The getter performs no name check, so the descriptor returned depends
    // only on that position.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[443]; }
  }

    /// <summary>
    /// Implements the non-generic IMessage interface by returning the same static descriptor, so
    /// code that holds the message only as IMessage sees identical schema data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// This is the only repeated field. Unlike the single fields, it is created here, it is readonly,
  /// and it is reassigned only in the copy constructor, so it is never null. Equals, GetHashCode,
  /// InternalWriteTo, CalculateSize and MergeFrom therefore use it without null tests. An empty
  /// list means the record has no entries, and nothing is written for it.
  /// </summary>
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.DirectReport> directReports_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.DirectReport>();

    /// <summary>
    /// Leaves all sixty-three single fields null (absent) and the list empty. The parser factory
    /// and the copy constructor, through this(), both start from this state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AdUser() {
  }

    /// <summary>
    /// Copies other field by field. Each non-null wrapper is taken through its own Clone() rather
    /// than assigned by reference, and a null field stays null, so absence carries over. The
    /// chained this() runs first and creates an empty list, which the list clone below then
    /// replaces.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AdUser(AdUser other) : this() {
    // This pattern repeats for every single field below. A null source field is copied as null
    // rather than as an empty wrapper, so fields absent in the source stay absent in the copy, and
    // InternalWriteTo and CalculateSize skip them in both messages alike.
    adUserId_ = other.adUserId_ != null ? other.adUserId_.Clone() : null;
    userName_ = other.userName_ != null ? other.userName_.Clone() : null;
    userDomain_ = other.userDomain_ != null ? other.userDomain_.Clone() : null;
    firstName_ = other.firstName_ != null ? other.firstName_.Clone() : null;
    lastName_ = other.lastName_ != null ? other.lastName_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    displayName_ = other.displayName_ != null ? other.displayName_.Clone() : null;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    office_ = other.office_ != null ? other.office_.Clone() : null;
    telephone_ = other.telephone_ != null ? other.telephone_.Clone() : null;
    fax_ = other.fax_ != null ? other.fax_.Clone() : null;
    mobile_ = other.mobile_ != null ? other.mobile_.Clone() : null;
    street_ = other.street_ != null ? other.street_.Clone() : null;
    city_ = other.city_ != null ? other.city_.Clone() : null;
    countryAbbreviation_ = other.countryAbbreviation_ != null ? other.countryAbbreviation_.Clone() : null;
    zip_ = other.zip_ != null ? other.zip_.Clone() : null;
    country_ = other.country_ != null ? other.country_.Clone() : null;
    countryCode_ = other.countryCode_ != null ? other.countryCode_.Clone() : null;
    upn_ = other.upn_ != null ? other.upn_.Clone() : null;
    title_ = other.title_ != null ? other.title_.Clone() : null;
    department_ = other.department_ != null ? other.department_.Clone() : null;
    company_ = other.company_ != null ? other.company_.Clone() : null;
    email_ = other.email_ != null ? other.email_.Clone() : null;
    ou_ = other.ou_ != null ? other.ou_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    picture_ = other.picture_ != null ? other.picture_.Clone() : null;
    adObjectId_ = other.adObjectId_ != null ? other.adObjectId_.Clone() : null;
    managerAdObjectId_ = other.managerAdObjectId_ != null ? other.managerAdObjectId_.Clone() : null;
    homePhone_ = other.homePhone_ != null ? other.homePhone_.Clone() : null;
    pager_ = other.pager_ != null ? other.pager_.Clone() : null;
    ipPhone_ = other.ipPhone_ != null ? other.ipPhone_.Clone() : null;
    state_ = other.state_ != null ? other.state_.Clone() : null;
    homePage_ = other.homePage_ != null ? other.homePage_.Clone() : null;
    homeDirectory_ = other.homeDirectory_ != null ? other.homeDirectory_.Clone() : null;
    profilePath_ = other.profilePath_ != null ? other.profilePath_.Clone() : null;
    logonScript_ = other.logonScript_ != null ? other.logonScript_.Clone() : null;
    whenCreated_ = other.whenCreated_ != null ? other.whenCreated_.Clone() : null;
    whenChanged_ = other.whenChanged_ != null ? other.whenChanged_.Clone() : null;
    employeeId_ = other.employeeId_ != null ? other.employeeId_.Clone() : null;
    employeeNumber_ = other.employeeNumber_ != null ? other.employeeNumber_.Clone() : null;
    employeeType_ = other.employeeType_ != null ? other.employeeType_.Clone() : null;
    info_ = other.info_ != null ? other.info_.Clone() : null;
    division_ = other.division_ != null ? other.division_.Clone() : null;
    // isEnabled_ is a NullableBool rather than a NullableString, but the copy follows the same
    // null-preserving rule. The same holds for the three other NullableBool fields further down.
    isEnabled_ = other.isEnabled_ != null ? other.isEnabled_.Clone() : null;
    expirationDate_ = other.expirationDate_ != null ? other.expirationDate_.Clone() : null;
    lockoutDate_ = other.lockoutDate_ != null ? other.lockoutDate_.Clone() : null;
    passwordNeverExpires_ = other.passwordNeverExpires_ != null ? other.passwordNeverExpires_.Clone() : null;
    passwordLastSet_ = other.passwordLastSet_ != null ? other.passwordLastSet_.Clone() : null;
    userCannotChangePassword_ = other.userCannotChangePassword_ != null ? other.userCannotChangePassword_.Clone() : null;
    passwordRequired_ = other.passwordRequired_ != null ? other.passwordRequired_.Clone() : null;
    passwordExpirationDate_ = other.passwordExpirationDate_ != null ? other.passwordExpirationDate_.Clone() : null;
    passwordChangeableDate_ = other.passwordChangeableDate_ != null ? other.passwordChangeableDate_.Clone() : null;
    initials_ = other.initials_ != null ? other.initials_.Clone() : null;
    middleName_ = other.middleName_ != null ? other.middleName_.Clone() : null;
    postOfficeBox_ = other.postOfficeBox_ != null ? other.postOfficeBox_.Clone() : null;
    lastLogon_ = other.lastLogon_ != null ? other.lastLogon_.Clone() : null;
    adUserKey_ = other.adUserKey_ != null ? other.adUserKey_.Clone() : null;
    adObjectKey_ = other.adObjectKey_ != null ? other.adObjectKey_.Clone() : null;
    managerAdObjectKey_ = other.managerAdObjectKey_ != null ? other.managerAdObjectKey_.Clone() : null;
    // The two nested record wrappers are also copied through their own Clone(), so how far the
    // copy reaches inside them is decided by those types.
    adGroups_ = other.adGroups_ != null ? other.adGroups_.Clone() : null;
    adObject_ = other.adObject_ != null ? other.adObject_.Clone() : null;
    // readonly permits this assignment only because it happens inside a constructor. The list's
    // Clone() replaces the empty list created by this(). Unlike the single fields, it needs no
    // null test, because directReports_ is never null.
    directReports_ = other.directReports_.Clone();
    managerUpn_ = other.managerUpn_ != null ? other.managerUpn_.Clone() : null;
    lastSeen_ = other.lastSeen_ != null ? other.lastSeen_.Clone() : null;
    // Unknown fields kept from an earlier parse are carried into the copy, so the clone writes
    // them back out when it is serialized, just as the source would.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AdUser Clone() {
    // Delegates to the copy constructor, so the result has the same fields set and holds its own
    // list object. Adding or removing entries on the clone's DirectReports does not change this
    // message's list.
    return new AdUser(this);
  }

  /// <summary>Field number for the "ad_user_id" field.</summary>
  public const int AdUserIdFieldNumber = 1;
  /// <summary>
  /// Field 1. As with every single field here, null means absent: nothing is written for it, it
  /// adds nothing to the size or the hash, and MergeFrom skips it when it is null in the source.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString adUserId_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString AdUserId {
    get { return adUserId_; }
    set {
      // The setter stores the reference as given, with no check. Assigning null clears the field.
      // Assigning an object shares that object with the caller until one side replaces it.
      adUserId_ = value;
    }
  }

  /// <summary>Field number for the "user_name" field.</summary>
  public const int UserNameFieldNumber = 2;
  /// <summary>
  /// Field 2 goes on the wire with tag 18 = (2 &lt;&lt; 3) | 2. Wire type 2 means length-delimited,
  /// which is how every field of this message is encoded.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString userName_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString UserName {
    get { return userName_; }
    set {
      userName_ = value;
    }
  }

  /// <summary>Field number for the "user_domain" field.</summary>
  public const int UserDomainFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString userDomain_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString UserDomain {
    get { return userDomain_; }
    set {
      userDomain_ = value;
    }
  }

  /// <summary>Field number for the "first_name" field.</summary>
  public const int FirstNameFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString firstName_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString FirstName {
    get { return firstName_; }
    set {
      firstName_ = value;
    }
  }

  /// <summary>Field number for the "last_name" field.</summary>
  public const int LastNameFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString lastName_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastName {
    get { return lastName_; }
    set {
      lastName_ = value;
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString name_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "display_name" field.</summary>
  public const int DisplayNameFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString displayName_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString DisplayName {
    get { return displayName_; }
    set {
      displayName_ = value;
    }
  }

  /// <summary>Field number for the "description" field.</summary>
  public const int DescriptionFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString description_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  /// <summary>Field number for the "office" field.</summary>
  public const int OfficeFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString office_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Office {
    get { return office_; }
    set {
      office_ = value;
    }
  }

  /// <summary>Field number for the "telephone" field.</summary>
  public const int TelephoneFieldNumber = 10;
  private global::Ralvorix.Stream.GRPC.NullableString telephone_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Telephone {
    get { return telephone_; }
    set {
      telephone_ = value;
    }
  }

  /// <summary>Field number for the "fax" field.</summary>
  public const int FaxFieldNumber = 11;
  private global::Ralvorix.Stream.GRPC.NullableString fax_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Fax {
    get { return fax_; }
    set {
      fax_ = value;
    }
  }

  /// <summary>Field number for the "mobile" field.</summary>
  public const int MobileFieldNumber = 12;
  private global::Ralvorix.Stream.GRPC.NullableString mobile_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Mobile {
    get { return mobile_; }
    set {
      mobile_ = value;
    }
  }

  /// <summary>Field number for the "street" field.</summary>
  public const int StreetFieldNumber = 13;
  private global::Ralvorix.Stream.GRPC.NullableString street_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Street {
    get { return street_; }
    set {
      street_ = value;
    }
  }

  /// <summary>Field number for the "city" field.</summary>
  public const int CityFieldNumber = 14;
  private global::Ralvorix.Stream.GRPC.NullableString city_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString City {
    get { return city_; }
    set {
      city_ = value;
    }
  }

  /// <summary>Field number for the "country_abbreviation" field.</summary>
  public const int CountryAbbreviationFieldNumber = 15;
  private global::Ralvorix.Stream.GRPC.NullableString countryAbbreviation_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString CountryAbbreviation {
    get { return countryAbbreviation_; }
    set {
      countryAbbreviation_ = value;
    }
  }

  /// <summary>Field number for the "zip" field.</summary>
  public const int ZipFieldNumber = 16;
  /// <summary>
  /// Field 16 is the first field whose tag no longer fits in one byte: (16 &lt;&lt; 3) | 2 = 130,
  /// which is above 127. For this field and every later one, InternalWriteTo emits two tag bytes
  /// and CalculateSize adds 2 instead of 1.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString zip_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Zip {
    get { return zip_; }
    set {
      zip_ = value;
    }
  }

  /// <summary>Field number for the "country" field.</summary>
  public const int CountryFieldNumber = 17;
  private global::Ralvorix.Stream.GRPC.NullableString country_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Country {
    get { return country_; }
    set {
      country_ = value;
    }
  }

  /// <summary>Field number for the "country_code" field.</summary>
  public const int CountryCodeFieldNumber = 18;
  private global::Ralvorix.Stream.GRPC.NullableString countryCode_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString CountryCode {
    get { return countryCode_; }
    set {
      countryCode_ = value;
    }
  }

  /// <summary>Field number for the "upn" field.</summary>
  public const int UpnFieldNumber = 19;
  /// <summary>
  /// Field 19 has tag (19 &lt;&lt; 3) | 2 = 154. Its low seven bits are 26, which gives the first
  /// byte 26 + 128 = 154 with the continuation bit set, and the remaining bits give the second byte
  /// 1.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString upn_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Upn {
    get { return upn_; }
    set {
      upn_ = value;
    }
  }

  /// <summary>Field number for the "title" field.</summary>
  public const int TitleFieldNumber = 20;
  private global::Ralvorix.Stream.GRPC.NullableString title_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Title {
    get { return title_; }
    set {
      title_ = value;
    }
  }

  /// <summary>Field number for the "department" field.</summary>
  public const int DepartmentFieldNumber = 21;
  private global::Ralvorix.Stream.GRPC.NullableString department_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Department {
    get { return department_; }
    set {
      department_ = value;
    }
  }

  /// <summary>Field number for the "company" field.</summary>
  public const int CompanyFieldNumber = 22;
  private global::Ralvorix.Stream.GRPC.NullableString company_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Company {
    get { return company_; }
    set {
      company_ = value;
    }
  }

  /// <summary>Field number for the "email" field.</summary>
  public const int EmailFieldNumber = 23;
  private global::Ralvorix.Stream.GRPC.NullableString email_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Email {
    get { return email_; }
    set {
      email_ = value;
    }
  }

  /// <summary>Field number for the "ou" field.</summary>
  public const int OuFieldNumber = 24;
  private global::Ralvorix.Stream.GRPC.NullableString ou_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Ou {
    get { return ou_; }
    set {
      ou_ = value;
    }
  }

  /// <summary>Field number for the "last_changed" field.</summary>
  public const int LastChangedFieldNumber = 25;
  private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
    get { return lastChanged_; }
    set {
      lastChanged_ = value;
    }
  }

  /// <summary>Field number for the "picture" field.</summary>
  public const int PictureFieldNumber = 26;
  private global::Ralvorix.Stream.GRPC.NullableString picture_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Picture {
    get { return picture_; }
    set {
      picture_ = value;
    }
  }

  /// <summary>Field number for the "ad_object_id" field.</summary>
  public const int AdObjectIdFieldNumber = 27;
  /// <summary>
  /// Field 27 has tag 218, written as 218, 1. The bytes follow the same split as other tags: the
  /// low seven bits plus the continuation bit, then the rest.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString adObjectId_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString AdObjectId {
    get { return adObjectId_; }
    set {
      adObjectId_ = value;
    }
  }

  /// <summary>Field number for the "manager_ad_object_id" field.</summary>
  public const int ManagerAdObjectIdFieldNumber = 28;
  private global::Ralvorix.Stream.GRPC.NullableString managerAdObjectId_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ManagerAdObjectId {
    get { return managerAdObjectId_; }
    set {
      managerAdObjectId_ = value;
    }
  }

  /// <summary>Field number for the "home_phone" field.</summary>
  public const int HomePhoneFieldNumber = 29;
  private global::Ralvorix.Stream.GRPC.NullableString homePhone_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString HomePhone {
    get { return homePhone_; }
    set {
      homePhone_ = value;
    }
  }

  /// <summary>Field number for the "pager" field.</summary>
  public const int PagerFieldNumber = 30;
  private global::Ralvorix.Stream.GRPC.NullableString pager_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Pager {
    get { return pager_; }
    set {
      pager_ = value;
    }
  }

  /// <summary>Field number for the "ip_phone" field.</summary>
  public const int IpPhoneFieldNumber = 31;
  private global::Ralvorix.Stream.GRPC.NullableString ipPhone_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString IpPhone {
    get { return ipPhone_; }
    set {
      ipPhone_ = value;
    }
  }

  /// <summary>Field number for the "state" field.</summary>
  public const int StateFieldNumber = 32;
  /// <summary>
  /// Field 32 has tag (32 &lt;&lt; 3) | 2 = 258 = 2 × 128 + 2. The second tag byte becomes 2
  /// (written as 130, 2), and InternalMergeFrom matches on the decoded value 258.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString state_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString State {
    get { return state_; }
    set {
      state_ = value;
    }
  }

  /// <summary>Field number for the "home_page" field.</summary>
  public const int HomePageFieldNumber = 33;
  private global::Ralvorix.Stream.GRPC.NullableString homePage_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString HomePage {
    get { return homePage_; }
    set {
      homePage_ = value;
    }
  }

  /// <summary>Field number for the "home_directory" field.</summary>
  public const int HomeDirectoryFieldNumber = 34;
  private global::Ralvorix.Stream.GRPC.NullableString homeDirectory_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString HomeDirectory {
    get { return homeDirectory_; }
    set {
      homeDirectory_ = value;
    }
  }

  /// <summary>Field number for the "profile_path" field.</summary>
  public const int ProfilePathFieldNumber = 35;
  private global::Ralvorix.Stream.GRPC.NullableString profilePath_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ProfilePath {
    get { return profilePath_; }
    set {
      profilePath_ = value;
    }
  }

  /// <summary>Field number for the "logon_script" field.</summary>
  public const int LogonScriptFieldNumber = 36;
  private global::Ralvorix.Stream.GRPC.NullableString logonScript_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LogonScript {
    get { return logonScript_; }
    set {
      logonScript_ = value;
    }
  }

  /// <summary>Field number for the "when_created" field.</summary>
  public const int WhenCreatedFieldNumber = 37;
  /// <summary>
  /// Field 37 has tag 298 = 2 × 128 + 42, so it is written as 42 + 128 = 170 followed by 2.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString whenCreated_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString WhenCreated {
    get { return whenCreated_; }
    set {
      whenCreated_ = value;
    }
  }

  /// <summary>Field number for the "when_changed" field.</summary>
  public const int WhenChangedFieldNumber = 38;
  private global::Ralvorix.Stream.GRPC.NullableString whenChanged_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString WhenChanged {
    get { return whenChanged_; }
    set {
      whenChanged_ = value;
    }
  }

  /// <summary>Field number for the "employee_id" field.</summary>
  public const int EmployeeIdFieldNumber = 39;
  /// <summary>
  /// Field 39 has tag 314 = 2 × 128 + 58, written as 186, 2. Field 39 is the number both the write
  /// and read paths use for it.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString employeeId_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString EmployeeId {
    get { return employeeId_; }
    set {
      employeeId_ = value;
    }
  }

  /// <summary>Field number for the "employee_number" field.</summary>
  public const int EmployeeNumberFieldNumber = 40;
  private global::Ralvorix.Stream.GRPC.NullableString employeeNumber_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString EmployeeNumber {
    get { return employeeNumber_; }
    set {
      employeeNumber_ = value;
    }
  }

  /// <summary>Field number for the "employee_type" field.</summary>
  public const int EmployeeTypeFieldNumber = 41;
  private global::Ralvorix.Stream.GRPC.NullableString employeeType_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString EmployeeType {
    get { return employeeType_; }
    set {
      employeeType_ = value;
    }
  }

  /// <summary>Field number for the "info" field.</summary>
  public const int InfoFieldNumber = 42;
  private global::Ralvorix.Stream.GRPC.NullableString info_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Info {
    get { return info_; }
    set {
      info_ = value;
    }
  }

  /// <summary>Field number for the "division" field.</summary>
  public const int DivisionFieldNumber = 43;
  private global::Ralvorix.Stream.GRPC.NullableString division_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Division {
    get { return division_; }
    set {
      division_ = value;
    }
  }

  /// <summary>Field number for the "is_enabled" field.</summary>
  public const int IsEnabledFieldNumber = 44;
  /// <summary>
  /// This is the first field of type NullableBool. The type comes from this message's own
  /// namespace, not from the namespace that supplies NullableString. The field follows the same
  /// null-as-absent rule and is written as an embedded message rather than as a plain bool.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableBool isEnabled_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool IsEnabled {
    get { return isEnabled_; }
    set {
      isEnabled_ = value;
    }
  }

  /// <summary>Field number for the "expiration_date" field.</summary>
  public const int ExpirationDateFieldNumber = 45;
  private global::Ralvorix.Stream.GRPC.NullableString expirationDate_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ExpirationDate {
    get { return expirationDate_; }
    set {
      expirationDate_ = value;
    }
  }

  /// <summary>Field number for the "lockout_date" field.</summary>
  public const int LockoutDateFieldNumber = 46;
  private global::Ralvorix.Stream.GRPC.NullableString lockoutDate_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LockoutDate {
    get { return lockoutDate_; }
    set {
      lockoutDate_ = value;
    }
  }

  /// <summary>Field number for the "password_never_expires" field.</summary>
  public const int PasswordNeverExpiresFieldNumber = 47;
  private global::Ralvorix.Asset.GRPC.NullableBool passwordNeverExpires_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool PasswordNeverExpires {
    get { return passwordNeverExpires_; }
    set {
      passwordNeverExpires_ = value;
    }
  }

  /// <summary>Field number for the "password_last_set" field.</summary>
  public const int PasswordLastSetFieldNumber = 48;
  /// <summary>
  /// Field 48 moves the second tag byte to 3: (48 &lt;&lt; 3) | 2 = 386 = 3 × 128 + 2. Its varint
  /// is 130 (the low bits 2 with the continuation bit) followed by 3.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString passwordLastSet_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PasswordLastSet {
    get { return passwordLastSet_; }
    set {
      passwordLastSet_ = value;
    }
  }

  /// <summary>Field number for the "user_cannot_change_password" field.</summary>
  public const int UserCannotChangePasswordFieldNumber = 49;
  private global::Ralvorix.Asset.GRPC.NullableBool userCannotChangePassword_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool UserCannotChangePassword {
    get { return userCannotChangePassword_; }
    set {
      userCannotChangePassword_ = value;
    }
  }

  /// <summary>Field number for the "password_required" field.</summary>
  public const int PasswordRequiredFieldNumber = 50;
  private global::Ralvorix.Asset.GRPC.NullableBool passwordRequired_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool PasswordRequired {
    get { return passwordRequired_; }
    set {
      passwordRequired_ = value;
    }
  }

  /// <summary>Field number for the "password_expiration_date" field.</summary>
  public const int PasswordExpirationDateFieldNumber = 51;
  private global::Ralvorix.Stream.GRPC.NullableString passwordExpirationDate_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PasswordExpirationDate {
    get { return passwordExpirationDate_; }
    set {
      passwordExpirationDate_ = value;
    }
  }

  /// <summary>Field number for the "password_changeable_date" field.</summary>
  public const int PasswordChangeableDateFieldNumber = 52;
  private global::Ralvorix.Stream.GRPC.NullableString passwordChangeableDate_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PasswordChangeableDate {
    get { return passwordChangeableDate_; }
    set {
      passwordChangeableDate_ = value;
    }
  }

  /// <summary>Field number for the "initials" field.</summary>
  public const int InitialsFieldNumber = 53;
  private global::Ralvorix.Stream.GRPC.NullableString initials_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Initials {
    get { return initials_; }
    set {
      initials_ = value;
    }
  }

  /// <summary>Field number for the "middle_name" field.</summary>
  public const int MiddleNameFieldNumber = 54;
  private global::Ralvorix.Stream.GRPC.NullableString middleName_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString MiddleName {
    get { return middleName_; }
    set {
      middleName_ = value;
    }
  }

  /// <summary>Field number for the "post_office_box" field.</summary>
  public const int PostOfficeBoxFieldNumber = 55;
  private global::Ralvorix.Stream.GRPC.NullableString postOfficeBox_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PostOfficeBox {
    get { return postOfficeBox_; }
    set {
      postOfficeBox_ = value;
    }
  }

  /// <summary>Field number for the "last_logon" field.</summary>
  public const int LastLogonFieldNumber = 56;
  private global::Ralvorix.Stream.GRPC.NullableString lastLogon_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastLogon {
    get { return lastLogon_; }
    set {
      lastLogon_ = value;
    }
  }

  /// <summary>Field number for the "ad_user_key" field.</summary>
  public const int AdUserKeyFieldNumber = 57;
  /// <summary>
  /// Field 57 has tag 458 = 3 × 128 + 74, written as 202, 3.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString adUserKey_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString AdUserKey {
    get { return adUserKey_; }
    set {
      adUserKey_ = value;
    }
  }

  /// <summary>Field number for the "ad_object_key" field.</summary>
  public const int AdObjectKeyFieldNumber = 58;
  private global::Ralvorix.Stream.GRPC.NullableString adObjectKey_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString AdObjectKey {
    get { return adObjectKey_; }
    set {
      adObjectKey_ = value;
    }
  }

  /// <summary>Field number for the "manager_ad_object_key" field.</summary>
  public const int ManagerAdObjectKeyFieldNumber = 59;
  private global::Ralvorix.Stream.GRPC.NullableString managerAdObjectKey_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ManagerAdObjectKey {
    get { return managerAdObjectKey_; }
    set {
      managerAdObjectKey_ = value;
    }
  }

  /// <summary>Field number for the "ad_groups" field.</summary>
  public const int AdGroupsFieldNumber = 60;
  /// <summary>
  /// Field 60 holds a nested group-list wrapper. MergeFrom merges into an existing wrapper through
  /// that wrapper's own MergeFrom instead of replacing it, so how the contents combine is decided
  /// by NullableAdGroupList.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableAdGroupList adGroups_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableAdGroupList AdGroups {
    get { return adGroups_; }
    set {
      adGroups_ = value;
    }
  }

  /// <summary>Field number for the "ad_object" field.</summary>
  public const int AdObjectFieldNumber = 61;
  /// <summary>
  /// Field 61 holds a nested object wrapper. It follows the same presence, copy and merge rules as
  /// the other single fields.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableAdObject adObject_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableAdObject AdObject {
    get { return adObject_; }
    set {
      adObject_ = value;
    }
  }

  /// <summary>Field number for the "direct_reports" field.</summary>
  public const int DirectReportsFieldNumber = 62;
  /// <summary>
  /// This is the codec for list entries. The value 498 is the full tag (62 &lt;&lt; 3) | 2, so each
  /// entry is written as its own length-delimited record with that tag. The case 498 in
  /// InternalMergeFrom reads entries back with this same codec, so the tag here must match that
  /// case for a written list to be read back into this field.
  /// </summary>
  private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.DirectReport> _repeated_directReports_codec
      = pb::FieldCodec.ForMessage(498, global::Ralvorix.Asset.GRPC.DirectReport.Parser);

    /// <summary>
    /// The property is read-only. Callers can add, remove or clear entries on the returned list but
    /// cannot swap the list out, which keeps directReports_ from ever becoming null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.DirectReport> DirectReports {
    get { return directReports_; }
  }

  /// <summary>Field number for the "manager_upn" field.</summary>
  public const int ManagerUpnFieldNumber = 63;
  /// <summary>
  /// Field 63 follows the list in number order, and InternalWriteTo keeps that order by writing it
  /// after the list entries.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString managerUpn_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ManagerUpn {
    get { return managerUpn_; }
    set {
      managerUpn_ = value;
    }
  }

  /// <summary>Field number for the "last_seen" field.</summary>
  public const int LastSeenFieldNumber = 64;
  /// <summary>
  /// Field 64 is the highest number. Its tag (64 &lt;&lt; 3) | 2 = 514 is written as 130, 4 and
  /// still fits in two bytes, as every tag up to field 2047 does.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString lastSeen_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastSeen {
    get { return lastSeen_; }
    set {
      lastSeen_ = value;
    }
  }

    /// <summary>
    /// Casting with as turns any argument that is not an AdUser, including null, into null, and the
    /// typed overload answers null with false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as AdUser);
  }

    /// <summary>
    /// Value equality over all sixty-four fields plus the unknown fields. It returns false at the
    /// first field that differs.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(AdUser other) {
    // Null is never equal. The same instance is equal without comparing any fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and a null against a set wrapper as unequal;
    // otherwise it defers to the wrapper's own Equals. An absent field therefore differs from a
    // present but empty wrapper.
    if (!object.Equals(AdUserId, other.AdUserId)) return false;
    if (!object.Equals(UserName, other.UserName)) return false;
    if (!object.Equals(UserDomain, other.UserDomain)) return false;
    if (!object.Equals(FirstName, other.FirstName)) return false;
    if (!object.Equals(LastName, other.LastName)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(DisplayName, other.DisplayName)) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(Office, other.Office)) return false;
    if (!object.Equals(Telephone, other.Telephone)) return false;
    if (!object.Equals(Fax, other.Fax)) return false;
    if (!object.Equals(Mobile, other.Mobile)) return false;
    if (!object.Equals(Street, other.Street)) return false;
    if (!object.Equals(City, other.City)) return false;
    if (!object.Equals(CountryAbbreviation, other.CountryAbbreviation)) return false;
    if (!object.Equals(Zip, other.Zip)) return false;
    if (!object.Equals(Country, other.Country)) return false;
    if (!object.Equals(CountryCode, other.CountryCode)) return false;
    if (!object.Equals(Upn, other.Upn)) return false;
    if (!object.Equals(Title, other.Title)) return false;
    if (!object.Equals(Department, other.Department)) return false;
    if (!object.Equals(Company, other.Company)) return false;
    if (!object.Equals(Email, other.Email)) return false;
    if (!object.Equals(Ou, other.Ou)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    if (!object.Equals(Picture, other.Picture)) return false;
    if (!object.Equals(AdObjectId, other.AdObjectId)) return false;
    if (!object.Equals(ManagerAdObjectId, other.ManagerAdObjectId)) return false;
    if (!object.Equals(HomePhone, other.HomePhone)) return false;
    if (!object.Equals(Pager, other.Pager)) return false;
    if (!object.Equals(IpPhone, other.IpPhone)) return false;
    if (!object.Equals(State, other.State)) return false;
    if (!object.Equals(HomePage, other.HomePage)) return false;
    if (!object.Equals(HomeDirectory, other.HomeDirectory)) return false;
    if (!object.Equals(ProfilePath, other.ProfilePath)) return false;
    if (!object.Equals(LogonScript, other.LogonScript)) return false;
    if (!object.Equals(WhenCreated, other.WhenCreated)) return false;
    if (!object.Equals(WhenChanged, other.WhenChanged)) return false;
    if (!object.Equals(EmployeeId, other.EmployeeId)) return false;
    if (!object.Equals(EmployeeNumber, other.EmployeeNumber)) return false;
    if (!object.Equals(EmployeeType, other.EmployeeType)) return false;
    if (!object.Equals(Info, other.Info)) return false;
    if (!object.Equals(Division, other.Division)) return false;
    // The NullableBool fields compare the same way. Presence still counts, so an unset IsEnabled
    // is not equal to an IsEnabled wrapper that has been set.
    if (!object.Equals(IsEnabled, other.IsEnabled)) return false;
    if (!object.Equals(ExpirationDate, other.ExpirationDate)) return false;
    if (!object.Equals(LockoutDate, other.LockoutDate)) return false;
    if (!object.Equals(PasswordNeverExpires, other.PasswordNeverExpires)) return false;
    if (!object.Equals(PasswordLastSet, other.PasswordLastSet)) return false;
    if (!object.Equals(UserCannotChangePassword, other.UserCannotChangePassword)) return false;
    if (!object.Equals(PasswordRequired, other.PasswordRequired)) return false;
    if (!object.Equals(PasswordExpirationDate, other.PasswordExpirationDate)) return false;
    if (!object.Equals(PasswordChangeableDate, other.PasswordChangeableDate)) return false;
    if (!object.Equals(Initials, other.Initials)) return false;
    if (!object.Equals(MiddleName, other.MiddleName)) return false;
    if (!object.Equals(PostOfficeBox, other.PostOfficeBox)) return false;
    if (!object.Equals(LastLogon, other.LastLogon)) return false;
    if (!object.Equals(AdUserKey, other.AdUserKey)) return false;
    if (!object.Equals(AdObjectKey, other.AdObjectKey)) return false;
    if (!object.Equals(ManagerAdObjectKey, other.ManagerAdObjectKey)) return false;
    if (!object.Equals(AdGroups, other.AdGroups)) return false;
    if (!object.Equals(AdObject, other.AdObject)) return false;
    // RepeatedField equality compares counts and then entries in order. The same reports in a
    // different order make two records unequal.
    if(!directReports_.Equals(other.directReports_)) return false;
    if (!object.Equals(ManagerUpn, other.ManagerUpn)) return false;
    if (!object.Equals(LastSeen, other.LastSeen)) return false;
    // Unknown fields count too. Two records that agree on every known field but kept different
    // unrecognised data from parsing are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field. Absent fields add nothing, which
    // matches Equals treating absence as part of the value. XOR ignores order, and equal
    // contributions cancel: if two fields both hash to h, the result is the same as if neither
    // were set.
    int hash = 1;
    // The null test reads the field while the hash call goes through the property. Both name the
    // same reference, since the getter only returns the field.
    if (adUserId_ != null) hash ^= AdUserId.GetHashCode();
    if (userName_ != null) hash ^= UserName.GetHashCode();
    if (userDomain_ != null) hash ^= UserDomain.GetHashCode();
    if (firstName_ != null) hash ^= FirstName.GetHashCode();
    if (lastName_ != null) hash ^= LastName.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (displayName_ != null) hash ^= DisplayName.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (office_ != null) hash ^= Office.GetHashCode();
    if (telephone_ != null) hash ^= Telephone.GetHashCode();
    if (fax_ != null) hash ^= Fax.GetHashCode();
    if (mobile_ != null) hash ^= Mobile.GetHashCode();
    if (street_ != null) hash ^= Street.GetHashCode();
    if (city_ != null) hash ^= City.GetHashCode();
    if (countryAbbreviation_ != null) hash ^= CountryAbbreviation.GetHashCode();
    if (zip_ != null) hash ^= Zip.GetHashCode();
    if (country_ != null) hash ^= Country.GetHashCode();
    if (countryCode_ != null) hash ^= CountryCode.GetHashCode();
    if (upn_ != null) hash ^= Upn.GetHashCode();
    if (title_ != null) hash ^= Title.GetHashCode();
    if (department_ != null) hash ^= Department.GetHashCode();
    if (company_ != null) hash ^= Company.GetHashCode();
    if (email_ != null) hash ^= Email.GetHashCode();
    if (ou_ != null) hash ^= Ou.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    if (picture_ != null) hash ^= Picture.GetHashCode();
    if (adObjectId_ != null) hash ^= AdObjectId.GetHashCode();
    if (managerAdObjectId_ != null) hash ^= ManagerAdObjectId.GetHashCode();
    if (homePhone_ != null) hash ^= HomePhone.GetHashCode();
    if (pager_ != null) hash ^= Pager.GetHashCode();
    if (ipPhone_ != null) hash ^= IpPhone.GetHashCode();
    if (state_ != null) hash ^= State.GetHashCode();
    if (homePage_ != null) hash ^= HomePage.GetHashCode();
    if (homeDirectory_ != null) hash ^= HomeDirectory.GetHashCode();
    if (profilePath_ != null) hash ^= ProfilePath.GetHashCode();
    if (logonScript_ != null) hash ^= LogonScript.GetHashCode();
    if (whenCreated_ != null) hash ^= WhenCreated.GetHashCode();
    if (whenChanged_ != null) hash ^= WhenChanged.GetHashCode();
    if (employeeId_ != null) hash ^= EmployeeId.GetHashCode();
    if (employeeNumber_ != null) hash ^= EmployeeNumber.GetHashCode();
    if (employeeType_ != null) hash ^= EmployeeType.GetHashCode();
    if (info_ != null) hash ^= Info.GetHashCode();
    if (division_ != null) hash ^= Division.GetHashCode();
    // The NullableBool fields contribute in the same way as the string wrappers, through their own
    // GetHashCode.
    if (isEnabled_ != null) hash ^= IsEnabled.GetHashCode();
    if (expirationDate_ != null) hash ^= ExpirationDate.GetHashCode();
    if (lockoutDate_ != null) hash ^= LockoutDate.GetHashCode();
    if (passwordNeverExpires_ != null) hash ^= PasswordNeverExpires.GetHashCode();
    if (passwordLastSet_ != null) hash ^= PasswordLastSet.GetHashCode();
    if (userCannotChangePassword_ != null) hash ^= UserCannotChangePassword.GetHashCode();
    if (passwordRequired_ != null) hash ^= PasswordRequired.GetHashCode();
    if (passwordExpirationDate_ != null) hash ^= PasswordExpirationDate.GetHashCode();
    if (passwordChangeableDate_ != null) hash ^= PasswordChangeableDate.GetHashCode();
    if (initials_ != null) hash ^= Initials.GetHashCode();
    if (middleName_ != null) hash ^= MiddleName.GetHashCode();
    if (postOfficeBox_ != null) hash ^= PostOfficeBox.GetHashCode();
    if (lastLogon_ != null) hash ^= LastLogon.GetHashCode();
    if (adUserKey_ != null) hash ^= AdUserKey.GetHashCode();
    if (adObjectKey_ != null) hash ^= AdObjectKey.GetHashCode();
    if (managerAdObjectKey_ != null) hash ^= ManagerAdObjectKey.GetHashCode();
    if (adGroups_ != null) hash ^= AdGroups.GetHashCode();
    if (adObject_ != null) hash ^= AdObject.GetHashCode();
    // The list is hashed without a null test because it is never null. An empty list still
    // contributes the hash of the empty list.
    hash ^= directReports_.GetHashCode();
    if (managerUpn_ != null) hash ^= ManagerUpn.GetHashCode();
    if (lastSeen_ != null) hash ^= LastSeen.GetHashCode();
    // Unknown fields join the hash only when some were kept, in line with their part in Equals.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Renders the message as JSON text using the descriptor, for logging and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage passes control back to InternalWriteTo below through the IBufferMessage
    // interface this class implements, so the per-field writing lives in one method.
    output.WriteRawMessage(this);
  }

    /// <summary>
    /// Writes present fields in ascending field number. Each field is a precomputed tag followed by
    /// a length-prefixed embedded message. Absent fields produce no bytes, so an empty AdUser
    /// writes nothing except any unknown fields it kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Tag 10 = (1 << 3) | 2 marks field 1 with wire type 2 (length-delimited). WriteMessage then
    // writes the wrapper's size followed by its bytes.
    if (adUserId_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(AdUserId);
    }
    if (userName_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(UserName);
    }
    if (userDomain_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(UserDomain);
    }
    if (firstName_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(FirstName);
    }
    if (lastName_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(LastName);
    }
    if (name_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Name);
    }
    if (displayName_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(DisplayName);
    }
    if (description_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(Description);
    }
    if (office_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(Office);
    }
    if (telephone_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(Telephone);
    }
    if (fax_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(Fax);
    }
    if (mobile_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(Mobile);
    }
    if (street_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(Street);
    }
    if (city_ != null) {
      output.WriteRawTag(114);
      output.WriteMessage(City);
    }
    if (countryAbbreviation_ != null) {
      // Tag 122 = (15 << 3) | 2 is the last tag that fits in a single byte.
      output.WriteRawTag(122);
      output.WriteMessage(CountryAbbreviation);
    }
    if (zip_ != null) {
      // Field 16 has tag 130, which needs two varint bytes: the low seven bits with the high bit
      // set (130), then the remaining bits (1). CalculateSize counts 2 for it for this reason.
      output.WriteRawTag(130, 1);
      output.WriteMessage(Zip);
    }
    if (country_ != null) {
      output.WriteRawTag(138, 1);
      output.WriteMessage(Country);
    }
    if (countryCode_ != null) {
      output.WriteRawTag(146, 1);
      output.WriteMessage(CountryCode);
    }
    if (upn_ != null) {
      output.WriteRawTag(154, 1);
      output.WriteMessage(Upn);
    }
    if (title_ != null) {
      output.WriteRawTag(162, 1);
      output.WriteMessage(Title);
    }
    if (department_ != null) {
      output.WriteRawTag(170, 1);
      output.WriteMessage(Department);
    }
    if (company_ != null) {
      output.WriteRawTag(178, 1);
      output.WriteMessage(Company);
    }
    if (email_ != null) {
      output.WriteRawTag(186, 1);
      output.WriteMessage(Email);
    }
    if (ou_ != null) {
      output.WriteRawTag(194, 1);
      output.WriteMessage(Ou);
    }
    if (lastChanged_ != null) {
      output.WriteRawTag(202, 1);
      output.WriteMessage(LastChanged);
    }
    if (picture_ != null) {
      output.WriteRawTag(210, 1);
      output.WriteMessage(Picture);
    }
    if (adObjectId_ != null) {
      output.WriteRawTag(218, 1);
      output.WriteMessage(AdObjectId);
    }
    if (managerAdObjectId_ != null) {
      output.WriteRawTag(226, 1);
      output.WriteMessage(ManagerAdObjectId);
    }
    if (homePhone_ != null) {
      output.WriteRawTag(234, 1);
      output.WriteMessage(HomePhone);
    }
    if (pager_ != null) {
      output.WriteRawTag(242, 1);
      output.WriteMessage(Pager);
    }
    if (ipPhone_ != null) {
      // Field 31 has tag 250 = 122 + 128. Its low bits 122 with the continuation bit give 250,
      // then 1, the last tag with a second byte of 1.
      output.WriteRawTag(250, 1);
      output.WriteMessage(IpPhone);
    }
    if (state_ != null) {
      // Field 32 starts the next group: 258 = 2 × 128 + 2, written as 130, 2.
      output.WriteRawTag(130, 2);
      output.WriteMessage(State);
    }
    if (homePage_ != null) {
      output.WriteRawTag(138, 2);
      output.WriteMessage(HomePage);
    }
    if (homeDirectory_ != null) {
      output.WriteRawTag(146, 2);
      output.WriteMessage(HomeDirectory);
    }
    if (profilePath_ != null) {
      output.WriteRawTag(154, 2);
      output.WriteMessage(ProfilePath);
    }
    if (logonScript_ != null) {
      output.WriteRawTag(162, 2);
      output.WriteMessage(LogonScript);
    }
    if (whenCreated_ != null) {
      // Field 37 has tag 298, written as 170, 2.
      output.WriteRawTag(170, 2);
      output.WriteMessage(WhenCreated);
    }
    if (whenChanged_ != null) {
      output.WriteRawTag(178, 2);
      output.WriteMessage(WhenChanged);
    }
    if (employeeId_ != null) {
      output.WriteRawTag(186, 2);
      output.WriteMessage(EmployeeId);
    }
    if (employeeNumber_ != null) {
      output.WriteRawTag(194, 2);
      output.WriteMessage(EmployeeNumber);
    }
    if (employeeType_ != null) {
      output.WriteRawTag(202, 2);
      output.WriteMessage(EmployeeType);
    }
    if (info_ != null) {
      output.WriteRawTag(210, 2);
      output.WriteMessage(Info);
    }
    if (division_ != null) {
      output.WriteRawTag(218, 2);
      output.WriteMessage(Division);
    }
    if (isEnabled_ != null) {
      // Field 44 carries a NullableBool but is written exactly like the string wrappers, as a
      // nested message with its own length.
      output.WriteRawTag(226, 2);
      output.WriteMessage(IsEnabled);
    }
    if (expirationDate_ != null) {
      output.WriteRawTag(234, 2);
      output.WriteMessage(ExpirationDate);
    }
    if (lockoutDate_ != null) {
      output.WriteRawTag(242, 2);
      output.WriteMessage(LockoutDate);
    }
    if (passwordNeverExpires_ != null) {
      output.WriteRawTag(250, 2);
      output.WriteMessage(PasswordNeverExpires);
    }
    if (passwordLastSet_ != null) {
      // Field 48 starts the group whose second tag byte is 3: 386 is written as 130, 3.
      output.WriteRawTag(130, 3);
      output.WriteMessage(PasswordLastSet);
    }
    if (userCannotChangePassword_ != null) {
      output.WriteRawTag(138, 3);
      output.WriteMessage(UserCannotChangePassword);
    }
    if (passwordRequired_ != null) {
      output.WriteRawTag(146, 3);
      output.WriteMessage(PasswordRequired);
    }
    if (passwordExpirationDate_ != null) {
      output.WriteRawTag(154, 3);
      output.WriteMessage(PasswordExpirationDate);
    }
    if (passwordChangeableDate_ != null) {
      output.WriteRawTag(162, 3);
      output.WriteMessage(PasswordChangeableDate);
    }
    if (initials_ != null) {
      output.WriteRawTag(170, 3);
      output.WriteMessage(Initials);
    }
    if (middleName_ != null) {
      output.WriteRawTag(178, 3);
      output.WriteMessage(MiddleName);
    }
    if (postOfficeBox_ != null) {
      output.WriteRawTag(186, 3);
      output.WriteMessage(PostOfficeBox);
    }
    if (lastLogon_ != null) {
      output.WriteRawTag(194, 3);
      output.WriteMessage(LastLogon);
    }
    if (adUserKey_ != null) {
      // Field 57 has tag 458, written as 202, 3.
      output.WriteRawTag(202, 3);
      output.WriteMessage(AdUserKey);
    }
    if (adObjectKey_ != null) {
      output.WriteRawTag(210, 3);
      output.WriteMessage(AdObjectKey);
    }
    if (managerAdObjectKey_ != null) {
      output.WriteRawTag(218, 3);
      output.WriteMessage(ManagerAdObjectKey);
    }
    if (adGroups_ != null) {
      output.WriteRawTag(226, 3);
      output.WriteMessage(AdGroups);
    }
    if (adObject_ != null) {
      output.WriteRawTag(234, 3);
      output.WriteMessage(AdObject);
    }
    // The codec writes tag 498 (as 242, 3) before each entry, so a list of three reports becomes
    // three separate records, and an empty list writes nothing. The list sits between fields 61
    // and 63, which keeps the output in ascending field order.
    directReports_.WriteTo(ref output, _repeated_directReports_codec);
    if (managerUpn_ != null) {
      // Tag 506 = (63 << 3) | 2 = 3 × 128 + 122, written as 250, 3.
      output.WriteRawTag(250, 3);
      output.WriteMessage(ManagerUpn);
    }
    if (lastSeen_ != null) {
      // Field 64 has tag 514 = 4 × 128 + 2, written as 130, 4.
      output.WriteRawTag(130, 4);
      output.WriteMessage(LastSeen);
    }
    if (_unknownFields != null) {
      // Unknown fields go out last, after every known field, so a record parsed here and written
      // again keeps the data this class has no field for.
      _unknownFields.WriteTo(ref output);
    }
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // The result must equal the number of bytes InternalWriteTo writes, since it is used for
    // buffer and length-prefix sizing. Each present field adds its tag length plus
    // ComputeMessageSize, which counts the nested length prefix and the nested bytes.
    int size = 0;
    if (adUserId_ != null) {
      // The 1 is the tag length for fields 1 to 15. For example, a wrapper whose own content is 5
      // bytes costs 1 + (1 + 5) = 7: one tag byte, one length byte and five content bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdUserId);
    }
    if (userName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserName);
    }
    if (userDomain_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserDomain);
    }
    if (firstName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FirstName);
    }
    if (lastName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastName);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (displayName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayName);
    }
    if (description_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (office_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Office);
    }
    if (telephone_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Telephone);
    }
    if (fax_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Fax);
    }
    if (mobile_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mobile);
    }
    if (street_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Street);
    }
    if (city_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(City);
    }
    if (countryAbbreviation_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CountryAbbreviation);
    }
    if (zip_ != null) {
      // From field 16 the tag takes two bytes, matching the two-byte WriteRawTag calls. The same 2
      // holds up to field 64.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Zip);
    }
    if (country_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Country);
    }
    if (countryCode_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CountryCode);
    }
    if (upn_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Upn);
    }
    if (title_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Title);
    }
    if (department_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Department);
    }
    if (company_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Company);
    }
    if (email_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Email);
    }
    if (ou_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Ou);
    }
    if (lastChanged_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
    }
    if (picture_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Picture);
    }
    if (adObjectId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdObjectId);
    }
    if (managerAdObjectId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ManagerAdObjectId);
    }
    if (homePhone_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HomePhone);
    }
    if (pager_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Pager);
    }
    if (ipPhone_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpPhone);
    }
    if (state_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(State);
    }
    if (homePage_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HomePage);
    }
    if (homeDirectory_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HomeDirectory);
    }
    if (profilePath_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ProfilePath);
    }
    if (logonScript_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LogonScript);
    }
    if (whenCreated_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenCreated);
    }
    if (whenChanged_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenChanged);
    }
    if (employeeId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EmployeeId);
    }
    if (employeeNumber_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EmployeeNumber);
    }
    if (employeeType_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EmployeeType);
    }
    if (info_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Info);
    }
    if (division_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Division);
    }
    if (isEnabled_ != null) {
      // A NullableBool field is sized the same way as a string wrapper: two tag bytes plus its
      // length-prefixed message size.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsEnabled);
    }
    if (expirationDate_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExpirationDate);
    }
    if (lockoutDate_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LockoutDate);
    }
    if (passwordNeverExpires_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PasswordNeverExpires);
    }
    if (passwordLastSet_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PasswordLastSet);
    }
    if (userCannotChangePassword_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserCannotChangePassword);
    }
    if (passwordRequired_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PasswordRequired);
    }
    if (passwordExpirationDate_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PasswordExpirationDate);
    }
    if (passwordChangeableDate_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PasswordChangeableDate);
    }
    if (initials_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Initials);
    }
    if (middleName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MiddleName);
    }
    if (postOfficeBox_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PostOfficeBox);
    }
    if (lastLogon_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastLogon);
    }
    if (adUserKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdUserKey);
    }
    if (adObjectKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdObjectKey);
    }
    if (managerAdObjectKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ManagerAdObjectKey);
    }
    if (adGroups_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdGroups);
    }
    if (adObject_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdObject);
    }
    // The codec adds, for each entry, two tag bytes and its length-prefixed size. An empty list
    // adds 0.
    size += directReports_.CalculateSize(_repeated_directReports_codec);
    if (managerUpn_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ManagerUpn);
    }
    if (lastSeen_ != null) {
      // Field 64 still costs two tag bytes, since 514 is below 16384, the first value that needs a
      // third varint byte.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastSeen);
    }
    if (_unknownFields != null) {
      // Unknown fields are counted only when present, matching the write path, which writes them
      // only when present.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(AdUser other) {
    // A null source is ignored rather than raising an error, and this message is left as it was.
    if (other == null) {
      return;
    }
    // This is the merge rule for every single field: only fields set in other are touched. If this
    // side is empty, a new wrapper is created first and other's values are merged into it, so this
    // message does not take other's object. If this side is already set, the two are merged
    // through the wrapper's own MergeFrom rather than replaced.
    if (other.adUserId_ != null) {
      if (adUserId_ == null) {
        // Assigning through the property has the same effect as assigning the field, since the
        // setter only stores the value.
        AdUserId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      AdUserId.MergeFrom(other.AdUserId);
    }
    if (other.userName_ != null) {
      if (userName_ == null) {
        UserName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      UserName.MergeFrom(other.UserName);
    }
    if (other.userDomain_ != null) {
      if (userDomain_ == null) {
        UserDomain = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      UserDomain.MergeFrom(other.UserDomain);
    }
    if (other.firstName_ != null) {
      if (firstName_ == null) {
        FirstName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      FirstName.MergeFrom(other.FirstName);
    }
    if (other.lastName_ != null) {
      if (lastName_ == null) {
        LastName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastName.MergeFrom(other.LastName);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.displayName_ != null) {
      if (displayName_ == null) {
        DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      DisplayName.MergeFrom(other.DisplayName);
    }
    if (other.description_ != null) {
      if (description_ == null) {
        Description = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Description.MergeFrom(other.Description);
    }
    if (other.office_ != null) {
      if (office_ == null) {
        Office = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Office.MergeFrom(other.Office);
    }
    if (other.telephone_ != null) {
      if (telephone_ == null) {
        Telephone = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Telephone.MergeFrom(other.Telephone);
    }
    if (other.fax_ != null) {
      if (fax_ == null) {
        Fax = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Fax.MergeFrom(other.Fax);
    }
    if (other.mobile_ != null) {
      if (mobile_ == null) {
        Mobile = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Mobile.MergeFrom(other.Mobile);
    }
    if (other.street_ != null) {
      if (street_ == null) {
        Street = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Street.MergeFrom(other.Street);
    }
    if (other.city_ != null) {
      if (city_ == null) {
        City = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      City.MergeFrom(other.City);
    }
    if (other.countryAbbreviation_ != null) {
      if (countryAbbreviation_ == null) {
        CountryAbbreviation = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CountryAbbreviation.MergeFrom(other.CountryAbbreviation);
    }
    // The width of the tag does not affect merging. Field 16 merges exactly like field 15.
    if (other.zip_ != null) {
      if (zip_ == null) {
        Zip = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Zip.MergeFrom(other.Zip);
    }
    if (other.country_ != null) {
      if (country_ == null) {
        Country = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Country.MergeFrom(other.Country);
    }
    if (other.countryCode_ != null) {
      if (countryCode_ == null) {
        CountryCode = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CountryCode.MergeFrom(other.CountryCode);
    }
    if (other.upn_ != null) {
      if (upn_ == null) {
        Upn = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Upn.MergeFrom(other.Upn);
    }
    if (other.title_ != null) {
      if (title_ == null) {
        Title = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Title.MergeFrom(other.Title);
    }
    if (other.department_ != null) {
      if (department_ == null) {
        Department = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Department.MergeFrom(other.Department);
    }
    if (other.company_ != null) {
      if (company_ == null) {
        Company = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Company.MergeFrom(other.Company);
    }
    if (other.email_ != null) {
      if (email_ == null) {
        Email = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Email.MergeFrom(other.Email);
    }
    if (other.ou_ != null) {
      if (ou_ == null) {
        Ou = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Ou.MergeFrom(other.Ou);
    }
    if (other.lastChanged_ != null) {
      if (lastChanged_ == null) {
        LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastChanged.MergeFrom(other.LastChanged);
    }
    if (other.picture_ != null) {
      if (picture_ == null) {
        Picture = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Picture.MergeFrom(other.Picture);
    }
    if (other.adObjectId_ != null) {
      if (adObjectId_ == null) {
        AdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      AdObjectId.MergeFrom(other.AdObjectId);
    }
    if (other.managerAdObjectId_ != null) {
      if (managerAdObjectId_ == null) {
        ManagerAdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ManagerAdObjectId.MergeFrom(other.ManagerAdObjectId);
    }
    if (other.homePhone_ != null) {
      if (homePhone_ == null) {
        HomePhone = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      HomePhone.MergeFrom(other.HomePhone);
    }
    if (other.pager_ != null) {
      if (pager_ == null) {
        Pager = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Pager.MergeFrom(other.Pager);
    }
    if (other.ipPhone_ != null) {
      if (ipPhone_ == null) {
        IpPhone = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpPhone.MergeFrom(other.IpPhone);
    }
    if (other.state_ != null) {
      if (state_ == null) {
        State = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      State.MergeFrom(other.State);
    }
    if (other.homePage_ != null) {
      if (homePage_ == null) {
        HomePage = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      HomePage.MergeFrom(other.HomePage);
    }
    if (other.homeDirectory_ != null) {
      if (homeDirectory_ == null) {
        HomeDirectory = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      HomeDirectory.MergeFrom(other.HomeDirectory);
    }
    if (other.profilePath_ != null) {
      if (profilePath_ == null) {
        ProfilePath = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ProfilePath.MergeFrom(other.ProfilePath);
    }
    if (other.logonScript_ != null) {
      if (logonScript_ == null) {
        LogonScript = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LogonScript.MergeFrom(other.LogonScript);
    }
    if (other.whenCreated_ != null) {
      if (whenCreated_ == null) {
        WhenCreated = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      WhenCreated.MergeFrom(other.WhenCreated);
    }
    if (other.whenChanged_ != null) {
      if (whenChanged_ == null) {
        WhenChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      WhenChanged.MergeFrom(other.WhenChanged);
    }
    if (other.employeeId_ != null) {
      if (employeeId_ == null) {
        EmployeeId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      EmployeeId.MergeFrom(other.EmployeeId);
    }
    if (other.employeeNumber_ != null) {
      if (employeeNumber_ == null) {
        EmployeeNumber = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      EmployeeNumber.MergeFrom(other.EmployeeNumber);
    }
    if (other.employeeType_ != null) {
      if (employeeType_ == null) {
        EmployeeType = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      EmployeeType.MergeFrom(other.EmployeeType);
    }
    if (other.info_ != null) {
      if (info_ == null) {
        Info = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Info.MergeFrom(other.Info);
    }
    if (other.division_ != null) {
      if (division_ == null) {
        Division = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Division.MergeFrom(other.Division);
    }
    // The NullableBool fields follow the same rule, creating a NullableBool rather than a
    // NullableString when this side is empty.
    if (other.isEnabled_ != null) {
      if (isEnabled_ == null) {
        IsEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      IsEnabled.MergeFrom(other.IsEnabled);
    }
    if (other.expirationDate_ != null) {
      if (expirationDate_ == null) {
        ExpirationDate = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ExpirationDate.MergeFrom(other.ExpirationDate);
    }
    if (other.lockoutDate_ != null) {
      if (lockoutDate_ == null) {
        LockoutDate = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LockoutDate.MergeFrom(other.LockoutDate);
    }
    if (other.passwordNeverExpires_ != null) {
      if (passwordNeverExpires_ == null) {
        PasswordNeverExpires = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      PasswordNeverExpires.MergeFrom(other.PasswordNeverExpires);
    }
    if (other.passwordLastSet_ != null) {
      if (passwordLastSet_ == null) {
        PasswordLastSet = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PasswordLastSet.MergeFrom(other.PasswordLastSet);
    }
    if (other.userCannotChangePassword_ != null) {
      if (userCannotChangePassword_ == null) {
        UserCannotChangePassword = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      UserCannotChangePassword.MergeFrom(other.UserCannotChangePassword);
    }
    if (other.passwordRequired_ != null) {
      if (passwordRequired_ == null) {
        PasswordRequired = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      PasswordRequired.MergeFrom(other.PasswordRequired);
    }
    if (other.passwordExpirationDate_ != null) {
      if (passwordExpirationDate_ == null) {
        PasswordExpirationDate = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PasswordExpirationDate.MergeFrom(other.PasswordExpirationDate);
    }
    if (other.passwordChangeableDate_ != null) {
      if (passwordChangeableDate_ == null) {
        PasswordChangeableDate = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PasswordChangeableDate.MergeFrom(other.PasswordChangeableDate);
    }
    if (other.initials_ != null) {
      if (initials_ == null) {
        Initials = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Initials.MergeFrom(other.Initials);
    }
    if (other.middleName_ != null) {
      if (middleName_ == null) {
        MiddleName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      MiddleName.MergeFrom(other.MiddleName);
    }
    if (other.postOfficeBox_ != null) {
      if (postOfficeBox_ == null) {
        PostOfficeBox = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PostOfficeBox.MergeFrom(other.PostOfficeBox);
    }
    if (other.lastLogon_ != null) {
      if (lastLogon_ == null) {
        LastLogon = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastLogon.MergeFrom(other.LastLogon);
    }
    if (other.adUserKey_ != null) {
      if (adUserKey_ == null) {
        AdUserKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      AdUserKey.MergeFrom(other.AdUserKey);
    }
    if (other.adObjectKey_ != null) {
      if (adObjectKey_ == null) {
        AdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      AdObjectKey.MergeFrom(other.AdObjectKey);
    }
    if (other.managerAdObjectKey_ != null) {
      if (managerAdObjectKey_ == null) {
        ManagerAdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ManagerAdObjectKey.MergeFrom(other.ManagerAdObjectKey);
    }
    // Nested wrappers merge recursively. What ends up inside depends on how NullableAdGroupList
    // merges its own contents.
    if (other.adGroups_ != null) {
      if (adGroups_ == null) {
        AdGroups = new global::Ralvorix.Asset.GRPC.NullableAdGroupList();
      }
      AdGroups.MergeFrom(other.AdGroups);
    }
    if (other.adObject_ != null) {
      if (adObject_ == null) {
        AdObject = new global::Ralvorix.Asset.GRPC.NullableAdObject();
      }
      AdObject.MergeFrom(other.AdObject);
    }
    // The list is appended to, never replaced. With 2 entries here and 3 in other, the result
    // holds 5, this message's entries first, and duplicates are kept.
    directReports_.Add(other.directReports_);
    if (other.managerUpn_ != null) {
      if (managerUpn_ == null) {
        ManagerUpn = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ManagerUpn.MergeFrom(other.ManagerUpn);
    }
    if (other.lastSeen_ != null) {
      if (lastSeen_ == null) {
        LastSeen = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastSeen.MergeFrom(other.LastSeen);
    }
    // Unknown fields from both sides are combined, so neither message's unrecognised data is
    // dropped by the merge.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage hands control to InternalMergeFrom through IBufferMessage. Reading into an
    // already filled message merges into it rather than clearing it first, following the same
    // rules as MergeFrom(AdUser).
    input.ReadRawMessage(this);
  }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    // Reads tags one at a time until ReadTag returns 0, which marks the end of the input or of the
    // current nested message. Each tag chooses how the bytes after it are consumed.
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag without a case is stored in _unknownFields instead of failing. This includes a
        // known field number sent with an unexpected wire type: field 1 sent as a varint has tag
        // (1 << 3) | 0 = 8, not 10, so it lands here.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // For field 1, the wrapper is created only if absent, and then ReadMessage merges the
        // nested bytes into it. If field 1 appears twice, the two occurrences are merged rather
        // than the later one replacing the earlier.
        case 10: {
          if (adUserId_ == null) {
            AdUserId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(AdUserId);
          break;
        }
        case 18: {
          if (userName_ == null) {
            UserName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(UserName);
          break;
        }
        case 26: {
          if (userDomain_ == null) {
            UserDomain = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(UserDomain);
          break;
        }
        case 34: {
          if (firstName_ == null) {
            FirstName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(FirstName);
          break;
        }
        case 42: {
          if (lastName_ == null) {
            LastName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastName);
          break;
        }
        case 50: {
          if (name_ == null) {
            Name = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Name);
          break;
        }
        case 58: {
          if (displayName_ == null) {
            DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(DisplayName);
          break;
        }
        case 66: {
          if (description_ == null) {
            Description = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        case 74: {
          if (office_ == null) {
            Office = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Office);
          break;
        }
        case 82: {
          if (telephone_ == null) {
            Telephone = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Telephone);
          break;
        }
        case 90: {
          if (fax_ == null) {
            Fax = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Fax);
          break;
        }
        case 98: {
          if (mobile_ == null) {
            Mobile = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Mobile);
          break;
        }
        case 106: {
          if (street_ == null) {
            Street = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Street);
          break;
        }
        case 114: {
          if (city_ == null) {
            City = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(City);
          break;
        }
        case 122: {
          if (countryAbbreviation_ == null) {
            CountryAbbreviation = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CountryAbbreviation);
          break;
        }
        // ReadTag returns the decoded varint, so the two bytes 130, 1 written for field 16 arrive
        // here as the single value 130.
        case 130: {
          if (zip_ == null) {
            Zip = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Zip);
          break;
        }
        case 138: {
          if (country_ == null) {
            Country = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Country);
          break;
        }
        case 146: {
          if (countryCode_ == null) {
            CountryCode = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CountryCode);
          break;
        }
        case 154: {
          if (upn_ == null) {
            Upn = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Upn);
          break;
        }
        case 162: {
          if (title_ == null) {
            Title = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Title);
          break;
        }
        case 170: {
          if (department_ == null) {
            Department = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Department);
          break;
        }
        case 178: {
          if (company_ == null) {
            Company = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Company);
          break;
        }
        case 186: {
          if (email_ == null) {
            Email = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Email);
          break;
        }
        case 194: {
          if (ou_ == null) {
            Ou = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Ou);
          break;
        }
        case 202: {
          if (lastChanged_ == null) {
            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastChanged);
          break;
        }
        case 210: {
          if (picture_ == null) {
            Picture = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Picture);
          break;
        }
        case 218: {
          if (adObjectId_ == null) {
            AdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(AdObjectId);
          break;
        }
        // 226 = (28 << 3) | 2. Cases are matched on the full tag, so the wire type is checked
        // together with the field number.
        case 226: {
          if (managerAdObjectId_ == null) {
            ManagerAdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ManagerAdObjectId);
          break;
        }
        case 234: {
          if (homePhone_ == null) {
            HomePhone = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(HomePhone);
          break;
        }
        case 242: {
          if (pager_ == null) {
            Pager = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Pager);
          break;
        }
        // Field 31, tag 250, is the last case before the second tag byte rises to 2.
        case 250: {
          if (ipPhone_ == null) {
            IpPhone = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpPhone);
          break;
        }
        // 258 = (32 << 3) | 2, matching the 130, 2 bytes written for State.
        case 258: {
          if (state_ == null) {
            State = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(State);
          break;
        }
        case 266: {
          if (homePage_ == null) {
            HomePage = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(HomePage);
          break;
        }
        case 274: {
          if (homeDirectory_ == null) {
            HomeDirectory = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(HomeDirectory);
          break;
        }
        case 282: {
          if (profilePath_ == null) {
            ProfilePath = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ProfilePath);
          break;
        }
        case 290: {
          if (logonScript_ == null) {
            LogonScript = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LogonScript);
          break;
        }
        case 298: {
          if (whenCreated_ == null) {
            WhenCreated = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(WhenCreated);
          break;
        }
        case 306: {
          if (whenChanged_ == null) {
            WhenChanged = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(WhenChanged);
          break;
        }
        // 314 = (39 << 3) | 2, matching the 186, 2 bytes written for EmployeeId.
        case 314: {
          if (employeeId_ == null) {
            EmployeeId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(EmployeeId);
          break;
        }
        case 322: {
          if (employeeNumber_ == null) {
            EmployeeNumber = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(EmployeeNumber);
          break;
        }
        case 330: {
          if (employeeType_ == null) {
            EmployeeType = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(EmployeeType);
          break;
        }
        case 338: {
          if (info_ == null) {
            Info = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Info);
          break;
        }
        case 346: {
          if (division_ == null) {
            Division = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Division);
          break;
        }
        // 354 = (44 << 3) | 2. The NullableBool fields are read as nested messages like the
        // others.
        case 354: {
          if (isEnabled_ == null) {
            IsEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
          }
          input.ReadMessage(IsEnabled);
          break;
        }
        case 362: {
          if (expirationDate_ == null) {
            ExpirationDate = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ExpirationDate);
          break;
        }
        case 370: {
          if (lockoutDate_ == null) {
            LockoutDate = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LockoutDate);
          break;
        }
        case 378: {
          if (passwordNeverExpires_ == null) {
            PasswordNeverExpires = new global::Ralvorix.Asset.GRPC.NullableBool();
          }
          input.ReadMessage(PasswordNeverExpires);
          break;
        }
        case 386: {
          if (passwordLastSet_ == null) {
            PasswordLastSet = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PasswordLastSet);
          break;
        }
        case 394: {
          if (userCannotChangePassword_ == null) {
            UserCannotChangePassword = new global::Ralvorix.Asset.GRPC.NullableBool();
          }
          input.ReadMessage(UserCannotChangePassword);
          break;
        }
        case 402: {
          if (passwordRequired_ == null) {
            PasswordRequired = new global::Ralvorix.Asset.GRPC.NullableBool();
          }
          input.ReadMessage(PasswordRequired);
          break;
        }
        case 410: {
          if (passwordExpirationDate_ == null) {
            PasswordExpirationDate = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PasswordExpirationDate);
          break;
        }
        case 418: {
          if (passwordChangeableDate_ == null) {
            PasswordChangeableDate = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PasswordChangeableDate);
          break;
        }
        case 426: {
          if (initials_ == null) {
            Initials = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Initials);
          break;
        }
        case 434: {
          if (middleName_ == null) {
            MiddleName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(MiddleName);
          break;
        }
        case 442: {
          if (postOfficeBox_ == null) {
            PostOfficeBox = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PostOfficeBox);
          break;
        }
        case 450: {
          if (lastLogon_ == null) {
            LastLogon = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastLogon);
          break;
        }
        // 458 = (57 << 3) | 2, matching the 202, 3 bytes written for AdUserKey.
        case 458: {
          if (adUserKey_ == null) {
            AdUserKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(AdUserKey);
          break;
        }
        case 466: {
          if (adObjectKey_ == null) {
            AdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(AdObjectKey);
          break;
        }
        case 474: {
          if (managerAdObjectKey_ == null) {
            ManagerAdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ManagerAdObjectKey);
          break;
        }
        // 482 = (60 << 3) | 2. The group-list wrapper is filled by its own parsing code.
        case 482: {
          if (adGroups_ == null) {
            AdGroups = new global::Ralvorix.Asset.GRPC.NullableAdGroupList();
          }
          input.ReadMessage(AdGroups);
          break;
        }
        case 490: {
          if (adObject_ == null) {
            AdObject = new global::Ralvorix.Asset.GRPC.NullableAdObject();
          }
          input.ReadMessage(AdObject);
          break;
        }
        // The list case uses the same codec and tag 498 as the write path. AddEntriesFrom appends,
        // so entries already in the list, for example from an earlier merge, stay ahead of those
        // read now.
        case 498: {
          directReports_.AddEntriesFrom(ref input, _repeated_directReports_codec);
          break;
        }
        // 506 = (63 << 3) | 2, the field that follows the list.
        case 506: {
          if (managerUpn_ == null) {
            ManagerUpn = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ManagerUpn);
          break;
        }
        // 514 = (64 << 3) | 2 is the highest tag with a case here. Any larger tag goes to the
        // default case and is kept in _unknownFields.
        case 514: {
          if (lastSeen_ == null) {
            LastSeen = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastSeen);
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
