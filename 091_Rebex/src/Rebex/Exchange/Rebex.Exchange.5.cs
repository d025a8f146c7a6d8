using System;

namespace Rebex.Exchange
{
    /// <summary>
    /// Contact-style record. Its member list is an array of CTY, which is null until assigned, so
    /// readers must handle null as well as empty.
    /// </summary>
    internal class DistributionList : AWY
    {
        public string DisplayName;

        public string FileAs;

        /// <summary>
        /// Enum fields default to the enum's zero value, so an unset field still holds a
        /// valid-looking value.
        /// </summary>
        public ContactSourceType ContactSource;

        public bool ContactSourceSpecified;

        public DistributionListMember[] Members;
    }

    /// <summary>
    /// One member entry of DTY. D is a single BDY, not an array.
    /// </summary>
    internal class DistributionListMember
    {
        public BDY Mailbox;

        public MemberStatusType Status;

        public bool StatusSpecified;

        public string Key;
    }

    /// <summary>
    /// Response wrapper that carries a single YTY payload. It inherits everything else from HXW.
    /// </summary>
    internal class GetNonIndexableItemDetailsResponseMessage : HXW
    {
        public NonIndexableItemDetailsResult NonIndexableItemDetailsResult;
    }

    /// <summary>
    /// The two arrays are separate fields and may differ in length; nothing here ties an OTY to an
    /// ATY by index.
    /// </summary>
    internal class NonIndexableItemDetailsResult
    {
        public NonIndexableItemDetail[] Items;

        public FailedMailbox[] FailedMailboxes;
    }

    /// <summary>
    /// Index entry with an error code (C). The DateTime Q defaults to DateTime.MinValue when never
    /// set, so MinValue cannot be told apart from an absent value.
    /// </summary>
    internal class NonIndexableItemDetail
    {
        public MXW ItemId;

        public ItemIndexErrorType ErrorCode;

        public string ErrorDescription;

        public bool IsPartiallyIndexed;

        public bool IsPermanentFailure;

        public string SortValue;

        public int AttemptCount;

        public System.DateTime LastAttemptTime;

        public bool LastAttemptTimeSpecified;

        public string AdditionalInfo;
    }

    internal class FailedMailbox
    {
        public string Mailbox;

        public int ErrorCode;

        public string ErrorMessage;

        public bool IsArchive;
    }

    /// <summary>
    /// List response whose entries are JTY records.
    /// </summary>
    internal class GetNonIndexableItemStatisticsResponseMessage : HXW
    {
        public NonIndexableItemStatistic[] NonIndexableItemStatistics;
    }

    internal class NonIndexableItemStatistic
    {
        public string Mailbox;

        /// <summary>
        /// C is a long, so values beyond the int range are carried without truncation.
        /// </summary>
        public long ItemCount;

        public string ErrorMessage;
    }

    /// <summary>
    /// RTY and UTY have the same shape: both carry one QTY in BC. They differ only by type, so code
    /// that switches on the runtime type must handle both.
    /// </summary>
    internal class SetHoldOnMailboxesResponseMessage : HXW
    {
        public MailboxHoldResult MailboxHoldResult;
    }

    internal class MailboxHoldResult
    {
        public string HoldId;

        public string Query;

        public MailboxHoldStatus[] MailboxHoldStatuses;
    }

    /// <summary>
    /// Hold entry. C is a HoldStatusType and starts at that enum's zero value.
    /// </summary>
    internal class MailboxHoldStatus
    {
        public string Mailbox;

        public HoldStatusType Status;

        public string AdditionalInfo;
    }

    internal class GetHoldOnMailboxesResponseMessage : HXW
    {
        public MailboxHoldResult MailboxHoldResult;
    }

    internal class GetDiscoverySearchConfigurationResponseMessage : HXW
    {
        public DiscoverySearchConfiguration[] DiscoverySearchConfigurations;
    }

    internal class DiscoverySearchConfiguration
    {
        public string SearchId;

        public string SearchQuery;

        public SearchableMailbox[] SearchableMailboxes;

        public string InPlaceHoldIdentity;

        public string ManagedByOrganization;

        public string Language;
    }

    internal class SearchableMailbox
    {
        public string D;

        public string C;

        public bool O;

        public string A;

        public string T;

        public bool J;

        public string R;
    }

    internal class ETY : HXW
    {
        public STY XC;
    }

    /// <summary>
    /// Search result aggregate. It has several independent arrays, any of which may be null; the
    /// long counters start at 0.
    /// </summary>
    internal class STY
    {
        public VTY[] D;

        public SearchResultType C;

        public long O;

        public long A;

        public int T;

        public long J;

        public PTY[] R;

        public ITY[] Q;

        public FailedMailbox[] U;

        public FTY[] L;

        /// <summary>
        /// XTY entries carry two long counters (O and A) next to two strings.
        /// </summary>
        public XTY[] N;
    }

    internal class VTY
    {
        public string D;

        public ZTY[] C;
    }

    internal class ZTY
    {
        public string D;

        public MailboxSearchLocationType C;

        public HTY[] O;
    }

    internal class HTY
    {
        public string D;

        public string C;
    }

    internal class PTY
    {
        public string D;

        public int C;

        public long O;
    }

    /// <summary>
    /// Item preview record. Each DateTime is followed by a bool, and each defaults to MinValue.
    /// </summary>
    internal class ITY
    {
        public MXW D;

        public BTY C;

        public MXW O;

        public string A;

        public string T;

        public string J;

        public string R;

        public string Q;

        public string[] U;

        public string[] L;

        public string[] N;

        public System.DateTime V;

        public bool Z;

        public System.DateTime I;

        public bool B;

        public System.DateTime M;

        public bool DC;

        public string WC;

        public long YC;

        public bool OC;

        public string AC;

        public ImportanceChoicesType TC;

        public bool JC;

        public bool RC;

        public bool QC;

        public bool KC;

        public bool UC;

        /// <summary>
        /// KDY is a reference, null unless assigned.
        /// </summary>
        public KDY GC;
    }

    internal class BTY
    {
        public string D;

        public string C;
    }

    internal class FTY
    {
        public string D;

        public string C;

        public long O;

        public string A;
    }

    internal class XTY
    {
        public string D;

        public string C;

        public long O;

        public long A;
    }

    /// <summary>
    /// MTY reuses NTY and ATY from the other responses rather than defining its own entry types.
    /// </summary>
    internal class MTY : HXW
    {
        public SearchableMailbox[] MC;

        public FailedMailbox[] DW;
    }

    internal class DJY : HXW
    {
        public CJY CW;
    }

    internal class CJY
    {
        public WJY D;

        public PTY C;
    }

    /// <summary>
    /// Reused by CJY together with PTY.
    /// </summary>
    internal class WJY
    {
        public string D;

        public bool C;
    }

    internal class YJY : HXW
    {
        public OJY[] WW;
    }

    /// <summary>
    /// Rule error group: D is an int, C lists the individual AJY errors.
    /// </summary>
    internal class OJY
    {
        public int D;

        public AJY[] C;
    }

    internal class AJY
    {
        public RuleFieldURIType D;

        public RuleValidationErrorCodeType C;

        public string O;

        public string A;
    }

    internal class TJY : HXW
    {
        public bool YW;

        public bool OW;

        public JJY[] AW;
    }

    /// <summary>
    /// Rule record. U and L are both RJY, so the same predicate shape is used twice. N holds the
    /// actions (UJY).
    /// </summary>
    internal class JJY
    {
        public string D;

        public string C;

        public int O;

        public bool A;

        public bool T;

        public bool J;

        public bool R;

        public bool Q;

        public RJY U;

        public RJY L;

        public UJY N;
    }

    /// <summary>
    /// Predicate set with many independent flags. Every bool defaults to false and every array to
    /// null, so an unset instance matches the shape of an empty predicate.
    /// </summary>
    internal class RJY
    {
        public string[] D;

        public string[] C;

        public string[] O;

        public string[] A;

        public string[] T;

        public string[] J;

        public string[] R;

        public FlaggedForActionType Q;

        public bool U;

        public BDY[] L;

        public string[] N;

        public bool V;

        public bool Z;

        public ImportanceChoicesType I;

        public bool B;

        public bool M;

        public bool DC;

        public bool WC;

        public bool YC;

        public bool OC;

        public bool AC;

        public bool TC;

        public bool JC;

        public bool RC;

        public bool QC;

        public bool KC;

        public bool UC;

        public bool GC;

        public bool LC;

        public bool NC;

        public bool EC;

        public bool SC;

        public bool VC;

        public bool ZC;

        public bool HC;

        public bool PC;

        public bool IC;

        public string[] BC;

        public string[] FC;

        public bool XC;

        public bool MC;

        public bool DW;

        public bool CW;

        public bool WW;

        public bool YW;

        public BDY[] OW;

        public bool AW;

        public bool TW;

        public bool JW;

        public bool RW;

        public SensitivityChoicesType QW;

        public bool KW;

        public QJY UW;

        public KJY GW;
    }

    /// <summary>
    /// Two DateTime bounds, each followed by a bool. Both DateTimes default to MinValue.
    /// </summary>
    internal class QJY
    {
        public System.DateTime D;

        public bool C;

        public System.DateTime O;

        public bool A;
    }

    /// <summary>
    /// Two int bounds, each followed by a bool. Both ints default to 0.
    /// </summary>
    internal class KJY
    {
        public int D;

        public bool C;

        public int O;

        public bool A;
    }

    /// <summary>
    /// Action set. C and N are both GJY, and instances of the LJY subclass may appear in their
    /// place.
    /// </summary>
    internal class UJY
    {
        public string[] D;

        public GJY C;

        public bool O;

        public bool A;

        public BDY[] T;

        public BDY[] J;

        public ImportanceChoicesType R;

        public bool Q;

        public bool U;

        public bool L;

        public GJY N;

        public bool V;

        public bool Z;

        public BDY[] I;

        public BDY[] B;

        public MXW M;

        public bool DC;

        public bool WC;
    }

    internal class GJY
    {
        public XDY D;
    }

    /// <summary>
    /// LJY extends GJY with a string, so a GJY-typed field may hold either type.
    /// </summary>
    internal class LJY : GJY
    {
        public string C;
    }

    /// <summary>
    /// Conversation-style response. QW and the nested EJY.Q reuse VJY.
    /// </summary>
    internal class NJY : HXW
    {
        public EJY TW;

        public string[] JW;

        public ZJY[] RW;

        public VJY[] QW;
    }

    internal class EJY
    {
        public BDY D;

        public BDY C;

        public string O;

        public System.DateTime A;

        public bool T;

        public BDY[] J;

        public SJY[] R;

        public VJY[] Q;
    }

    internal class SJY
    {
        public System.DateTime D;

        public BDY C;

        public string O;

        public string A;

        public string[] T;

        public string J;

        public string R;

        public bool Q;

        public bool U;

        public bool L;

        public bool N;

        public string V;

        public string Z;

        public VJY[] I;
    }

    internal class VJY
    {
        public string D;

        public string C;
    }

    /// <summary>
    /// A wrapper around a VJY array, used as an array element in NJY and HJY, so the data is nested
    /// two levels deep.
    /// </summary>
    internal class ZJY
    {
        public VJY[] D;
    }

    internal class HJY : HXW
    {
        public string[] JW;

        public PJY[] KW;

        public string UW;

        public ZJY[] RW;

        public VJY[] QW;
    }

    internal class PJY
    {
        public string D;

        public BDY C;

        public BDY O;

        public BDY[] A;

        public System.DateTime T;

        public string J;

        public string R;

        public string Q;

        public VJY[] U;
    }

    /// <summary>
    /// Configuration bundle. Every part is an independent reference and may be null.
    /// </summary>
    internal class IJY : HXW
    {
        public FJY GW;

        public JRY LW;

        public MJY NW;

        public RRY EW;
    }

    /// <summary>
    /// Empty base class. FJY, MJY and JRY derive from it, so a BJY reference is told apart by its
    /// runtime type.
    /// </summary>
    internal class BJY
    {
    }

    internal class FJY : BJY
    {
        public bool D;

        public int C;

        public int O;

        public int A;

        public bool T;

        public XJY[] J;

        public bool R;

        public int Q;
    }

    internal class XJY
    {
        public string D;

        public bool C;

        public bool O;
    }

    internal class MJY : BJY
    {
        public DRY[] U;

        public XJY[] J;

        public int L;
    }

    internal class DRY
    {
        public CRY D;

        public ARY C;

        public string O;

        public bool A;

        public int T;
    }

    /// <summary>
    /// D is typed object. C gives the enum tag that goes with it, so D has to be cast according to
    /// C.
    /// </summary>
    internal class CRY
    {
        public object D;

        public ItemChoiceType C;
    }

    /// <summary>
    /// Parallel-looking arrays of values and tags. Lengths are not checked here.
    /// </summary>
    internal class WRY
    {
        public object[] D;

        public ItemsChoiceType3[] C;
    }

    internal class YRY
    {
        public string[] D;
    }

    internal class ORY
    {
        public string[] D;
    }

    internal class ARY
    {
        public TRY[] D;

        public ProtectionRuleActionKindType C;
    }

    internal class TRY
    {
        public string D;
    }

    internal class JRY : BJY
    {
        public bool N;

        public string V;

        public bool Z;
    }

    /// <summary>
    /// Holds raw XML elements without any typed mapping.
    /// </summary>
    internal class RRY
    {
        public System.Xml.XmlElement[] D;
    }

    internal class QRY : HXW
    {
        public IJY[] SW;
    }

    internal class KRY : HXW
    {
        public MXW[] VW;
    }

    internal class URY : HXW
    {
        public GRY[] ZW;
    }

    internal class GRY
    {
        public string D;

        public string C;

        public System.DateTime O;

        public System.DateTime A;

        public System.DateTime T;

        public MXW J;

        public MXW R;

        public ReminderGroupType Q;

        public bool U;

        public string L;
    }

    internal class LRY : HXW
    {
        public ERY[] HW;
    }

    /// <summary>
    /// ERY derives from NRY and adds no fields, so the two types carry the same data.
    /// </summary>
    internal class NRY
    {
        public BDY D;
    }

    internal class ERY : NRY
    {
    }

    internal class SRY : HXW
    {
        public BDY[] PW;
    }

    /// <summary>
    /// VRY, ZRY and XRY add nothing to HXW; only the type itself distinguishes them.
    /// </summary>
    internal class VRY : HXW
    {
    }

    internal class ZRY : HXW
    {
    }

    internal class HRY : HXW
    {
        public PRY IW;
    }

    /// <summary>
    /// Two byte arrays (A and T) are carried as-is; they are null when unset.
    /// </summary>
    internal class PRY
    {
        public LJY D;

        public MXW C;

        public IRY[] O;

        public byte[] A;

        public byte[] T;
    }

    /// <summary>
    /// Key/value pair where both sides use the same BRY shape.
    /// </summary>
    internal class IRY
    {
        public BRY D;

        public BRY C;
    }

    internal class BRY
    {
        public UserConfigurationDictionaryObjectTypesType D;

        public string[] C;
    }

    internal class FRY : HXW
    {
        public MDY BW;
    }

    internal class XRY : HXW
    {
    }

    internal class MRY : HXW
    {
        public DQY[] FW;

        public CQY[] XW;
    }

    internal class DQY
    {
        public System.Xml.XmlElement D;

        public System.Xml.XmlElement C;
    }

    internal class CQY
    {
        public string D;

        public InvalidRecipientResponseCodeType C;

        public string O;
    }

    /// <summary>
    /// Abstract base for the delegate responses. JQY, RQY, QQY and KQY derive from it, and only KQY
    /// adds fields.
    /// </summary>
    internal abstract class WQY : HXW
    {
        public YQY[] SW;
    }

    /// <summary>
    /// YQY is itself an HXW and is also stored as an element of WQY.SW.
    /// </summary>
    internal class YQY : HXW
    {
        public OQY MW;
    }

    internal class OQY
    {
        public AQY D;

        public TQY C;

        public bool O;

        public bool A;

        public bool T;

        public bool J;
    }

    internal class AQY
    {
        public string D;

        public string C;

        public string O;

        public DistinguishedUserType A;

        public bool T;

        public string J;
    }

    /// <summary>
    /// Six permission levels, each followed by a bool. Every enum starts at its zero value.
    /// </summary>
    internal class TQY
    {
        public DelegateFolderPermissionLevelType D;

        public bool C;

        public DelegateFolderPermissionLevelType O;

        public bool A;

        public DelegateFolderPermissionLevelType T;

        public bool J;

        public DelegateFolderPermissionLevelType R;

        public bool Q;

        public DelegateFolderPermissionLevelType U;

        public bool L;

        public DelegateFolderPermissionLevelType N;

        public bool V;
    }

    internal class JQY : WQY
    {
    }

    internal class RQY : WQY
    {
    }

    internal class QQY : WQY
    {
    }

    internal class KQY : WQY
    {
        public DeliverMeetingRequestsType DY;

        public bool CY;
    }

    internal class UQY : HXW
    {
        public GQY WY;
    }

    /// <summary>
    /// Abstract id base. LQY, NQY (which derives from LQY) and EQY are the concrete forms, so a
    /// type check for LQY also matches NQY.
    /// </summary>
    internal abstract class GQY
    {
        public IdFormatType D;
    }

    internal class LQY : GQY
    {
        public string C;
    }

    internal class NQY : LQY
    {
        public string O;
    }

    internal class EQY : GQY
    {
        public string A;

        public string T;

        public bool J;

        public bool R;
    }

    internal class SQY : HXW
    {
        public string YY;

        public bool OY;

        public bool AY;

        public VQY TY;
    }

    /// <summary>
    /// VQY, BQY and ONY all pair a value array with a tag array in the same way.
    /// </summary>
    internal class VQY
    {
        public object[] D;

        public ItemsChoiceType2[] C;
    }

    internal class ZQY
    {
        public AWY D;
    }

    internal class HQY
    {
        public MXW D;
    }

    internal class PQY
    {
        public MXW D;

        public bool C;
    }

    internal class IQY : HXW
    {
        public string YY;

        public bool JY;

        public bool RY;

        public BQY TY;
    }

    internal class BQY
    {
        public object[] D;

        public ItemsChoiceType1[] C;
    }

    internal class FQY
    {
        public XQY D;
    }

    /// <summary>
    /// Abstract folder base. MQY, AKY and JKY specialise it, and RKY and QKY derive in turn from
    /// JKY.
    /// </summary>
    internal abstract class XQY
    {
        public MDY D;

        public MDY C;

        public string O;

        public string A;

        public int T;

        public bool J;

        public int R;

        public bool Q;

        public UDY[] U;

        public OKY L;

        public UAY N;

        public DistinguishedFolderIdNameType V;

        public bool Z;

        public RetentionTag I;

        public RetentionTag B;
    }

    internal class MQY : XQY
    {
        public CalendarPermissionReadAccessType M;

        public bool DC;

        public DKY WC;
    }

    internal class DKY
    {
        public WKY[] D;

        public string[] C;
    }

    /// <summary>
    /// Abstract permission base. WKY adds calendar-specific levels and YKY adds general ones.
    /// </summary>
    internal abstract class CKY
    {
        public AQY D;

        public bool C;

        public bool O;

        public bool A;

        public bool T;

        public bool J;

        public bool R;

        public bool Q;

        public bool U;

        public bool L;

        public bool N;

        public PermissionActionType V;

        public bool Z;

        public PermissionActionType I;

        public bool B;
    }

    internal class WKY : CKY
    {
        public CalendarPermissionReadAccessType M;

        public bool DC;

        public CalendarPermissionLevelType WC;
    }

    internal class YKY : CKY
    {
        public PermissionReadAccessType M;

        public bool DC;

        public PermissionLevelType YC;
    }

    internal class OKY
    {
        public bool D;

        public bool C;

        public bool O;

        public bool A;

        public bool T;

        public bool J;

        public bool R;

        public bool Q;

        public bool U;

        public bool L;

        public string N;

        public string V;

        public int Z;

        public bool I;

        public int B;

        public bool M;

        public string DC;
    }

    internal class AKY : XQY
    {
        public PermissionReadAccessType M;

        public bool DC;

        public TKY WC;
    }

    internal class TKY
    {
        public YKY[] D;

        public string[] C;
    }

    internal class JKY : XQY
    {
        public TKY WC;

        public int YC;

        public bool OC;
    }

    internal class RKY : JKY
    {
    }

    /// <summary>
    /// QKY adds search parameters (KKY) on top of JKY.
    /// </summary>
    internal class QKY : JKY
    {
        public KKY AC;
    }

    internal class KKY
    {
        public UKY D;

        public XDY[] C;

        public SearchFolderTraversalType O;

        public bool A;
    }

    internal class UKY
    {
        public SearchExpression D;
    }

    /// <summary>
    /// Abstract restriction node. LKY holds child nodes and VKY holds one child, so a tree can nest
    /// to any depth; code walking it must recurse and handle null children.
    /// </summary>
    internal abstract class SearchExpression
    {
    }

    /// <summary>
    /// Abstract node with a child array. NKY and YUY both derive from it without adding fields, so
    /// the type alone tells them apart.
    /// </summary>
    internal abstract class MultipleOperandExpression : SearchExpression
    {
        public SearchExpression[] Items;
    }

    internal class And : MultipleOperandExpression
    {
    }

    internal class ContainsExpression : SearchExpression
    {
        public GDY Field;

        public ConstantValue Constant;

        public ContainmentModeType A;

        public bool T;

        public ContainmentComparisonType J;

        public bool R;
    }

    internal class ConstantValue
    {
        public string Value;
    }

    internal class ObjectNot : SearchExpression
    {
        public SearchExpression Inner;
    }

    internal class ZKY : SearchExpression
    {
        public GDY C;

        public HKY Q;
    }

    internal class HKY
    {
        public string D;
    }

    internal class Exists : SearchExpression
    {
        public GDY LSD;
    }

    /// <summary>
    /// Abstract comparison node with a GDY and an FKY operand. Its five empty subclasses differ
    /// only by type.
    /// </summary>
    internal abstract class IKY : SearchExpression
    {
        public GDY LSD;

        public FieldURIOrConstant RSD;
    }

    internal class BKY : IKY
    {
    }

    /// <summary>
    /// D is an untyped object.
    /// </summary>
    internal class FieldURIOrConstant
    {
        public object D;

        /// <summary>The constant this operand holds (null when it holds a field path).</summary>
        public ConstantValue Constant
        {
            get { return D as ConstantValue; }
            set { D = value; }
        }
    }

    internal class IsLessThanOrEqualTo : IKY
    {
    }

    internal class IsLessThan : IKY
    {
    }

    internal class IsGreaterThanOrEqualTo : IKY
    {
    }

    internal class CUY : IKY
    {
    }

    internal class WUY : IKY
    {
    }

    internal class Or : MultipleOperandExpression
    {
    }

    internal class OUY
    {
        public MDY D;
    }

    internal class AUY : HXW
    {
        public TUY QY;
    }

    internal class TUY
    {
        public string D;

        public string C;

        public bool O;

        public bool A;

        public JUY[] T;

        public ItemsChoiceType[] J;
    }

    /// <summary>
    /// Base for RUY. QUY and KUY extend RUY, so a JUY element may be any of the four types.
    /// </summary>
    internal class JUY
    {
        public string D;
    }

    internal class RUY : JUY
    {
        public System.DateTime C;

        public object O;

        public MDY A;
    }

    internal class QUY : RUY
    {
        public object T;

        public MDY J;
    }

    internal class KUY : RUY
    {
        public int R;

        public bool Q;
    }

    internal class UUY : HXW
    {
        public TUY[] KY;

        public string[] UY;

        public ConnectionStatusType GY;

        public bool LY;
    }

    internal class GUY : HXW
    {
        public TUY QY;
    }

    internal class LUY : HXW
    {
        public string NY;

        public string EY;
    }

    internal class NUY : HXW
    {
        public EUY SY;
    }

    internal class EUY
    {
        public IYY[] D;
    }

    /// <summary>
    /// Paging-style response. Each int is followed by a bool, and the ints default to 0.
    /// </summary>
    internal class SUY : HXW
    {
        public VUY VY;

        public int ZY;

        public bool HY;

        public int PY;

        public bool IY;

        public int BY;

        public bool FY;

        public bool OY;

        public bool AY;

        public int XY;

        public bool MY;
    }

    internal class VUY
    {
        public BDY[] D;

        public int C;

        public bool O;

        public int A;

        public bool T;

        public int J;

        public bool R;

        public bool Q;

        public bool U;

        public int L;

        public bool N;
    }

    internal class ZUY : HXW
    {
        public byte[] DO;
    }

    internal class HUY : HXW
    {
        public string[] CO;
    }

    internal class PUY : HXW
    {
    }

    internal class IUY : HXW
    {
    }

    internal class BUY : HXW
    {
    }

    internal class FUY : HXW
    {
        public XUY WO;
    }

    /// <summary>
    /// Call state record. A is an int that defaults to 0.
    /// </summary>
    internal class XUY
    {
        public PhoneCallStateType D;

        public ConnectionFailureCauseType C;

        public string O;

        public int A;

        public bool T;
    }

    internal class MUY : HXW
    {
        public DGY YO;
    }

    internal class DGY
    {
        public string D;
    }

    internal class CGY : HXW
    {
        public WGY OO;
    }

    /// <summary>
    /// Tip record. Its ints default to 0 and its bools to false; O nests an OGY and an AGY.
    /// </summary>
    internal class WGY
    {
        public BDY D;

        public MailTipTypes C;

        public YGY O;

        public bool A;

        public bool T;

        public string J;

        public int R;

        public bool Q;

        public int U;

        public bool L;

        public int N;

        public bool V;

        public bool Z;

        public bool I;

        public bool B;

        public bool M;

        public bool DC;

        public bool WC;

        public int YC;

        public bool OC;
    }

    internal class YGY
    {
        public OGY D;

        public AGY C;
    }

    internal class OGY
    {
        public string D;

        public string C;
    }

    /// <summary>
    /// Two DateTime values (D and C), shared with ULY.O; unset values read as MinValue.
    /// </summary>
    internal class AGY
    {
        public System.DateTime D;

        public System.DateTime C;
    }

    internal class TGY : HXW
    {
        public CGY[] SW;
    }

    internal class JGY : HXW
    {
        public System.DateTime AO;
    }

    internal class RGY : HXW
    {
        public QGY TO;
    }

    internal class QGY
    {
        public KGY[] D;

        public int C;

        public bool O;

        public int A;

        public bool T;

        public int J;

        public bool R;

        public bool Q;

        public bool U;

        public int L;

        public bool N;
    }

    internal class KGY
    {
        public BDY D;

        public TOY C;
    }

    internal class UGY : HXW
    {
        public GGY JO;
    }

    internal class GGY
    {
        public string D;

        public ClientAccessTokenTypeType C;

        public string O;

        public string A;
    }

    internal class LGY : HXW
    {
        public NGY RO;

        public ZGY[] QO;
    }

    /// <summary>
    /// D is an untyped object, followed by the same int/bool counters as QGY and TLY.
    /// </summary>
    internal class NGY
    {
        public object D;

        public int C;

        public bool O;

        public int A;

        public bool T;

        public int J;

        public bool R;

        public bool Q;

        public bool U;

        public int L;

        public bool N;
    }

    internal class EGY
    {
        public SGY[] D;
    }

    internal class SGY
    {
        public string D;

        public VGY C;
    }

    internal class VGY
    {
        public AWY[] D;
    }

    internal class ZGY
    {
        public string D;

        public string C;
    }

    internal class HGY : HXW
    {
        public PGY[] KO;

        public string UO;
    }

    internal class PGY
    {
        public string D;

        public string C;

        public string O;

        public string A;

        public FederatedDirectoryGroupTypeType T;

        public bool J;

        public string R;

        public bool Q;

        public bool U;

        public bool L;

        public bool N;

        public System.DateTime V;

        public bool Z;

        public string I;

        public string B;

        public string M;

        public string DC;
    }

    internal class IGY : HXW
    {
        public ZDY QC;
    }

    internal class BGY : HXW
    {
        public ZDY[] GO;

        public int LO;

        public bool NO;

        public int EO;

        public bool SO;

        public int VO;

        public bool ZO;
    }

    internal class FGY : HXW
    {
        public XGY[] HO;

        public ZGY[] QO;

        public int PO;

        public bool IO;

        public int BO;

        public bool FO;
    }

    /// <summary>
    /// Large item-summary record. Enum fields start at their zero values and arrays stay null when
    /// absent.
    /// </summary>
    internal class XGY
    {
        public MXW D;

        public string C;

        public string[] O;

        public string[] A;

        public string[] T;

        public string[] J;

        public string[] R;

        public string[] Q;

        public System.DateTime U;

        public bool L;

        public System.DateTime N;

        public bool V;

        public string[] Z;

        public string[] I;

        public FlagStatusType B;

        public bool M;

        public FlagStatusType DC;

        public bool WC;

        public bool YC;

        public bool OC;

        public bool AC;

        public bool TC;

        public int JC;

        public bool RC;

        public int QC;

        public bool KC;

        public int UC;

        public bool GC;

        public int LC;

        public bool NC;

        public int EC;

        public bool SC;

        public int VC;

        public bool ZC;

        public string[] HC;

        public string[] PC;

        public ImportanceChoicesType IC;

        public bool BC;

        public ImportanceChoicesType FC;

        public bool XC;

        public XXW[] MC;

        public XXW[] DW;

        public System.DateTime CW;

        public bool WW;

        public byte[] YW;

        public string OW;

        public PredictedMessageActionType AW;

        public bool TW;

        public PredictedMessageActionType JW;

        public bool RW;

        public MailboxSearchLocationType QW;

        public bool KW;

        public IconIndexType UW;

        public bool GW;

        public IconIndexType LW;

        public bool NW;

        public XXW[] EW;

        public bool SW;

        public bool VW;

        public bool ZW;

        public bool HW;
    }

    internal class MGY : HXW
    {
        public WMW XO;
    }

    internal class DLY : HXW
    {
        public HWY[] MO;
    }

    internal class CLY : HXW
    {
        public VGY DA;
    }

    /// <summary>
    /// WLY and OLY both extend CLY and add a YLY, and WLY also adds an HWY array.
    /// </summary>
    internal class WLY : CLY
    {
        public HWY[] MO;

        public YLY WA;
    }

    internal class YLY
    {
        public int D;
    }

    internal class OLY : CLY
    {
        public YLY WA;
    }

    internal class ALY : HXW
    {
        public TLY RO;
    }

    internal class TLY
    {
        public XQY[] D;

        public int C;

        public bool O;

        public int A;

        public bool T;

        public int J;

        public bool R;

        public bool Q;

        public bool U;

        public int L;

        public bool N;
    }

    internal class JLY : HXW
    {
        public XQY[] YA;
    }

    internal class RLY : HXW
    {
        public MXW OA;

        public byte[] AA;
    }

    internal class QLY : HXW
    {
        public MXW OA;
    }

    /// <summary>
    /// Availability record. D is an HXW nested inside a non-HXW type.
    /// </summary>
    internal class KLY
    {
        public HXW D;

        public ULY C;

        public ExternalAudience O;

        public bool A;
    }

    internal class ULY
    {
        public OofState D;

        public ExternalAudience C;

        public AGY O;

        public OGY A;

        public OGY T;
    }

    /// <summary>
    /// Abstract base for the suggestion detail entries stored in VLY.A. Only LLY and NLY add
    /// fields.
    /// </summary>
    internal abstract class GLY
    {
    }

    internal class LLY : GLY
    {
        public int D;

        public int C;

        public int O;

        public int A;
    }

    internal class NLY : GLY
    {
        public LegacyFreeBusyType T;
    }

    internal class ELY : GLY
    {
    }

    internal class SLY : GLY
    {
    }

    internal class VLY
    {
        public System.DateTime D;

        public bool C;

        public SuggestionQuality O;

        public GLY[] A;
    }

    internal class ZLY
    {
        public System.DateTime D;

        public SuggestionQuality C;

        public VLY[] O;
    }

    internal class HLY
    {
        public HXW D;

        public ZLY[] C;
    }

    internal class PLY
    {
        public string D;

        public int C;

        public int O;
    }

    internal class ILY
    {
        public BLY D;

        public PLY[] C;
    }

    internal class BLY
    {
        public int D;

        public FLY C;

        public FLY O;
    }

    /// <summary>
    /// O and A are shorts, so they cover a narrower range than the surrounding int fields.
    /// </summary>
    internal class FLY
    {
        public int D;

        public string C;

        public short O;

        public short A;

        public string T;

        public string J;
    }

    internal class XLY
    {
        public string D;

        public string C;

        public string O;

        public bool A;

        public bool T;

        public bool J;

        public bool R;

        public bool Q;
    }

    internal class MLY
    {
        public System.DateTime D;

        public System.DateTime C;

        public LegacyFreeBusyType O;

        public XLY A;
    }

    internal class DNY
    {
        public FreeBusyViewType D;

        public string C;

        public MLY[] O;

        public ILY A;
    }

    internal class CNY
    {
        public HXW D;

        public DNY C;
    }

    internal class WNY
    {
        public CNY[] D;

        public HLY C;
    }

    internal class YNY
    {
        public string D;
    }

    /// <summary>
    /// Value array typed HXW, paired with a tag array (C).
    /// </summary>
    internal class ONY
    {
        public HXW[] D;

        public ItemsChoiceType4[] C;
    }

    /// <summary>
    /// Base for the many empty subclasses below. They carry only ONY, so the concrete type is the
    /// only thing that distinguishes them; SEY alone adds two YNY arrays.
    /// </summary>
    internal class ANY
    {
        public ONY D;
    }

    internal class TNY : ANY
    {
    }

    internal class JNY : ANY
    {
    }

    internal class RNY : ANY
    {
    }

    internal class QNY : ANY
    {
    }

    internal class KNY : ANY
    {
    }

    internal class UNY : ANY
    {
    }

    internal class GNY : ANY
    {
    }

    internal class LNY : ANY
    {
    }

    internal class NNY : ANY
    {
    }

    internal class ENY : ANY
    {
    }

    internal class SNY : ANY
    {
    }

    internal class VNY : ANY
    {
    }

    internal class ZNY : ANY
    {
    }

    internal class HNY : ANY
    {
    }

    internal class PNY : ANY
    {
    }

    internal class INY : ANY
    {
    }

    internal class BNY : ANY
    {
    }

    internal class FNY : ANY
    {
    }

    internal class XNY : ANY
    {
    }

    internal class MNY : ANY
    {
    }

    internal class DEY : ANY
    {
    }

    internal class CEY : ANY
    {
    }

    internal class WEY : ANY
    {
    }

    internal class YEY : ANY
    {
    }

    internal class OEY : ANY
    {
    }

    internal class AEY : ANY
    {
    }

    internal class TEY : ANY
    {
    }

    internal class JEY : ANY
    {
    }

    internal class REY : ANY
    {
    }

    internal class QEY : ANY
    {
    }

    internal class KEY : ANY
    {
    }

    internal class UEY : ANY
    {
    }

    internal class GEY : ANY
    {
    }

    internal class LEY : ANY
    {
    }

    internal class NEY : ANY
    {
    }

    internal class EEY : ANY
    {
    }

    internal class SEY : ANY
    {
        public YNY[] C;

        public YNY[] O;
    }

    internal class VEY : ANY
    {
    }

    internal class ZEY : ANY
    {
    }

    internal class HEY : ANY
    {
    }

    internal class PEY : ANY
    {
    }

    internal class IEY : ANY
    {
    }

    internal class BEY : ANY
    {
    }

    internal class FEY : ANY
    {
    }

    internal class XEY : ANY
    {
    }

    internal class MEY : ANY
    {
    }

    internal class DSY : ANY
    {
    }
}
