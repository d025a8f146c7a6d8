using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal class AAY : KWY
	{
	}

	internal class ABY : GZY
	{
		public HWY[] JR;
		public MXW TR;
	}

	internal class ACY
	{
		public string[] C;
		public object D;
	}

	internal class ADY : HXW
	{
	}

	internal class AFY : IDY
	{
		public XDY[] BJ;
		public UKY ER;
		public object IR;
		public object RJ;
		public UZY YJ;
	}

	internal class AHY : IDY
	{
		public MXW SC;
	}

	internal class AIY : IDY
	{
		public GQY[] VT;
		public IdFormatType ZT;
	}

	internal class AMW : MXW
	{
		public TMW[] Q;
	}

	internal class AOY
	{
		public OnlineMeetingAccessLevelType C;
		public LobbyBypassType D;
		public PresentersType O;
	}

	internal class APY : GZY
	{
		public SearchPageDirectionType AY;
		public object CO;
		public object DO;
		public bool EY;
		public string GY;
		public SearchResultType MY;
		public string OY;
		public bool SY;
		public bool TY;
		public int WY;
		public VTY[] XY;
		public bool YY;
	}

	internal class ASY
	{
	}

	internal class AVY
	{
		public object C;
		public object D;
	}

	internal class AWY
	{
		public String A;
		public bool AC;
		public UAY AW;
		public bool AY;
		public ImportanceChoicesType B;
		public DateTime BC;
		public DateTime BW;
		public MXW C;
		public bool CW;
		public bool CY;
		public VWY D;
		public String DC;
		public String DW;
		public PredictedMessageActionType DY;
		public DateTime EC;
		public GAY EW;
		public bool FC;
		public bool FW;
		public POY[] GC;
		public String GW;
		public IconIndexType GY;
		public bool HC;
		public LAY HW;
		public string[] I;
		public bool IC;
		public RetentionTag IW;
		public SensitivityChoicesType J;
		public bool JC;
		public DateTime JW;
		public bool JY;
		public bool KC;
		public bool KW;
		public bool KY;
		public DateTime L;
		public DateTime LC;
		public MXW LW;
		public bool LY;
		public bool M;
		public String MC;
		public RightsManagementLicenseData MW;
		public bool N;
		public bool NC;
		public ZWY NW;
		public MDY O;
		public bool OC;
		public String OW;
		public PredictedActionReasonType[] OY;
		public bool PC;
		public RetentionTag PW;
		public ZWY Q;
		public bool QC;
		public bool QW;
		public bool QY;
		public bool R;
		public bool RC;
		public bool RW;
		public bool RY;
		public bool SC;
		public byte[] SW;
		public String T;
		public bool TC;
		public String TW;
		public bool TY;
		public HWY[] U;
		public bool UC;
		public String UW;
		public ZWY UY;
		public int V;
		public RWY[] VC;
		public byte[] VW;
		public bool WC;
		public bool WW;
		public PredictedMessageActionType WY;
		public String XC;
		public String XW;
		public bool YC;
		public UDY[] YW;
		public bool YY;
		public bool Z;
		public DateTime ZC;
		public ZWY ZW;
	}

	internal class AYY : CYY
	{
	}

	internal class AZY : OZY
	{
		public object A;
		public object O;
	}

	internal class UrlEntity : NAY
	{
		public string Url;
	}

	internal class BBY : IDY
	{
		public object BQ;
		public GJY DQ;
		public bool FQ;
		public OWY IQ;
		public object VQ;
		public bool ZQ;
	}

	internal class BCY : HXW
	{
		public byte[][] GC;
	}

	internal class BDY : IDY
	{
		public MailboxTypeType A;
		public string C;
		public string D;
		public MXW J;
		public string O;
		public string R;
		public bool T;
	}

	internal class BHY : IDY
	{
	}

	internal class BIY : GZY
	{
		public object VJ;
	}

	internal class BMW
	{
		public string D;
	}

	internal class BOY : IOY
	{
	}

	internal class BPY : IDY
	{
		public PRY WT;
	}

	internal class BSY
	{
		public string C;
		public string D;
		public string O;
	}

	internal class BVY : HVY
	{
	}

	internal class BWY : HWY
	{
		public AWY M;
	}

	internal class BXW : HXW
	{
		public FXW I;
	}

	internal class BYY
	{
		public string C;
		public string D;
		public string O;
	}

	internal class BZY : GZY
	{
		public ZMW OC;
	}

	internal class CAY : DAY
	{
	}

	internal class CBY : GZY
	{
		public XDY[] BJ;
		public object DR;
		public object FJ;
		public object MJ;
		public bool WR;
		public object XJ;
	}

	internal class CCY : XDY
	{
		public string C;
		public DistinguishedFolderIdNameType D;
		public BDY O;
	}

	internal class CDY
	{
		public ElcFolderType A;
		public string C;
		public string D;
		public string J;
		public int O;
		public bool Q;
		public bool R;
		public RetentionActionType T;
		public bool U;
	}

	internal class CFY : DFY
	{
	}

	internal class CHY : IDY
	{
		public bool LC;
	}

	internal class CIY : DIY
	{
		public OQY[] GT;
		public DeliverMeetingRequestsType LT;
		public bool NT;
	}

	internal class CMW : XXW
	{
		public string A;
		public string C;
		public int T;
	}

	internal class COY : XYY
	{
		public int A;
		public string O;
	}

	internal class CPY : GZY
	{
		public string[] CY;
		public bool JY;
		public bool RY;
	}

	internal class CSY : ANY
	{
	}

	internal class CWY : HXW
	{
		public WWY HC;
	}

	internal class CYY : DYY
	{
		public int D;
	}

	internal class CZY : PVY
	{
		public object C;
	}

	internal class DAY : MOY
	{
		public ZWY QU;
	}

	internal class DBY : GZY
	{
		public object VO;
	}

	internal class DCY : XDY
	{
		public string D;
	}

	internal class DDY : HXW
	{
		public CDY[] TC;
	}

	internal class DFY : IDY
	{
		public XDY[] DY;
		public GJY YQ;
	}

	internal class DHY : IDY
	{
	}

	internal class DIY : IDY
	{
		public BDY UT;
	}

	internal class DMW : XXW
	{
		public string C;
		public string O;
	}

	internal class DOY
	{
		public string C;
		public TransitionTargetKindType D;
	}

	internal class DPY : GZY
	{
		public SearchPageDirectionType AY;
		public string[] CY;
		public bool JY;
		public string OY;
		public bool RY;
		public bool TY;
		public int WY;
		public bool YY;
	}

	internal class DWY
	{
		public bool A;
		public string B;
		public byte[] C;
		public string[] D;
		public string DC;
		public bool I;
		public bool J;
		public bool L;
		public string M;
		public ClientExtensionTypeType N;
		public bool O;
		public bool Q;
		public bool R;
		public bool T;
		public ClientExtensionProvidedToType U;
		public bool V;
		public string WC;
		public ClientExtensionScopeType Z;
	}

	internal class DYY
	{
	}

	internal class DZY : PVY
	{
	}

	internal class EAY : NAY
	{
		public string C;
		public object property_Address;
	}

	internal class EBY : IDY
	{
		public GJY WQ;
		public XXW[] YW;
	}

	internal class ECY : HXW
	{
		public ZDY QC;
	}

	internal class EDY : GDY
	{
		public string L;
		public DictionaryURIType U;
	}

	internal class EFY : SXW
	{
		public bool A;
		public bool J;
		public bool L;
		public string N;
		public int O;
		public bool Q;
		public int R;
		public int T;
		public int U;
	}

	internal class EHY : IDY
	{
		public string DW;
	}

	internal class EIY : GZY
	{
		public string[] QJ;
		public BDY UT;
	}

	internal class EMW
	{
		public SMW A;
		public SMW C;
		public SMW D;
		public SMW J;
		public SMW O;
		public long R;
		public SMW T;
	}

	internal class EOY : GOY
	{
		public LegacyFreeBusyType AA;
		public bool AJ;
		public string AT;
		public XWY[] BA;
		public DateTime BO;
		public CalendarItemTypeType BQ;
		public bool BT;
		public string CJ;
		public int CT;
		public DateTime DA;
		public bool DJ;
		public SOY DK;
		public bool DT;
		public bool EA;
		public VYY ET;
		public XWY[] FA;
		public bool FO;
		public MeetingRequestTypeType FQ;
		public bool FT;
		public bool GA;
		public bool GT;
		public ResponseTypeType HA;
		public IYY HT;
		public GWY IA;
		public int IT;
		public string JA;
		public bool JJ;
		public DateTime JT;
		public bool KA;
		public LegacyFreeBusyType KJ;
		public bool KT;
		public bool LA;
		public MWY LT;
		public int MA;
		public bool MO;
		public bool MQ;
		public bool MT;
		public bool NA;
		public VYY NT;
		public bool OA;
		public DateTime OJ;
		public OWY OT;
		public bool PA;
		public IYY PT;
		public bool QA;
		public string QJ;
		public int QT;
		public string RA;
		public string RJ;
		public bool RT;
		public bool SA;
		public VYY[] ST;
		public bool TA;
		public DateTime TJ;
		public string TT;
		public bool UA;
		public bool UJ;
		public int UT;
		public ZYY[] VT;
		public bool WA;
		public string WJ;
		public bool WT;
		public XWY[] XA;
		public DateTime XO;
		public bool XQ;
		public bool XT;
		public bool YA;
		public OOY YJ;
		public OWY YT;
		public HYY ZT;
	}

	internal class EPY : GZY
	{
		public object XA;
	}

	internal class ESY : NSY
	{
		public string D;
	}

	internal class EVY
	{
		public SortDirectionType D;
	}

	internal class EWY
	{
		public SendPromptType C;
		public string D;
		public bool O;
	}

	internal class EYY : LYY
	{
		public int O;
	}

	internal class EZY : GZY
	{
	}

	internal class EmailAddressEntity : NAY
	{
		public string EmailAddress;
	}

	internal class FBY : GZY
	{
		public WZY EW;
		public XXW[] YW;
	}

	internal class FCY : HXW
	{
	}

	internal class FDY
	{
		public string C;
		public string D;
	}

	internal class FHY : IDY
	{
		public object GW;
		public bool LW;
		public bool NW;
		public string[] UW;
	}

	internal class FIY : GZY
	{
		public object VJ;
	}

	internal class FMW : HXW
	{
		public XMW YC;
	}

	internal class FOY : IOY
	{
	}

	internal class FPY : IDY
	{
		public SharingDataType AT;
		public string JT;
		public string PC;
		public bool TT;
	}

	internal class FSY
	{
		public bool A;
		public object C;
		public BSY D;
		public bool O;
	}

	internal class FVY : BVY
	{
		public object C;
	}

	internal class FWY : AWY
	{
		public LegacyFreeBusyType AA;
		public bool AJ;
		public string AT;
		public XWY[] BA;
		public DateTime BO;
		public bool BT;
		public string CJ;
		public int CT;
		public DateTime DA;
		public bool DJ;
		public bool DT;
		public bool EA;
		public bool EJ;
		public VYY ET;
		public XWY[] FA;
		public bool FO;
		public bool FT;
		public bool GA;
		public string GJ;
		public bool GT;
		public ResponseTypeType HA;
		public bool HO;
		public IYY HT;
		public GWY IA;
		public bool IO;
		public int IT;
		public string JA;
		public bool JJ;
		public DateTime JT;
		public bool KA;
		public LegacyFreeBusyType KJ;
		public bool KT;
		public bool LA;
		public AOY LJ;
		public MWY LT;
		public int MA;
		public bool MO;
		public bool MT;
		public bool NA;
		public bool NJ;
		public VYY NT;
		public bool OA;
		public DateTime OJ;
		public OWY OT;
		public bool PA;
		public DateTime PO;
		public IYY PT;
		public bool QA;
		public string QJ;
		public int QT;
		public string RA;
		public string RJ;
		public bool RT;
		public bool SA;
		public VYY[] ST;
		public bool TA;
		public DateTime TJ;
		public string TT;
		public bool UA;
		public bool UJ;
		public int UT;
		public CalendarItemTypeType VA;
		public string VO;
		public ZYY[] VT;
		public bool WA;
		public string WJ;
		public bool WO;
		public bool WT;
		public XWY[] XA;
		public DateTime XO;
		public bool XT;
		public bool YA;
		public OOY YJ;
		public bool YO;
		public OWY YT;
		public bool ZA;
		public DateTime ZO;
		public HYY ZT;
	}

	internal class FXW
	{
		public bool A;
		public int C;
		public MXW D;
		public bool J;
		public int O;
		public ClientIntentMeetingInquiryActionType T;
	}

	internal class FYY
	{
		public string C;
		public XYY[] D;
	}

	internal class FZY : IDY
	{
		public XMW AC;
		public byte[] TC;
	}

	internal class GAY
	{
		public DateTime A;
		public DateTime C;
		public FlagStatusType D;
		public DateTime J;
		public bool O;
		public bool R;
		public bool T;
		public bool property_CompleteDateSet;
		public bool property_DueDateSet;
		public bool property_StartDateSet;
	}

	internal class GBY : GZY
	{
		public bool BR;
		public bool BW;
		public ViewFilterType FR;
		public LVY[] HW;
		public object IR;
		public MailboxSearchLocationType IW;
		public object PR;
		public object RJ;
		public GJY VR;
		public bool XR;
		public GVY ZR;
	}

	internal class GCY : HXW
	{
		public QDY RC;
	}

	internal class GDY
	{
	}

	internal class GFY
	{
		public string D;
	}

	internal class GHY : IDY
	{
		public string BC;
		public string FC;
		public MXW NC;
		public string XC;
	}

	internal class GIY : IDY
	{
		public string JJ;
		public string TJ;
	}

	internal class GMW : HXW
	{
	}

	internal class GOY : TWY
	{
		public bool EJ;
		public bool EQ;
		public bool HO;
		public bool HQ;
		public bool IO;
		public bool IQ;
		public MXW LQ;
		public bool NJ;
		public object NQ;
		public object PO;
		public object PQ;
		public object SQ;
		public string VO;
		public bool VQ;
		public object ZO;
		public object ZQ;
	}

	internal class GPY : GZY
	{
		public object GA;
		public ServiceConfigurationType[] LA;
		public object NA;
	}

	internal class GSY
	{
		public byte[] C;
		public MXW D;
	}

	internal class GVY
	{
		public bool A;
		public bool C;
		public bool D;
		public bool J;
		public bool O;
		public string R;
		public bool T;
	}

	internal class GWY
	{
		public BDY D;
	}

	internal class GYY : RYY
	{
	}

	internal class GZY : IDY
	{
	}

	internal class ContactEntity : NAY
	{
		public string ContactString;
		public PhoneNumber[] PhoneNumbers;
		public string[] Urls;
		public string PersonName;
		public string BusinessName;
		public string[] EmailAddresses;
		public string[] Addresses;
	}

	internal class HBY : IDY
	{
		public object JQ;
		public bool KQ;
		public bool MW;
		public AffectedTaskOccurrencesType QQ;
		public bool RQ;
		public DisposalType TQ;
		public bool UQ;
		public XXW[] YW;
	}

	internal class HCY : HXW
	{
	}

	internal class HDY
	{
		public string[] C;
		public object D;
	}

	internal class HFY : SXW
	{
		public string[] B;
		public string[] I;
	}

	internal class HHY : IDY
	{
	}

	internal class HIY : GZY
	{
		public object EJ;
		public object LJ;
	}

	internal class HMW
	{
		public float A;
		public float C;
		public float D;
		public float J;
		public string L;
		public float O;
		public float Q;
		public float R;
		public float T;
		public float U;
	}

	internal class HOY
	{
		public LYY C;
		public DYY D;
		public object property_Recurrence;
		public object property_RecurrenceRange;
	}

	internal class HPY : GZY
	{
		public object WT;
	}

	internal class HSY
	{
		public MXW C;
		public object D;
		public string O;
	}

	internal class HVY
	{
		public GDY D;
	}

	internal class HWY
	{
		public string A;
		public string C;
		public OMW D;
		public int J;
		public bool L;
		public bool N;
		public string O;
		public DateTime Q;
		public bool R;
		public string T;
		public bool U;
	}

	internal class HXW
	{
		public int A;
		public ResponseCodeType C;
		public string D;
		public PXW J;
		public bool O;
		public ResponseClassType R;
		public bool T;
	}

	internal class HYY
	{
		public string A;
		public PYY C;
		public string D;
		public PYY O;
	}

	internal class HZY : GZY
	{
	}

	internal class MeetingSuggestion : NAY
	{
		public DateTime EndTime;
		public EmailUser[] Attendees;
		public string Subject;
		public string Location;
		public bool StartTimeSpecified;
		public bool EndTimeSpecified;
		public string MeetingString;
		public DateTime StartTime;
	}

	internal class IBY : GZY
	{
		public GJY DQ;
		public ZVY[] EQ;
		public object HQ;
		public bool MW;
		public bool PQ;
		public object SQ;
		public bool UQ;
		public object VQ;
		public bool ZQ;
	}

	internal class ICY : HXW
	{
		public string UC;
	}

	internal class IDY
	{
	}

	internal class IHY : IDY
	{
		public KSY[] KW;
	}

	internal class IIY : GZY
	{
		public object LJ;
		public string[] SJ;
	}

	internal class IMW : HXW
	{
		public BMW WC;
	}

	internal class IOY : RWY
	{
	}

	internal class IPY : IDY
	{
		public object YT;
	}

	internal class ISY
	{
		public object A;
		public int C;
		public AGY D;
		public bool O;
		public bool T;
	}

	internal class IVY : PVY
	{
		public object C;
	}

	internal class IWY : HWY
	{
		public string B;
	}

	internal class IXW : HXW
	{
		public bool L;
		public byte[] N;
		public bool Q;
		public UMMailboxTranscriptionEnabledSetting U;
		public string V;
		public bool Z;
	}

	internal class IYY
	{
		public string A;
		public FYY[] C;
		public BYY[] D;
		public object GetType;
		public FYY O;
		public string T;
	}

	internal class IZY : GZY
	{
		public bool B;
		public bool DC;
		public object I;
		public object L;
		public object M;
		public bool N;
		public object V;
		public object WC;
		public object YC;
		public bool Z;
	}

	internal class JAY : TAY
	{
		public ZWY QU;
	}

	internal class JBY : GZY
	{
		public object QR;
	}

	internal class JCY
	{
		public string A;
		public bool AC;
		public bool B;
		public string C;
		public string D;
		public bool DC;
		public string I;
		public string J;
		public string L;
		public string M;
		public bool N;
		public string O;
		public object OC;
		public string Q;
		public string R;
		public string T;
		public bool U;
		public string V;
		public string WC;
		public string YC;
		public bool Z;
	}

	internal class JDY : HXW
	{
		public RDY JC;
	}

	internal class JFY : GZY
	{
		public MXW[] YW;
	}

	internal class JHY : IDY
	{
		public PathToExtendedField[] HC;
	}

	internal class JIY : IDY
	{
		public BSY UT;
	}

	internal class JMW : HXW
	{
		public RMW B;
	}

	internal class JOY
	{
		public string A;
		public string C;
		public string D;
		public string J;
		public string L;
		public string O;
		public string Q;
		public string R;
		public string T;
		public string U;
	}

	internal class JPY : GZY
	{
		public string[] AO;
		public WJY[] CY;
		public bool EO;
		public bool GO;
		public string GY;
		public bool JO;
		public SearchItemKindType[] KO;
		public bool LO;
		public bool NO;
		public string[] OO;
		public bool QO;
		public DateTime RO;
		public bool SO;
		public DateTime TO;
		public bool UO;
		public string[] YO;
	}

	internal class JSY : ASY
	{
	}

	internal class JVY : AVY
	{
	}

	internal class JWY : TWY
	{
		public MXW UO;
	}

	internal class JYY : CYY
	{
		public DayOfWeekType A;
		public DayOfWeekIndexType T;
	}

	internal class JZY : OZY
	{
		public object Q;
		public object R;
	}

	internal class KAY : KWY
	{
	}

	internal class KBY : IDY
	{
		public UKY ER;
		public LVY[] HW;
		public object LR;
		public QZY NR;
		public UKY SR;
		public GJY VR;
		public string ZR;
	}

	internal class KCY : HXW
	{
		public RDY JC;
	}

	internal class KDY
	{
		public UDY[] D;
	}

	internal class KFY
	{
		public string D;
	}

	internal class KHY : IDY
	{
		public MXW NC;
		public MXW SC;
	}

	internal class KIY : IDY
	{
		public GJY FT;
		public string XT;
		public UZY YJ;
	}

	internal class KMW : HXW
	{
		public RMW B;
	}

	internal class KOY
	{
		public string C;
		public object D;
	}

	internal class KPY : GZY
	{
		public object BO;
		public bool DA;
		public object FO;
		public string IO;
		public bool MO;
		public string WA;
		public string XO;
		public VJY[] YA;
	}

	internal class KSY
	{
		public SetClientExtensionActionIdType C;
		public DWY D;
		public string O;
	}

	internal class KVY
	{
		public object A;
		public bool AC;
		public bool B;
		public MXW C;
		public object D;
		public bool DC;
		public object I;
		public object J;
		public object L;
		public object M;
		public bool N;
		public object O;
		public object OC;
		public object Q;
		public bool R;
		public bool T;
		public string[] U;
		public object V;
		public object WC;
		public GAY YC;
		public bool Z;
	}

	internal class KWY : QWY
	{
		public DateTime EO;
		public DateTime LO;
		public bool NO;
		public bool SO;
	}

	internal class KYY : RYY
	{
	}

	internal class KZY
	{
		public object A;
		public MXW C;
		public MDY D;
		public bool J;
		public object O;
		public object T;
	}

	internal class LAY
	{
		public EmailAddressEntity[] A;
		public MeetingSuggestion[] C;
		public EAY[] D;
		public UrlEntity[] J;
		public TaskSuggestion[] O;
		public PhoneEntity[] R;
		public ContactEntity[] T;
		public EAY[] property_Addresses;
		public ContactEntity[] property_Contacts;
		public EmailAddressEntity[] property_EmailAddresses;
		public MeetingSuggestion[] property_MeetingSuggestions;
		public PhoneEntity[] property_PhoneNumbers;
		public TaskSuggestion[] property_TaskSuggestions;
		public UrlEntity[] property_Urls;
	}

	internal class LBY : IDY
	{
		public XDY[] BJ;
		public UKY ER;
		public WZY EW;
		public LVY[] HW;
		public object IR;
		public EVY MR;
		public object RJ;
		public GVY ZR;
	}

	internal class LCY : HXW
	{
	}

	internal class PathToExtendedField : GDY
	{
		public string A;
		public bool C;
		public DistinguishedPropertySetType D;
		public int J;
		public string O;
		public MapiPropertyTypeType Q;
		public bool R;
		public string T;
	}

	internal class LFY
	{
		public string D;
	}

	internal class LHY : IDY
	{
		public string IC;
		public string MC;
		public MXW NC;
	}

	internal class LIY : IDY
	{
		public string TJ;
	}

	internal class LMW : HXW
	{
		public NMW[] M;
	}

	internal class LOY : GOY
	{
		public object BO;
		public string BQ;
		public bool FO;
		public string JA;
		public object LT;
		public bool MO;
		public object XO;
		public object YJ;
	}

	internal class LPY : GZY
	{
		public HSY[] EA;
	}

	internal class LSY
	{
		public PathToExtendedField[] C;
		public object D;
	}

	internal class LVY
	{
		public object C;
		public GDY D;
	}

	internal class LWY
	{
		public bool A;
		public bool C;
		public bool D;
		public DateTime J;
		public int O;
		public bool R;
		public string T;
	}

	internal class LYY
	{
		public DateTime D;
	}

	internal class LZY : GZY
	{
		public object D;
	}

	internal class RightsManagementLicenseData
	{
		public string TemplateName;
		public bool ExportAllowedSpecified;
		public bool ModifyRecipientsAllowedSpecified;
		public bool RightsManagedMessageDecryptionStatusSpecified;
		public int RightsManagedMessageDecryptionStatus;
		public bool ExtractAllowedSpecified;
		public bool ModifyRecipientsAllowed;
		public bool EditAllowed;
		public bool ProgrammaticAccessAllowedSpecified;
		public string ContentOwner;
		public bool ReplyAllAllowed;
		public bool ExtractAllowed;
		public bool ReplyAllAllowedSpecified;
		public string RmsTemplateId;
		public bool ExportAllowed;
		public bool ReplyAllowed;
		public bool IsOwnerSpecified;
		public bool EditAllowedSpecified;
		public bool IsOwner;
		public string TemplateDescription;
		public bool ProgrammaticAccessAllowed;
		public bool ReplyAllowedSpecified;
		public string ContentExpiryDate;
		public bool ForwardAllowed;
		public bool PrintAllowed;
		public bool PrintAllowedSpecified;
		public bool ForwardAllowedSpecified;
	}

	internal class MBY : GZY
	{
		public YZY[] MQ;
	}

	internal class MCY : HXW
	{
		public DWY[] VC;
		public string ZC;
	}

	internal class MDY : XDY
	{
		public string C;
		public string D;
	}

	internal class MHY : GZY
	{
		public XDY[] DY;
		public bool MW;
		public bool XW;
	}

	internal class MIY : GZY
	{
		public BDY[] AO;
		public object IJ;
		public BDY PJ;
	}

	internal class MMW : HXW
	{
		public byte[] AC;
		public bool OC;
	}

	internal class MOY : RWY
	{
	}

	internal class MPY : IDY
	{
		public string[] AO;
		public string KT;
		public MDY QT;
	}

	internal class MVY : BVY
	{
		public object C;
	}

	internal class MWY
	{
		public LYY C;
		public DYY D;
	}

	internal class MXW : XXW
	{
		public string C;
		public string D;
	}

	internal class MYY : XYY
	{
		public DateTime C;
	}

	internal class MZY : IDY
	{
		public object GC;
		public string UC;
	}

	internal class NAY
	{
		public EmailPositionType[] D;
		public EmailPositionType[] property_Name;
	}

	internal class NBY : IDY
	{
		public bool CQ;
		public GJY DQ;
		public XXW[] YW;
	}

	internal class NCY : HXW
	{
	}

	internal class NDY : GDY
	{
		public UnindexedFieldURIType U;
	}

	internal class NFY
	{
		public object D;
	}

	internal class NHY : IDY
	{
		public object CW;
		public string DW;
	}

	internal class NIY : GZY
	{
		public object RJ;
	}

	internal class NMW
	{
		public long A;
		public long C;
		public long D;
		public long J;
		public DateTime L;
		public EMW N;
		public long O;
		public long Q;
		public long R;
		public long T;
		public long U;
	}

	internal class NOY : GOY
	{
		public DateTime BO;
		public string BQ;
		public DateTime EO;
		public bool FO;
		public string JA;
		public DateTime LO;
		public MWY LT;
		public bool MO;
		public bool NO;
		public bool SO;
		public DateTime XO;
		public OOY YJ;
	}

	internal class NPY : GZY
	{
		public object BA;
		public bool FA;
		public bool HA;
		public bool IA;
		public int PA;
		public DateTime SA;
		public bool VA;
		public DateTime ZA;
	}

	internal class NSY
	{
	}

	internal class NVY
	{
		public AggregateType C;
		public GDY D;
	}

	internal class NWY
	{
		public string C;
		public EWY[] D;
	}

	internal class NYY : LYY
	{
		public DateTime C;
	}

	internal class NZY : GZY
	{
		public object C;
		public object O;
	}

	internal class OAY : DAY
	{
	}

	internal class OBY : GZY
	{
		public YMW[] AR;
	}

	internal class OCY
	{
		public string[] C;
		public object D;
	}

	internal class ODY : HXW
	{
	}

	internal class OFY : IDY
	{
		public XDY[] DY;
		public object TQ;
	}

	internal class OHY : IDY
	{
		public MXW NC;
	}

	internal class OIY : DIY
	{
		public AQY[] ET;
		public bool ST;
	}

	internal class OMW : YMW
	{
		public string J;
		public string R;
	}

	internal class OOY
	{
		public string C;
		public string D;
		public JCY O;
	}

	internal class OPY : GZY
	{
		public bool BY;
		public bool FY;
		public string HY;
		public bool IY;
		public bool PY;
	}

	internal class OSY : ANY
	{
	}

	internal class OVY
	{
		public object A;
		public object C;
		public object D;
		public bool J;
		public object L;
		public object N;
		public object O;
		public object Q;
		public object R;
		public object T;
		public object U;
		public object V;
	}

	internal class OWY
	{
		public AWY[] D;
	}

	internal class OYY : DYY
	{
		public string A;
		public MonthNamesType O;
		public DayOfWeekIndexType T;
	}

	internal class OZY
	{
		public bool C;
		public object D;
	}

	internal class PhoneNumber
	{
		public string PhoneString;
		public string OriginalPhoneString;
		public string Type;
	}

	internal class PBY : IDY
	{
		public PVY[] GQ;
		public HWY[] JR;
		public bool LQ;
		public bool NQ;
		public MXW ZJ;
	}

	internal class PCY : HXW
	{
		public MXW KC;
	}

	internal class PDY
	{
		public object C;
		public string D;
	}

	internal class PFY : SXW
	{
		public string[] M;
	}

	internal class PHY : IDY
	{
		public string JW;
		public string QW;
		public string RW;
		public string TW;
	}

	internal class PIY : GZY
	{
		public object LJ;
		public object NJ;
		public object TC;
	}

	internal class PMW : HXW
	{
	}

	internal class POY
	{
		public string C;
		public string D;
		public object property_HeaderValue;
	}

	internal class PPY : IDY
	{
		public object OT;
		public object YT;
	}

	internal class PSY
	{
		public bool A;
		public bool C;
		public int D;
		public string I;
		public bool J;
		public bool L;
		public AGY N;
		public int O;
		public bool Q;
		public int R;
		public int T;
		public SuggestionQuality U;
		public DateTime V;
		public bool Z;
	}

	internal class PVY : HVY
	{
	}

	internal class PWY : HWY
	{
		public byte[] I;
		public bool V;
		public bool Z;
	}

	internal class PXW
	{
		public XmlElement[] D;
	}

	internal class PYY
	{
		public string A;
		public object C;
		public string D;
		public DateTime O;
	}

	internal class PZY : GZY
	{
		public object Q;
		public object R;
		public object U;
	}

	internal class QAY : RWY
	{
	}

	internal class QBY : GZY
	{
		public MXW GR;
		public BDY MA;
	}

	internal class QCY
	{
		public string[] C;
		public object D;
	}

	internal class QDY
	{
		public MXW[] A;
		public string C;
		public string D;
		public string J;
		public MXW O;
		public KDY T;
	}

	internal class QFY : GZY
	{
		public XDY[] DY;
		public UZY YJ;
	}

	internal class QHY : IDY
	{
		public string IC;
	}

	internal class QIY : GZY
	{
		public object CJ;
		public int DJ;
		public WZY EW;
		public GJY FT;
		public MXW[] MT;
		public bool WJ;
		public string XT;
	}

	internal class QMW : HXW
	{
	}

	internal class QOY
	{
		public string A;
		public string C;
		public string D;
		public object J;
		public string O;
		public string T;
	}

	internal class QPY : GZY
	{
		public string VO;
	}

	internal class QSY
	{
		public ASY D;
	}

	internal class QVY
	{
		public GDY[] C;
		public object D;
	}

	internal class QWY : RWY
	{
	}

	internal class QYY : RYY
	{
	}

	internal class QZY : OZY
	{
		public object N;
		public object Q;
	}

	internal class RAY : RWY
	{
	}

	internal class RBY : IDY
	{
		public object KR;
		public object UR;
	}

	internal class RCY
	{
		public string[] C;
		public string[] D;
	}

	internal class RDY
	{
		public ZDY[] C;
		public QDY[] D;
	}

	internal class RFY : GZY
	{
		public KZY[] IQ;
	}

	internal class RHY : IDY
	{
		public string IC;
		public string PC;
	}

	internal class RIY : IDY
	{
		public object BT;
		public object IT;
		public FSY[] PT;
		public object RC;
	}

	internal class RMW
	{
		public bool A;
		public bool C;
		public string D;
		public bool O;
		public bool T;
	}

	internal class ROY
	{
		public object A;
		public string C;
		public object D;
		public string J;
		public string O;
		public bool T;
	}

	internal class RPY : GZY
	{
		public bool HO;
		public NSY[] PO;
		public string VO;
		public bool ZO;
	}

	internal class RSY : ASY
	{
		public bool A;
		public DateTime O;
		public bool T;
	}

	internal class RVY
	{
		public bool A;
		public TVY C;
		public JVY D;
		public bool J;
		public object O;
		public bool Q;
		public object R;
		public object T;
		public object U;
	}

	internal class RWY : JWY
	{
		public string GO;
	}

	internal class RYY : CYY
	{
	}

	internal class RZY : OZY
	{
		public object L;
		public object U;
	}

	internal class TaskSuggestion : NAY
	{
		public EmailUser[] Assignees;
		public string TaskString;
	}

	internal class SBY : GZY
	{
		public bool AQ;
		public bool OQ;
		public GJY YQ;
		public XXW[] YW;
	}

	internal class SCY : HXW
	{
		public ZDY QC;
	}

	internal class PathToUnindexedField : GDY
	{
		public UnindexedFieldURIType FieldURI;
	}

	internal class SFY : SXW
	{
		public object V;
	}

	internal class SHY : IDY
	{
		public byte[] WW;
	}

	internal class SIY : GZY
	{
		public bool GJ;
		public string[] KJ;
		public bool UJ;
	}

	internal class SMW
	{
		public double C;
		public double D;
	}

	internal class SOY
	{
		public bool A;
		public bool C;
		public bool D;
		public DateTime J;
		public DateTime L;
		public bool N;
		public string O;
		public bool Q;
		public bool R;
		public bool T;
		public bool U;
		public object property_End;
		public bool property_EndSpecified;
		public object property_HasEndTimeChanged;
		public bool property_HasEndTimeChangedSpecified;
		public object property_HasLocationChanged;
		public bool property_HasLocationChangedSpecified;
		public object property_HasStartTimeChanged;
		public bool property_HasStartTimeChangedSpecified;
		public object property_Location;
		public object property_Start;
		public bool property_StartSpecified;
	}

	internal class SPY : GZY
	{
	}

	internal class SSY : NSY
	{
		public JJY C;
	}

	internal class SVY : EVY
	{
		public StandardGroupByType C;
	}

	internal class SWY
	{
		public bool A;
		public string C;
		public string D;
		public bool J;
		public DateTime O;
		public DateTime T;
	}

	/// <summary>
	/// Base of the SOAP headers; IE picks each header's writer by its runtime type.
	/// </summary>
	internal class SXW
	{
	}

	internal class SYY : LYY
	{
	}

	internal class SZY : GZY
	{
		public RMW A;
		public object T;
	}

	internal class TAY : RWY
	{
	}

	internal class TBY : GZY
	{
		public object RR;
		public string[] YA;
	}

	internal class TCY
	{
		public string[] C;
		public object D;
	}

	internal class TDY : HXW
	{
	}

	internal class TFY : GZY
	{
		public XQY[] CK;
		public GJY VR;
	}

	internal class THY : IDY
	{
		public PathToExtendedField[] HC;
		public XXW[] VC;
		public XXW[] ZC;
	}

	internal class TIY : IDY
	{
		public object HT;
		public BSY UT;
	}

	internal class TMW
	{
		public bool A;
		public bool C;
		public object D;
		public bool J;
		public object O;
		public bool Q;
		public bool R;
		public int T;
	}

	internal class TOY : AWY
	{
		public string AQ;
		public object AR;
		public string BJ;
		public string BR;
		public bool CQ;
		public object DQ;
		public ROY[] DR;
		public string ER;
		public string FJ;
		public string FR;
		public BDY[] GQ;
		public string GR;
		public string HJ;
		public object HR;
		public string IJ;
		public string IR;
		public object JQ;
		public string JR;
		public string KQ;
		public object KR;
		public string LR;
		public string MJ;
		public bool MR;
		public UOY[] NR;
		public string OQ;
		public string OR;
		public string PJ;
		public bool PR;
		public byte[][] QQ;
		public string[] QR;
		public byte[][] RQ;
		public string[] RR;
		public string SJ;
		public string SR;
		public string TQ;
		public bool TR;
		public object UQ;
		public bool UR;
		public object VJ;
		public string VR;
		public string WQ;
		public QOY[] WR;
		public JOY XJ;
		public object XR;
		public string YQ;
		public KOY[] YR;
		public bool ZJ;
		public string ZR;
	}

	internal class TPY : GZY
	{
		public bool IY;
		public bool PY;
		public string WO;
	}

	internal class TSY : ASY
	{
		public string C;
		public string D;
	}

	internal class TVY : AVY
	{
	}

	internal class TWY : AWY
	{
		public BDY[] AO;
		public byte[] BY;
		public bool CO;
		public bool DO;
		public BDY[] EY;
		public String FY;
		public bool HY;
		public bool IY;
		public GWY JO;
		public SWY KO;
		public String MY;
		public GWY NY;
		public String OO;
		public bool PY;
		public NWY QO;
		public LWY RO;
		public BDY[] SY;
		public GWY TO;
		public BDY[] VY;
		public bool WO;
		public GWY XY;
		public bool YO;
		public bool ZY;
	}

	internal class TYY : CYY
	{
		public string A;
		public string J;
	}

	internal class TZY : OZY
	{
		public object J;
		public object T;
	}

	internal class UAY
	{
		public bool A;
		public bool C;
		public bool D;
		public bool J;
		public bool O;
		public bool Q;
		public bool R;
		public bool T;
	}

	internal class UBY : GZY
	{
		public KVY[] HR;
	}

	/// <summary>
	/// AddDistributionGroupToImListResponse: the same ImGroup payload as AddImGroupResponse (GCY).
	/// </summary>
	internal class UCY : GCY
	{
	}

	internal class UDY
	{
		public object C;
		public PathToExtendedField D;
	}

	internal class UFY
	{
		public string D;
	}

	internal class UHY : IDY
	{
		public MXW NC;
		public MXW SC;
	}

	internal class UIY : GZY
	{
		public int AJ;
		public string[] OJ;
	}

	internal class UMW : HXW
	{
	}

	internal class UOY
	{
		public string C;
		public object D;
	}

	internal class UPY : GZY
	{
		public object AA;
		public string IO;
		public object JA;
		public object KA;
		public DateTime L;
		public bool N;
		public string OA;
		public string QA;
		public string RA;
		public object TA;
		public string UA;
		public DateTime V;
		public string WA;
		public VJY[] YA;
		public bool Z;
	}

	internal class USY
	{
		public bool A;
		public string[] C;
		public string[] D;
		public string O;
		public bool T;
	}

	internal class UVY
	{
		public GDY[] C;
		public object D;
	}

	internal class UWY : KWY
	{
	}

	internal class UYY : RYY
	{
	}

	internal class UZY
	{
		public GDY[] C;
		public object D;
	}

	internal class EmailUser
	{
		public string UserId;
		public string Name;
	}

	internal class VBY : SBY
	{
	}

	internal class VCY : HXW
	{
	}

	internal class VDY
	{
		public string[] D;
	}

	internal class VFY : SXW
	{
		public NFY Z;
	}

	internal class VHY : IDY
	{
		public bool AW;
		public bool OW;
		public XXW[] YW;
	}

	internal class VIY : GZY
	{
		public BDY UT;
	}

	internal class VMW : HXW
	{
		public ZMW[] DC;
	}

	internal class VOY : AWY
	{
		public byte[] BY;
		public DateTime CK;
		public bool CO;
		public bool DO;
		public string FY;
		public string MY;
		public GWY NY;
		public string OO;
		public bool WK;
		public GWY XY;
		public object property_ConversationIndex;
		public object property_ConversationTopic;
		public object property_InternetMessageId;
		public object property_IsRead;
		public bool property_IsReadSpecified;
		public object property_PostedTime;
		public bool property_PostedTimeSpecified;
		public object property_References;
	}

	internal class VPY : GZY
	{
		public object MA;
	}

	internal class VSY : NSY
	{
		public JJY C;
	}

	internal class VVY : EVY
	{
		public NVY A;
		public GDY O;
	}

	internal class VWY
	{
		public string C;
		public string D;
	}

	internal class VXW : SXW
	{
		public string C;
	}

	internal class VYY
	{
		public DateTime A;
		public DateTime C;
		public MXW D;
		public DateTime O;
	}

	internal class VZY : GZY
	{
		public RMW A;
		public object T;
	}

	internal class WAY : DAY
	{
	}

	internal class WBY : GZY
	{
		public WVY[] YR;
	}

	internal class WCY
	{
		public string A;
		public object C;
		public string D;
		public string J;
		public object L;
		public string O;
		public string Q;
		public bool R;
		public bool T;
		public bool U;
	}

	internal class WDY : HXW
	{
	}

	internal class WFY : DFY
	{
	}

	internal class WHY : IDY
	{
		public string EC;
		public MXW NC;
	}

	internal class WIY : DIY
	{
		public AQY[] ET;
	}

	internal class WMW : XXW
	{
		public string J;
		public string R;
	}

	internal class WOY : COY
	{
		public int J;
		public string T;
	}

	internal class WPY : GZY
	{
		public string[] CY;
		public bool EY;
		public string GY;
		public string KY;
		public bool LY;
		public bool NY;
		public object QY;
		public bool SY;
		public string UY;
		public string VY;
		public string ZY;
	}

	internal class WSY : ANY
	{
	}

	internal class WWY
	{
		public byte[] C;
		public MXW D;
		public YWY[] O;
	}

	internal class WYY : CYY
	{
		public int C;
	}

	internal class WZY
	{
		public object A;
		public GDY[] AC;
		public object B;
		public object C;
		public object D;
		public object DC;
		public object I;
		public object J;
		public object L;
		public bool M;
		public bool N;
		public bool O;
		public bool OC;
		public object Q;
		public bool R;
		public bool T;
		public bool U;
		public object V;
		public bool WC;
		public object YC;
		public bool Z;
	}

	internal class RetentionTag
	{
		public string Value;
		public bool IsExplicit;
	}

	internal class XBY : IDY
	{
		public GJY VR;
		public XQY[] XQ;
	}

	internal class XCY : HXW
	{
		public string EC;
		public string LC;
		public string NC;
		public string SC;
	}

	internal class XDY
	{
	}

	internal class XHY : IDY
	{
		public bool BW;
		public WZY EW;
		public GSY[] FW;
		public ConversationNodeSortOrder HW;
		public MailboxSearchLocationType IW;
		public bool PW;
		public XDY[] SW;
		public int VW;
		public bool ZW;
	}

	internal class XIY : GZY
	{
		public object HJ;
		public MXW ZJ;
	}

	internal class XMW
	{
		public string D;
	}

	internal class XOY : RWY
	{
	}

	internal class XPY : GZY
	{
		public MDY RT;
	}

	internal class XVY : BVY
	{
	}

	internal class XWY
	{
		public DateTime A;
		public ResponseTypeType C;
		public BDY D;
		public DateTime J;
		public bool O;
		public DateTime Q;
		public bool R;
		public bool T;
		public bool U;
	}

	internal class XXW
	{
	}

	internal class XYY
	{
		public DOY D;
	}

	internal class XZY : IDY
	{
		public string JC;
		public string KC;
		public string QC;
		public string RC;
	}

	internal class YAY : DAY
	{
	}

	internal class YBY : GZY
	{
		public YMW[] AR;
		public YVY OR;
	}

	internal class YCY
	{
		public string[] C;
		public string D;
	}

	internal class YDY : HXW
	{
	}

	internal class YFY : GZY
	{
		public bool DK;
		public XDY[] DY;
		public object TQ;
	}

	internal class YHY : IDY
	{
		public MXW NC;
	}

	internal class YIY : DIY
	{
		public OQY[] GT;
		public DeliverMeetingRequestsType LT;
		public bool NT;
	}

	internal class YMW : XXW
	{
		public string D;
	}

	internal class YOY : COY
	{
		public int R;
	}

	internal class YPY : GZY
	{
		public string KY;
	}

	internal class YSY : ANY
	{
	}

	internal class YWY
	{
		public string C;
		public string D;
		public OWY O;
	}

	internal class YYY : DYY
	{
		public int C;
		public MonthNamesType O;
	}

	internal class YZY
	{
		public BVY[] C;
		public object D;
	}

	internal class PhoneEntity : NAY
	{
		public string PhoneString;
		public string Type;
		public string OriginalPhoneString;
	}

	internal class ZBY : SBY
	{
	}

	internal class ZCY : HXW
	{
	}

	internal class ZDY
	{
		public DateTime A;
		public string AC;
		public QCY[] AO;
		public YCY[] AW;
		public OCY[] AY;
		public string B;
		public int BC;
		public OCY[] BW;
		public YCY[] BY;
		public string C;
		public YCY[] CO;
		public YCY[] CW;
		public OCY[] CY;
		public MXW D;
		public string DC;
		public YCY[] DO;
		public YCY[] DW;
		public OCY[] DY;
		public string EC;
		public OCY[] EW;
		public TCY[] EY;
		public bool FC;
		public OCY[] FW;
		public YCY[] FY;
		public string GC;
		public YCY[] GW;
		public YCY[] GY;
		public string HC;
		public OCY[] HW;
		public YCY[] HY;
		public string I;
		public string IC;
		public OCY[] IW;
		public YCY[] IY;
		public HDY[] J;
		public string JC;
		public YCY[] JW;
		public ACY[] JY;
		public string KC;
		public YCY[] KW;
		public YCY[] KY;
		public string L;
		public string LC;
		public OCY[] LW;
		public YCY[] LY;
		public string M;
		public WCY[] MC;
		public OCY[] MW;
		public RCY[] MY;
		public string N;
		public string NC;
		public OCY[] NW;
		public YCY[] NY;
		public string O;
		public string OC;
		public YCY[] OO;
		public YCY[] OW;
		public OCY[] OY;
		public string PC;
		public OCY[] PW;
		public YCY[] PY;
		public string Q;
		public string QC;
		public YCY[] QW;
		public YCY[] QY;
		public string R;
		public string RC;
		public YCY[] RW;
		public ACY[] RY;
		public BDY SC;
		public OCY[] SW;
		public TCY[] SY;
		public bool T;
		public string TC;
		public YCY[] TW;
		public ACY[] TY;
		public string U;
		public string UC;
		public YCY[] UW;
		public YCY[] UY;
		public string V;
		public BDY[] VC;
		public OCY[] VW;
		public TCY[] VY;
		public string WC;
		public YCY[] WO;
		public YCY[] WW;
		public OCY[] WY;
		public MDY[] XC;
		public OCY[] XW;
		public YCY[] XY;
		public string YC;
		public YCY[] YO;
		public YCY[] YW;
		public OCY[] YY;
		public string Z;
		public FDY ZC;
		public OCY[] ZW;
		public YCY[] ZY;
	}

	internal class ZFY : SXW
	{
		public ExchangeVersionType N;
	}

	internal class ZHY : IDY
	{
	}

	internal class ZIY : GZY
	{
		public object LJ;
		public object NJ;
	}

	internal class ZMW
	{
		public string A;
		public string AC;
		public string B;
		public string C;
		public DateTime D;
		public string DC;
		public string I;
		public string J;
		public string JC;
		public string L;
		public string M;
		public string N;
		public string O;
		public string OC;
		public int Q;
		public DateTime QC;
		public string R;
		public HMW RC;
		public string T;
		public string TC;
		public string U;
		public string V;
		public string WC;
		public string YC;
		public string Z;
	}

	internal class ZOY : AWY
	{
		public bool AK;
		public bool AU;
		public bool BK;
		public bool CU;
		public double DU;
		public bool EK;
		public bool FK;
		public bool GK;
		public int HK;
		public bool IK;
		public bool JK;
		public int JU;
		public bool KK;
		public bool LA;
		public string[] LK;
		public HOY LT;
		public string MK;
		public bool NA;
		public TaskDelegateStateType NK;
		public TaskStatusType OU;
		public bool PK;
		public int QK;
		public string[] QR;
		public string RK;
		public bool RU;
		public string SK;
		public DateTime TK;
		public string TU;
		public DateTime UK;
		public DateTime VK;
		public string VR;
		public DateTime WU;
		public bool XK;
		public int YK;
		public bool YU;
		public bool ZK;
		public string[] property_Companies;
		public string[] property_Contacts;
	}

	internal class ZPY : GZY
	{
		public object CT;
		public string DT;
		public object MA;
	}

	internal class ZSY
	{
		public System.Xml.XmlElement D;
	}

	internal class ZVY
	{
		public PVY[] C;
		public XXW D;
	}

	internal class ZWY
	{
		public string A;
		public bool C;
		public BodyTypeType D;
		public bool O;
	}

	internal class ZXW
	{
		public object D;
	}

	internal class ZYY
	{
		public DateTime D;
	}

	internal class ZZY : GZY
	{
		public object J;
	}

}
