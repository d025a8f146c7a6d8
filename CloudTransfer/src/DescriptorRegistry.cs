/*
 * Holds a fixed set of PropertyDescriptor instances as public readonly fields and hands them out
 * either in reflection order or as one cached array sorted by each descriptor's akdp() value. The
 * constructor builds the descriptors from pairs of integer constants. EnumerateFields finds them
 * through reflection rather than a hand-kept list, so declaring another public PropertyDescriptor
 * field is enough to include it. GetSortedFields builds the sorted array once under a lock and
 * returns that same array afterwards. The isSorted flag is stored separately and changes only
 * through SetSortedFlag.
 */
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Each registry instance owns its own descriptors and its own sorted cache, since neither is
/// static, so two registries each build and sort their own array.
/// </summary>
internal sealed class DescriptorRegistry
{
    /// <summary>
    /// Public instance PropertyDescriptor fields like this one make up the registry's contents.
    /// EnumerateFields picks them up with BindingFlags.Public, Instance and DeclaredOnly, so making
    /// one private or static, or moving it to a base class, drops it from enumeration and from the
    /// sorted array. Being readonly, they can only be set in the constructor.
    /// </summary>
    public readonly PropertyDescriptor hlu;
    public readonly PropertyDescriptor hlv;
    /// <summary>
    /// Private, so the reflection in EnumerateFields skips it even though it sits among the
    /// descriptor fields. If it were public, the cast of its boxed bool to PropertyDescriptor would
    /// throw. It starts as false.
    /// </summary>
    private bool isSorted;
    public readonly PropertyDescriptor hlx;
    public readonly PropertyDescriptor hly;
    public readonly PropertyDescriptor hlz;
    public readonly PropertyDescriptor hma;
    public readonly PropertyDescriptor hmb;
    public readonly PropertyDescriptor hmc;
    public readonly PropertyDescriptor hmd;
    public readonly PropertyDescriptor hme;
    public readonly PropertyDescriptor hmf;
    public readonly PropertyDescriptor hmg;
    public readonly PropertyDescriptor hmh;
    public readonly PropertyDescriptor hmi;
    public readonly PropertyDescriptor hmj;
    /// <summary>
    /// Cache of the public descriptors sorted by akdp(); it stays null until the first
    /// GetSortedFields call. It must stay private, or EnumerateFields would try to cast this array
    /// to PropertyDescriptor and throw an InvalidCastException.
    /// </summary>
    private PropertyDescriptor[] sortedFields;
    public readonly PropertyDescriptor hml;
    public readonly PropertyDescriptor hmm;
    public readonly PropertyDescriptor hmn;
    public readonly PropertyDescriptor hmo;
    public readonly PropertyDescriptor hmp;
    public readonly PropertyDescriptor hmq;
    public readonly PropertyDescriptor hmr;
    public readonly PropertyDescriptor hms;
    public readonly PropertyDescriptor hmt;
    public readonly PropertyDescriptor hmu;
    public readonly PropertyDescriptor hmv;
    public readonly PropertyDescriptor hmw;
    public readonly PropertyDescriptor hmx;
    public readonly PropertyDescriptor hmy;
    public readonly PropertyDescriptor hmz;
    public readonly PropertyDescriptor hna;
    public readonly PropertyDescriptor hnb;
    public readonly PropertyDescriptor hnc;
    public readonly PropertyDescriptor hnd;
    public readonly PropertyDescriptor hne;
    public readonly PropertyDescriptor hnf;
    public readonly PropertyDescriptor hng;
    public readonly PropertyDescriptor hnh;
    public readonly PropertyDescriptor hni;
    public readonly PropertyDescriptor hnj;
    public readonly PropertyDescriptor hnk;
    public readonly PropertyDescriptor hnl;
    public readonly PropertyDescriptor hnm;
    public readonly PropertyDescriptor hnn;
    public readonly PropertyDescriptor hno;
    public readonly PropertyDescriptor hnp;
    public readonly PropertyDescriptor hnq;
    public readonly PropertyDescriptor hnr;
    public readonly PropertyDescriptor hns;
    public readonly PropertyDescriptor hnt;
    public readonly PropertyDescriptor hnu;
    public readonly PropertyDescriptor hnv;
    public readonly PropertyDescriptor hnw;
    public readonly PropertyDescriptor hnx;
    public readonly PropertyDescriptor hny;
    public readonly PropertyDescriptor hnz;
    public readonly PropertyDescriptor hoa;
    public readonly PropertyDescriptor hob;
    public readonly PropertyDescriptor hoc;
    public readonly PropertyDescriptor hod;
    public readonly PropertyDescriptor hoe;
    public readonly PropertyDescriptor hof;
    public readonly PropertyDescriptor hog;
    public readonly PropertyDescriptor hoh;
    public readonly PropertyDescriptor hoi;
    public readonly PropertyDescriptor hoj;
    public readonly PropertyDescriptor hok;
    public readonly PropertyDescriptor hol;
    public readonly PropertyDescriptor hom;
    public readonly PropertyDescriptor hon;
    public readonly PropertyDescriptor hoo;
    public readonly PropertyDescriptor hop;
    public readonly PropertyDescriptor hoq;
    public readonly PropertyDescriptor hor;
    public readonly PropertyDescriptor hos;
    public readonly PropertyDescriptor hot;
    public readonly PropertyDescriptor hou;
    public readonly PropertyDescriptor hov;
    public readonly PropertyDescriptor how;
    public readonly PropertyDescriptor hox;
    public readonly PropertyDescriptor hoy;
    public readonly PropertyDescriptor hoz;
    public readonly PropertyDescriptor hpa;
    public readonly PropertyDescriptor hpb;
    public readonly PropertyDescriptor hpc;
    public readonly PropertyDescriptor hpd;
    public readonly PropertyDescriptor hpe;
    public readonly PropertyDescriptor hpf;
    public readonly PropertyDescriptor hpg;
    public readonly PropertyDescriptor hph;
    public readonly PropertyDescriptor hpi;
    public readonly PropertyDescriptor hpj;
    public readonly PropertyDescriptor hpk;
    public readonly PropertyDescriptor hpl;
    public readonly PropertyDescriptor hpm;
    public readonly PropertyDescriptor hpn;
    public readonly PropertyDescriptor hpo;
    public readonly PropertyDescriptor hpp;
    public readonly PropertyDescriptor hpq;
    public readonly PropertyDescriptor hpr;
    public readonly PropertyDescriptor hps;
    public readonly PropertyDescriptor hpt;
    public readonly PropertyDescriptor hpu;
    public readonly PropertyDescriptor hpv;
    public readonly PropertyDescriptor hpw;
    public readonly PropertyDescriptor hpx;
    public readonly PropertyDescriptor hpy;
    public readonly PropertyDescriptor hpz;
    public readonly PropertyDescriptor hqa;
    public readonly PropertyDescriptor hqb;
    public readonly PropertyDescriptor hqc;
    public readonly PropertyDescriptor hqd;
    public readonly PropertyDescriptor hqe;
    public readonly PropertyDescriptor hqf;
    public readonly PropertyDescriptor hqg;
    public readonly PropertyDescriptor hqh;
    public readonly PropertyDescriptor hqi;
    public readonly PropertyDescriptor hqj;
    public readonly PropertyDescriptor hqk;
    public readonly PropertyDescriptor hql;
    public readonly PropertyDescriptor hqm;
    public readonly PropertyDescriptor hqn;
    public readonly PropertyDescriptor hqo;
    public readonly PropertyDescriptor hqp;
    public readonly PropertyDescriptor hqq;
    public readonly PropertyDescriptor hqr;
    public readonly PropertyDescriptor hqs;
    public readonly PropertyDescriptor hqt;
    public readonly PropertyDescriptor hqu;
    public readonly PropertyDescriptor hqv;
    public readonly PropertyDescriptor hqw;
    public readonly PropertyDescriptor hqx;
    public readonly PropertyDescriptor hqy;
    public readonly PropertyDescriptor hqz;
    public readonly PropertyDescriptor hra;
    public readonly PropertyDescriptor hrb;
    public readonly PropertyDescriptor hrc;
    public readonly PropertyDescriptor hrd;
    public readonly PropertyDescriptor hre;
    public readonly PropertyDescriptor hrf;
    public readonly PropertyDescriptor hrg;
    public readonly PropertyDescriptor hrh;
    public readonly PropertyDescriptor hri;
    public readonly PropertyDescriptor hrj;
    public readonly PropertyDescriptor hrk;
    public readonly PropertyDescriptor hrl;
    public readonly PropertyDescriptor hrm;
    public readonly PropertyDescriptor hrn;
    public readonly PropertyDescriptor hro;
    public readonly PropertyDescriptor hrp;
    public readonly PropertyDescriptor hrq;
    public readonly PropertyDescriptor hrr;
    public readonly PropertyDescriptor hrs;
    public readonly PropertyDescriptor hrt;
    public readonly PropertyDescriptor hru;
    public readonly PropertyDescriptor hrv;
    public readonly PropertyDescriptor hrw;
    public readonly PropertyDescriptor hrx;
    public readonly PropertyDescriptor hry;
    public readonly PropertyDescriptor hrz;
    public readonly PropertyDescriptor hsa;
    public readonly PropertyDescriptor hsb;
    public readonly PropertyDescriptor hsc;
    public readonly PropertyDescriptor hsd;
    public readonly PropertyDescriptor hse;
    public readonly PropertyDescriptor hsf;
    public readonly PropertyDescriptor hsg;
    public readonly PropertyDescriptor hsh;
    public readonly PropertyDescriptor hsi;
    public readonly PropertyDescriptor hsj;
    public readonly PropertyDescriptor hsk;
    public readonly PropertyDescriptor hsl;
    public readonly PropertyDescriptor hsm;
    public readonly PropertyDescriptor hsn;
    public readonly PropertyDescriptor hso;
    public readonly PropertyDescriptor hsp;
    public readonly PropertyDescriptor hsq;
    public readonly PropertyDescriptor hsr;
    public readonly PropertyDescriptor hss;
    public readonly PropertyDescriptor hst;
    public readonly PropertyDescriptor hsu;
    public readonly PropertyDescriptor hsv;
    public readonly PropertyDescriptor hsw;
    public readonly PropertyDescriptor hsx;
    public readonly PropertyDescriptor hsy;
    public readonly PropertyDescriptor hsz;
    public readonly PropertyDescriptor hta;
    public readonly PropertyDescriptor htb;
    public readonly PropertyDescriptor htc;
    public readonly PropertyDescriptor htd;
    public readonly PropertyDescriptor hte;
    public readonly PropertyDescriptor htf;
    public readonly PropertyDescriptor htg;
    public readonly PropertyDescriptor hth;
    public readonly PropertyDescriptor hti;
    public readonly PropertyDescriptor htj;
    public readonly PropertyDescriptor htk;
    public readonly PropertyDescriptor htl;
    public readonly PropertyDescriptor htm;
    public readonly PropertyDescriptor htn;
    public readonly PropertyDescriptor hto;
    public readonly PropertyDescriptor htp;
    public readonly PropertyDescriptor htq;
    public readonly PropertyDescriptor htr;
    public readonly PropertyDescriptor hts;
    public readonly PropertyDescriptor htt;
    public readonly PropertyDescriptor htu;
    public readonly PropertyDescriptor htv;
    public readonly PropertyDescriptor htw;
    public readonly PropertyDescriptor htx;
    public readonly PropertyDescriptor hty;
    public readonly PropertyDescriptor htz;
    /// <summary>
    /// Declaration order has no effect on GetSortedFields, because the collected fields are
    /// re-sorted by akdp() before being cached.
    /// </summary>
    public readonly PropertyDescriptor hua;
    /// <summary>
    /// Assigns the readonly descriptors, which only a constructor can do. A field left unassigned
    /// here would be yielded as null by EnumerateFields, and the sort would then fail when it calls
    /// akdp() on it.
    /// </summary>
    public DescriptorRegistry()
    {
        // The order of these assignments does not affect anything else. Enumeration order comes
        // from reflection, and the cached order comes from akdp(), so reordering these lines
        // changes neither result.
        hst = new PropertyDescriptor(1696585487, 8);
        hqa = new PropertyDescriptor(1551976540, 8);
        hno = new PropertyDescriptor(-1176086532, 9);
        hnk = new PropertyDescriptor(-616477280, 9);
        hty = new PropertyDescriptor(1991917232, 8);
        hss = new PropertyDescriptor(-1241813239, 8);
        hqg = new PropertyDescriptor(1821690749, 8);
        htd = new PropertyDescriptor(371436559, 8);
        hoz = new PropertyDescriptor(2006492226, 8);
        hlu = new PropertyDescriptor(426976962, 8);
        how = new PropertyDescriptor(-1179863829, 8);
        hod = new PropertyDescriptor(453026766, 8);
        htc = new PropertyDescriptor(311970603, 8);
        hol = new PropertyDescriptor(-1842414910, 10);
        htq = new PropertyDescriptor(-2075347700, 10);
        hmm = new PropertyDescriptor(-130993711, 8);
        hot = new PropertyDescriptor(1842344977, 8);
        hms = new PropertyDescriptor(1944471660, 8);
        hsa = new PropertyDescriptor(112908546, 11);
        hpj = new PropertyDescriptor(128482409, 8);
        hok = new PropertyDescriptor(-229905794, 8);
        hsr = new PropertyDescriptor(-923266617, 4);
        hrm = new PropertyDescriptor(352453979, 8);
        hsj = new PropertyDescriptor(-1682591024, 1);
        hpk = new PropertyDescriptor(1420207579, 8);
        hnv = new PropertyDescriptor(1282003339, 4);
        hpv = new PropertyDescriptor(987765003, 8);
        hra = new PropertyDescriptor(-1278943266, 8);
        hrl = new PropertyDescriptor(-1159084635, 4);
        hoi = new PropertyDescriptor(-1494813047, 8);
        hsm = new PropertyDescriptor(962648926, 8);
        hqy = new PropertyDescriptor(1948241609, 4);
        hqo = new PropertyDescriptor(512168232, 8);
        htj = new PropertyDescriptor(-1469180724, 8);
        hnj = new PropertyDescriptor(-446806496, 8);
        hrj = new PropertyDescriptor(1250491014, 4);
        htx = new PropertyDescriptor(-828010167, 8);
        hri = new PropertyDescriptor(-2070319515, 8);
        hml = new PropertyDescriptor(42325826, 4);
        hsg = new PropertyDescriptor(-970150520, 4);
        hqs = new PropertyDescriptor(820533233, 8);
        hqb = new PropertyDescriptor(1765984538, 8);
        hof = new PropertyDescriptor(628060879, 4);
        hpz = new PropertyDescriptor(-2101346590, 4);
        hou = new PropertyDescriptor(425099955, 10);
        hrq = new PropertyDescriptor(143468726, 8);
        hrx = new PropertyDescriptor(-1538323663, 8);
        hmt = new PropertyDescriptor(932649900, 8);
        hrf = new PropertyDescriptor(-1283740326, 4);
        htf = new PropertyDescriptor(1234173668, 8);
        hqi = new PropertyDescriptor(-942490947, 4);
        hnu = new PropertyDescriptor(-898447333, 10);
        hnq = new PropertyDescriptor(244835126, 8);
        hoe = new PropertyDescriptor(-112416828, 8);
        hqr = new PropertyDescriptor(-730320348, 4);
        hsc = new PropertyDescriptor(1463842021, 8);
        hsp = new PropertyDescriptor(-1611488599, 4);
        hsn = new PropertyDescriptor(-1206108169, 8);
        hmb = new PropertyDescriptor(-2132692317, 8);
        hmh = new PropertyDescriptor(1928180804, 8);
        hnf = new PropertyDescriptor(-1437737574, 8);
        hoy = new PropertyDescriptor(-1139125273, 8);
        hnt = new PropertyDescriptor(378125491, 4);
        hro = new PropertyDescriptor(-241070115, 8);
        hqk = new PropertyDescriptor(-900767771, 8);
        hnh = new PropertyDescriptor(1286489218, 10);
        hsl = new PropertyDescriptor(-2086145564, 8);
        hrp = new PropertyDescriptor(1260015071, 8);
        hnd = new PropertyDescriptor(86115691, 8);
        htn = new PropertyDescriptor(1423196562, 8);
        hmp = new PropertyDescriptor(1689796958, 8);
        hqm = new PropertyDescriptor(1406109421, 8);
        hmi = new PropertyDescriptor(263816498, 4);
        hng = new PropertyDescriptor(1818396568, 11);
        htk = new PropertyDescriptor(1656113785, 8);
        hsq = new PropertyDescriptor(1124351670, 8);
        hnb = new PropertyDescriptor(-1620866691, 8);
        hpd = new PropertyDescriptor(-2094633165, 8);
        hqt = new PropertyDescriptor(1386844107, 4);
        hrz = new PropertyDescriptor(89572353, 10);
        hpw = new PropertyDescriptor(-188670544, 4);
        hpu = new PropertyDescriptor(2141180088, 8);
        hoh = new PropertyDescriptor(-628723833, 8);
        hni = new PropertyDescriptor(1423008827, 8);
        hsu = new PropertyDescriptor(656085459, 8);
        hqx = new PropertyDescriptor(257498393, 8);
        hos = new PropertyDescriptor(-1361165900, 8);
        htz = new PropertyDescriptor(-1039760947, 8);
        hry = new PropertyDescriptor(-92353899, 8);
        hua = new PropertyDescriptor(-616654828, 4);
        hna = new PropertyDescriptor(70698507, 8);
        hsb = new PropertyDescriptor(1644415199, 4);
        hrw = new PropertyDescriptor(-1842018946, 10);
        hmg = new PropertyDescriptor(-681659068, 8);
        hrk = new PropertyDescriptor(-435943659, 8);
        hqj = new PropertyDescriptor(1034195271, 8);
        hqe = new PropertyDescriptor(554868920, 8);
        hrt = new PropertyDescriptor(1546883610, 8);
        hob = new PropertyDescriptor(1874316339, 8);
        hrc = new PropertyDescriptor(-1045655260, 8);
        hmq = new PropertyDescriptor(-120031457, 8);
        hrd = new PropertyDescriptor(-1110779909, 8);
        hoa = new PropertyDescriptor(1780029565, 9);
        hom = new PropertyDescriptor(788778179, 8);
        hts = new PropertyDescriptor(-1184037746, 2);
        hpf = new PropertyDescriptor(-748709457, 9);
        hql = new PropertyDescriptor(877681690, 8);
        htm = new PropertyDescriptor(682313551, 8);
        hrn = new PropertyDescriptor(-60130888, 4);
        hps = new PropertyDescriptor(1426788926, 8);
        hpt = new PropertyDescriptor(1762928387, 8);
        hoq = new PropertyDescriptor(-583876345, 8);
        hqu = new PropertyDescriptor(248039147, 8);
        hte = new PropertyDescriptor(-1665342733, 8);
        hmy = new PropertyDescriptor(1050134298, 8);
        hre = new PropertyDescriptor(1318142618, 8);
        hmz = new PropertyDescriptor(344935309, 8);
        hqz = new PropertyDescriptor(846435264, 8);
        hrr = new PropertyDescriptor(-354995089, 8);
        hph = new PropertyDescriptor(-908698262, 10);
        hmd = new PropertyDescriptor(20933886, 8);
        hrg = new PropertyDescriptor(-312817737, 2);
        hsv = new PropertyDescriptor(1680985764, 8);
        htr = new PropertyDescriptor(-587823498, 2);
        hru = new PropertyDescriptor(1509683489, 4);
        hsd = new PropertyDescriptor(572313504, 8);
        hnx = new PropertyDescriptor(548047747, 8);
        hme = new PropertyDescriptor(568504611, 3);
        htp = new PropertyDescriptor(-1947033402, 8);
        hpo = new PropertyDescriptor(985916921, 8);
        hnz = new PropertyDescriptor(-489035289, 8);
        hrs = new PropertyDescriptor(1521608322, 8);
        hnl = new PropertyDescriptor(-1311859461, 8);
        hnr = new PropertyDescriptor(-1155404340, 4);
        hog = new PropertyDescriptor(-690509695, 4);
        hmr = new PropertyDescriptor(-1755187182, 8);
        hmj = new PropertyDescriptor(-1892623544, 4);
        hpl = new PropertyDescriptor(1532311543, 8);
        hta = new PropertyDescriptor(-1745967633, 10);
        hpy = new PropertyDescriptor(-1314704310, 8);
        hlv = new PropertyDescriptor(1082257675, 8);
        hlx = new PropertyDescriptor(1229070119, 8);
        hpp = new PropertyDescriptor(-1755961394, 10);
        hne = new PropertyDescriptor(710842722, 8);
        hmc = new PropertyDescriptor(-733959875, 4);
        hqh = new PropertyDescriptor(-256747429, 8);
        htu = new PropertyDescriptor(69736458, 8);
        hrv = new PropertyDescriptor(-1690957089, 4);
        hny = new PropertyDescriptor(1083172908, 8);
        hpa = new PropertyDescriptor(988041493, 8);
        hnm = new PropertyDescriptor(539557191, 8);
        hsw = new PropertyDescriptor(-1617123225, 10);
        htw = new PropertyDescriptor(1673376946, 7);
        hqq = new PropertyDescriptor(595998228, 2);
        hor = new PropertyDescriptor(1691531740, 8);
        hon = new PropertyDescriptor(516516001, 8);
        hmu = new PropertyDescriptor(1560045926, 8);
        hqn = new PropertyDescriptor(-2108164642, 2);
        hlz = new PropertyDescriptor(380926199, 9);
        hto = new PropertyDescriptor(381135923, 8);
        hmv = new PropertyDescriptor(789206606, 8);
        hqw = new PropertyDescriptor(1245475418, 4);
        hop = new PropertyDescriptor(-1664269486, 4);
        hti = new PropertyDescriptor(1260340250, 8);
        hqv = new PropertyDescriptor(-335285298, 8);
        hpr = new PropertyDescriptor(-245930597, 0);
        hly = new PropertyDescriptor(875887747, 8);
        hsh = new PropertyDescriptor(-228606989, 8);
        hso = new PropertyDescriptor(394152325, 2);
        hsf = new PropertyDescriptor(-1111929603, 10);
        hsk = new PropertyDescriptor(1869351055, 8);
        hqf = new PropertyDescriptor(-955186798, 8);
        htv = new PropertyDescriptor(1013722493, 8);
        hmn = new PropertyDescriptor(242751212, 8);
        hns = new PropertyDescriptor(1631897128, 5);
        hoc = new PropertyDescriptor(1012972970, 8);
        hsz = new PropertyDescriptor(315511121, 8);
        hrb = new PropertyDescriptor(-1995838944, 8);
        hqp = new PropertyDescriptor(-1756597095, 8);
        hsy = new PropertyDescriptor(15993007, 8);
        hqc = new PropertyDescriptor(1772226113, 8);
        hnw = new PropertyDescriptor(-2118657694, 8);
        htg = new PropertyDescriptor(642871268, 8);
        hrh = new PropertyDescriptor(-1121124369, 8);
        hpc = new PropertyDescriptor(977709847, 8);
        hqd = new PropertyDescriptor(-877843391, 8);
        hma = new PropertyDescriptor(68702236, 8);
        hsx = new PropertyDescriptor(1033585977, 8);
        hov = new PropertyDescriptor(-251048077, 8);
        htb = new PropertyDescriptor(492782691, 4);
        hmx = new PropertyDescriptor(-1847660913, 8);
        hpg = new PropertyDescriptor(-574833367, 8);
        hth = new PropertyDescriptor(-2056180491, 8);
        hnn = new PropertyDescriptor(1073219579, 9);
        hoo = new PropertyDescriptor(-138927993, 4);
        hnp = new PropertyDescriptor(-1459261993, 8);
        hpn = new PropertyDescriptor(-479682369, 10);
        hpb = new PropertyDescriptor(-1656863060, 8);
        hpe = new PropertyDescriptor(-1405597392, 4);
        htl = new PropertyDescriptor(-1097411824, 8);
        hmw = new PropertyDescriptor(-2143372047, 8);
        hsi = new PropertyDescriptor(-2043820370, 8);
        hse = new PropertyDescriptor(1956213971, 0);
        htt = new PropertyDescriptor(1711150723, 10);
        hpm = new PropertyDescriptor(-877166073, 8);
        hmf = new PropertyDescriptor(-109721985, 8);
        hoj = new PropertyDescriptor(1227408243, 8);
        hnc = new PropertyDescriptor(739331614, 4);
        hpi = new PropertyDescriptor(884916166, 8);
        hox = new PropertyDescriptor(1008918831, 8);
        hmo = new PropertyDescriptor(-427232722, 8);
        hpx = new PropertyDescriptor(-1746129359, 8);
        hpq = new PropertyDescriptor(-231060414, 8);
    }

    /// <summary>
    /// A lazy iterator: the reflection call runs only when enumeration starts, and each field's
    /// value is read at the moment it is yielded, so the current contents are reported. GetFields
    /// here returns only the public instance fields declared on DescriptorRegistry itself.
    /// Reflection does not promise any particular field order, so callers that need a stable order
    /// should use GetSortedFields instead.
    /// </summary>
    public IEnumerable<PropertyDescriptor> EnumerateFields()
    {
        global::System.Type myType = typeof(DescriptorRegistry);

        foreach (var packageContext in myType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
        {
            // The cast throws an InvalidCastException if a public instance field of another type
            // is ever declared on this class. A field holding null is yielded as null without
            // error.
            yield return (PropertyDescriptor)packageContext.GetValue(this);
        }
    }

    /// <summary>
    /// Plain accessor pair for isSorted. GetSortedFields neither reads nor updates this flag, so
    /// the flag by itself says nothing about whether sortedFields has been built.
    /// </summary>
    public bool GetSortedFlag() => this.isSorted;

    public void SetSortedFlag(bool value) => this.isSorted = value;

    /// <summary>
    /// Returns the shared cached array, so every caller after the first build gets the same
    /// instance. Any element one caller replaces in it is seen by all the others.
    /// </summary>
    public PropertyDescriptor[] GetSortedFields()
    {
        // Fast path: once the cache exists, callers return it without taking the lock.
        if (this.sortedFields == null)
        {
            // Locks on the registry instance itself, so any other code that locks the same object
            // contends with the first build.
            lock (this)
            {
                // Checked again inside the lock because another thread may have finished building
                // the array while this one waited. Without this check, the list would be rebuilt
                // and the cached array replaced by a second copy.
                if (this.sortedFields == null)
                {
                    // A capacity of 256 is above the 213 public descriptor fields declared in this
                    // class, so the list does not have to grow while it is filled.
                    List<PropertyDescriptor> returnValue = new List<PropertyDescriptor>(256);

                    foreach (PropertyDescriptor value2 in this.EnumerateFields())
                    {
                        returnValue.Add(value2);
                    }

                    // Sorts in ascending order: if a.akdp() is smaller than b.akdp(), CompareTo
                    // returns a negative number and a is placed first. List.Sort is not stable, so
                    // descriptors with equal akdp() values may end up in any relative order.
                    returnValue.Sort((a, b) => a.akdp().CompareTo(b.akdp()));
                    // The field is assigned only once sorting has finished, and from then on every
                    // call returns this same array.
                    this.sortedFields = returnValue.ToArray();
                }
            }
        }

        return this.sortedFields;
    }
}
