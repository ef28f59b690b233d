using TalroDor.BackPack;
using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.GeometryJump
{
    public class DataManager : MonoBehaviorHelper
    {
        public static DataManager instance;

        [SerializeField]
        public Score SCORE;
        [SerializeField]
        Item LIFE;
        [SerializeField]
        Item DIAMOND;

        /// <summary>
        /// These are static, so they are shared by every DataManager and are not reset by Awake.
        /// </summary>
        public static Dictionary<int, ItemInfo> itemInfos = new Dictionary<int, ItemInfo>();
        public static List<TargetItem> targetInfos = new List<TargetItem>();

        BDItemGroup playerBag;
        DailyTargetGroup dailyTarget;
        SettingGroup settings;
        /// <summary>
        /// 语言
        /// </summary>
        public static Dictionary<string, string> languageEN = new Dictionary<string, string>();
        public static Dictionary<string, string> languageCH = new Dictionary<string, string>();
        public static Dictionary<string, string> language = new Dictionary<string, string>();
        /// <summary>
        /// 钻石倍数
        /// </summary>
        public int diamondFactor = 1;
        public delegate void _SetPoint(int point, int thisPoint);
        public static event _SetPoint OnSetPoint;
        public delegate void _SetDiamond(int diamond, int _lastDiamond);
        public static event _SetDiamond OnSetDiamond;
        public delegate void _SetLife(int life);
        public static event _SetLife OnSetLife;

        private void Awake()
        {
            // Each Awake replaces the static reference, so the latest DataManager wins.
            instance = this;

            SCORE = new Score();
            // Lives start at 3 and diamonds at 0 in these Item objects.
            LIFE = new Item(ItemType.LIFE, 3);
            DIAMOND = new Item(ItemType.DIAMOND, 0);
            // The bag is rebuilt from the ';'-separated "Bag" string, and an absent key yields an
            // empty string.
            playerBag = BDItemGroup.CreateFromStr(PlayerPrefs.GetString("Bag", string.Empty), ';');
            dailyTarget = new DailyTargetGroup();
            settings = new SettingGroup();
            // This must follow the creation of settings and dailyTarget, since InitPrefs reads
            // both.
            InitPrefs();
        }

        private void Update()
        {
#if UNITY_EDITOR
            // A test cheat for the editor only: a built game grants nothing for the A key.
            if (Input.GetKeyDown(KeyCode.A))
            {
                AddDiamond(200);
            }
#endif
        }

        public void debugg()
        {
            dailyTarget.debugg();
        }

        void InitPrefs()
        {
            // Here true selects the Chinese table, and language refers to that same dictionary
            // rather than a copy.
            if (settings.GetLanguage()) language = languageCH;
            else language = languageEN;

            // This is called for its side effect of rolling new targets on a new day, and the
            // returned ids are dropped.
            GetTodayTarget();
        }

        #region score about
        public int GetPoint()
        {
            return SCORE.GetPoint();
        }

        /// <summary>
        /// 加分
        /// </summary>
        /// <param name="p">多少分</param>
        /// <returns>加分后的分数</returns>
        public int AddPoint(int p)
        {
            int point = SCORE.AddPoint(p);
            // Listeners get the new total and the amount just added.
            if (OnSetPoint != null) OnSetPoint(point, p);
            return point;
        }

        /// <summary>
        /// 最高分
        /// </summary>
        /// <returns></returns>
        public int GestBestScore()
        {
            return SCORE.GetBest();
        }

        public int GestLastScore()
        {
            return SCORE.GetLast();
        }
        #endregion

        #region life about
        public bool HaveLife()
        {
            return GetLife() > 0;
        }

        public int GetLife()
        {
            return LIFE.GetCount();
        }

        /// <summary>
        /// 生命数量＋n
        /// </summary>
        /// <param name="n"></param>
        /// <returns>加减后的实际生命数</returns>
        public int AddLife(int n)
        {
            int result = LIFE.AddToCount(n);
            if (OnSetLife != null) OnSetLife(result);
            return result;
        }
        #endregion

        #region diamond

        public int GetDiamond()
        {
            return DIAMOND.GetCount();
        }

        public int AddDiamond(int n)
        {
            int result = 0;
            // This is read before adding so listeners receive both the old and the new total.
            int lastDiamond = DIAMOND.GetCount();
            // The multiplier applies only while gameManager.isGaming is true, so 5 diamonds with
            // diamondFactor 3 add 15 during play and 5 outside it.
            if (gameManager.isGaming) result = DIAMOND.AddToCount(n * diamondFactor);
            else result = DIAMOND.AddToCount(n);
            
            if (OnSetDiamond != null) OnSetDiamond(result, lastDiamond);
            return result;
        }

        public int diamond
        {
            get 
            { 
                int result = PlayerPrefs.GetInt("DIAMOND", 0);
                // A negative stored value is clamped to 0, written back, and announced with 0 as
                // the previous amount.
                if (result < 0) 
                {
                    result = 0;
                    PlayerPrefs.SetInt("DIAMOND", result);
                    PlayerPrefs.Save();
                    if (OnSetDiamond != null) OnSetDiamond(result, 0);
                }
                return result; 
            }
            set
            {
                // This is read before overwriting so the event can report the previous amount.
                int _lastDiamond = PlayerPrefs.GetInt("DIAMOND", 0);
                PlayerPrefs.SetInt("DIAMOND", value);
                PlayerPrefs.Save();
                if (OnSetDiamond != null) OnSetDiamond(value, _lastDiamond);
            }
        }

        #endregion

        #region player bag
        public void AddBag(int _id, int _count = 1)
        {
            playerBag.AddItem(_id, _count);
            PlayerPrefs.SetString("Bag", playerBag.ToString());
        }

        public bool ReduceBag(int _id, int _count = 1)
        {
            bool reduced = playerBag.ReduceItem(_id, _count);
            // The bag string is rewritten even when the reduce fails, and the caller gets that
            // result.
            PlayerPrefs.SetString("Bag", playerBag.ToString());
            return reduced;
        }

        public BDItem GetBagItem(int _id)
        {
            return playerBag.GetItemByID(_id);
        }

        public BDItem[] GetBagItems()
        {
            return playerBag.AsArry;
        }

        public int GetItemCount(int _id)
        {
            return playerBag.GetItemCount(_id);
        }

        public int GetAllItemCount()
        {
            return playerBag.ALLCount;

        }
        /// <summary>
        /// 是否拥有道具102
        /// </summary>
        /// <returns></returns>
        public bool HasItemAngle()
        {
            // HasItem is checked first so GetItemByID is only reached for an id the bag holds.
            if (playerBag.HasItem(102) && playerBag.GetItemByID(102).count >= 1)
                return true;
            else
                return false;
        }
        #endregion

        #region item info
        public ItemInfo[] GetItemInfos()
        {
            // This returns a separate array, so callers cannot change the dictionary through it.
            ItemInfo[] infos = new ItemInfo[itemInfos.Count];
            itemInfos.Values.CopyTo(infos, 0);
            return infos;
        }

        public ItemInfo GetItemInfoByID(int _id)
        {
            // The dictionary indexer throws KeyNotFoundException for an id not in itemInfos.
            return itemInfos[_id];
        }
        #endregion

        #region Daily target

        public int[] GetTodayTarget()
        {
            // On a new day fresh targets are drawn; otherwise the stored ones are returned.
            if (dailyTarget.IsNextDay())
            {
                return dailyTarget.GetNewTargetID();
            }
            else return dailyTarget.GetTodayTargetID();
        }

        public int[] GetNewTargetID()
        {
            return dailyTarget.GetNewTargetID();
        }

        #region Target process

        public int GetDailyTargetProcessByID(int _id)
        {
            return dailyTarget.GetTargetProcessByID(_id);
        }

        public void AddDailyTargetProcessByType(RJ_DailyTarget _id, int _count = 1)
        {
            dailyTarget.AddTargetProcessByType(_id, _count);
        }

        public void UpdateDailyTargetProcessFromBuffer()
        {
            dailyTarget.UpdateBufferToProcess();
        }

        public void SaveDailyTargetProcessAll()
        {
            dailyTarget.SaveTargetProcessAll();
        }

        public void ClearAllTargetProcess()
        {
            dailyTarget.ClearTargetProcessAll();
        }
        #endregion

        #region target get state

        public bool GetTodayTargetGetStateByID(int _id)
        {
            return dailyTarget.GetTodayTargetGetStateByID(_id);
        }

        public void SetTodayTargetGetStateByID(int _id, bool _state)
        {
            dailyTarget.SetTodayTargetGetStateByID(_id, _state);
        }

        #endregion

        #endregion

        #region Settings

        public bool GetMusicState()
        {
            return settings.GetMusicState();
        }

        public void SetMusicState(bool _state)
        {
            settings.SetMusicState(_state);
        }

        public bool GetSoundState()
        {
            return settings.GetSoundState();
        }

        public void SetSoundState(bool _state)
        {
            settings.SetSoundState(_state);
        }

        public bool GetLanguage()
        {
            return settings.GetLanguage();
        }

        public void SetLanguage(bool _language)
        {
            settings.SetLanguage(_language);
        }

        #endregion

    }
}
