/*
 * Checks that a depot component turns tab- or comma-separated text into typed rows, looked up by
 * the first column's id or by position. The text can come from a text field, a TextAsset, a
 * Resources file, an HTTP URL or a cache folder named by a leading "@". Each test starts with
 * Fx.Reset, which points the engine at a new temp folder. The class's Dispose calls Fx.Done, which
 * puts back the Resources path that ResourceFile may have moved. Fx adds components to inactive
 * objects so fields are set before they wake. Its RunUntil sleeps between frames so the listener
 * thread in Fx.Web can answer, and it also holds input and exact-equality helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace TalroDor.Tests
{
    /// <summary>Tables read from text, a TextAsset, Resources, the web and the cache.</summary>
    public class FrameworkTablesTests : IDisposable
    {
        /// <summary>
        /// Two rows share id 101, and the tests expect Count 2 with "Gold" under "101": the first
        /// row with an id is kept and "Copper" is dropped, so index 1 is 102 Potion.
        /// </summary>
        const string Table = "id\tname\tprice\n101\tGold\t5\n102\tPotion\t12\n101\tCopper\t1\n";

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterward, so the Resources
        /// path is restored even when an assert fails.
        /// </summary>
        public void Dispose() => Fx.Done();

        [Theory]
        [InlineData(BCCharSplite.csTab, '\t')]
        [InlineData(BCCharSplite.csComma, ',')]
        public void TextBecomesTypedRowsAndLoadedTurnsTrueASecondLater(BCCharSplite split, char separator)
        {
            Fx.Reset();
            BDepot depot = Fx.Inactive<BDepot>("depot");
            depot.CharSplite = split;
            // Every tab becomes the separator under test, so the csComma case reads the same table
            // as comma-separated text.
            depot.Text = Table.Replace('\t', separator);
            // Waking parses the text at once: Count and both lookups hold without a frame being
            // run.
            depot.gameObject.SetActive(true);
            Assert.Equal(2, depot.Count);
            Assert.Equal("Gold", depot["101"].name);
            Assert.Equal(12, depot[1].price);
            Assert.False(depot.loaded);
            // loaded flips between 0.9 and 1.1 s of game time: still false after 0.9 s, true after
            // 0.2 s more.
            Engine.Run(0.9f);
            Assert.False(depot.loaded);
            Engine.Run(0.2f);
            Assert.True(depot.loaded);
        }

        [Fact]
        public void TextAssetAndResourcesFileAreRead()
        {
            Fx.Reset();
            Fx.ResourceFile("Data/items.txt", Table);
            BDepot fromAsset = Fx.Inactive<BDepot>("asset");
            // Resources.Load takes the path without its extension, so "Data/items" finds the
            // "Data/items.txt" written above.
            fromAsset.Info = Resources.Load<TextAsset>("Data/items");
            fromAsset.gameObject.SetActive(true);
            Assert.Equal("Potion", fromAsset["102"].name);

            BDepot fromFile = new GameObject("file").AddComponent<BDepot>();
            // The object is active on creation, so Load(folder, name) reads the same resource
            // without the inactive-object step.
            fromFile.Load("Data", "items");
            Assert.Equal(5, fromFile["101"].price);
        }

        [Fact]
        public void UrlAndLoadUrlReadTheTableOverHttp()
        {
            Fx.Reset();
            using Fx.Web web = new Fx.Web(_ => (200, Table));
            BDepot byField = Fx.Inactive<BDepot>("field");
            byField.URL = web.Url;
            byField.gameObject.SetActive(true);
            BDepot byLoad = new GameObject("load").AddComponent<BDepot>();
            // The second argument is the wait limit; the failure test below shortens it for a
            // server that never answers.
            byLoad.Load(web.Url, 3f);
            // RunUntil returns false if 3 s of game time pass first, so a load that hangs fails
            // here instead of blocking.
            Assert.True(Fx.RunUntil(() => byField.Count == 2 && byLoad.Count == 2, 3f));
            Assert.Equal("Potion", byLoad["102"].name);
            // The HTTP fetch runs on an ICWebText component added to the depot's object, and its
            // WS records the outcome.
            Assert.Equal(ICWebState.plSuccess, byLoad.GetComponent<ICWebText>().WS);
        }

        [Theory]
        [InlineData(200, "")]    // an empty body is a failure
        [InlineData(404, Table)] // an HTTP error
        [InlineData(0, null)]    // never answers: fails after MaxWait
        public void FailedWebLoadReportsFailureOnceAndFallsBackToInfo(int status, string body)
        {
            Fx.Reset();
            using Fx.Web web = new Fx.Web(_ => status == 0 ? (0, null) : (status, body));
            BDepot depot = new GameObject("depot").AddComponent<BDepot>();
            Fx.ResourceFile("Data/items.txt", Table);
            // Info is the fallback: the Count of 2 checked at the end can only come from this
            // asset.
            depot.Info = Resources.Load<TextAsset>("Data/items");
            depot.Load(web.Url, status == 0 ? 0.5f : 3f);
            List<bool> results = new List<bool>();
            // Every report is recorded, so a failure reported more than once would show up as a
            // second entry.
            depot.GetComponent<ICWebText>().mOnLoaded += (ok, text) => results.Add(ok);
            if (status == 0)
            {
                // With a 0.5 s limit, the first 0.6 s must still pass with no result for the
                // silent server.
                Fx.RunUntil(() => false, 0.6f);
                Assert.Empty(results);
            }
            Fx.RunUntil(() => false, 3.5f);
            // Exactly one false for each of the three cases, whether the body was empty, an HTTP
            // error or never sent.
            Assert.Equal(new[] { false }, results);
            Assert.Equal(2, depot.Count);
        }

        [Fact]
        public void AtUrlReadsTheCacheAndOnAMissFallsToText()
        {
            // The returned folder is where the "@" cache lookup looks for its WebCache folder.
            string dir = Fx.Reset();
            Directory.CreateDirectory(Path.Combine(dir, "WebCache"));
            File.WriteAllText(Path.Combine(dir, "WebCache", "items"), Table);
            BDepot hit = Fx.Inactive<BDepot>("hit");
            // The test expects "@it@ems" to find the file "items", so every "@" is dropped from
            // the name.
            hit.URL = "@it@ems";
            hit.gameObject.SetActive(true);
            Assert.Equal(2, hit.Count);

            BDepot miss = Fx.Inactive<BDepot>("miss");
            // No cache file exists for "none". The depot falls back to Text, and no ICWebText is
            // added, so a cache name never becomes an HTTP request.
            miss.URL = "@none";
            miss.Text = "id\tname\n7\tHat\n";
            miss.gameObject.SetActive(true);
            Assert.Equal("Hat", miss["7"].name);
            Assert.Null(miss.GetComponent<ICWebText>());
        }
    }

    /// <summary>Steps the framework tests share.</summary>
    static class Fx
    {
        /// <summary>
        /// Captured once, before any test can move it; Done restores it, and ResourceFile compares
        /// against it.
        /// </summary>
        static readonly string resources = Engine.ResourcesPath;

        public static string Reset()
        {
            // Each call makes a new uniquely named folder, so no test sees another's saved state.
            string dir = Directory.CreateTempSubdirectory("talrodor-fx").FullName;
            Engine.Reset(dir);
            return dir;
        }

        /// <summary>Restores what a test may have pointed elsewhere.</summary>
        public static void Done() => Engine.ResourcesPath = resources;

        /// <summary>A component on an inactive object: fields set now are there when it wakes, as a scene's are.</summary>
        public static T Inactive<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>Writes a file into a Resources folder of the test's own.</summary>
        public static void ResourceFile(string path, string text)
        {
            // The first file a test writes moves Resources under the test's own data folder, so
            // the shared one is never written. Later files in the same test then land there too.
            if (Engine.ResourcesPath == resources)
                Engine.ResourcesPath = Path.Combine(Engine.PersistentDataPath, "Resources");
            // Backslashes are turned into forward slashes before the path is joined.
            string file = Path.Combine(Engine.ResourcesPath, path.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        /// <summary>
        /// Matches inactive objects too, unlike the active-only finders in the game tests.
        /// </summary>
        public static GameObject Find(string name) => Engine.AllObjects.FirstOrDefault(g => g.name == name);

        /// <summary>Each component exactly equal (the stand-in's value types carry no Equals of their own).</summary>
        public static void Equal(Vector3 want, Vector3 got) => Assert.Equal(new[] { want.x, want.y, want.z }, new[] { got.x, got.y, got.z });
        /// <summary>
        /// Compares component arrays with exact float equality, with no tolerance; the Vector3 and
        /// Color overloads work the same way.
        /// </summary>
        public static void Equal(Quaternion want, Quaternion got) => Assert.Equal(new[] { want.x, want.y, want.z, want.w }, new[] { got.x, got.y, got.z, got.w });
        public static void Equal(Color want, Color got) => Assert.Equal(new[] { want.r, want.g, want.b, want.a }, new[] { got.r, got.g, got.b, got.a });

        public static void Key(KeyCode key)
        {
            // Down for one frame and up for the next, so the press and the release each land in
            // their own frame.
            Input.SetKey(key, true);
            Engine.Step();
            Input.SetKey(key, false);
            Engine.Step();
        }

        /// <summary>Mouse held moving through the points (x, y pairs), one frame each, then released.</summary>
        public static void Drag(params float[] xy)
        {
            // The values are read in x, y pairs, and the mouse is held down at each point for one
            // frame.
            for (int i = 0; i < xy.Length; i += 2)
            {
                Input.SetMouse(new Vector3(xy[i], xy[i + 1], 0), true);
                Engine.Step();
            }
            // The release happens where the drag ended, in a frame of its own.
            Input.SetMouse(Input.mousePosition, false);
            Engine.Step();
        }

        /// <summary>Runs frames, giving the HTTP threads real time, until done or the game time is up.</summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            // t counts game time at 60 frames a second, so 3 s allows about 180 frames. The 10 ms
            // sleep gives the HTTP threads real time.
            for (float t = 0; t < seconds; t += 1f / 60f)
            {
                if (done()) return true;
                Thread.Sleep(10);
                Engine.Step();
            }
            // A last check covers a condition met by the final frame.
            return done();
        }

        /// <summary>An HTTP server on 127.0.0.1; an answer with no body leaves the request unanswered.</summary>
        public sealed class Web : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            readonly List<HttpListenerContext> held = new List<HttpListenerContext>();
            public readonly string Url;

            public Web(Func<HttpListenerRequest, (int status, string body)> answer)
            {
                // Binding port 0 makes the OS pick a free port; the probe is stopped so
                // HttpListener can take that port.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                // A background thread does not keep the test process alive.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // GetContext blocks until a request arrives, and it throws once the
                            // listener is closed, which ends the loop through the catch.
                            HttpListenerContext c = listener.GetContext();
                            (int status, string body) = answer(c.Request);
                            // Held contexts are kept referenced and never answered, so the client
                            // waits until its own limit.
                            if (body == null) { held.Add(c); continue; }
                            byte[] bytes = Encoding.UTF8.GetBytes(body);
                            c.Response.StatusCode = status;
                            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Closing the listener is what stops the serving thread.
            /// </summary>
            public void Dispose() => listener.Close();
        }
    }
}
