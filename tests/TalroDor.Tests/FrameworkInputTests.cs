/*
 * Drives the BInput and BInputWait waits by setting key, touch, mouse, acceleration and pointer
 * state through Input and EventSystem, advancing frames with Engine.Step or time with Engine.Run,
 * and counting how often each callback fires. Waiter builds the scene most waits need: an
 * orthographic main camera and an EventSystem, plus an empty object to host the wait. The theories
 * vary the wait mode and BD_InputWaitingTimes, so each row shows how often one mode fires in one
 * case. The first test builds the host's InputTestScene and checks how its cube and UI element
 * respond.
 */
using System;
using System.Linq;
using TalroDor.Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace TalroDor.Tests
{
    /// <summary>The input waits, through the InputTest sample and one by one.</summary>
    public class FrameworkInputTests
    {
        /// <summary>
        /// The camera is tagged MainCamera, so Unity's Camera.main finds it when screen points are
        /// mapped. The returned object only hosts the wait components.
        /// </summary>
        static GameObject Waiter()
        {
            Fx.Reset();
            GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>().orthographic = true;
            new GameObject("EventSystem").AddComponent<EventSystem>();
            return new GameObject("waiter");
        }

        [Fact]
        public void InputTestSceneMovesAndScalesItsObjectsOnKeysDragsAndPresses()
        {
            Fx.Reset();
            new InputTestScene().Build();
            Engine.Step();
            Transform cube = Fx.Find("InputTest").transform;
            // W is held for ten frames, which moves the cube up by 1 in total.
            Input.SetKey(KeyCode.W, true);
            for (int i = 0; i < 10; i++) Engine.Step();
            Input.SetKey(KeyCode.W, false);
            Assert.Equal(1f, cube.position.y, 3);

            Fx.Drag(100, 900, 400, 900, 700, 900);
            Engine.Run(0.3f);
            Assert.Equal(0.5f, cube.position.x, 3);
            Fx.Drag(700, 900, 100, 900);
            Engine.Run(0.3f);
            Assert.Equal(0f, cube.position.x, 3);

            Transform ui = Fx.Find("testUi").transform;
            // A pointer down on testUi swells it to about 1.25 to 1.31 within 0.3 s, and it eases
            // back to 1 by 0.7 s.
            EventSystem.SendPointerDown(ui.gameObject);
            Engine.Run(0.3f);
            Assert.InRange(ui.localScale.x, 1.25f, 1.31f);
            Engine.Run(0.4f);
            Assert.Equal(1f, ui.localScale.x, 2);

            // R sends the cube back to the origin within 0.8 s.
            Fx.Key(KeyCode.R);
            Engine.Run(0.8f);
            Fx.Equal(Vector3.zero, cube.position);
        }

        /// <summary>
        /// Each round holds S for four frames and then releases it for one, twice in all.
        /// Click-once fires 1 time and click-forever fires once per press (2). A hold wait fires on
        /// each of the 2 x 4 held frames (8), even with iwtWaitOnce.
        /// </summary>
        [Theory]
        [InlineData(BD_WaitKeyMode.wkmKeyClick, BD_InputWaitingTimes.iwtWaitOnce, 1)]
        [InlineData(BD_WaitKeyMode.wkmKeyClick, BD_InputWaitingTimes.iwtWaitForever, 2)]
        [InlineData(BD_WaitKeyMode.wkmKeyHold, BD_InputWaitingTimes.iwtWaitOnce, 8)] // hold fires every held frame
        public void WaitKeyFiresPerPressOrPerHeldFrame(BD_WaitKeyMode mode, BD_InputWaitingTimes times, int expected)
        {
            GameObject go = Waiter();
            int n = 0;
            BInput.WaitKey(go, KeyCode.S, mode, () => n++, times);
            for (int press = 0; press < 2; press++)
            {
                Input.SetKey(KeyCode.S, true);
                for (int i = 0; i < 4; i++) Engine.Step();
                Input.SetKey(KeyCode.S, false);
                Engine.Step();
            }
            Assert.Equal(expected, n);
        }

        [Theory]
        [InlineData(false, BD_InputWaitingTimes.iwtWaitOnce, 1)]
        [InlineData(false, BD_InputWaitingTimes.iwtWaitForever, 3)]
        [InlineData(true, BD_InputWaitingTimes.iwtWaitOnce, 1)]
        [InlineData(true, BD_InputWaitingTimes.iwtWaitForever, 3)]
        public void TouchAndPressWaitsFireOnceOrForever(bool press, BD_InputWaitingTimes times, int expected)
        {
            GameObject go = Waiter();
            int n = 0;
            if (press) BInput.WaitPress(go, () => n++, times);
            else BInput.WaitTouch(go, 2, () => n++, times);
            Input.SetTouches(new Touch { fingerId = 0 });
            Engine.Step();
            Assert.Equal(0, n);
            for (int i = 0; i < 3; i++)
            {
                if (press) EventSystem.SendPointerDown(go);
                else Input.SetTouches(new Touch { fingerId = 0 }, new Touch { fingerId = 1 });
                Engine.Step();
            }
            Assert.Equal(expected, n);
        }

        /// <summary>
        /// Strokes are screen x,y pairs. Each row draws its stroke twice with iwtWaitOnce, so no
        /// row may count more than 1.
        /// </summary>
        [Theory]
        [InlineData(BD_LineMode.lmDontCare, "right", 1)]
        [InlineData(BD_LineMode.lmDontCare, "up", 1)]
        [InlineData(BD_LineMode.lmDontCare, "short", 0)]
        [InlineData(BD_LineMode.lmTransverseLine, "left", 1)]
        [InlineData(BD_LineMode.lmTransverseLine, "up", 0)]
        [InlineData(BD_LineMode.lmTransverseLineLeftToRight, "right", 1)]
        [InlineData(BD_LineMode.lmTransverseLineLeftToRight, "zigzag", 0)]
        [InlineData(BD_LineMode.lmTransverseLineRightToLeft, "left", 1)]
        [InlineData(BD_LineMode.lmTransverseLineRightToLeft, "right", 0)]
        [InlineData(BD_LineMode.lmVerticalLine, "down", 1)]
        [InlineData(BD_LineMode.lmVerticalLineDownToUp, "up", 1)]
        [InlineData(BD_LineMode.lmVerticalLineDownToUp, "down", 0)]
        [InlineData(BD_LineMode.lmVerticalLineUpToDown, "down", 1)]
        public void WaitDrawLineFiresOnceForAStrokeOfItsMode(BD_LineMode mode, string stroke, int expected)
        {
            GameObject go = Waiter();
            int n = 0;
            BInput.WaitDrawLine(go, mode, 100, () => n++, BD_InputWaitingTimes.iwtWaitOnce);
            // Horizontal strokes drift 50 px in y and vertical ones 40 px in x. "short" spans only
            // 60 px against the 100 given to the wait. The default "zigzag" goes 100, 500, 300,
            // 700, so it reverses partway.
            float[] points = stroke switch
            {
                "right" => new float[] { 100, 900, 400, 900, 700, 950 },
                "left" => new float[] { 700, 950, 400, 900, 100, 900 },
                "up" => new float[] { 500, 300, 520, 700, 540, 1100 },
                "down" => new float[] { 540, 1100, 520, 700, 500, 300 },
                "short" => new float[] { 500, 900, 560, 900 },
                _ => new float[] { 100, 900, 500, 900, 300, 900, 700, 900 },
            };
            Fx.Drag(points);
            Fx.Drag(points);
            Assert.Equal(expected, n);
        }

        /// <summary>
        /// Points lie on a 300 px radius around (540, 960), starting at the top and stepping 30
        /// degrees.
        /// </summary>
        [Theory]
        [InlineData(BD_CircleMode.cmClockwise, -1, 1)]
        [InlineData(BD_CircleMode.cmClockwise, 1, 0)]
        [InlineData(BD_CircleMode.cmAntiClockwise, 1, 1)]
        [InlineData(BD_CircleMode.cmAntiClockwise, -1, 0)]
        [InlineData(BD_CircleMode.cmDontCare, 1, 1)]
        [InlineData(BD_CircleMode.cmDontCare, 0, 0)] // an open arc
        public void WaitDrawCircleFiresForACircleDrawnItsWay(BD_CircleMode mode, int turn, int expected)
        {
            GameObject go = Waiter();
            int n = 0;
            BInput.WaitDrawCircle(go, mode, 0.3f, () => n++, BD_InputWaitingTimes.iwtWaitForever);
            Engine.Step();
            // Screen y grows upward, so turn -1, which lowers the angle, traces a clockwise
            // circle. Twelve steps (13 points) close 360 degrees. Turn 0 takes the clockwise
            // direction for only 6 steps, giving a 180-degree open arc that cmDontCare rejects.
            int steps = turn == 0 ? 6 : 12;
            float[] points = Enumerable.Range(0, steps + 1).SelectMany(i =>
            {
                double a = Math.PI / 2 + (turn == 0 ? -1 : turn) * i * Math.PI / 6;
                return new[] { 540 + 300 * (float)Math.Cos(a), 960 + 300 * (float)Math.Sin(a) };
            }).ToArray();
            Fx.Drag(points);
            Assert.Equal(expected, n);
        }

        /// <summary>
        /// The threshold is 2. With support, a pressure of 1 held for 1.5 s does not fire, and 2.5
        /// fires within the next 0.5 s. Without support, the pressure stays 1 and the 2.0 s total
        /// hold fires instead.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)] // no pressure support: a 1.6 s hold stands in
        public void WaitPressureFiresOncePerTouch(bool supported)
        {
            GameObject go = Waiter();
            Input.touchPressureSupported = supported;
            int n = 0;
            BInput.WaitPressure(go, 2f, () => n++, BD_InputWaitingTimes.iwtWaitForever);
            for (int touch = 1; touch <= 2; touch++)
            {
                Input.SetTouches(new Touch { pressure = 1f });
                Engine.Run(1.5f);
                Assert.Equal(touch - 1, n);
                Input.SetTouches(new Touch { pressure = supported ? 2.5f : 1f });
                Engine.Run(0.5f);
                Assert.Equal(touch, n);
                // Lifting every touch for a frame re-arms the wait, so the second touch fires
                // again and n counts one per touch.
                Input.SetTouches();
                Engine.Step();
            }
        }

        [Fact]
        public void WaitYoYoFiresOnAnAccelerationJumpOrGAtMostOncePerSecond()
        {
            GameObject go = Waiter();
            int n = 0;
            BInput.WaitYoYo(go, () => n++, BD_InputWaitingTimes.iwtWaitForever);
            // Time passes before the first shake so that it falls outside the once-per-second
            // limit.
            Engine.Run(1.1f);
            // A sideways jump in acceleration fires the wait and sets gravity to (9000, 0).
            Input.SetAcceleration(new Vector3(1f, -1f, 0f));
            Engine.Step();
            Assert.Equal(1, n);
            Fx.Equal(new Vector2(9000f, 0f), Physics2D.gravity);
            // Back at rest, gravity reads (0, -1000) within 0.3 s.
            Input.SetAcceleration(new Vector3(0f, -1f, 0f));
            Engine.Run(0.3f);
            Fx.Equal(new Vector2(0f, -1000f), Physics2D.gravity);
            // G comes only 0.3 s after the shake, inside the one-second limit, so it does not
            // fire. The next G, 1.1 s after the shake, does.
            Fx.Key(KeyCode.G);
            Assert.Equal(1, n);
            Engine.Run(0.8f);
            Fx.Key(KeyCode.G);
            Assert.Equal(2, n);

            // A one-shot wait ends only once its shake's gravity is undone.
            UnityEngine.Object.Destroy(go.GetComponent<BInputWaitYoYo>());
            int once = 0;
            // The one-shot fires on G, and within 0.3 s gravity is back at (0, -980) and the
            // component has removed itself.
            BInput.WaitYoYo(go, () => once++, BD_InputWaitingTimes.iwtWaitOnce);
            Engine.Step();
            Fx.Key(KeyCode.G);
            Engine.Run(0.3f);
            Assert.Equal(1, once);
            Fx.Equal(new Vector2(0f, -980f), Physics2D.gravity);
            Assert.Null(go.GetComponent<BInputWaitYoYo>());
        }

        [Fact]
        public void InputWaitFiresOnceOnKeyDownTouchOrMouseAndPress()
        {
            GameObject go = Waiter();
            int key = 0, touch = 0, press = 0;
            // Each BInputWait wait is one-shot; the test tries to fire each of them twice and
            // expects 1 every time.
            BInputWait.WaitKey(go, KeyCode.A, () => key++);
            BInputWait.WaitTouch(go, 1, () => touch++);
            BInputWait.WaitPress(go, () => press++);
            // A held A spans two frames and is then pressed again, yet the key wait fires only for
            // the first press.
            Input.SetKey(KeyCode.A, true);
            Engine.Step();
            Engine.Step();
            Input.SetKey(KeyCode.A, false);
            Fx.Key(KeyCode.A);
            Input.SetMouse(Vector3.zero, true);
            Engine.Step();
            Assert.Equal(1, touch);                             // a mouse button counts as a touch
            Input.SetMouse(Vector3.zero, false);
            // Once spent, the touch wait ignores a real touch.
            Input.SetTouches(new Touch());
            Engine.Step();
            Input.SetTouches();
            int tap = 0;
            // A touch and a mouse press in the same frame fire the new wait once, not twice.
            BInputWait.WaitTouch(go, 1, () => tap++);
            Input.SetTouches(new Touch());                      // a tap that also counts as a mouse press
            Input.SetMouse(Vector3.zero, true);
            Engine.Step();
            Assert.Equal(1, tap);
            Input.SetMouse(Vector3.zero, false);
            Input.SetTouches(new Touch());
            Engine.Step();
            // Two pointer downs on go count as a single press.
            EventSystem.SendPointerDown(go);
            Engine.Step();
            EventSystem.SendPointerDown(go);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { key, touch, press });
        }
    }
}
