/*
 * Tests NMount lookups and mounted items, the delete marking of NLDictinary, and the NNerve relay,
 * using FwNerve as a listener that records every NNInfo it is handed. The nerve test registers
 * three listeners, one of them not living, and sends messages with key-value parameter lists. It
 * then steps frame by frame to show that one message goes out per frame and that only living
 * listeners receive it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace TalroDor.Tests.Framework
{
    /// <summary>
    /// Living drives NerveLiving, so a test can silence a registered listener by setting it to
    /// false.
    /// </summary>
    public class FwNerve : MonoBehaviour, INerve
    {
        public bool Living = true;
        public List<NNInfo> Got = new List<NNInfo>();
        public GameObject NerveGO => gameObject;
        public bool NerveLiving => Living;
        public void HandleInfo(NNInfo info) => Got.Add(info);
        public void ReigistNerve() => NNerve.REGIST(this);
    }

    /// <summary>Mounts and the nerve relay.</summary>
    public class FrameworkMountsNerveTests
    {
        [Fact]
        public void MountFindsPointsByTypeAndItemsFollowThem()
        {
            Fw.Reset();
            GameObject body = Fw.Go("Body");
            Transform head = Fw.Go("Head", new Vector3(0, 2, 0), body.transform).transform;
            NMount mount = body.AddComponent<NMount>();
            mount.Mounts["mtHead"] = head;
            // Adding the same key a second time, or an empty key, leaves one entry, and it still
            // holds the first transform.
            mount.Mounts.Add("mtHead", body.transform);
            mount.Mounts[""] = body.transform;
            Assert.Same(head, mount[NMountType.mtHead]);
            Assert.Same(head, mount["mtHead"]);
            Assert.Null(mount[NMountType.mtTail]);
            Assert.Equal(1, mount.Mounts.Count);
            Assert.Same(head, new NMountOwner { Mount = mount }.GetMount(NMountType.mtHead));

            GameObject hat = Fw.Go("Hat");
            hat.SetActive(false);
            // AddMountItem activates the hat and, after a frame, places it at head. After the body
            // moves to (5,0,0), the hat follows the head's local (0,2,0) to (5,2,0) and takes its
            // rotation.
            mount.AddMountItem(NMountType.mtHead, hat);
            Engine.Step();
            Assert.True(hat.activeSelf);
            Fx.Equal(head.position, hat.transform.position);
            body.transform.position = new Vector3(5, 0, 0);
            head.rotation = Quaternion.Euler(0, 90, 0);
            Engine.Step();
            Fx.Equal(new Vector3(5, 2, 0), hat.transform.position);
            Fx.Equal(head.rotation, hat.transform.rotation);
        }

        [Fact]
        public void DictionaryRemovesKeepKeysAndValuesPaired()
        {
            Fw.Reset();
            NLDictinary d = new NLDictinary();
            Object[] v = { new GameObject("a"), new GameObject("b"), new GameObject("c"), new GameObject("d") };
            foreach (Object o in v)
                d[o.name] = o;
            // Remove acts at once, while SignToDelete only marks a key, so b, c and d still count
            // 3 until FlushDelete. After the flush only c is left, and a missing key reads null.
            d.Remove("a");
            d.SignToDelete("b");
            d.SignToDelete("d");
            d.SignToDelete("b");                                // marked twice, removed once
            Assert.Equal(3, d.Count);
            d.FlushDelete();
            Assert.Equal(new[] { "c" }, d.Names);
            Assert.Same(v[2], d["c"]);
            Assert.Null(d["b"]);
        }

        [Fact]
        public void NerveRelaysOneMessageAFrameToLivingListeners()
        {
            Fw.Reset();
            NNerve.SEND("lost", null);                          // no relay awake yet: dropped
            Fw.Go("Brain").AddComponent<NNerve>();
            FwNerve a = Fw.Go("A").AddComponent<FwNerve>(), b = Fw.Go("B").AddComponent<FwNerve>(), dead = Fw.Go("D").AddComponent<FwNerve>();
            dead.Living = false;
            foreach (FwNerve n in new[] { a, b, dead })
                n.ReigistNerve();
            // Parameters are key-value pairs: the repeated "hp" keeps its first value 5, and the
            // trailing "odd" has no value and is dropped.
            NNerve.SEND("hit", a, "hp", 5, "dir", 1, "hp", 9, "odd");
            NNerve.SEND("heal", b);
            // Only "hit" goes out in this frame, to every living listener including its sender a;
            // "heal" waits for the next frame.
            Engine.Step();
            Assert.Single(a.Got);
            Assert.Equal("hit", b.Got[0].Info);
            Assert.Same(a, a.Got[0].Sender);
            Assert.Equal(new Dictionary<string, object> { { "hp", 5 }, { "dir", 1 } }, a.Got[0].mParams);
            Assert.Empty(dead.Got);

            // b has stopped living, so the second frame's "heal" reaches only a, and b keeps its
            // single message.
            b.Living = false;
            Engine.Step();
            Assert.Equal("heal", a.Got[1].Info);
            Assert.Single(b.Got);
            // The queue is empty, so a third frame delivers nothing.
            Engine.Step();
            Assert.Equal(2, a.Got.Count);
        }
    }
}
