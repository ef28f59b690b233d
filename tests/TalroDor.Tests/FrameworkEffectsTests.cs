/*
 * Drives the NS effect components through the Engine clock and checks what they visibly do. The
 * tests cover when a sprite starts living after its delay and how it ends, which activations
 * restart it, each one-shot NSAction kind, pooled launching under a mount mirror, life timers,
 * rotators, tweens, homing missiles, colour fades, typed tips, music, scene loading, mirrors,
 * beams and owner materials. Each test resets the Engine, builds objects with Fw, runs a set span
 * of time and then reads transforms, active flags, colours and texts. The ranges in the asserts
 * allow for the step length.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TalroDor.Tests.Framework
{
    /// <summary>
    /// Ping is private, so it can only be reached by name through a message. Count records each
    /// arrival.
    /// </summary>
    public class FwPing : MonoBehaviour
    {
        public int Count;
        void Ping() { Count++; }
    }

    /// <summary>The NS effect sprites.</summary>
    public class FrameworkEffectsTests
    {
        /// <summary>
        /// Makes a bare NSprite with the given dead mode, start mode and delay. Its other fields
        /// keep their defaults.
        /// </summary>
        static NSprite Sprite(string name, NSpriteDeadMode dead, NSpriteStartMode start = NSpriteStartMode.smOnEachLive, float delay = 0)
        {
            NSprite s = Fw.Go(name).AddComponent<NSprite>();
            s.DeadMode = dead;
            s.StartMode = start;
            s.Delay = delay;
            return s;
        }

        [Fact]
        public void SpriteLivesFromTheEndOfItsDelayAndDiesByTimeOrDistanceInEachMode()
        {
            Fw.Reset();
            // All four share a 0.5 s delay. At 1.4 s Off's _TimeLife is between 0.8 and 1, so its
            // life counts from the end of the delay, and by 1.6 s it has ended. Each sprite then
            // shows its own dead mode.
            NSprite keep = Sprite("Keep", NSpriteDeadMode.dmNone, delay: 0.5f);
            NSprite off = Sprite("Off", NSpriteDeadMode.dmDisactive, delay: 0.5f);
            NSprite part = Sprite("Part", NSpriteDeadMode.dmDestroySprite, delay: 0.5f);
            GameObject gone = Sprite("Gone", NSpriteDeadMode.dmDestroyGameobject, delay: 0.5f).gameObject;
            // Mover lives by distance. With Life 3 it is expected to stop and switch off once it
            // has moved about 3 units along z.
            NSCurveTranser mover = Fw.Go("Mover").AddComponent<NSCurveTranser>();
            mover.LiveMode = NSpriteLiveMode.lmByDistance;
            mover.Life = 3;
            mover.DeadMode = NSpriteDeadMode.dmDisactive;
            Engine.Run(1.4f);
            Assert.True(off.gameObject.activeSelf);
            Assert.InRange(off._TimeLife, 0.8f, 1f);
            Assert.False(mover.gameObject.activeSelf);
            Assert.InRange(mover.transform.position.z, 3f, 3.5f);
            Engine.Run(0.2f);
            Assert.False(off.gameObject.activeSelf);
            // dmDestroySprite removes only the NSprite component, so the object named Part is
            // still found active. dmDestroyGameobject removes the whole object.
            Assert.True(part == null && Fx.Find("Part").activeSelf);
            Assert.True(gone == null);
            // dmNone leaves the object alone, but its clock stops and _TimeLife no longer grows.
            float t = keep._TimeLife;
            Engine.Step();
            Assert.Equal(t, keep._TimeLife);
        }

        [Fact]
        public void StartModesDecideWhatRestartsTheSprite()
        {
            Fw.Reset();
            // Each restarts whenever its object becomes active, Once starts only on its first
            // start, and onClose starts on each close request.
            NSprite each = Sprite("Each", NSpriteDeadMode.dmDisactive);
            NSprite once = Sprite("Once", NSpriteDeadMode.dmDisactive, NSpriteStartMode.smOnStart);
            NSprite onClose = Sprite("Close", NSpriteDeadMode.dmNone, NSpriteStartMode.smOnEachDead);
            Engine.Run(1.2f);
            // With no close requested, onClose has not begun to live even after 1.2 s.
            Assert.Equal(0f, onClose._TimeLife);
            // Both are reactivated after their first life has ended. Only Each begins a new life
            // and later switches itself off. Once is not restarted and stays active.
            each.gameObject.SetActive(true);
            once.gameObject.SetActive(true);
            // RequestClose starts onClose's life, so 0.5 s later it is about 0.5 s old.
            onClose.RequestClose();
            Engine.Run(0.5f);
            Assert.InRange(onClose._TimeLife, 0.4f, 0.5f);
            Engine.Run(0.7f);
            Assert.False(each.gameObject.activeSelf);
            Assert.True(once.gameObject.activeSelf);
        }

        [Fact]
        public void ActionDoesItsOneThingWhenTheSpriteRuns()
        {
            Fw.Reset();
            GameObject parent = Fw.Go("Parent");
            // Every target sits at (9,9,9), so a created copy can be told apart from its template
            // by position.
            GameObject Target(string name, bool active = true) { GameObject g = Fw.Go(name, new Vector3(9, 9, 9)); g.SetActive(active); return g; }
            NSAction Act(NSActionType type, GameObject target, string message = null)
            {
                // Each action sits at (1,2,3) under parent with a 0.1 s delay. atObjectCreate is
                // expected to place its copy at that spot under the same parent.
                NSAction a = Fw.Go("Act" + type, new Vector3(1, 2, 3), parent.transform).AddComponent<NSAction>();
                a.ActionType = type;
                a.Target = target;
                a.Message = message;
                a.Delay = 0.1f;
                return a;
            }
            GameObject doomed = Target("Doomed"), sleeper = Target("Sleeper", false), waker = Target("Waker"), proto = Target("Proto");
            FwPing ping = Target("Ping").AddComponent<FwPing>();
            NSAction self = Act(NSActionType.atSelfDestroy, null);
            Act(NSActionType.atDestroyTarget, doomed);
            Act(NSActionType.atActiveTarget, sleeper);
            Act(NSActionType.atDisactiveTarget, waker);
            Act(NSActionType.atObjectCreate, proto);
            Act(NSActionType.atMessageSend, ping.gameObject, "Ping");
            // A message nobody handles and a destroy with no target are added among the others.
            // The rest of the test must still pass with them present.
            Act(NSActionType.atMessageSend, ping.gameObject, "Nobody");
            Act(NSActionType.atDestroyTarget, null);
            // One step is still inside the 0.1 s delay, so nothing has happened yet. The 0.2 s
            // that follow run every action.
            Engine.Step();
            Assert.True(doomed != null && sleeper.activeSelf == false);
            Engine.Run(0.2f);
            Assert.True(self == null && doomed == null);
            Assert.True(sleeper.activeSelf);
            Assert.False(waker.activeSelf);
            Assert.Equal(1, ping.Count);
            // Unity names an instantiated copy after its source with (Clone) added.
            GameObject copy = Fx.Find("Proto(Clone)");
            Assert.Same(parent.transform, copy.transform.parent);
            Fx.Equal(new Vector3(1, 2, 3), copy.transform.position);
        }

        [Fact]
        public void CommandLaunchSpawnsPooledSpritesUnderAMirrorThatFollowsTheMount()
        {
            Fw.Reset();
            // The sparks are expected to come from the SPRITE pool of this BPoolMan, so it is
            // created before any launch.
            Fw.Go("Pools").AddComponent<BPoolMan>();
            FwOwner unit = Fw.Unit("Unit", NCamp.CampType.ctSand, Vector3.zero);
            unit.Mounts[NMountType.mtRHand] = Fw.Go("Hand", new Vector3(1, 0, 0), unit.transform).transform;
            NSprite spark = Sprite("Spark", NSpriteDeadMode.dmDisactive);
            // Spark is kept inactive as the template. The launched copies are counted as lives in
            // its pool basket.
            spark.gameObject.SetActive(false);
            spark.Life = 0.5f;
            NSCommandLaunch gun = Fw.Go("Gun", Vector3.zero, unit.transform).AddComponent<NSCommandLaunch>();
            gun.Command = "Fire";
            gun.ModBB = spark;
            gun.Mount = NMountType.mtRHand;
            gun.MirrSync = NSMirrType.mtPositionSync;
            // From Count 1.5 over a Duration of 0.2 s, the test expects two sparks.
            gun.Count = 1.5f;
            gun.Duration = 0.2f;
            // Command names are matched with case, so lower-case fire launches nothing and no
            // mirror appears.
            gun.RequestCommand("fire");
            Engine.Step();
            Assert.Null(Fx.Find("Mirr_Hand"));

            gun.RequestCommand("Fire");
            Engine.Run(0.3f);
            // The mirror is named after the mount it follows and sits under the sprite root. It
            // holds the sparks, and each spark reports unit as its owner.
            Transform mirr = Fx.Find("Mirr_Hand").transform;
            Assert.Same(NSpriteRoot.ROOT.transform, mirr.parent);
            NSprite[] sparks = mirr.GetComponentsInChildren<NSprite>().Where(s => s.transform != mirr).ToArray();
            Assert.Equal(2, sparks.Length);
            Assert.All(sparks, s => Assert.Same(unit, s.GetOwer()));
            Assert.Equal(2, BPoolMan.POOL["SPRITE"].mBaskets[spark.gameObject].mLives.Count);
            // With mtPositionSync, moving the unit moves the hand, and the mirror and sparks
            // follow it to x 1, z 5.
            unit.transform.position = new Vector3(0, 0, 5);
            Engine.Step();
            Fx.Equal(new Vector3(1, 0, 5), sparks[0].transform.position);
            // Once the 0.5 s sparks have ended, the mirror itself is destroyed.
            Engine.Run(1f);
            Assert.True(mirr == null);
        }

        [Fact]
        public void LifeTimersFireTheirEndOnTheClockAndRestartOnEnable()
        {
            Fw.Reset();
            GameObject flag = Fw.Go("Flag"), rock = Fw.Go("Rock");
            FwPing ping = Fw.Go("Ping").AddComponent<FwPing>();
            // Bomb is a 1 s NSLifeTime whose end action deactivates flag, together with an
            // NSEnableLifeTime. The end actions use smNone, so they do not run when they start.
            NSLifeTime life = Fw.Prefab<NSLifeTime>("Bomb", l =>
            {
                NSAction end = l.gameObject.AddComponent<NSAction>();
                end.StartMode = NSpriteStartMode.smNone;
                end.ActionType = NSActionType.atDisactiveTarget;
                end.Target = flag;
                l.EndAction = end;
                l.TimeLife = 1;
                l.gameObject.AddComponent<NSEnableLifeTime>();
            });
            // Fuse is a 0.5 s timer whose end action pings once.
            Fw.Prefab<NSEnableLifeTime>("Fuse", e =>
            {
                NSAction tick = e.gameObject.AddComponent<NSAction>();
                tick.StartMode = NSpriteStartMode.smNone;
                tick.ActionType = NSActionType.atMessageSend;
                tick.Target = ping.gameObject;
                tick.Message = "Ping";
                NSLifeTime fuse = e.gameObject.AddComponent<NSLifeTime>();
                fuse.EndAction = tick;
                fuse.TimeLife = 0.5f;
            });
            // NSObjLife: after 0.5 s, Shell deactivates itself and Killer destroys rock.
            NSObjLife shell = Fw.Prefab<NSObjLife>("Shell", o => { o.lifeTime = 0.5f; o.deadType = NSObjLife.DeadType.DisActiveSelf; });
            Fw.Prefab<NSObjLife>("Killer", o => { o.lifeTime = 0.5f; o.deadType = NSObjLife.DeadType.DestoryTarget; o.target = rock; });
            Engine.Run(0.4f);
            Assert.True(shell.gameObject.activeSelf);
            Engine.Run(0.2f);
            Assert.False(shell.gameObject.activeSelf);
            Assert.True(rock == null);
            Assert.True(flag.activeSelf);
            Engine.Run(0.5f);
            Assert.False(flag.activeSelf);
            Assert.Equal(1, ping.Count);                        // the first enable's end runs once

            flag.SetActive(true);
            shell.gameObject.SetActive(true);
            // TimeLife is raised to 5 and the object is toggled to restart Bomb. The test still
            // expects flag to go off about 1 s later, not after 5 s.
            life.TimeLife = 5;
            life.gameObject.SetActive(false);
            life.gameObject.SetActive(true);
            Engine.Run(0.8f);
            Assert.True(flag.activeSelf);
            // Shell, reactivated, has turned itself off again within 0.8 s, since its life is 0.5
            // s.
            Assert.False(shell.gameObject.activeSelf);
            Engine.Run(0.3f);
            Assert.False(flag.activeSelf);
        }

        [Fact]
        public void RotatorsTurnBySecondOrByFrame()
        {
            Fw.Reset();
            // NSRota turns Speed degrees a second about +y. NS_Rotation turns its image by x
            // degrees each frame about +z.
            NSRota rota = Fw.Go("Rota").AddComponent<NSRota>();
            rota.Speed = 90;
            rota.LiveMode = NSpriteLiveMode.lmLiveForever;
            Image img = Fw.Go("Img").AddComponent<Image>();
            NS_Rotation spin = img.gameObject.AddComponent<NS_Rotation>();
            spin.image = img;
            spin.x = 2;
            // Thirty steps of 1/30 s: 90 degrees a second gives up to 90 degrees, and 2 degrees a
            // frame gives 60.
            Engine.Run(1f, 1f / 30f);
            Quaternion y = rota.transform.rotation, z = img.transform.rotation;
            Assert.True(Mathf.Abs(y.x) + Mathf.Abs(y.z) < 1e-5f && y.y > 0);   // turned about +y
            Assert.InRange(Quaternion.Angle(Quaternion.identity, y), 83.9f, 90.1f);   // 3 degrees a step
            Assert.True(Mathf.Abs(z.x) + Mathf.Abs(z.y) < 1e-5f && z.z > 0);   // turned about +z
            Assert.InRange(Quaternion.Angle(Quaternion.identity, z), 57.9f, 60.1f);   // 2 degrees a frame
        }

        [Fact]
        public void TweenTransersReachTheirTargetsAfterTheirDelay()
        {
            Fw.Reset();
            // Every tween lasts 1 s and lives forever, so only the tween itself decides when the
            // motion ends.
            T Tr<T>(string name, Vector3 from, Vector3 to, float delay = 0) where T : NSDoTweenTranser
            {
                T t = Fw.Go(name).AddComponent<T>();
                t.From = from;
                t.To = to;
                t.Duration = 1;
                t.Delay = delay;
                t.LiveMode = NSpriteLiveMode.lmLiveForever;
                return t;
            }
            NSTranser_POS pos = Tr<NSTranser_POS>("Pos", Vector3.zero, new Vector3(4, 0, 0));
            NSTranser_POS late = Tr<NSTranser_POS>("Late", Vector3.zero, new Vector3(4, 0, 0), 0.5f);
            NSTranser_Rota rota = Tr<NSTranser_Rota>("Rota", Vector3.zero, new Vector3(0, 90, 0));
            NSTranser_Scale scale = Tr<NSTranser_Scale>("Scale", Vector3.one, new Vector3(2, 2, 2));
            // A yoyo with two loops goes out to x 4 and comes back to 0 over 2 s.
            NSTranser_POS yoyo = Tr<NSTranser_POS>("Yoyo", Vector3.zero, new Vector3(4, 0, 0));
            yoyo.Loop = DG.Tweening.LoopType.Yoyo;
            yoyo.LoopCount = 2;
            // At the half-way point, pos is near x 2 and late has not started yet.
            Engine.Run(0.5f);
            Assert.InRange(pos.transform.localPosition.x, 1.8f, 2.2f);
            Assert.Equal(0f, late.transform.localPosition.x);
            Engine.Run(0.7f);
            Fx.Equal(new Vector3(4, 0, 0), pos.transform.localPosition);
            // After 1.2 s, late has run 0.7 of its 1 s from 0 to 4, which puts it near x 2.8.
            Assert.InRange(late.transform.localPosition.x, 2.6f, 3.0f);
            Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 90, 0), rota.transform.localRotation), 0f, 0.1f);
            Fx.Equal(new Vector3(2, 2, 2), scale.transform.localScale);
            Engine.Run(1f);
            Fx.Equal(Vector3.zero, yoyo.transform.localPosition);
        }

        [Fact]
        public void TargetTranserHomesOnTheShootAtMountOrItsNewTargetAndDiesThereOnce()
        {
            Fw.Reset();
            // Through InitOwner the missile takes the hunter's Target and homes on the prey's
            // mtShootAt mount, which is the chest at (10,1,0).
            FwOwner prey = Fw.Unit("Prey", NCamp.CampType.ctEnemy, new Vector3(10, 0, 0));
            Transform chest = Fw.Go("Chest", new Vector3(10, 1, 0), prey.transform).transform;
            prey.Mounts[NMountType.mtShootAt] = chest;
            FwOwner hunter = Fw.Unit("Hunter", NCamp.CampType.ctSand, Vector3.zero);
            hunter.Target = prey.gameObject;
            NSTranser_Target missile = Fw.Go("Missile").AddComponent<NSTranser_Target>();
            missile.Duration = 2;
            missile.LiveMode = NSpriteLiveMode.lmLiveForever;
            missile.DeadMode = NSpriteDeadMode.dmDestroyGameobject;
            missile.TransLook = NSTranserLook.tlTransDir;
            missile.InitOwner(hunter);
            // With Duration 2, in 1 s it covers about half of the roughly 10 unit gap, and with
            // tlTransDir it faces the chest.
            Engine.Run(1f);
            Assert.InRange(Vector3.Distance(missile.transform.position, chest.position), 4.7f, 5.3f);
            Assert.True(Vector3.Angle(missile.transform.forward, chest.position - missile.transform.position) < 1);
            // It reaches the chest at 2 s, and dmDestroyGameobject destroys it there.
            Engine.Run(1.5f);
            Assert.True(missile == null);

            NSTranser_Target Speedy(string name, Vector3 pos)
            {
                NSTranser_Target t = Fw.Go(name, pos).AddComponent<NSTranser_Target>();
                // With SpeedBased, the test expects a steady 2 units a second, not a flight
                // lasting 2 s.
                t.SpeedBased = true;
                t.Duration = 2;
                t.LiveMode = NSpriteLiveMode.lmLiveForever;
                t.DeadMode = NSpriteDeadMode.dmDisactive;
                return t;
            }
            // Sent on from the prey to a rock with no mounts, it flies at the rock.
            NSTranser_Target again = Speedy("Again", Vector3.zero);
            again.InitOwner(hunter);
            again.SetTarget(Fw.Go("Rock", new Vector3(0, 0, 10)).transform);
            // With no target it flies straight ahead.
            NSTranser_Target lone = Speedy("Lone", new Vector3(5, 0, 0));
            // In reach of its target it dies once: reused at once, as a pool does, it lives on.
            NSTranser_Target shell = Speedy("Shell", Vector3.zero);
            // Post is 1 unit away, so at 2 units a second shell reaches it within 0.5 s and
            // deactivates.
            shell.SetTarget(Fw.Go("Post", new Vector3(0, 0, 1)).transform);
            Engine.Run(0.5f);
            Assert.False(shell.gameObject.activeSelf);
            shell.SetTarget(Fw.Go("Far", new Vector3(0, 0, 50)).transform);
            shell.gameObject.SetActive(true);
            Engine.Run(0.4f);
            Assert.True(shell.gameObject.activeSelf);
            foreach (NSTranser_Target t in new[] { again, lone })
            {
                // Again flew from the origin toward the rock along z. Lone flew straight ahead
                // along +z from x 5. In 0.9 s at 2 units a second, each has gone about 1.8.
                Assert.Equal(t == lone ? 5f : 0f, t.transform.position.x, 3);
                Assert.InRange(t.transform.position.z, 1.6f, 2f);   // 2 a second for 0.9 s
            }
        }

        [Fact]
        public void ColourSpritesFadeCameraAndGraphicOrPickOneColour()
        {
            Fw.Reset();
            Camera cam = Fw.Go("Cam").AddComponent<Camera>();
            // Fade takes the camera background from black to white over 1 s. Tint takes the image
            // from black toward its own colour over 2 s, so its red is near 0.5 at 1 s. Rnd picks
            // one colour between red and blue.
            NSCarmeraColor fade = Fw.Go("Fade").AddComponent<NSCarmeraColor>();
            fade.Whick = cam;
            fade.Duration = 1;
            fade.Life = 5;
            Image img = Fw.Go("Img").AddComponent<Image>();
            NSSpriteColor tint = img.gameObject.AddComponent<NSSpriteColor>();
            tint.From = Color.black;
            tint.Duration = 2;
            tint.Life = 5;
            Image dot = Fw.Go("Dot").AddComponent<Image>();
            NSSpriteColorRander rnd = dot.gameObject.AddComponent<NSSpriteColorRander>();
            rnd.From = Color.red;
            rnd.To = new Color(0, 0, 1, 1);
            Engine.Step();
            Fx.Equal(Color.black, cam.backgroundColor);
            Color picked = dot.color;
            Engine.Run(1f);
            Assert.InRange(cam.backgroundColor.r, 0.9f, 1f);
            Assert.InRange(img.color.r, 0.45f, 0.55f);
            Engine.Run(0.1f);
            Fx.Equal(Color.white, cam.backgroundColor);
            Fx.Equal(picked, dot.color);
            // Red plus blue equal to 1 puts the pick on the line from red to blue, and the pick
            // does not change as time passes.
            Assert.Equal(1f, picked.r + picked.b, 3);
        }

        [Fact]
        public void TipTypesItsTextOverItsDuration()
        {
            Fw.Reset();
            Text line = Fw.Go("Line").AddComponent<Text>(), hint = Fw.Go("Hint").AddComponent<Text>();
            NSTip tip = Fw.Go("Tip").AddComponent<NSTip>();
            tip.UITip = line;
            tip.UITipEx = hint;
            // Ten characters typed over 2 s: after 1.1 s five are shown, and by 2.2 s all ten. The
            // hint is shown whole at once.
            tip.Tip = "0123456789";
            tip.TipEx = "Hint";
            tip.Duration = 2;
            tip.Life = 5;
            Engine.Run(1.1f);
            Assert.Equal("01234", line.text);
            Assert.True(hint.gameObject.activeSelf);
            Assert.Equal("Hint", hint.text);
            Engine.Run(1.1f);
            Assert.Equal("0123456789", line.text);
        }

        [Fact]
        public void MusicSpritePlaysAndSceneSpriteLoadsAfterItsDelay()
        {
            Fw.Reset();
            // RegisterScene lets the loader load FwNext, and loading it creates NextMarker.
            Engine.RegisterScene("FwNext", () => Fw.Go("NextMarker"));
            Fw.Go("Music").AddComponent<ICMusicPlayer>();
            AudioSource sfx = Fw.Go("Sfx").AddComponent<AudioSource>();
            NSMusic music = sfx.gameObject.AddComponent<NSMusic>();
            NSScenseLoad loader = Fw.Go("Loader").AddComponent<NSScenseLoad>();
            loader.ScenseName = "FwNext";
            loader.Delay = 0.3f;
            // At 0.2 s the 0.3 s delay has not passed yet. By 0.5 s the scene has loaded and the
            // loader is gone.
            Engine.Run(0.2f);
            Assert.True(music._TimeLife > 0);   // its OnLive, which plays the AudioSource, went through
            Assert.Null(Fx.Find("NextMarker"));
            Engine.Run(0.3f);
            Assert.NotNull(Fx.Find("NextMarker"));
            Assert.True(loader == null);
        }

        [Fact]
        public void MirrorBeamAndOwnerMaterialFollowTheirSources()
        {
            Fw.Reset();
            Transform who = Fw.Go("Who", new Vector3(1, 2, 3)).transform;
            // Only position and scale sync are asked for, so the mirror keeps the identity
            // rotation while its source turns. A null source gives no mirror.
            Transform mirr = NSMountMirr.CreateMirr(who, NSMirrType.mtPositionSync | NSMirrType.mtScaleSync);
            Assert.Null(NSMountMirr.CreateMirr(null, NSMirrType.mtAll));
            Fx.Equal(who.position, mirr.position);
            who.position = new Vector3(4, 4, 4);
            who.localScale = new Vector3(2, 2, 2);
            who.rotation = Quaternion.Euler(0, 90, 0);
            Engine.Step();
            Fx.Equal(who.position, mirr.position);
            Fx.Equal(who.localScale, mirr.localScale);
            Fx.Equal(Quaternion.identity, mirr.rotation);

            NSpriteFromTo beam = Fw.Go("Beam").AddComponent<NSpriteFromTo>();
            beam.LenthObject = Fw.Go("Len", Vector3.zero, beam.transform).transform;
            // The beam sits at from and faces to. For this span of 4 units, the test expects the
            // length child's scale to read (1,1,2).
            beam.FromTo(new Vector3(1, 0, 0), new Vector3(5, 0, 0));
            Fx.Equal(new Vector3(1, 0, 0), beam.transform.position);
            Fx.Equal(new Vector3(1, 1, 2), beam.LenthObject.localScale);
            Assert.True(Vector3.Angle(Vector3.right, beam.transform.forward) < 0.1f);

            FwOwner owner = Fw.Unit("Owner", NCamp.CampType.ctSand, Vector3.zero);
            SpriteRenderer skin = owner.gameObject.AddComponent<SpriteRenderer>();
            // InitOwner ties the glow to the owner's SpriteRenderer material. _Glow is expected to
            // read To after the first step and go back to From once the 0.5 s life is over.
            NSEFF_OwnerMaterial glow = Fw.Go("Glow").AddComponent<NSEFF_OwnerMaterial>();
            glow.ParamName = "_Glow";
            glow.From = 0;
            glow.To = 1;
            glow.Life = 0.5f;
            glow.InitOwner(owner);
            // What a renderer would read: the value the material keeps under that name.
            float Glow() => ((System.Collections.Generic.Dictionary<string, float>)typeof(Material).GetField("floats",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(skin.material))["_Glow"];
            Engine.Step();
            Assert.Equal(1f, Glow());
            Engine.Run(0.6f);
            Assert.Equal(0f, Glow());
        }
    }
}
