/*
 * Exercises the shared parsing, formatting and geometry helpers in CCommon and NCommon, the
 * transform, float and lerper extensions, the web requester's ids and liveness, and a depot that
 * loads its item table from a web reply. Most checks run both CCommon and NCommon against the same
 * inputs. The last test answers requests with a local Fx.Web responder, points
 * ICWebCenter.ServerAddress at it, adds an ICWebCenter, and then polls until the depot holds the
 * item it was sent.
 */
using System;
using System.Text;
using NL.Web;
using UnityEngine;
using Xunit;

namespace TalroDor.Tests.Framework
{
    /// <summary>The common helpers and web requests.</summary>
    public class FrameworkHelpersWebTests
    {
        /// <summary>
        /// The inputs mix full-width and ASCII separators, stray quotes, bad pieces, null and short
        /// inputs, to pin down what each parser returns in place of a failure.
        /// </summary>
        [Fact]
        public void CommonParsersReadTableText()
        {
            Fw.Reset();
            // The quotes are stripped, the full-width comma splits like an ASCII one, and the
            // unparseable "x" reads as 0 in z.
            Fx.Equal(new Vector3(1, 2, 0), CCommon.StrToVector("\"[1，2,x]\""));
            Fx.Equal(new Vector3(1, 2, 3), NCommon.StrToVector("1,2,3"));
            // The requested length is 3, so the bad "x" and the missing third piece both take the
            // default 0.
            Assert.Equal(new[] { 1, 0, 0 }, NCommon.StrToIntArr("1,x", ',', 3, 0));
            // The trailing ";" leaves an empty piece, which becomes the default -1 rather than
            // being dropped.
            Assert.Equal(new[] { 1.5f, -1f }, CCommon.StringToFloatList("1.5;", ";", -1));
            Assert.Empty(CCommon.StringTointList(null, ";", 0));
            Assert.Equal(255u, CCommon.UintFromHex("0xFF"));
            Assert.Equal(0u, NCommon.UintFromHex("zz"));
            Assert.Equal("IV", CCommon.LatinNum(4));
            Assert.Equal("11", CCommon.LatinNum(11));
            // 125 seconds is 2 minutes and 5 seconds; minutes are padded to three digits and
            // seconds to two.
            Assert.Equal("002:05", NCommon.NumToMinuteStr(125));
            foreach (Func<int, string, bool> inString in new Func<int, string, bool>[] { CCommon.IsNumInString, NCommon.IsNumInString })
            {
                // "3~7" is an inclusive range, "3~" has no upper end, and "5,12" is a list; 4 does
                // not match "40", so whole numbers are compared, not substrings.
                Assert.True(inString(7, "3~7") && inString(9, "3~") && inString(12, "5,12"));
                Assert.False(inString(2, "3~7") || inString(1, "5,12") || inString(4, "40"));
            }
        }

        [Fact]
        public void CommonGeometryRules()
        {
            Fw.Reset();
            foreach (Func<Vector3, Vector3, bool> same in new Func<Vector3, Vector3, bool>[] { CCommon.IsSameDir, NCommon.IsSameDir })
                Assert.True(same(Vector3.right, new Vector3(1, 1, 0)) && same(Vector3.zero, new Vector3(-1, 0, 0)) && !same(Vector3.right, new Vector3(-1, 1, 0)));
            // A 7.9 x offset is near even with a 50 y offset, while an 8 x offset is not.
            Assert.True(CCommon.PathNodeNear(Vector3.zero, new Vector3(7.9f, 50, 0)) && !NCommon.PathNodeNear(Vector3.zero, new Vector3(8, 0, 0)));
            Assert.True(CCommon.IsIn(Vector3.right, Vector3.zero, new Vector3(2, 0, 0)) && !CCommon.IsIn(new Vector3(3, 0, 0), Vector3.zero, new Vector3(2, 0, 0)));
            Assert.True(NCommon.IsIn(new Vector3(2, 5, 0), Vector3.zero, new Vector3(2, 0, 0)) && !NCommon.IsIn(new Vector3(-1, 0, 0), Vector3.zero, Vector3.right));
            // CCommon accepts bounds given high-to-low; for NCommon a value equal to the upper
            // bound, or an empty range such as 1..1, is not in.
            Assert.True(CCommon.IsIn(1.5f, 2, 1) && !NCommon.IsIn(2f, 1, 2) && !NCommon.IsIn(1f, 1, 1));
            Assert.Equal(10f, Vector3.Angle(Vector3.right, CCommon.ConstantSlerp(Vector3.right, Vector3.up, 10)), 2);
            Assert.Equal(0f, Vector3.Angle(Vector3.up, NCommon.ConstantSlerp(Vector3.right, Vector3.up, 100)), 2);
            Assert.Equal(0f, NCommon.CalcCosAngle(Vector3.right, Vector3.up), 5);
            Assert.True(CCommon.IsNull(new Vector3(0.2f, 9999.2f, 0)) && !NCommon.IsNull(Vector3.zero));
            // With the signed flag, turning from up to right gives -90 and from down to right
            // gives +90.
            Assert.Equal(-90f, CCVector3.Angle(Vector3.up, Vector3.right, true), 3);
            Assert.Equal(90f, CCVector3.Angle(Vector3.down, Vector3.right, true), 3);
        }

        [Fact]
        public void TransformFloatAndLerperExtensions()
        {
            Fw.Reset();
            Transform parent = Fw.Go("P", new Vector3(1, 1, 1)).transform, t = Fw.Go("T", new Vector3(9, 9, 9)).transform;
            t.localScale = new Vector3(3, 3, 3);
            // The offset is taken from the parent, so (1,1,1) plus (0,2,0) lands at (1,3,1), and
            // the child's local scale of 3 is reset to one.
            CCTransform.SetParent(t, parent, new Vector3(0, 2, 0));
            Fx.Equal(new Vector3(1, 3, 1), t.position);
            Fx.Equal(Vector3.one, t.localScale);
            // The parent is rotated first so that the world rotation SetAs copies is not the
            // identity.
            parent.rotation = Quaternion.Euler(0, 45, 0);
            Transform s = Fw.Go("S").transform;
            s.SetAs(t);
            Fx.Equal(t.position, s.position);
            Fx.Equal(t.rotation, s.rotation);
            RectTransform r = Fw.Go("R").AddComponent<RectTransform>();
            r.sizeDelta = new Vector2(5, 5);
            // Clear stretches the anchors to the full parent (anchorMax one) and zeroes sizeDelta,
            // undoing the 5x5 size.
            r.Clear();
            Fx.Equal(Vector2.one, r.anchorMax);
            Fx.Equal(Vector2.zero, r.sizeDelta);

            // Values under 1000 print rounded with no suffix. Above that, decimals shrink as the
            // integer part grows: two for 25K, one for 150K, none for 2000K. Two million stays in
            // K and is not moved up a unit.
            Assert.Equal("999", CCFloat.ToString(999.4f, 3, "K"));
            Assert.Equal("25.00K", CCFloat.ToString(25000f, 3, "K"));
            Assert.Equal("150.0K", CCFloat.ToString(150000f, 3, "K"));
            Assert.Equal("2000K", CCFloat.ToString(2000000f, 3, "K"));
            Assert.Equal("2.5万", CCFloat.ToString(25000, 3, "K"));

            // From 10 to 20 over 2: an input of 1 is halfway (15), 5 clamps to 20, and a negative
            // input also gives the end value 20.
            NMLerper l = new NMLerper(10, 20, 2);
            Assert.Equal(15f, l.Lerp(1));
            Assert.Equal(20f, l.Lerp(5));
            Assert.Equal(20f, l.Lerp(-5));
        }

        [Fact]
        public void RequesterIdsAndWhenItStillWantsItsAnswer()
        {
            Fw.Reset();
            GameObject owner = Fw.Go("Owner");
            // The quiet requester has no callback and no owner; the loud one is tied to owner.
            ICWebRequester quiet = new ICWebRequester("f", null, null), loud = new ICWebRequester("g", (u, r) => { }, owner, "1");
            // Ids come from one counter, so each new requester's WRID is the previous one plus 1.
            Assert.Equal(quiet.WRID + 1, loud.WRID);
            Assert.True(quiet.NeedToContinue && loud.NeedToContinue);
            owner.SetActive(false);
            Assert.False(loud.NeedToContinue);
            // Unity's Destroy takes effect at the end of the frame, so the check follows
            // Engine.Step. The destroyed owner must read as not continuing, just as the inactive
            // one did.
            UnityEngine.Object.Destroy(owner);
            Engine.Step();
            Assert.False(loud.NeedToContinue);
        }

        [Fact]
        public void DepotRequestsPropsFromTheServerAndLoadsTheTable()
        {
            Fw.Reset();
            string table = "id\tname\ttype\n201\tSword\tability\n", asked = null;
            using Fx.Web web = new Fx.Web(r =>
            {
                asked = r.Url.PathAndQuery;
                // The body holds the table base64-encoded after "result=", plus a bag line; the
                // depot decodes the table and registers item 201.
                return (200, "result=" + Convert.ToBase64String(Encoding.UTF8.GetBytes(table)) + "\nbag=201=2");
            });
            // The depot's request path is the server address plus "/RequestProp", so the responder
            // sees "/game/RequestProp".
            ICWebCenter.ServerAddress = web.Url + "game";
            Fw.Go("Web").AddComponent<ICWebCenter>();
            BDepot depot = Fw.Go("Depot").AddComponent<BDepot>();
            depot.RequestProp();
            // The reply arrives asynchronously, so the test polls until item 201 resolves, with a
            // 5 second limit.
            Fx.RunUntil(() => depot["201"] != null, 5f);
            Assert.Equal("/game/RequestProp", asked);
            Assert.Equal("Sword", depot["201"].name);
            // The "ability" type column maps to BDItemType.itAbility.
            Assert.True(depot["201"].Typeof(BDItemType.itAbility));
        }
    }
}
