using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using DAP;
using TalroDor.GeometryJump;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TalroDor.Host
{
    /// <summary>
    /// The game: camera, ad centre, table readers, data and managers, background, the canvas
    /// (HUD, guides, start panel with the bag and ad buttons, bag window, game-over panel) and the
    /// input. Prefabs sit under an inactive holder, as assets do. Objects are built asleep and
    /// woken in load order once wired, so each Awake finds its fields and the managers it asks for.
    /// Typed lines: left, right (a touch on that half of the screen), escape, button NAME.
    /// </summary>
    public class GeometryJumpScene : IHostScene
    {
        /// <summary>
        /// Also used by the Home and Again buttons to reload this scene.
        /// </summary>
        public string Name => "GeometryJump";

        /// <summary>
        /// Replaced at each Build, so a reload wakes only the objects it made itself.
        /// </summary>
        List<GameObject> roots;
        /// <summary>
        /// Inactive holder: prefab children are inactive in the hierarchy, so their components
        /// never wake.
        /// </summary>
        Transform assets;
        /// <summary> Set by Again: the reloaded scene starts its run at once, as Start does. </summary>
        bool startOnLoad;
        /// <summary>
        /// Kept so that Build can press Start after everything is awake.
        /// </summary>
        Button play;

        public void Build()
        {
            roots = new List<GameObject>();
            assets = new GameObject("Prefabs").transform;
            // Made inactive before any prefab is put under it.
            assets.gameObject.SetActive(false);

            GameObject camGo = Root("Main Camera");
            Camera cam = camGo.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 5f;
            camGo.transform.position = new Vector3(4f, 0f, -10f);
            // Behind the view's left edge: what it touches (the plants) goes back to its pool.
            GameObject cleaner = Child("Cleaner", camGo.transform);
            // Local z 10 on a camera at z -10 puts the Cleaner at world z 0, level with the
            // plants.
            cleaner.transform.localPosition = new Vector3(-6f, 0f, 10f);
            BoxCollider2D cleanerBox = cleaner.AddComponent<BoxCollider2D>();
            cleanerBox.isTrigger = true;
            cleanerBox.size = new Vector2(1f, 30f);
            // Trigger contacts in 2D need a Rigidbody2D on one side, and Plant gives the plants
            // only a BoxCollider2D.
            cleaner.AddComponent<Rigidbody2D>();

            // The ad centre survives reloads (DontDestroyOnLoad), so a reload finds it there.
            if (Object.FindObjectOfType(typeof(DAPCenter)) == null)
            {
                GameObject dap = Root("DAPCenter");
                dap.AddComponent<DAPCenter>();
                // Child rather than Root: the video sits under the inactive DAPCenter root and
                // wakes with it.
                Child("DAPVideo", dap.transform).AddComponent<DAPVideo>();
            }

            Tables(Root("Tables"));
            Root("DataManager").AddComponent<DataManager>();

            GameObject pool = Root("Pool");
            pool.AddComponent<BPoolMan>();
            pool.AddComponent<PoolManager>().prefabs = new[] { Plant("Flower"), Plant("Bush") };

            GameManager gm = Root("GameManager").AddComponent<GameManager>();
            gm.platformPrefabs = new[] { Platform<PlatformLogic>("Platform"), Platform<SpeedUpLogic>("SpeedUp"), Platform<DangerousLogic>("Dangerous") };
            gm.pickupPrefabs = new[] { Pickup<DiamondLogic>("Diamond"), Pickup<IceLogic>("Ice"), Pickup<NoGapLogic>("NoGap"), Pickup<SeparateLogic>("Separate") };

            GameObject player = Root("Player");
            player.transform.position = new Vector3(0f, -2f, 0f);
            Sprite(player, "Sprites/Player/carrot");
            PlayerManager pm = player.AddComponent<PlayerManager>();
            GameObject boss = Root("Boss");
            Sprite(boss, "Sprites/Player/boss");
            boss.AddComponent<ContinuousMove>();

            SoundManager sound = Root("Sound").AddComponent<SoundManager>();
            sound.winFX = Child("WinFX", sound.transform).AddComponent<AudioSource>();
            sound.btnFX = Child("BtnFX", sound.transform).AddComponent<AudioSource>();
            Root("ItemSkill").AddComponent<PlayerItemSkill>();
            Root("EFFIce").AddComponent<ParticleSystem>();
            // roots.Last() is the object Root has just made, so each effect script sits beside its
            // ParticleSystem.
            roots.Last().AddComponent<EFFIce>();
            Root("EFFSeparate").AddComponent<ParticleSystem>();
            roots.Last().AddComponent<EFFSeparate>();

            Background();

            // Built before the canvas and the input, since both are given this same dialog.
            Transform tipDialog = TipDialogPrefab();
            Canvas(gm, pm, tipDialog);
            Root("Input").AddComponent<InputTouch>().tipDialog = tipDialog;

            // Wakes the roots in the order they were made: camera, ad centre, tables, DataManager,
            // pool, GameManager, player and so on.
            foreach (GameObject go in roots) go.SetActive(true);
            if (startOnLoad)
            {
                // Cleared before the click, so later builds start on the start panel unless Again
                // sets it again.
                startOnLoad = false;
                play.onClick.Invoke();
            }
        }

        void Tables(GameObject go)
        {
            // Each reader gets its text asset while asleep, so it is set before the reader's
            // Awake.
            Child("Language", go.transform).AddComponent<LocalLanguageReader>().Info = Resources.Load<TextAsset>("Language");
            Child("ItemInfo", go.transform).AddComponent<ItemInfoReader>().Info = Resources.Load<TextAsset>("ItemInfo");
            Child("DailyTarget", go.transform).AddComponent<TargetItemReader>().Info = Resources.Load<TextAsset>("DailyTarget");
        }

        void Background()
        {
            UpdateSpriteColor sky = Root("Sky").AddComponent<UpdateSpriteColor>();
            sky.image = Sprite(sky.gameObject, "Sprites/BG/sky");

            BGManager bg = Root("BG").AddComponent<BGManager>();
            // Sized strips trailing 0, 1 and 2 from the name, so Grass0 and Grass1 both load
            // Sprites/BG/Grass, and Cloud2 loads Sprites/BG/Cloud.
            bg.grasses = new[] { Sized("Grass0", bg.transform, 22.5f, 2f), Sized("Grass1", bg.transform, 22.5f, 2f) };
            bg.grassSR = bg.grasses[0].GetComponent<SpriteRenderer>();
            bg.clouds = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                bg.clouds[i] = Sized("Cloud" + i, bg.transform, 3f, 1.5f);
                // Clouds at x 0, 7 and 14, y 10.
                bg.clouds[i].position = new Vector3(i * 7f, 10f, 0f);
            }
            bg.mountains = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                bg.mountains[i] = Sized("Mountain" + i, bg.transform, 8f, 4f);
                // Mountains at x -4, 5 and 14, y -2.
                bg.mountains[i].position = new Vector3(i * 9f - 4f, -2f, 0f);
            }
            bg.plantInitX = new[] { 7, 5, 9 };

            Parallaxing layer = Root("FarHills").AddComponent<Parallaxing>();
            layer.isLooping = true;
            for (int i = 0; i < 3; i++)
            {
                // Hills 20 wide at x -20, 0 and 20, y -3.
                Sized("Hill" + i, layer.transform, 20f, 3f).position = new Vector3(i * 20f - 20f, -3f, 0f);
            }
        }

        void Canvas(GameManager gm, PlayerManager pm, Transform tipDialog)
        {
            GameObject canvasGo = Root("Canvas");
            Transform canvas = canvasGo.transform;
            CanvasManager cm = canvasGo.AddComponent<CanvasManager>();
            cm.pointText = Label("Point", canvas, "0");
            cm.diamondText = Label("Diamond", canvas, "0");
            cm.lifeText = Label("Life", canvas, "3");
            cm.guides = Child("Guides", canvas).transform;
            foreach (string guide in new[] { "Dangerous", "Ice", "NoGap", "Separate", "SpeedUp" })
            {
                GameObject g = Child(guide, cm.guides);
                Localized("GuideText", g.transform, "Guide" + guide);
                // Every guide starts hidden.
                g.SetActive(false);
            }

            Transform start = Child("StartPanel", canvas).transform;
            play = ButtonGo("BtnStart", start, "Start");
            // The Start click hides the start panel and then calls GameStart; the reload path at
            // 338 runs the same listener.
            play.onClick.AddListener(() => { start.gameObject.SetActive(false); gm.GameStart(); });

            BagManager bag = Child("BagWindow", canvas).AddComponent<BagManager>();
            bag.winBag = Child("Win", bag.transform).transform;
            // The bag window starts with a y scale of 0, so it is flat.
            bag.winBag.localScale = new Vector3(1f, 0f, 1f);
            bag.scrollView = Child("ScrollView", bag.winBag).transform;
            bag.content = Child("Content", bag.scrollView).transform;
            bag.emptyTip = Localized("EmptyTip", bag.winBag, "BagEmpty").transform;
            bag.emptyTip.gameObject.SetActive(false);
            bag.itemBag = ItemBagPrefab();
            ButtonGo("BtnBagClose", bag.winBag, "X").onClick.AddListener(bag.Close);
            // Asleep until BtnBag activates it, right before Show.
            bag.gameObject.SetActive(false);
            ButtonGo("BtnBag", start, "Bag").onClick.AddListener(() => { bag.gameObject.SetActive(true); bag.Show(); });

            GameObject ad = Child("ItemADCarrotaJam", start);
            Button adBtn = ad.AddComponent<Button>();
            ad.AddComponent<ShopNoADVideoTip>().tipDialog = tipDialog;
            ItemADCarrotaJam jam = ad.AddComponent<ItemADCarrotaJam>();
            jam.ADBtn = adBtn;
            jam.tarNum = 5;
            jam.processFillImage = Child("Fill", ad.transform).AddComponent<Image>();
            jam.processFillText = Label("FillText", ad.transform, "");
            jam.effInitTF = ad.transform;
            GameObject eff = Child("EFFCarrotReward", canvas);
            eff.AddComponent<ParticleSystem>();
            eff.AddComponent<EFFCarrotReward>();
            jam.targetEFF = eff.transform;
            jam.targetTF = cm.diamondText.transform;
            adBtn.onClick.AddListener(jam.OnADBtnClicked);

            GameOverGroupManager over = Child("GameOverGroup", canvas).AddComponent<GameOverGroupManager>();
            Transform ot = over.transform;
            over.tipsText = Localized("Tips", ot, "Relive");
            over.timeDownText = Label("TimeDown", ot, "5");
            over.orTF = Label("Or", ot, "/").transform;
            Button adVideo = ButtonGo("BtnADVideo", ot, "AD");
            adVideo.onClick.AddListener(over.OnADVideoBtnClicked);
            over.btnADVideoTF = adVideo.transform;
            Button angel = ButtonGo("BtnAngle", ot, "Angel");
            angel.onClick.AddListener(over.OnAngleBtnClicked);
            over.btnAngleTF = angel.transform;
            over.accountText = Localized("Account", ot, "Score");
            over.scoreText = Label("Score", ot, "0");
            foreach (Text t in new[] { over.accountText, over.scoreText })
            {
                // The score labels start at zero scale and hidden.
                t.transform.localScale = Vector3.zero;
                t.gameObject.SetActive(false);
            }
            over.btnHomeTF = ButtonGo("BtnHome", ot, "Home").transform;
            over.btnAgainTF = ButtonGo("BtnAgain", ot, "Again").transform;
            foreach (Transform b in new[] { over.btnHomeTF, over.btnAgainTF })
            {
                b.gameObject.AddComponent<CanvasGroup>();
                // Captured per button, so it is true only for Again; Home reloads onto the start
                // panel.
                bool again = b == over.btnAgainTF;
                // LoadScene(Name) reaches the engine's loader for this scene, which calls Build on
                // this instance again.
                b.GetComponent<Button>().onClick.AddListener(() => { startOnLoad = again; SceneManager.LoadScene(Name); });
                b.gameObject.SetActive(false);
            }
            over.gameObject.SetActive(false);
            pm.gameOverGroup = over;
        }

        Transform TipDialogPrefab()
        {
            TipDialog d = Child("TipDialog", assets).AddComponent<TipDialog>();
            d.winTipDialog = Child("Win", d.transform).transform;
            d.winTipDialog.localScale = new Vector3(1f, 0f, 1f);
            d.titleText = Label("Title", d.winTipDialog, "");
            d.contentText = Label("Content", d.winTipDialog, "");
            // PrefabButton returns the button's label, so okBtnText is that Text; OK sits at x
            // -100 and Cancel at x 100, both at y -80.
            d.okBtnText = PrefabButton("BtnOK", d.winTipDialog, "OnOKBtnClicked", -100f);
            d.okBtnText.gameObject.AddComponent<LocalText>().key = "OK";
            d.cancleBtnText = PrefabButton("BtnCancel", d.winTipDialog, "OnCancleBtnClicked", 100f);
            d.cancleBtnText.gameObject.AddComponent<LocalText>().key = "Cancel";
            return d.transform;
        }

        Transform ItemBagPrefab()
        {
            ItemBag row = Child("ItemBag", assets).AddComponent<ItemBag>();
            row.iconImage = Child("Icon", row.transform).AddComponent<Image>();
            row.introduceText = Label("Introduce", row.transform, "");
            row.countText = Label("Count", row.transform, "");
            // PrefabButton returns the label, so its parent is the button object, and that
            // object's Button is taken.
            row.useBtn = PrefabButton("BtnUse", row.transform, "OnUseBtnClicked", 0f).transform.parent.GetComponent<Button>();
            return row.transform;
        }

        GameObject Platform<T>(string name) where T : BasePlantform
        {
            GameObject go = Child(name, assets);
            go.AddComponent<T>();
            // The art sits on a child named PlantSprite and is chosen by the prefab's name.
            Sprite(Child("PlantSprite", go.transform), "Sprites/Platform/" + name);
            return go;
        }

        GameObject Pickup<T>(string name) where T : MonoBehaviour
        {
            GameObject go = Child(name, assets);
            Sprite(go, "Sprites/Pickup/" + name);
            go.AddComponent<T>();
            return go;
        }

        /// <summary> A background plant, taken away by ObstacleDestroyer when the camera's cleaner reaches it. </summary>
        GameObject Plant(string name)
        {
            GameObject go = Child(name, assets);
            Sprite(Child("Sprite", go.transform), "Sprites/BG/" + name);
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            go.AddComponent<ObstacleDestroyer>();
            return go;
        }

        GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        static GameObject Child(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            // Passing false keeps the new child at its default local position, rotation and scale
            // under the parent.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary> Missing art: Resources gives a blank sprite for the path. </summary>
        static SpriteRenderer Sprite(GameObject go, string path)
        {
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            sr.sprite = Resources.Load<Sprite>(path);
            return sr;
        }

        static Transform Sized(string name, Transform parent, float width, float height)
        {
            GameObject go = Child(name, parent);
            Sprite(go, "Sprites/BG/" + name.TrimEnd('0', '1', '2'));
            go.transform.localScale = new Vector3(width, height, 1f);
            return go.transform;
        }

        static Text Label(string name, Transform parent, string text)
        {
            Text t = Child(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        static Text Localized(string name, Transform parent, string key)
        {
            Text t = Label(name, parent, "");
            t.gameObject.AddComponent<LocalText>().key = key;
            return t;
        }

        static Button ButtonGo(string name, Transform parent, string text)
        {
            GameObject go = Child(name, parent);
            // The label's name is bracketed, as in "[BtnStart]", so a lookup by "BtnStart" reaches
            // the button, not its label.
            Label("[" + name + "]", go.transform, text);
            return go.AddComponent<Button>();
        }

        /// <summary> A prefab's button: each copy calls the named method of its own copy (see CallUp). </summary>
        static Text PrefabButton(string name, Transform parent, string method, float x)
        {
            GameObject go = Child(name, parent);
            go.transform.localPosition = new Vector3(x, -80f, 0f);
            go.AddComponent<Button>();
            go.AddComponent<CallUp>().method = method;
            return Label("[" + name + "]", go.transform, "");
        }

        /// <summary>
        /// What a prefab's button is wired to: the method of that name on the nearest component
        /// above it that has one, so a copy calls its own dialog or row. Missing arguments are null.
        /// </summary>
        class CallUp : MonoBehaviour, IPointerClickHandler
        {
            public string method;

            public void OnPointerClick(PointerEventData eventData)
            {
                Button b = GetComponent<Button>();
                // A click on a button that isn't interactable does nothing.
                if (b != null && !b.interactable) return;
                // Walks from this object up to the root. At each level the first component with a
                // public method of that name wins, so a copied dialog or row calls its own method.
                for (Transform t = transform; t != null; t = t.parent)
                {
                    foreach (MonoBehaviour c in t.GetComponents<MonoBehaviour>())
                    {
                        MethodInfo m = c.GetType().GetMethod(method);
                        if (m != null)
                        {
                            // Every argument is null, which Invoke turns into the default value
                            // for value-type parameters.
                            m.Invoke(c, new object[m.GetParameters().Length]);
                            return;
                        }
                    }
                }
            }
        }

        public bool Command(string line)
        {
            string[] w = line.Split(' ');
            switch (w[0])
            {
                case "left":
                case "right":
                    // A touch that ends a guide's pause only goes on; any other lands before the lane shows.
                    bool paused = Time.timeScale == 0f;
                    // A touch at a quarter or three quarters of the screen width, at half height;
                    // an 800-wide screen gives x 200 or 600.
                    Touch t = new Touch { fingerId = 0, position = new Vector2(Screen.width * (w[0] == "left" ? 0.25f : 0.75f), Screen.height * 0.5f), phase = TouchPhase.Began };
                    Input.SetTouches(t);
                    Engine.Step();
                    Input.SetTouches();
                    // When not paused, 0.35 s runs so the hop lands before the lane is printed.
                    if (!paused) Engine.Run(0.35f);
                    System.Console.WriteLine("  lane: " + Lane());
                    return true;
                case "escape":
                    Input.SetKey(KeyCode.Escape, true);
                    Engine.Step();
                    Input.SetKey(KeyCode.Escape, false);
                    return true;
                case "button" when w.Length == 2:
                    // Only active objects count, unlike the host's press and click; with w.Length
                    // == 2, names with spaces can't match.
                    GameObject go = Engine.AllObjects.FirstOrDefault(g => g.name == w[1] && g.activeInHierarchy);
                    if (go == null) System.Console.WriteLine("no active button " + w[1]);
                    else EventSystem.SendPointerClick(go);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The slots from one behind the player: P player, B chaser, d i b s pickups (diamond, ice,
        /// bridge, split), = platform, &gt; SpeedUp, ! Dangerous, _ gap.
        /// </summary>
        static string Lane()
        {
            PlayerManager player = Object.FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
            GameManager gm = Object.FindObjectOfType(typeof(GameManager)) as GameManager;
            ContinuousMove boss = Object.FindObjectOfType(typeof(ContinuousMove)) as ContinuousMove;
            if (player == null || gm == null) return "";
            // The player's slot is its x divided by smallSpace, rounded: x 7.4 with smallSpace 2
            // gives 3.7, so slot 4.
            int me = Mathf.RoundToInt(player.transform.position.x / gm.smallSpace);
            List<GameObject> live = Engine.AllObjects.Where(g => g.activeInHierarchy).ToList();
            StringBuilder sb = new StringBuilder();
            // Twelve slots, from one behind the player to ten ahead.
            for (int slot = me - 1; slot <= me + 10; slot++)
            {
                float x = slot * gm.smallSpace;
                // An object belongs to a slot when it is less than half a slot from that slot's
                // centre.
                System.Func<GameObject, bool> here = g => Mathf.Abs(g.transform.position.x - x) < gm.smallSpace / 2;
                GameObject pick = live.FirstOrDefault(g => here(g) && (g.GetComponent<DiamondLogic>() != null || g.GetComponent<IceLogic>() != null
                    || g.GetComponent<NoGapLogic>() != null || g.GetComponent<SeparateLogic>() != null));
                BasePlantform p = gm.PlatformAt(x);
                // Priority within a slot: the player, then the chaser, then a pickup, then the
                // platform's kind, or a gap.
                char c = slot == me ? 'P' : boss != null && here(boss.gameObject) ? 'B'
                    : pick != null ? (pick.GetComponent<DiamondLogic>() != null ? 'd' : pick.GetComponent<IceLogic>() != null ? 'i' : pick.GetComponent<NoGapLogic>() != null ? 'b' : 's')
                    : p == null ? '_' : p is SpeedUpLogic ? '>' : p is DangerousLogic ? '!' : '=';
                sb.Append(c).Append(' ');
            }
            // The suffix marks a lane shown while GameManager is not running a game.
            return sb.ToString().TrimEnd() + (gm.isGaming ? "" : "   (not running)");
        }
    }
}
