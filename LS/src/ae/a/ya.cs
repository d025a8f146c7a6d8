using a;
using a.j;
using ae;
using ae.P;
using ae.a;
using ae.a.O;
using ae.a.a.d;
using ae.a.a.f;
using ae.P.k;
using System;
using System.Collections.Generic;
using System.Reflection;
namespace ae.a
{
    internal sealed partial class ya
    {
        /// <summary>
        /// Builds the evaluation-stack values for a call from the incoming arguments, one per entry
        /// of this.rg.b. The arguments array must hold at least as many items as there are
        /// parameters, or the indexing below throws IndexOutOfRangeException.
        /// </summary>
        private H[] CCYCAfMgUscV(object[] arguments)
        {
            G[] parameters = this.rg.b;
            int count = parameters.Length;
            H[] values = new H[count];
            for (int index = 0; index < count; index++)
            {
                object argument = arguments[index];
                // The parameter type is resolved from the parameter's own field a. The resulting
                // type is used both for the check and for the conversion below.
                Type parameterType = this.hcBY7IMY2DoVtfq0VtjxkYs(parameters[index].a, false);
                Type actualType = null;
                Type elementType = la.gfxUIxLPZWdCh4KJH(parameterType);
                // When the element type matches oa.a or passes the oa check, the declared
                // parameter type is used as is. Otherwise the runtime type of the argument is
                // used, falling back to the declared type for null.
                if (elementType == oa.a || oa.lTSFT980ARm2n(elementType))
                {
                    actualType = parameterType;
                }
                else
                {
                    actualType = ((argument != null) ? argument.GetType() : parameterType);
                }
                // A null argument is never rejected here. The exception is raised only for a
                // non-null argument of a by-ref parameter whose runtime type matches neither the
                // parameter type nor its element type.
                if (argument != null && !parameterType.IsAssignableFrom(actualType) && parameterType.IsByRef && !parameterType.GetElementType().IsAssignableFrom(actualType))
                {
                    throw new ArgumentException(string.Format("Object of type {0} cannot be converted to type {1}.", actualType, parameterType));
                }
                // The chosen type, not always the declared one, decides how the argument is
                // converted onto the stack.
                values[index] = Z.mK0e2NzsDn8uXaCNejGHa(argument, actualType);
            }
            // When rg.g is false and the type resolved from rg.d is a value type, slot 0 is
            // wrapped in a da. This happens before the by-ref pass, so a slot 0 that is also
            // marked by-ref ends up wrapped twice. With zero parameters this indexing throws.
            if (!this.rg.g && this.hcBY7IMY2DoVtfq0VtjxkYs(this.rg.d, false).IsValueType)
            {
                values[0] = new da
                {
                    a = values[0]
                };
            }
            // This second pass runs only after every value is converted, so each wrap holds the
            // finished converted value.
            for (int index = 0; index < count; index++)
            {
                if (parameters[index].b)
                {
                    values[index] = new da
                    {
                        a = values[index]
                    };
                }
            }
            return values;
        }
        /// <summary>
        /// Always passes true, whatever the instruction holds.
        /// </summary>
        private void O5KJp6SFLnbV3oE55d(H instruction)
        {
            PaNZj2FQwEyWsVcragbZWyMrr(true);
        }
        /// <summary>
        /// Binary handler. The right operand is popped first because it was pushed last. Swapping
        /// the two pops would reverse the operands of a non-commutative operation.
        /// </summary>
        private void bwmSj3Qo5A0hy(H instruction)
        {
            H right = this.bHj7PT06YDS();
            H left = this.bHj7PT06YDS();
            this.if9JIwZX9XYthG1Z4itpNTFfoF(this.aIjpDxiK1MoB13yYxPZ(left, right, false));
        }
        /// <summary>
        /// Loads a static field. The instruction must be a Q whose field a holds the field token.
        /// GetValue(null) is valid only for static fields and throws TargetException for an
        /// instance field.
        /// </summary>
        private void Y7yK9wraXkUdWsiZ(H instruction)
        {
            int fieldToken = ((Q)instruction).a;
            FieldInfo fieldInfo = this.f7Nqxc0BvY6w6gKEPOAaG5rO(fieldToken);
            // The value is converted using the field's declared type, not the runtime type of the
            // value, so a null still gets a typed stack entry.
            this.if9JIwZX9XYthG1Z4itpNTFfoF(Z.mK0e2NzsDn8uXaCNejGHa(fieldInfo.GetValue(null), fieldInfo.FieldType));
        }
        private void fVE4jGlUMXRyBLDb4(H instruction)
        {
            this.TjGpTrDHgcy5();
        }
        /// <summary>
        /// Builds the table from instruction code to handler. Capacity 256 is reserved up front, so
        /// filling the table does not regrow it. The collection initializer calls Add, so two
        /// entries with the same code throw ArgumentException when the table is built. An unlisted
        /// code has no handler.
        /// </summary>
        private Dictionary<int, g> ycOXAGUBqwOlpYotvi03r()
        {
            return new Dictionary<int, g>(256)
            {
                {
                    E.Mb.a,
                    new g(E.Mb, new f(this.BF17lCvT5zMTq))
                },
                {
                    E.h.a,
                    new g(E.h, new f(this.WJT0066t9VjORJ1OI9hAzQuUPgmP57))
                },
                {
                    E.pm.a,
                    new g(E.pm, new f(this.LqoW3Bdy4OE))
                },
                {
                    E.sa.a,
                    new g(E.sa, new f(this.ubmakrWNiN9gZxdC2CUbooOWvo))
                },
                {
                    E.X.a,
                    new g(E.X, new f(this.ZnX6DiAgHYAB2oK5cQ))
                },
                {
                    E.pa.a,
                    new g(E.pa, new f(this.bC3urR8LgSmw))
                },
                {
                    E.O.a,
                    new g(E.O, new f(this.QiNWWbDHDM3UTjkxP))
                },
                {
                    E.fa.a,
                    new g(E.fa, new f(this.rYcGVGPpo3VouFElAY0irsqjzdat))
                },
                {
                    E.jc.a,
                    new g(E.jc, new f(this.ERgOTru7bgKKEW5H3E3sJp))
                },
                {
                    E.xc.a,
                    new g(E.xc, new f(this.HfNvLBkIHuFrjYb0abMa01Uzi4))
                },
                {
                    E.ma.a,
                    new g(E.ma, new f(this.DoCUjFXrsUFApuF3UJyRIDAYEu7QQb))
                },
                {
                    E.m.a,
                    new g(E.m, new f(this.L3XGxa4VO3YTvgCzeON9))
                },
                {
                    E.Ka.a,
                    new g(E.Ka, new f(this.UCigqpjqaOFjxjvlKJ3lMi))
                },
                {
                    E.xb.a,
                    new g(E.xb, new f(this.eRHCgeXhBASejeYUAf))
                },
                {
                    E.Tb.a,
                    new g(E.Tb, new f(this.hHUWSfqhR72xLSC))
                },
                {
                    E.Zc.a,
                    new g(E.Zc, new f(this.SK1B6LMLXgcTFAOU))
                },
                {
                    E.cc.a,
                    new g(E.cc, new f(this.XHV1nv3PtKf6YE9WQDEsdyn))
                },
                {
                    E.Xa.a,
                    new g(E.Xa, new f(this.Wlnggd6FjhXsHQSpwT0dMNlS))
                },
                {
                    E.cb.a,
                    new g(E.cb, new f(this.GgfCVZGTItqtTnCPrC9GciNaa))
                },
                {
                    E.Ea.a,
                    new g(E.Ea, new f(this.iNhCQgtpKaoYYtH5Yr4hpu))
                },
                {
                    E.yb.a,
                    new g(E.yb, new f(this.tC2lcmqE4JK9qR))
                },
                {
                    E.Xb.a,
                    new g(E.Xb, new f(this.hOHL0kiWAM0Xt))
                },
                {
                    E.hb.a,
                    new g(E.hb, new f(this.OD3fudioIqV9KoBDj))
                },
                {
                    E.Vc.a,
                    new g(E.Vc, new f(this.V8z4UHaemRhR1wm))
                },
                {
                    E.Fb.a,
                    new g(E.Fb, new f(this.SIE90jPvUvg8zbSxZ91IeXMPjeSJIS))
                },
                {
                    E.Bb.a,
                    new g(E.Bb, new f(this.xKaafLsMGuGnHMGgaAuJnTAOn))
                },
                {
                    E.kb.a,
                    new g(E.kb, new f(this.ZhTdYju5lyUFjJqz3a13ZIMBmD))
                },
                {
                    E.La.a,
                    new g(E.La, new f(this.kQkmH8iTEFNm2rj3HQWaXt6MCYgt))
                },
                {
                    E.e.a,
                    new g(E.e, new f(this.uoHwEMLBWroJId))
                },
                {
                    E.Oc.a,
                    new g(E.Oc, new f(this.lPKBGWeh3Np3lSAVKW8jvT6si))
                },
                {
                    E.ja.a,
                    new g(E.ja, new f(this.ZdelkMl5yTxprOvZKKeNwvHt39tDgW))
                },
                {
                    E.Va.a,
                    new g(E.Va, new f(this.dnIbjCaESxNmfqW))
                },
                {
                    E.ya.a,
                    new g(E.ya, new f(this.Kwip6OSPB87tmLzS6JKzhtZvW8c1ya))
                },
                {
                    E.nc.a,
                    new g(E.nc, new f(this.cBl6ehGk63Js0o3QOwSpPI))
                },
                {
                    E.ka.a,
                    new g(E.ka, new f(this.yXwc1kk7mygx))
                },
                {
                    E.Jc.a,
                    new g(E.Jc, new f(this.YVqUCVzzXow4C))
                },
                {
                    E.ta.a,
                    new g(E.ta, new f(this.W0aqFZ8CeMxCWlFTbtRNkUKesTv))
                },
                {
                    E.vb.a,
                    new g(E.vb, new f(this.LTQJ7z4sJAIQ57UU4aK))
                },
                {
                    E.Qc.a,
                    new g(E.Qc, new f(this.sBpDSezs01Wraf5fA3w))
                },
                {
                    E.ec.a,
                    new g(E.ec, new f(this.tsD3CfLQoaAwEve1Wf0Nsjr3A))
                },
                {
                    E.Yb.a,
                    new g(E.Yb, new f(this.uAZEfRz8zatDgteqEGkvWz8F8lO))
                },
                {
                    E.Uc.a,
                    new g(E.Uc, new f(this.fI6APkKsu7TS0))
                },
                {
                    E.la.a,
                    new g(E.la, new f(this.IIVTCcylm9T91RiX))
                },
                {
                    E.Fc.a,
                    new g(E.Fc, new f(this.fkEKZ0QgD6nrL))
                },
                {
                    E.ba.a,
                    new g(E.ba, new f(this.Uv19ugsiWRgWa0blgSnPywvc1CHiL2))
                },
                {
                    E.Ha.a,
                    new g(E.Ha, new f(this.kzgrFeRf06Ugi7oLDqbp9ZIp))
                },
                {
                    E.Y.a,
                    new g(E.Y, new f(this.R9dq35dbDtdiquCVDnCq8rFte))
                },
                {
                    E.F.a,
                    new g(E.F, new f(this.Vtc1LrABB1uwJqvxR5xq8oB))
                },
                {
                    E.Rc.a,
                    new g(E.Rc, new f(this.Zw3FdzLFsXQ7Xbcck1Glmdare8FhUe))
                },
                {
                    E.Kb.a,
                    new g(E.Kb, new f(this.vkEuTBJVf5lMzEH8Sd7b4))
                },
                {
                    E.Ua.a,
                    new g(E.Ua, new f(this.bwmSj3Qo5A0hy))
                },
                {
                    E.D.a,
                    new g(E.D, new f(this.Ko2c19dGw1OJIOT9zKyd4DsEztuVwT))
                },
                {
                    E.Ya.a,
                    new g(E.Ya, new f(this.pvil3WUlJBu9m0RAFRRB))
                },
                {
                    E.Rb.a,
                    new g(E.Rb, new f(this.s9GEGBoZgPbwdmez))
                },
                {
                    E.Aa.a,
                    new g(E.Aa, new f(this.tFFWCJY7E7Xnt99X2gAguWaTG))
                },
                {
                    E.Gb.a,
                    new g(E.Gb, new f(this.mZO4ztoZzfIwyDN))
                },
                {
                    E.Ib.a,
                    new g(E.Ib, new f(this.DVqL0hyaIOW4xwdbl0Cfe0xhZJSCz))
                },
                {
                    E.S.a,
                    new g(E.S, new f(this.q2qHdvTAHPYEsDX))
                },
                {
                    E.yc.a,
                    new g(E.yc, new f(this.aR7e4oye1I2ID8AuUbN80HzQ7WD85))
                },
                {
                    E.E.a,
                    new g(E.E, new f(this.Lc3Qaa6vpc4AC3cym))
                },
                {
                    E.Zb.a,
                    new g(E.Zb, new f(this.oAnd8JFXNUgIieMwpHRm))
                },
                {
                    E.pl.a,
                    new g(E.pl, new f(this.Brr7ZxjQeuCcErI))
                },
                {
                    E.bb.a,
                    new g(E.bb, new f(this.OPdP2wLkMQ2f3LuDCNs24VEOFug))
                },
                {
                    E.Ia.a,
                    new g(E.Ia, new f(this.rwzhkOs2wOb2M52zMdSsas))
                },
                {
                    E.qb.a,
                    new g(E.qb, new f(this.ZrSGqpchvDIrLVYkw))
                },
                {
                    E.Bc.a,
                    new g(E.Bc, new f(this.dwSGinmSVRMnSq))
                },
                {
                    E.Oa.a,
                    new g(E.Oa, new f(this.bpSnwEHIQn4h685ZTY3uBnP))
                },
                {
                    E.Pc.a,
                    new g(E.Pc, new f(this.BxNwL1vRBnddDsfAIr))
                },
                {
                    E.Wb.a,
                    new g(E.Wb, new f(this.NfL36rLD6j2mX))
                },
                {
                    E.Pb.a,
                    new g(E.Pb, new f(this.uLF3dAj73E8Wfplult232mAEJpt))
                },
                {
                    E.wb.a,
                    new g(E.wb, new f(this.IuV3d5aQWByGj5thNr2ZfTutUZLVqn))
                },
                {
                    E.q.a,
                    new g(E.q, new f(this.Vj8yFD3m8l2TCemRrXY))
                },
                {
                    E.za.a,
                    new g(E.za, new f(this.vK8tRos5E2jjIeTcF1Z))
                },
                {
                    E.Ob.a,
                    new g(E.Ob, new f(this.YfKTgt6MuxzZdzI4fYjYzN7JMq))
                },
                {
                    E.sb.a,
                    new g(E.sb, new f(this.CB1XA7zgyRwYmooVP))
                },
                {
                    E.H.a,
                    new g(E.H, new f(this.QkXngmAY8ZMs3rDh6))
                },
                {
                    E.U.a,
                    new g(E.U, new f(this.rUBazrqw98Nz5Dc4LwbDDaztSr))
                },
                {
                    E.Ac.a,
                    new g(E.Ac, new f(this.vSFTEbtOzzuZRW3ik9Zex))
                },
                {
                    E.ha.a,
                    new g(E.ha, new f(this.xqqRh0k0STzWkYo))
                },
                {
                    E.rb.a,
                    new g(E.rb, new f(this.bb8jOMVgvdElt4U1fb1LY9GScLm))
                },
                {
                    E.gb.a,
                    new g(E.gb, new f(this.LDKrJbWsVXvEFatamhYaiPc))
                },
                {
                    E.Kc.a,
                    new g(E.Kc, new f(this.uFGFeI9BKW9CC7lxkO))
                },
                {
                    E.fb.a,
                    new g(E.fb, new f(this.dWKUN57W7H7RXJRoa56WYn0x2D7w))
                },
                {
                    E.Sc.a,
                    new g(E.Sc, new f(this.ZvNFKnHiOHhJN2QgMDQ5RxLoW8k))
                },
                {
                    E.d.a,
                    new g(E.d, new f(this.IRe6jBshHvPCralOxBCATZ6F))
                },
                {
                    E.Jb.a,
                    new g(E.Jb, new f(this.mAp0Oi2KGx752Y))
                },
                {
                    E.Ra.a,
                    new g(E.Ra, new f(this.RlAdymnUzqk7OiPlXeWkYKNKlW9))
                },
                {
                    E.ac.a,
                    new g(E.ac, new f(this.hG5tD1xcPeKzVzjkNfQVhNkdxpnD0))
                },
                {
                    E.da.a,
                    new g(E.da, new f(this.c9i0NN5wsltURGq))
                },
                {
                    E.qa.a,
                    new g(E.qa, new f(this.vtvejTKIZMmnqbGruAVno4uakSKeV0))
                },
                {
                    E.Na.a,
                    new g(E.Na, new f(this.VgnIZtEbW24AGKF5g2KfA))
                },
                {
                    E.mb.a,
                    new g(E.mb, new f(this.cM64SSpJiUOav8h9HK8gGt))
                },
                {
                    E.ad.a,
                    new g(E.ad, new f(this.NYk56I1AtA1ZPZ0U7ttYZBOiF))
                },
                {
                    E.xa.a,
                    new g(E.xa, new f(this.fVE4jGlUMXRyBLDb4))
                },
                {
                    E.hc.a,
                    new g(E.hc, new f(this.AjMbSngC3km4jW))
                },
                {
                    E.Hc.a,
                    new g(E.Hc, new f(this.HGCfu0WxsLzgdoPx8a1l3))
                },
                {
                    E.cd.a,
                    new g(E.cd, new f(this.l4STUJGnu2f95OeVMhbjf4Nv))
                },
                {
                    E.Db.a,
                    new g(E.Db, new f(this.vdazYpsS0NBt))
                },
                {
                    E.ea.a,
                    new g(E.ea, new f(this.IOjzmlJSeWCWXzLC))
                },
                {
                    E.K.a,
                    new g(E.K, new f(this.tIAJcl86memVQtPDoswi0TC))
                },
                {
                    E.rc.a,
                    new g(E.rc, new f(this.zw76RkApWNCgZVad2XDkT))
                },
                {
                    E.Ga.a,
                    new g(E.Ga, new f(this.zgTXfFCeLpBL9Y5MTJNjaR1vYx))
                },
                {
                    E.k.a,
                    new g(E.k, new f(this.migzVGwgpQv1TnWDk7))
                },
                {
                    E.nb.a,
                    new g(E.nb, new f(this.Vr11yCSeckg4BU0))
                },
                {
                    E.ub.a,
                    new g(E.ub, new f(this.YiCYsvyuF62UNptJnI41WD8ovsHk8))
                },
                {
                    E.o.a,
                    new g(E.o, new f(this.UHbd1EgqXEXIXF))
                },
                {
                    E.V.a,
                    new g(E.V, new f(this.q3I1FBfHD8P87B9Xk))
                },
                {
                    E.wa.a,
                    new g(E.wa, new f(this.rSp58KP7s9EsvOK4dXTabh3kmwIr))
                },
                {
                    E.Lb.a,
                    new g(E.Lb, new f(this.KH2NSQAa6PHA))
                },
                {
                    E.Pa.a,
                    new g(E.Pa, new f(this.UHiwx97zG0wmpI2ne))
                },
                {
                    E.ob.a,
                    new g(E.ob, new f(this.A9QaxEOeP1Wj2glxjRxeh7afpbss))
                },
                {
                    E.v.a,
                    new g(E.v, new f(this.pgPYtdqi3IzRQ290kpxhgzeBmnoGw))
                },
                {
                    E.A.a,
                    new g(E.A, new f(this.z9leSIqNqGyr182TFkIHMkLo))
                },
                {
                    E.Lc.a,
                    new g(E.Lc, new f(this.BW4MOhQ3BwaRGLL76WOoxVMuMPq68U))
                },
                {
                    E.Ab.a,
                    new g(E.Ab, new f(this.v267hKr7ApEL1yUnCHW2Xe7Hkhpu))
                },
                {
                    E.Yc.a,
                    new g(E.Yc, new f(this.jTO5E3PaSaZTcpXSc7q9KIRms3))
                },
                {
                    E.Tc.a,
                    new g(E.Tc, new f(this.O5KJp6SFLnbV3oE55d))
                },
                {
                    E.Vb.a,
                    new g(E.Vb, new f(this.nRkSPqCf3PcHdr))
                },
                {
                    E.eb.a,
                    new g(E.eb, new f(this.cQ4iZBplnPlqiMmWWZU5))
                },
                {
                    E.pn.a,
                    new g(E.pn, new f(this.oJYhbzIEaRKEVnlwOkA7H0))
                },
                {
                    E.i.a,
                    new g(E.i, new f(this.JKtKXaNJRy2QqXZxKSCCUKeM))
                },
                {
                    E.ed.a,
                    new g(E.ed, new f(this.Z7ETtAQzFJRFNoD9tozPocEUMQqy88))
                },
                {
                    E.w.a,
                    new g(E.w, new f(this.FB4MMeVDhmXXUQKsS13fkc))
                },
                {
                    E.Ba.a,
                    new g(E.Ba, new f(this.brtALPJh5xOEDeRfx))
                },
                {
                    E.kc.a,
                    new g(E.kc, new f(this.s64B3lhuTZP))
                },
                {
                    E.Nc.a,
                    new g(E.Nc, new f(this.nYhFVLjNCeS6w01bOUaZ2))
                },
                {
                    E.r.a,
                    new g(E.r, new f(this.sXh2gEonvkq))
                },
                {
                    E.l.a,
                    new g(E.l, new f(this.OXX5CwVZG30hYeH2Z))
                },
                {
                    E.Qb.a,
                    new g(E.Qb, new f(this.j8sc01aXhKTmS6JeIfA4syS9))
                },
                {
                    E.sc.a,
                    new g(E.sc, new f(this.VDizkkyV0wxK53zXu7A1i8g4UaYpi))
                },
                {
                    E.ab.a,
                    new g(E.ab, new f(this.e3XKTo9tgI4zh1kvzk9rSZJromg9))
                },
                {
                    E.c.a,
                    new g(E.c, new f(this.rfw4ibw3wuyvHofQcJ3CHsit))
                },
                {
                    E.gd.a,
                    new g(E.gd, new f(this.oqnHyqz2NHXS))
                },
                {
                    E.M.a,
                    new g(E.M, new f(this.VnqbM44L5m277L))
                },
                {
                    E.Z.a,
                    new g(E.Z, new f(this.xLaOHfSvqgRSoUQ4vMY))
                },
                {
                    E.pb.a,
                    new g(E.pb, new f(this.Wt5b6nZD6o1K))
                },
                {
                    E.J.a,
                    new g(E.J, new f(this.KX4Gxsooiw0R))
                },
                {
                    E.Wc.a,
                    new g(E.Wc, new f(this.MaOK5puSvSlt7CT8Jw))
                },
                {
                    E.lb.a,
                    new g(E.lb, new f(this.QBgeklt5Ys3No1bn3eXDo2Ob))
                },
                {
                    E.u.a,
                    new g(E.u, new f(this.GRtYT83b6yxnFuR7))
                },
                {
                    E.mc.a,
                    new g(E.mc, new f(this.cIo9nbAO8xmJbsIjOAWgozv))
                },
                {
                    E.wc.a,
                    new g(E.wc, new f(this.EhBCkMF9GkeyRf4uSoGtaZJorkKRC))
                },
                {
                    E.ca.a,
                    new g(E.ca, new f(this.XKTlGKzexUDp3vjhK))
                },
                {
                    E.Qa.a,
                    new g(E.Qa, new f(this.sJ6OxpNAdiLdWHgWkProxtCW0iu))
                },
                {
                    E.G.a,
                    new g(E.G, new f(this.vXSe6A37Q9xLmL4jluuHGbz1xp))
                },
                {
                    E.ia.a,
                    new g(E.ia, new f(this.WEoRhfNOXJ73NrOgqMYFvpUp))
                },
                {
                    E.oa.a,
                    new g(E.oa, new f(this.lE756XbVMwNqaX8zIyWCnjCZpkF))
                },
                {
                    E.fc.a,
                    new g(E.fc, new f(this.GeTwXZtICsQl1i57ZgJE8njepEAf6S))
                },
                {
                    E.P.a,
                    new g(E.P, new f(this.Duny7lURlNCazY6MHiTr))
                },
                {
                    E.z.a,
                    new g(E.z, new f(this.YkBfSyOsSutxO8Dd6gdEGT9mUSp9O))
                },
                {
                    E.Xc.a,
                    new g(E.Xc, new f(this.laFtKnIBooTv9bUBosNeuHA7cUi96K))
                },
                {
                    E.Sa.a,
                    new g(E.Sa, new f(this.jHhPHwXFazO))
                },
                {
                    E.Dc.a,
                    new g(E.Dc, new f(this.YOilfMc5ZuZ))
                },
                {
                    E.Nb.a,
                    new g(E.Nb, new f(this.I3Y6MVrAh3FsFOgmsVH))
                },
                {
                    E.Ic.a,
                    new g(E.Ic, new f(this.feJBc4QssDRVgPYZmOv))
                },
                {
                    E.ic.a,
                    new g(E.ic, new f(this.Pm3O4SLvVNVvyrvcaMDOsc9w))
                },
                {
                    E.j.a,
                    new g(E.j, new f(this.sXvzluUn1CNF))
                },
                {
                    E.dc.a,
                    new g(E.dc, new f(this.BPOxfcXVIn9KXtrCtd6v))
                },
                {
                    E.va.a,
                    new g(E.va, new f(this.v2XptD5EWYHpwNHUseAUR1))
                },
                {
                    E.s.a,
                    new g(E.s, new f(this.OzMXsUEjZWXds14q))
                },
                {
                    E.tc.a,
                    new g(E.tc, new f(this.qCpfXUshPXSofNvKzX))
                },
                {
                    E.Q.a,
                    new g(E.Q, new f(this.F5HBh7EUFLz4Xw6J))
                },
                {
                    E.fd.a,
                    new g(E.fd, new f(this.espldOZ5CmD))
                },
                {
                    E.ua.a,
                    new g(E.ua, new f(this.BHl3fMD7zaY0sNOdY8lG))
                },
                {
                    E.y.a,
                    new g(E.y, new f(this.VaXQCxoVh1p))
                },
                {
                    E.jb.a,
                    new g(E.jb, new f(this.myzt7ZdSES9urY2BGILO3JSX4a))
                },
                {
                    E.N.a,
                    new g(E.N, new f(this.Qdj70yYHWX4n7uUmMvFDEaV7iRX))
                },
                {
                    E.aa.a,
                    new g(E.aa, new f(this.pmLMLVaYKnLLI))
                },
                {
                    E.qc.a,
                    new g(E.qc, new f(this.yzDti7gMGsub3LvdazOHhMc))
                },
                {
                    E.Eb.a,
                    new g(E.Eb, new f(this.GhtPgmhBkUZ))
                },
                {
                    E.Cc.a,
                    new g(E.Cc, new f(this.VFIR778Fg4LDKbP3))
                },
                {
                    E.Cb.a,
                    new g(E.Cb, new f(this.fgxsilhYrbkBf))
                },
                {
                    E.gc.a,
                    new g(E.gc, new f(this.YkHxyhD8APRvUe2jY9F3oh))
                },
                {
                    E.f.a,
                    new g(E.f, new f(this.zydMBMDJwWdQchky))
                },
                {
                    E.g.a,
                    new g(E.g, new f(this.xNb823uXhwMvAZbuS8YMiVVstK))
                },
                {
                    E.Ta.a,
                    new g(E.Ta, new f(this.VTnhMKjmzpk6kpNYlJ))
                },
                {
                    E.tb.a,
                    new g(E.tb, new f(this.gFVW2uhUGvvPNk4ZmWHFrb7RXSS6Tv))
                },
                {
                    E.Da.a,
                    new g(E.Da, new f(this.U0uQd5SiIx7MCkd))
                },
                {
                    E.Ub.a,
                    new g(E.Ub, new f(this.Y3qqTvVBiuiV6))
                },
                {
                    E.lc.a,
                    new g(E.lc, new f(this.HQ7a4BkQd5R1zLhc))
                },
                {
                    E.T.a,
                    new g(E.T, new f(this.unhrs08Mus5xo5f8WCw0SE9Pro))
                },
                {
                    E.I.a,
                    new g(E.I, new f(this.ERDWjVM9KJ6R3sGzcANS))
                },
                {
                    E.Sb.a,
                    new g(E.Sb, new f(this.Y7yK9wraXkUdWsiZ))
                },
                {
                    E.R.a,
                    new g(E.R, new f(this.iqhVED8uNVNR))
                },
                {
                    E.Fa.a,
                    new g(E.Fa, new f(this.z3620EWdLXRZCj))
                },
                {
                    E.db.a,
                    new g(E.db, new f(this.c4w9CO3tEEfT9fndIl))
                },
                {
                    E.Gc.a,
                    new g(E.Gc, new f(this.JCdZ6BuIoNY))
                },
                {
                    E.B.a,
                    new g(E.B, new f(this.mpc4s3XNWlhbxIQiSxC))
                },
                {
                    E.zb.a,
                    new g(E.zb, new f(this.BCK78UzqltznsXA4xAE8LYephCHdN))
                },
                {
                    E.na.a,
                    new g(E.na, new f(this.Hx2D4YrJpf5Zq))
                },
                {
                    E.ra.a,
                    new g(E.ra, new f(this.ddhHrj3SrtqWpYhofTk8sn3))
                },
                {
                    E.Za.a,
                    new g(E.Za, new f(this.Yu8c37C2WiPJoGw3zU57))
                },
                {
                    E.ga.a,
                    new g(E.ga, new f(this.q9VWUEYHLaxg8eC1))
                },
                {
                    E.bc.a,
                    new g(E.bc, new f(this.sS5MqOEpv61oGHwQEEMo3Y))
                },
                {
                    E.pc.a,
                    new g(E.pc, new f(this.AY1zDdIkiPwrAaTAEJLqrLfjXerg7))
                },
                {
                    E.Ca.a,
                    new g(E.Ca, new f(this.fEC7vG5HoTQOvMmgVavCCKX8ycN))
                },
                {
                    E.uc.a,
                    new g(E.uc, new f(this.b3mJKoNhpJF))
                },
                {
                    E.Ec.a,
                    new g(E.Ec, new f(this.dLj1S49QY0OhaE9BWCK0i3L))
                },
                {
                    E.vc.a,
                    new g(E.vc, new f(this.OHevib8BcGPIsPSX7oEJxNuYMdHHwh))
                },
                {
                    E.C.a,
                    new g(E.C, new f(this.sz8Dsy5iWwGNMmc))
                },
                {
                    E.W.a,
                    new g(E.W, new f(this.reuy3uA8U7AAPb94ZKVqDmwVLZp))
                },
                {
                    E.t.a,
                    new g(E.t, new f(this.BNfMcbxXoDT))
                },
                {
                    E.Wa.a,
                    new g(E.Wa, new f(this.WI8U6HkEbTyTX7lmAERkfjvW6))
                }
            };
        }
        /// <summary>
        /// Returns from the current frame. With no frames left, execution ends, and this.w is
        /// handed on only when this.rk is set.
        /// </summary>
        private void BGFHTTmXJTL4tgbdlO7()
        {
            if (this.G.Count == 0)
            {
                if (this.rk)
                {
                    this.bEAa0MAGv7NliZTEQBZdcaW(this.w);
                }
                return;
            }
            // The popped frame's field b, when non-null, is pushed wrapped in a ba. Otherwise the
            // value stack is acted on instead. Either way, execution then continues from the
            // frame's field a.
            c frame = this.G.UhtIAgmtJxbml();
            if (frame.b != null)
            {
                this.if9JIwZX9XYthG1Z4itpNTFfoF(new ba
                {
                    a = frame.b
                });
            }
            else
            {
                this.H.MR8ygI1QuatQrQvCYDbqaKWfnw();
            }
            this.fPZDJ723JpK9HEe(frame.a);
        }
        /// <summary>
        /// Throws when this.w was never set, so this handler is only valid once w holds a value.
        /// </summary>
        private void Duny7lURlNCazY6MHiTr(H instruction)
        {
            if (this.w == null)
            {
                throw new InvalidOperationException();
            }
            this.bEAa0MAGv7NliZTEQBZdcaW(this.w);
        }
        /// <summary>
        /// Pops one value and widens it to long according to its tag: 7, 8, 14 or 24. Any other tag
        /// throws, so a caller must make sure one of these kinds is on top of the stack.
        /// </summary>
        private long HCedL36t5jVjZ4iof9u0Mkpi()
        {
            H value = this.bHj7PT06YDS();
            switch (value.b)
            {
                case 7:
                    return (long)((Q)value).a;
                case 8:
                    return (long)((Y)value).a;
                case 14:
                    // The value in field a is widened with ToInt64, so on a 32-bit process a
                    // pointer-sized value still fits.
                    return ((X)value).a.ToInt64();
                case 24:
                    return System.Convert.ToInt64(((L)value).a);
                default:
                    throw new Exception("Unexpected value on the stack.");
            }
        }
        /// <summary>
        /// Pops one value and passes its raw field a on. An empty stack fails inside the pop.
        /// </summary>
        private void q9VWUEYHLaxg8eC1(H instruction)
        {
            H value = this.bHj7PT06YDS();
            this.bEAa0MAGv7NliZTEQBZdcaW(value.a);
        }
        /// <summary>
        /// Loads an instance field. The instruction must be a Q whose field a holds the field
        /// token.
        /// </summary>
        private void oAnd8JFXNUgIieMwpHRm(H instruction)
        {
            int fieldToken = ((Q)instruction).a;
            FieldInfo fieldInfo = this.f7Nqxc0BvY6w6gKEPOAaG5rO(fieldToken);
            H value = this.bHj7PT06YDS();
            ca reference;
            // An indirect reference (ca) is first resolved to the value it points at, so fields
            // can be read through a reference as well as from a direct object.
            if ((reference = (value as ca)) != null)
            {
                value = this.Z5hnrgMAZRX7jj(reference);
            }
            object target = value.a;
            // A null target raises NullReferenceException, the same error a direct field load on
            // null would give. Without this check, GetValue would throw TargetException instead.
            if (target == null)
            {
                throw new NullReferenceException();
            }
            this.if9JIwZX9XYthG1Z4itpNTFfoF(Z.mK0e2NzsDn8uXaCNejGHa(fieldInfo.GetValue(target), fieldInfo.FieldType));
        }
        /// <summary>
        /// Pops the top of the evaluation stack. Every handler that consumes operands goes through
        /// here.
        /// </summary>
        private H bHj7PT06YDS()
        {
            return this.H.UhtIAgmtJxbml();
        }
        /// <summary>
        /// Pushes the instruction itself, so the instruction object doubles as the constant it
        /// carries.
        /// </summary>
        private void WEoRhfNOXJ73NrOgqMYFvpUp(H instruction)
        {
            this.if9JIwZX9XYthG1Z4itpNTFfoF(instruction);
        }
        /// <summary>
        /// Narrows the top value to a byte under checked arithmetic, so any value outside 0 to 255
        /// throws OverflowException instead of wrapping. For example, 300 throws, and -1 throws at
        /// the uint step. Tags other than 7, 11, 24 and 17 throw InvalidOperationException.
        /// </summary>
        private void ZhTdYju5lyUFjJqz3a13ZIMBmD(H instruction)
        {
            H value = this.bHj7PT06YDS();
            byte result;
            switch (value.b)
            {
                case 7:
                    result = checked((byte)(uint)((Q)value).a);
                    break;
                case 11:
                    result = checked((byte)(ulong)((R)value).a);
                    break;
                case 24:
                    result = checked((byte)System.Convert.ToUInt64(((L)value).a));
                    break;
                case 17:
                    result = checked((byte)((M)value).a);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // The byte is pushed back widened into a Q, so later handlers read it through the tag
            // 7 path.
            this.if9JIwZX9XYthG1Z4itpNTFfoF(new Q
            {
                a = result
            });
        }
        /// <summary>
        /// The right operand is popped before the left, matching push order, for the same reason as
        /// the other binary handlers.
        /// </summary>
        private void Hx2D4YrJpf5Zq(H instruction)
        {
            H right = this.bHj7PT06YDS();
            H left = this.bHj7PT06YDS();
            this.if9JIwZX9XYthG1Z4itpNTFfoF(this.y2oYaY0EaWkpsyhFm3fHi(left, right));
        }
        /// <summary>
        /// Reads one record from the stream. The reader calls run in the order the object
        /// initializer lists them, so the fields are filled as b, a, d, c, f, e, following the
        /// stream layout rather than name order. Reordering the lines would misread every later
        /// byte.
        /// </summary>
        private static i c0i4CKb3lEHtQ84Fuge(ra reader)
        {
            return new i
            {
                b = reader.GtILFuOXYWbVgJ1dfReY0sRDvUikGX(),
                a = reader.a6LxVCLqXtsYoxGCtkt7(),
                d = reader.BxIpSvkVFsG8RS1uYf8LJ(),
                c = reader.BxIpSvkVFsG8RS1uYf8LJ(),
                f = reader.BxIpSvkVFsG8RS1uYf8LJ(),
                e = reader.BxIpSvkVFsG8RS1uYf8LJ()
            };
        }
        /// <summary>
        /// Indexes this.qz with the operand's field a, cast to int. An index outside the array
        /// throws IndexOutOfRangeException.
        /// </summary>
        private void KX4Gxsooiw0R(H instruction)
        {
            T operand = (T)instruction;
            this.if9JIwZX9XYthG1Z4itpNTFfoF(this.qz[(int)operand.a].hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LebIrvkcgZYzM14Bxt3MHWE());
        }
        /// <summary>
        /// Every exception from the run is routed to the handler with 0u rather than escaping to
        /// the caller. If the handler rethrows, the exception still escapes.
        /// </summary>
        private void sg07BikfgqAqRq3qdSZ()
        {
            try
            {
                this.gagUALU7k4cH3scBH9fDWoU0s();
            }
            catch (Exception ex)
            {
                this.jZv0sV3LhfS(ex, 0u);
            }
        }
        /// <summary>
        /// Reads a count and then that many entries, in stream order. A count of zero yields an
        /// empty array and reads nothing more.
        /// </summary>
        private G[] SCKBqojr4znbi0aW8v1ok(ra reader)
        {
            // The count is cast to int. A value above int.MaxValue becomes negative and makes the
            // array allocation throw OverflowException.
            G[] array = new G[(int)reader.P72kFcNTvWYn9Oa3OT6eZOin()];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = this.sPIJf6uHIjankQZjZZVLfNGqBq(reader);
            }
            return array;
        }
    }
}
