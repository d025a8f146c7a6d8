/*
 * Builds a lookup table from an integer id to a gq entry. Each key comes from calling aen() on a
 * member of the q argument, and the value pairs that same member with a gs created from one of
 * this class's methods. The gs instances live in static fields of gp and are created only while a
 * field is still null, so later builds reuse them while each call still gets a new Dictionary and
 * new gq objects. All 205 entries are added in one straight pass with no branches or catches, so
 * the caller gets either the full table or an exception.
 */
using System.Collections.Generic;

internal sealed partial class d
{
    /// <summary>
    /// Private and static, it reads no instance state; apart from its locals, the only state it
    /// touches is the gp fields it fills in. The one precondition is enforced only by failing:
    /// every aen() result must be distinct. Dictionary.Add throws ArgumentException on a repeated
    /// key, which stops the build at that line and discards the partly filled table.
    /// </summary>
    private static Dictionary<int, gq> avo(q types)
    {
        // The starting capacity of 256 covers the 205 Add calls below, so the dictionary never has
        // to resize and rehash while it is filled. At least 51 more entries could be appended
        // before growth starts, and going past that still works, only with a resize.
        Dictionary<int, gq> table = new Dictionary<int, gq>(256);
        // Each line evaluates in a fixed order: the key from aen(), then the gp field check, then
        // the gq constructor, then Add. When gp.bkw is null, a gs is built from ayd and stored,
        // and the assignment's value is what gq receives. Because that store happens before Add
        // runs, the field stays set even if Add then throws on a duplicate key.
        table.Add(types.jl.aen(), new gq(types.jl, gp.bkw ?? (gp.bkw = new gs(ayd))));
        // The gp field and the method are paired on each line. A gs is only built when the field
        // is null, so a line that reused a field already filled by another line would receive that
        // other line's gs rather than one built from its own method. A new entry therefore needs a
        // field of its own.
        table.Add(types.kk.aen(), new gq(types.kk, gp.beu ?? (gp.beu = new gs(bcg))));
        table.Add(types.qq.aen(), new gq(types.qq, gp.blg ?? (gp.blg = new gs(awv))));
        table.Add(types.jc.aen(), new gq(types.jc, gp.bfr ?? (gp.bfr = new gs(ayp))));
        table.Add(types.ii.aen(), new gq(types.ii, gp.bih ?? (gp.bih = new gs(azv))));
        table.Add(types.jo.aen(), new gq(types.jo, gp.beg ?? (gp.beg = new gs(awh))));
        table.Add(types.oi.aen(), new gq(types.oi, gp.blt ?? (gp.blt = new gs(ayn))));
        table.Add(types.ol.aen(), new gq(types.ol, gp.bkm ?? (gp.bkm = new gs(azs))));
        table.Add(types.na.aen(), new gq(types.na, gp.bhi ?? (gp.bhi = new gs(bde))));
        table.Add(types.qt.aen(), new gq(types.qt, gp.blo ?? (gp.blo = new gs(bbv))));
        table.Add(types.io.aen(), new gq(types.io, gp.bhf ?? (gp.bhf = new gs(awi))));
        table.Add(types.ju.aen(), new gq(types.ju, gp.bgr ?? (gp.bgr = new gs(bas))));
        table.Add(types.lj.aen(), new gq(types.lj, gp.bjy ?? (gp.bjy = new gs(bdb))));
        table.Add(types.oa.aen(), new gq(types.oa, gp.bfg ?? (gp.bfg = new gs(bar))));
        table.Add(types.nr.aen(), new gq(types.nr, gp.biq ?? (gp.biq = new gs(azg))));
        table.Add(types.pd.aen(), new gq(types.pd, gp.bjn ?? (gp.bjn = new gs(bbg))));
        table.Add(types.jm.aen(), new gq(types.jm, gp.bfd ?? (gp.bfd = new gs(bck))));
        table.Add(types.mi.aen(), new gq(types.mi, gp.bio ?? (gp.bio = new gs(azu))));
        table.Add(types.ly.aen(), new gq(types.ly, gp.bkg ?? (gp.bkg = new gs(bak))));
        table.Add(types.qc.aen(), new gq(types.qc, gp.bgb ?? (gp.bgb = new gs(avm))));
        table.Add(types.iy.aen(), new gq(types.iy, gp.biw ?? (gp.biw = new gs(bbd))));
        table.Add(types.kq.aen(), new gq(types.kq, gp.bjs ?? (gp.bjs = new gs(awd))));
        table.Add(types.pu.aen(), new gq(types.pu, gp.beq ?? (gp.beq = new gs(bap))));
        table.Add(types.mu.aen(), new gq(types.mu, gp.bfw ?? (gp.bfw = new gs(bcb))));
        table.Add(types.jp.aen(), new gq(types.jp, gp.beh ?? (gp.beh = new gs(axk))));
        table.Add(types.nl.aen(), new gq(types.nl, gp.bip ?? (gp.bip = new gs(bcz))));
        table.Add(types.qb.aen(), new gq(types.qb, gp.bgj ?? (gp.bgj = new gs(bcj))));
        table.Add(types.oq.aen(), new gq(types.oq, gp.bli ?? (gp.bli = new gs(axi))));
        table.Add(types.me.aen(), new gq(types.me, gp.ber ?? (gp.ber = new gs(axs))));
        table.Add(types.kv.aen(), new gq(types.kv, gp.bjq ?? (gp.bjq = new gs(ayy))));
        table.Add(types.pm.aen(), new gq(types.pm, gp.bja ?? (gp.bja = new gs(bbt))));
        table.Add(types.pr.aen(), new gq(types.pr, gp.bll ?? (gp.bll = new gs(avq))));
        table.Add(types.lf.aen(), new gq(types.lf, gp.biz ?? (gp.biz = new gs(axb))));
        // The key and the stored entry come from the same member of types on this line. When
        // editing lines, check that both still match what is intended, because a lookup by this
        // key returns whatever the gq holds.
        table.Add(types.pc.aen(), new gq(types.pc, gp.blr ?? (gp.blr = new gs(axu))));
        // Moving lines around does not change what a lookup finds, because only the key decides
        // where an entry is filed. Order matters only for which line throws first when two keys
        // clash, and for which gp fields have already been filled by that point.
        table.Add(types.oc.aen(), new gq(types.oc, gp.bfq ?? (gp.bfq = new gs(bbb))));
        table.Add(types.lq.aen(), new gq(types.lq, gp.bki ?? (gp.bki = new gs(ays))));
        table.Add(types.jg.aen(), new gq(types.jg, gp.bjv ?? (gp.bjv = new gs(bco))));
        table.Add(types.pk.aen(), new gq(types.pk, gp.blp ?? (gp.blp = new gs(bcs))));
        table.Add(types.mp.aen(), new gq(types.mp, gp.bgd ?? (gp.bgd = new gs(ayj))));
        table.Add(types.kt.aen(), new gq(types.kt, gp.bjb ?? (gp.bjb = new gs(avn))));
        table.Add(types.ne.aen(), new gq(types.ne, gp.bgs ?? (gp.bgs = new gs(axj))));
        table.Add(types.nv.aen(), new gq(types.nv, gp.bhj ?? (gp.bhj = new gs(azz))));
        table.Add(types.ob.aen(), new gq(types.ob, gp.bfi ?? (gp.bfi = new gs(bcp))));
        table.Add(types.kw.aen(), new gq(types.kw, gp.bjd ?? (gp.bjd = new gs(bbq))));
        table.Add(types.oo.aen(), new gq(types.oo, gp.bin ?? (gp.bin = new gs(avu))));
        table.Add(types.iu.aen(), new gq(types.iu, gp.bhg ?? (gp.bhg = new gs(avv))));
        table.Add(types.pj.aen(), new gq(types.pj, gp.bgx ?? (gp.bgx = new gs(aws))));
        table.Add(types.nh.aen(), new gq(types.nh, gp.bfc ?? (gp.bfc = new gs(ayz))));
        table.Add(types.ld.aen(), new gq(types.ld, gp.bfj ?? (gp.bfj = new gs(awn))));
        table.Add(types.ov.aen(), new gq(types.ov, gp.blc ?? (gp.blc = new gs(bcl))));
        table.Add(types.nz.aen(), new gq(types.nz, gp.bea ?? (gp.bea = new gs(awo))));
        table.Add(types.pi.aen(), new gq(types.pi, gp.bjo ?? (gp.bjo = new gs(azo))));
        table.Add(types.kd.aen(), new gq(types.kd, gp.bib ?? (gp.bib = new gs(axz))));
        table.Add(types.jk.aen(), new gq(types.jk, gp.bir ?? (gp.bir = new gs(axx))));
        table.Add(types.lo.aen(), new gq(types.lo, gp.blk ?? (gp.blk = new gs(awx))));
        table.Add(types.oj.aen(), new gq(types.oj, gp.bgt ?? (gp.bgt = new gs(azr))));
        table.Add(types.qg.aen(), new gq(types.qg, gp.bfp ?? (gp.bfp = new gs(awb))));
        table.Add(types.pb.aen(), new gq(types.pb, gp.bhl ?? (gp.bhl = new gs(bci))));
        table.Add(types.nj.aen(), new gq(types.nj, gp.bij ?? (gp.bij = new gs(aya))));
        table.Add(types.od.aen(), new gq(types.od, gp.bdx ?? (gp.bdx = new gs(bax))));
        table.Add(types.oe.aen(), new gq(types.oe, gp.bgo ?? (gp.bgo = new gs(bal))));
        table.Add(types.qs.aen(), new gq(types.qs, gp.bkp ?? (gp.bkp = new gs(azn))));
        table.Add(types.lm.aen(), new gq(types.lm, gp.blb ?? (gp.blb = new gs(bbk))));
        table.Add(types.qd.aen(), new gq(types.qd, gp.bka ?? (gp.bka = new gs(axg))));
        table.Add(types.ni.aen(), new gq(types.ni, gp.bei ?? (gp.bei = new gs(bbj))));
        table.Add(types.lx.aen(), new gq(types.lx, gp.bjl ?? (gp.bjl = new gs(azl))));
        table.Add(types.kx.aen(), new gq(types.kx, gp.bif ?? (gp.bif = new gs(axc))));
        table.Add(types.lr.aen(), new gq(types.lr, gp.bkl ?? (gp.bkl = new gs(avw))));
        table.Add(types.ot.aen(), new gq(types.ot, gp.bey ?? (gp.bey = new gs(bbs))));
        table.Add(types.py.aen(), new gq(types.py, gp.bgg ?? (gp.bgg = new gs(bdh))));
        table.Add(types.jj.aen(), new gq(types.jj, gp.bgh ?? (gp.bgh = new gs(awk))));
        table.Add(types.op.aen(), new gq(types.op, gp.bld ?? (gp.bld = new gs(bbh))));
        table.Add(types.jy.aen(), new gq(types.jy, gp.bkk ?? (gp.bkk = new gs(awp))));
        table.Add(types.qu.aen(), new gq(types.qu, gp.bjc ?? (gp.bjc = new gs(bab))));
        table.Add(types.nf.aen(), new gq(types.nf, gp.blm ?? (gp.blm = new gs(bcx))));
        table.Add(types.pg.aen(), new gq(types.pg, gp.bjg ?? (gp.bjg = new gs(avs))));
        table.Add(types.nk.aen(), new gq(types.nk, gp.bid ?? (gp.bid = new gs(ayi))));
        table.Add(types.lv.aen(), new gq(types.lv, gp.bjj ?? (gp.bjj = new gs(bdg))));
        table.Add(types.mo.aen(), new gq(types.mo, gp.bhz ?? (gp.bhz = new gs(avx))));
        table.Add(types.jr.aen(), new gq(types.jr, gp.ben ?? (gp.ben = new gs(bae))));
        table.Add(types.oz.aen(), new gq(types.oz, gp.bjx ?? (gp.bjx = new gs(bay))));
        table.Add(types.jt.aen(), new gq(types.jt, gp.bhu ?? (gp.bhu = new gs(bcn))));
        table.Add(types.oy.aen(), new gq(types.oy, gp.bdy ?? (gp.bdy = new gs(bbu))));
        table.Add(types.ms.aen(), new gq(types.ms, gp.bhw ?? (gp.bhw = new gs(aww))));
        // The value stored here is under its own key and has its own gp handler field. Each id
        // maps to its own handler.
        table.Add(types.mc.aen(), new gq(types.mc, gp.blq ?? (gp.blq = new gs(bao))));
        // A caller asking for an id that no line here produces gets KeyNotFoundException from the
        // Dictionary indexer, or false from TryGetValue. Deleting a line therefore turns that id
        // into a missing key, not a null value.
        table.Add(types.kj.aen(), new gq(types.kj, gp.bje ?? (gp.bje = new gs(bdf))));
        table.Add(types.of.aen(), new gq(types.of, gp.bie ?? (gp.bie = new gs(awr))));
        table.Add(types.ku.aen(), new gq(types.ku, gp.bex ?? (gp.bex = new gs(azq))));
        table.Add(types.mh.aen(), new gq(types.mh, gp.bls ?? (gp.bls = new gs(bbw))));
        table.Add(types.jx.aen(), new gq(types.jx, gp.biu ?? (gp.biu = new gs(bbo))));
        table.Add(types.my.aen(), new gq(types.my, gp.bia ?? (gp.bia = new gs(baw))));
        table.Add(types.lp.aen(), new gq(types.lp, gp.bed ?? (gp.bed = new gs(axq))));
        table.Add(types.le.aen(), new gq(types.le, gp.bjz ?? (gp.bjz = new gs(bdd))));
        table.Add(types.km.aen(), new gq(types.km, gp.bgw ?? (gp.bgw = new gs(bba))));
        table.Add(types.pz.aen(), new gq(types.pz, gp.bke ?? (gp.bke = new gs(avt))));
        table.Add(types.nx.aen(), new gq(types.nx, gp.bgl ?? (gp.bgl = new gs(bav))));
        table.Add(types.iv.aen(), new gq(types.iv, gp.bef ?? (gp.bef = new gs(bcy))));
        table.Add(types.oh.aen(), new gq(types.oh, gp.bgk ?? (gp.bgk = new gs(axe))));
        table.Add(types.it.aen(), new gq(types.it, gp.bgi ?? (gp.bgi = new gs(bcf))));
        table.Add(types.mz.aen(), new gq(types.mz, gp.bfk ?? (gp.bfk = new gs(awa))));
        table.Add(types.qp.aen(), new gq(types.qp, gp.bfz ?? (gp.bfz = new gs(azc))));
        table.Add(types.np.aen(), new gq(types.np, gp.bek ?? (gp.bek = new gs(aze))));
        table.Add(types.ji.aen(), new gq(types.ji, gp.bhc ?? (gp.bhc = new gs(azx))));
        table.Add(types.kp.aen(), new gq(types.kp, gp.bkt ?? (gp.bkt = new gs(bam))));
        table.Add(types.nw.aen(), new gq(types.nw, gp.bes ?? (gp.bes = new gs(ayb))));
        table.Add(types.ix.aen(), new gq(types.ix, gp.beo ?? (gp.beo = new gs(ayg))));
        // Keys are int results of aen(), so the table can never hold a null key. The only way a
        // key can make Add fail is by repeating one already added earlier in this method.
        table.Add(types.nd.aen(), new gq(types.nd, gp.bhs ?? (gp.bhs = new gs(awj))));
        table.Add(types.iq.aen(), new gq(types.iq, gp.bew ?? (gp.bew = new gs(axd))));
        table.Add(types.jn.aen(), new gq(types.jn, gp.bko ?? (gp.bko = new gs(bbr))));
        table.Add(types.ou.aen(), new gq(types.ou, gp.bhn ?? (gp.bhn = new gs(ayu))));
        table.Add(types.qj.aen(), new gq(types.qj, gp.bkh ?? (gp.bkh = new gs(azf))));
        table.Add(types.lb.aen(), new gq(types.lb, gp.bev ?? (gp.bev = new gs(ayq))));
        table.Add(types.ll.aen(), new gq(types.ll, gp.bju ?? (gp.bju = new gs(azy))));
        table.Add(types.og.aen(), new gq(types.og, gp.bkd ?? (gp.bkd = new gs(azt))));
        table.Add(types.ps.aen(), new gq(types.ps, gp.bhp ?? (gp.bhp = new gs(bca))));
        table.Add(types.os.aen(), new gq(types.os, gp.bkx ?? (gp.bkx = new gs(bbm))));
        table.Add(types.ip.aen(), new gq(types.ip, gp.bla ?? (gp.bla = new gs(awg))));
        table.Add(types.jz.aen(), new gq(types.jz, gp.bhx ?? (gp.bhx = new gs(ayf))));
        table.Add(types.nt.aen(), new gq(types.nt, gp.bfm ?? (gp.bfm = new gs(baz))));
        table.Add(types.px.aen(), new gq(types.px, gp.bej ?? (gp.bej = new gs(axl))));
        table.Add(types.kb.aen(), new gq(types.kb, gp.bgy ?? (gp.bgy = new gs(bcu))));
        table.Add(types.ka.aen(), new gq(types.ka, gp.bku ?? (gp.bku = new gs(avy))));
        table.Add(types.mn.aen(), new gq(types.mn, gp.bhq ?? (gp.bhq = new gs(bbp))));
        table.Add(types.pa.aen(), new gq(types.pa, gp.bfa ?? (gp.bfa = new gs(axf))));
        table.Add(types.pp.aen(), new gq(types.pp, gp.bln ?? (gp.bln = new gs(bau))));
        table.Add(types.mq.aen(), new gq(types.mq, gp.bkj ?? (gp.bkj = new gs(axy))));
        table.Add(types.jh.aen(), new gq(types.jh, gp.bez ?? (gp.bez = new gs(bce))));
        table.Add(types.ox.aen(), new gq(types.ox, gp.blj ?? (gp.blj = new gs(bac))));
        table.Add(types.pw.aen(), new gq(types.pw, gp.bhk ?? (gp.bhk = new gs(azd))));
        table.Add(types.mv.aen(), new gq(types.mv, gp.bik ?? (gp.bik = new gs(bbx))));
        table.Add(types.lc.aen(), new gq(types.lc, gp.bff ?? (gp.bff = new gs(bcw))));
        table.Add(types.qh.aen(), new gq(types.qh, gp.bfb ?? (gp.bfb = new gs(bct))));
        table.Add(types.no.aen(), new gq(types.no, gp.bfs ?? (gp.bfs = new gs(baf))));
        table.Add(types.nu.aen(), new gq(types.nu, gp.bjp ?? (gp.bjp = new gs(ayv))));
        table.Add(types.ml.aen(), new gq(types.ml, gp.bjr ?? (gp.bjr = new gs(awy))));
        table.Add(types.ko.aen(), new gq(types.ko, gp.bga ?? (gp.bga = new gs(axv))));
        // Code that enumerates the returned table should not rely on the order of these lines,
        // since Dictionary does not guarantee an enumeration order.
        table.Add(types.nq.aen(), new gq(types.nq, gp.bgf ?? (gp.bgf = new gs(awf))));
        table.Add(types.kz.aen(), new gq(types.kz, gp.beb ?? (gp.beb = new gs(awm))));
        table.Add(types.pt.aen(), new gq(types.pt, gp.bjk ?? (gp.bjk = new gs(axw))));
        table.Add(types.ks.aen(), new gq(types.ks, gp.biy ?? (gp.biy = new gs(awz))));
        table.Add(types.pe.aen(), new gq(types.pe, gp.bkf ?? (gp.bkf = new gs(bcv))));
        table.Add(types.lk.aen(), new gq(types.lk, gp.bdz ?? (gp.bdz = new gs(aza))));
        table.Add(types.mf.aen(), new gq(types.mf, gp.bkv ?? (gp.bkv = new gs(azj))));
        table.Add(types.im.aen(), new gq(types.im, gp.bkn ?? (gp.bkn = new gs(azk))));
        table.Add(types.kh.aen(), new gq(types.kh, gp.bgn ?? (gp.bgn = new gs(awu))));
        table.Add(types.qo.aen(), new gq(types.qo, gp.bil ?? (gp.bil = new gs(azw))));
        table.Add(types.mr.aen(), new gq(types.mr, gp.bem ?? (gp.bem = new gs(avr))));
        table.Add(types.jv.aen(), new gq(types.jv, gp.bgz ?? (gp.bgz = new gs(aye))));
        table.Add(types.qm.aen(), new gq(types.qm, gp.bgq ?? (gp.bgq = new gs(azb))));
        table.Add(types.ny.aen(), new gq(types.ny, gp.bet ?? (gp.bet = new gs(axh))));
        table.Add(types.nb.aen(), new gq(types.nb, gp.bgp ?? (gp.bgp = new gs(bcd))));
        table.Add(types.mg.aen(), new gq(types.mg, gp.bim ?? (gp.bim = new gs(bdi))));
        table.Add(types.js.aen(), new gq(types.js, gp.bks ?? (gp.bks = new gs(ayk))));
        table.Add(types.jb.aen(), new gq(types.jb, gp.bel ?? (gp.bel = new gs(avz))));
        table.Add(types.kg.aen(), new gq(types.kg, gp.bhb ?? (gp.bhb = new gs(azh))));
        table.Add(types.kr.aen(), new gq(types.kr, gp.bkz ?? (gp.bkz = new gs(azi))));
        table.Add(types.ok.aen(), new gq(types.ok, gp.bfv ?? (gp.bfv = new gs(avp))));
        table.Add(types.kf.aen(), new gq(types.kf, gp.bfu ?? (gp.bfu = new gs(bcr))));
        table.Add(types.kl.aen(), new gq(types.kl, gp.big ?? (gp.big = new gs(bad))));
        table.Add(types.kc.aen(), new gq(types.kc, gp.bhm ?? (gp.bhm = new gs(bch))));
        table.Add(types.qf.aen(), new gq(types.qf, gp.bho ?? (gp.bho = new gs(avo))));
        table.Add(types.mx.aen(), new gq(types.mx, gp.bix ?? (gp.bix = new gs(bah))));
        table.Add(types.po.aen(), new gq(types.po, gp.bkq ?? (gp.bkq = new gs(bbl))));
        table.Add(types.mb.aen(), new gq(types.mb, gp.bft ?? (gp.bft = new gs(baq))));
        table.Add(types.ns.aen(), new gq(types.ns, gp.ble ?? (gp.ble = new gs(ayx))));
        table.Add(types.jd.aen(), new gq(types.jd, gp.bha ?? (gp.bha = new gs(awe))));
        // Worked example: on the first call gp.bfo is null, so a gs is made from baa, stored, and
        // handed to the gq for types.jf. On a second call gp.bfo is already set, so the ?? returns
        // it without wrapping baa again, and the new gq receives that same stored gs.
        table.Add(types.jf.aen(), new gq(types.jf, gp.bfo ?? (gp.bfo = new gs(baa))));
        table.Add(types.pl.aen(), new gq(types.pl, gp.bjm ?? (gp.bjm = new gs(ayr))));
        table.Add(types.ng.aen(), new gq(types.ng, gp.bji ?? (gp.bji = new gs(ayh))));
        table.Add(types.qr.aen(), new gq(types.qr, gp.blh ?? (gp.blh = new gs(bbc))));
        table.Add(types.ik.aen(), new gq(types.ik, gp.bge ?? (gp.bge = new gs(axo))));
        table.Add(types.om.aen(), new gq(types.om, gp.bkb ?? (gp.bkb = new gs(awc))));
        table.Add(types.qk.aen(), new gq(types.qk, gp.bhd ?? (gp.bhd = new gs(awt))));
        table.Add(types.ki.aen(), new gq(types.ki, gp.bis ?? (gp.bis = new gs(bai))));
        table.Add(types.iz.aen(), new gq(types.iz, gp.blf ?? (gp.blf = new gs(bbz))));
        table.Add(types.ky.aen(), new gq(types.ky, gp.biv ?? (gp.biv = new gs(ayl))));
        table.Add(types.pf.aen(), new gq(types.pf, gp.bfx ?? (gp.bfx = new gs(bcc))));
        table.Add(types.pq.aen(), new gq(types.pq, gp.bgm ?? (gp.bgm = new gs(bcm))));
        table.Add(types.ow.aen(), new gq(types.ow, gp.bfy ?? (gp.bfy = new gs(bbf))));
        table.Add(types.pv.aen(), new gq(types.pv, gp.bep ?? (gp.bep = new gs(ayo))));
        table.Add(types.qn.aen(), new gq(types.qn, gp.bfh ?? (gp.bfh = new gs(ayc))));
        table.Add(types.mm.aen(), new gq(types.mm, gp.bgu ?? (gp.bgu = new gs(awq))));
        table.Add(types.la.aen(), new gq(types.la, gp.bkr ?? (gp.bkr = new gs(azm))));
        table.Add(types.nc.aen(), new gq(types.nc, gp.bii ?? (gp.bii = new gs(bag))));
        table.Add(types.qa.aen(), new gq(types.qa, gp.bkc ?? (gp.bkc = new gs(axt))));
        table.Add(types.mk.aen(), new gq(types.mk, gp.bjw ?? (gp.bjw = new gs(bbi))));
        table.Add(types.lz.aen(), new gq(types.lz, gp.bht ?? (gp.bht = new gs(axr))));
        table.Add(types.lw.aen(), new gq(types.lw, gp.bjh ?? (gp.bjh = new gs(axp))));
        table.Add(types.qi.aen(), new gq(types.qi, gp.bhy ?? (gp.bhy = new gs(baj))));
        table.Add(types.iw.aen(), new gq(types.iw, gp.bfl ?? (gp.bfl = new gs(axm))));
        table.Add(types.jq.aen(), new gq(types.jq, gp.bhh ?? (gp.bhh = new gs(bda))));
        table.Add(types.kn.aen(), new gq(types.kn, gp.bfn ?? (gp.bfn = new gs(bdc))));
        table.Add(types.lt.aen(), new gq(types.lt, gp.bhe ?? (gp.bhe = new gs(bat))));
        table.Add(types.je.aen(), new gq(types.je, gp.bhr ?? (gp.bhr = new gs(bby))));
        table.Add(types.ir.aen(), new gq(types.ir, gp.bky ?? (gp.bky = new gs(axa))));
        table.Add(types.lu.aen(), new gq(types.lu, gp.bee ?? (gp.bee = new gs(axn))));
        table.Add(types.nn.aen(), new gq(types.nn, gp.bhv ?? (gp.bhv = new gs(bcq))));
        table.Add(types.mt.aen(), new gq(types.mt, gp.bfe ?? (gp.bfe = new gs(bbn))));
        table.Add(types.il.aen(), new gq(types.il, gp.bgc ?? (gp.bgc = new gs(awl))));
        table.Add(types.mj.aen(), new gq(types.mj, gp.bit ?? (gp.bit = new gs(bbe))));
        table.Add(types.ke.aen(), new gq(types.ke, gp.bjf ?? (gp.bjf = new gs(ayw))));
        table.Add(types.mw.aen(), new gq(types.mw, gp.bgv ?? (gp.bgv = new gs(ban))));
        table.Add(types.lh.aen(), new gq(types.lh, gp.bic ?? (gp.bic = new gs(aym))));
        table.Add(types.jw.aen(), new gq(types.jw, gp.bjt ?? (gp.bjt = new gs(ayt))));
        // This is the last Add of the 205. An entry appended after it would follow the same three
        // parts: a key from a types member's aen(), a gq over that same member, and a gp field not
        // used by any other line, holding a gs over the handler method.
        table.Add(types.nm.aen(), new gq(types.nm, gp.bec ?? (gp.bec = new gs(azp))));
        // No other code holds a reference to this dictionary, so the caller may add or remove
        // entries without affecting tables returned by other calls. The gs objects inside the gq
        // values are the exception: they are the same instances cached in gp.
        return table;
    }
}
