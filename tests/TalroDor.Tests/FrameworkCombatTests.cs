/*
 * Runs the combat framework (properties, buffs, edges, bodies, detectors and targets) against
 * FwOwner units built on plain GameObjects. FwOwner answers the IOwner queries from its public
 * fields and records what it hits and what hurts it, so each test checks results by counting. Fw
 * resets the static Engine and builds objects, then Engine.Step and Engine.Run move time on so the
 * components update. Between steps the tests change positions, camps and life flags, then assert
 * on the recorded hurts and on the owners that come back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace TalroDor.Tests.Framework
{
    /// <summary>A unit as the game's own would be: camp, life, mounts by type; it records the hurts it takes and gives.</summary>
    public class FwOwner : MonoBehaviour, IOwner
    {
        /// <summary>
        /// Returned through OwerCamp. The edge and detector tests rely on it to tell foes from
        /// mates.
        /// </summary>
        public NCamp.CampType Camp;
        /// <summary>
        /// Setting this to false is how a test kills a unit. The detector then drops it, and
        /// NCTarget stops following it.
        /// </summary>
        public bool Lived = true;
        public GameObject Target;
        public int Hits;
        /// <summary>
        /// Returned by QueryDenf. The edge test expects 2000 to let half of a hit through.
        /// </summary>
        public float Denf;
        /// <summary>
        /// QueryHitedFrom adds one entry for each hurt this unit takes. QueryHitSome counts the
        /// hurts it deals in Hits.
        /// </summary>
        public List<MCHurt> Hurts = new List<MCHurt>();
        /// <summary>
        /// GetMount returns null for any type with no entry, so each test adds only the mounts it
        /// needs.
        /// </summary>
        public Dictionary<NMountType, Transform> Mounts = new Dictionary<NMountType, Transform>();
        public NCamp.CampType OwerCamp => Camp;
        public bool OwerLived => Lived;
        public ICombatOwner Owner => this;
        public GameObject TargetGO => Target;
        public float CombatSkin => 0;
        public void QueryTarget(NCTargetMode tm, NCTargetType tt) { }
        public NCATT QueryATT(NCAttData d) => d.ATT;
        public NCDenf QueryDenf() => new NCDenf { denf = Denf };
        public bool QueryHitSome(MCHurt h, ICombatOwner who) { Hits++; return true; }
        public bool QueryHitedFrom(MCHurt h, ICombatOwner who) { Hurts.Add(h); return true; }
        public Transform GetMount(NMountType mt) => Mounts.TryGetValue(mt, out Transform t) ? t : null;
        /// <summary>
        /// Returns the target's transform for every mount type, so Target must be set before this
        /// is called.
        /// </summary>
        public Transform GetTargetMount(NMountType mt) => Target.transform;
        public Renderer GetRender() => GetComponent<Renderer>();
        public ICombatOwner GetOwer() => this;
    }

    static class Fw
    {
        /// <summary>
        /// Each call gives the Engine a new, unique temporary directory with the prefix fw.
        /// </summary>
        public static void Reset() => Engine.Reset(Directory.CreateTempSubdirectory("fw").FullName);

        public static GameObject Go(string name, Vector3 pos = default, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.position = pos;
            return go;
        }

        public static FwOwner Unit(string name, NCamp.CampType camp, Vector3 pos)
        {
            FwOwner u = Go(name, pos).AddComponent<FwOwner>();
            u.Camp = camp;
            return u;
        }

        /// <summary>Adds T to an inactive object, lets the caller set its fields as the inspector would, then activates it.</summary>
        public static T Prefab<T>(string name, System.Action<T> set, Transform parent = null, Vector3 pos = default) where T : Component
        {
            GameObject go = Go(name, pos, parent);
            // Unity runs Awake and OnEnable on an inactive object only when it is activated.
            // Because of that, set works on a component whose start-up has not run yet.
            go.SetActive(false);
            T c = go.AddComponent<T>();
            set(c);
            go.SetActive(true);
            return c;
        }
    }

    /// <summary>Properties and buffs, edges hitting bodies, detectors and targets.</summary>
    public class FrameworkCombatTests
    {
        [Fact]
        public void PropertyParsesAnnexesDerivesValuesAndBuffsComeAndGo()
        {
            Fw.Reset();
            GameObject unit = Fw.Go("Unit");
            NCProperty p = unit.AddComponent<NCProperty>();
            int events = 0;
            p.SetEvent(() => events++);
            p.Init("\"hp\"=100,0.5;ATT=10;51=5,0.1;nope=9;crt=500;ms=500");
            Assert.Equal(150f, p[NCAnnexType.hp]);              // point * (1 + factor), quotes removed
            Assert.Equal(16.5f, p[NCAnnexType.att], 3);         // names ignore case, numbers name types, repeats add
            Assert.Equal(150f, p[NCAnnexType.HP]);              // above etExtend: derived
            Assert.Equal(0.51f, p[NCAnnexType.CRT], 3);
            Assert.Equal(10f, p[NCAnnexType.MS], 3);            // clamped to 10
            Assert.Equal(1.6667f, p[NCAnnexType.CYC], 3);
            Assert.Equal(0f, p[NCAnnexType.denf]);
            Assert.Equal(0.05f, p[NCAnnexType.DD], 3);

            // Add returns an id that Remove takes back. Removing it brings ATT back to its value
            // from Init.
            int id = p.Add("att=10");
            Assert.Equal(27.5f, p[NCAnnexType.ATT], 3);
            p.Remove(id);
            Assert.Equal(16.5f, p[NCAnnexType.ATT], 3);
            // After Init, one Add and one Remove, the handler has run twice.
            Assert.Equal(2, events);

            // A buff placed under the unit applies its string after one step. Once its Life of 1 s
            // runs out it is destroyed, and its effect goes with it.
            NCBuff buff = Fw.Go("Buff", parent: unit.transform).AddComponent<NCBuff>();
            buff.Buff = "att=0,1";
            buff.Life = 1;
            Engine.Step();
            Assert.Equal(31.5f, p[NCAnnexType.ATT], 3);
            Engine.Run(1.1f);
            Assert.Equal(16.5f, p[NCAnnexType.ATT], 3);
            Assert.True(buff == null);

            // Two units on one shared base: initialising one again leaves the other's.
            NCAnnexs shared = new NCAnnexs("hp=100");
            NCProperty mate = Fw.Go("Mate").AddComponent<NCProperty>();
            p.Init(shared);
            mate.Init(shared);
            p.Init("hp=5");
            Assert.Equal(100f, mate[NCAnnexType.hp]);
            Assert.Equal(5f, p[NCAnnexType.hp]);
        }

        [Fact]
        public void EdgeHurtsBodiesOfOtherCampsOnlyAndSwitchesOffAfterItsHits()
        {
            Fw.Reset();
            FwOwner a = Fw.Unit("A", NCamp.CampType.ctSand, new Vector3(-5, 0, 0));
            FwOwner b = Fw.Unit("B", NCamp.CampType.ctEnemy, Vector3.zero);
            FwOwner mate = Fw.Unit("Mate", NCamp.CampType.ctSand, new Vector3(0, 0, 5));
            b.Denf = 2000;                                      // lets half through
            foreach (FwOwner u in new[] { a, b, mate })
                Fw.Go("Body", u.transform.position, u.transform).AddComponent<NCBody>();
            // Fields are set before the edge activates: Point 100, and two hits before
            // HitDeadOwner, which is the sword itself, is switched off.
            NCEdge edge = Fw.Prefab<NCEdge>("Sword", e =>
            {
                e.Combat = new NCAttData { Point = 100 };
                e.HitDeadCount = 2;
                e.HitDeadOwner = e.transform;
            }, a.transform, a.transform.position);
            Engine.Step();                                      // overlapping its own body: no hit
            Assert.Equal(0, a.Hits);

            // Moves the edge over the mate, the foe, its own unit and the foe again. Only the two
            // visits to the foe count, which gives b two hurts and a two Hits.
            foreach (Vector3 at in new[] { mate.transform.position, Vector3.zero, a.transform.position, Vector3.zero })
            {
                edge.transform.position = at;
                Engine.Step();
            }
            Assert.Equal(2, b.Hurts.Count);
            Assert.Empty(mate.Hurts);
            Assert.Equal(2, a.Hits);
            Assert.InRange(b.Hurts[0].HP, 45f, 55f);           // 100 * (1 - 0.5) * 0.9..1.1
            // After HitDeadCount hits, the edge's own object is inactive.
            Assert.False(edge.gameObject.activeSelf);

            // Neutral units belong to no camp: two of them fight.
            FwOwner wild = Fw.Unit("Wild", NCamp.CampType.ctNaan, new Vector3(0, 0, 20));
            FwOwner stray = Fw.Unit("Stray", NCamp.CampType.ctNaan, new Vector3(0, 0, 30));
            Fw.Go("Body", stray.transform.position, stray.transform).AddComponent<NCBody>();
            // Claw has no HitDeadCount set. The first step keeps it at wild, which has no body, so
            // the only hit comes after the move onto stray.
            NCEdge claw = Fw.Prefab<NCEdge>("Claw", e => e.Combat = new NCAttData { Point = 100 }, wild.transform, wild.transform.position);
            Engine.Step();
            claw.transform.position = stray.transform.position;
            Engine.Step();
            Assert.Single(stray.Hurts);
        }

        [Fact]
        public void DetectorListsEnemiesAndPicksTopNearestOrAny()
        {
            Fw.Reset();
            FwOwner me = Fw.Unit("Me", NCamp.CampType.ctSand, Vector3.zero);
            // The eye is a child of me, at the origin. Far starts in range; near starts at x 50
            // and only enters on the second step, so far is the first to enter.
            NCDetector eye = Fw.Go("Eye", Vector3.zero, me.transform).AddComponent<NCDetector>();
            FwOwner far = Fw.Unit("Far", NCamp.CampType.ctEnemy, new Vector3(6, 0, 0));
            FwOwner near = Fw.Unit("Near", NCamp.CampType.ctNaan, new Vector3(50, 0, 0));
            FwOwner mate = Fw.Unit("Mate", NCamp.CampType.ctSand, new Vector3(1, 0, 0));
            foreach (FwOwner u in new[] { far, near, mate })
                Fw.Go("Body", u.transform.position, u.transform).AddComponent<NCBody>();
            Engine.Step();
            near.transform.position = new Vector3(0, 0, 3);
            Engine.Step();

            Assert.Same(far, eye.GetBy(NCTargetMode.tmTopest));   // first to enter
            Assert.Same(far, eye.GetBy(NCTargetMode.tmCurrent));
            Assert.Same(near, eye.GetBy(NCTargetMode.tmNearest));
            Assert.Contains(eye.GetBy(NCTargetMode.tmAny), new ICombatOwner[] { far, near });
            // Mate shares me's camp, so only far and near are counted.
            Assert.Equal(2, eye.DCount);

            // With far dead, the top pick falls to near.
            far.Lived = false;
            near.transform.position = new Vector3(0, 0, 11.9f);  // 20% past the range still counts
            Assert.Same(near, eye.GetBy(NCTargetMode.tmTopest));
            near.transform.position = new Vector3(0, 0, 12.1f);
            // Once near moves past that margin it is dropped too, and no unit is left to pick.
            Assert.Null(eye.GetBy(NCTargetMode.tmAny));
            Fx.Equal(new Vector3(0, 0, 2), eye.GetPos());
        }

        [Fact]
        public void TargetFollowsItsLivingOwnerAndKeepsTheLastPlace()
        {
            Fw.Reset();
            FwOwner foe = Fw.Unit("Foe", NCamp.CampType.ctEnemy, new Vector3(1, 0, 0));
            Transform head = Fw.Go("Head", new Vector3(1, 2, 0), foe.transform).transform;
            foe.Mounts[NMountType.mtHead] = head;
            // While the owner lives, Pos and the mounts are read from it at the moment they are
            // asked for.
            NCTarget t = new NCTarget(foe);
            foe.transform.position = new Vector3(3, 0, 0);
            Fx.Equal(new Vector3(3, 0, 0), t.Pos);
            Assert.Same(head, t.GetMount(NMountType.mtHead));

            // Once the owner is dead, Pos stays at the last place seen and OB is null. A mount
            // request then gives a spot at that place, placed under the sprite root.
            foe.Lived = false;
            foe.transform.position = new Vector3(9, 0, 0);
            Fx.Equal(new Vector3(3, 0, 0), t.Pos);
            Assert.Null(t.OB);
            Transform spot = t.GetMount(NMountType.mtHead);
            Fx.Equal(new Vector3(3, 0, 0), spot.position);
            Assert.Same(NSpriteRoot.ROOT.transform, spot.parent);

            // Set replaces the kept place outright.
            t.Set(new Vector3(7, 7, 7));
            Fx.Equal(new Vector3(7, 7, 7), t.Pos);
        }
    }
}
