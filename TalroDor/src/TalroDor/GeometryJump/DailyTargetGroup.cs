using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 每日任务: today's targets, drawn from DataManager.targetInfos. Counts made during play wait
    /// in a buffer until UpdateBufferToProcess adds them to the saved process (the GameDefine
    /// keys): a "Day" type adds up over the day, a "Once" type keeps its best single run. A new
    /// day draws new targets and clears the process and the collected states.
    /// </summary>
    public class DailyTargetGroup
    {
        /// <summary> 每天的任务数 </summary>
        const int TARGET_NUM = 3;
        const string DAY_KEY = "DailyTargetDay";
        const string IDS_KEY = "DailyTargetIDs";
        const string GET_KEY = "DailyTargetGet_";

        /// <summary> Counts of this run not yet in the process. </summary>
        Dictionary<RJ_DailyTarget, int> buffer = new Dictionary<RJ_DailyTarget, int>();

        static string Today
        {
            get { return System.DateTime.Now.ToString("yyyyMMdd"); }
        }

        /// <summary>
        /// True when today's targets were not drawn yet (first start, or a later day).
        /// </summary>
        public bool IsNextDay()
        {
            return PlayerPrefs.GetString(DAY_KEY, string.Empty) != Today;
        }

        /// <summary>
        /// Draws today's targets, all different, and starts the day from zero. Without a target
        /// table nothing is drawn and the day stays open, so a later call draws.
        /// </summary>
        public int[] GetNewTargetID()
        {
            List<TargetItem> _left = new List<TargetItem>(DataManager.targetInfos);
            if (_left.Count == 0)
            {
                return new int[0];
            }
            int[] _ids = new int[Mathf.Min(TARGET_NUM, _left.Count)];
            for (int i = 0; i < _ids.Length; i++)
            {
                int _index = Random.Range(0, _left.Count);
                _ids[i] = _left[_index].id;
                _left.RemoveAt(_index);
            }

            ClearTargetProcessAll();
            foreach (TargetItem _t in DataManager.targetInfos)
            {
                SetTodayTargetGetStateByID(_t.id, false);
            }
            PlayerPrefs.SetString(IDS_KEY, string.Join(";", _ids));
            PlayerPrefs.SetString(DAY_KEY, Today);
            PlayerPrefs.Save();
            return _ids;
        }

        public int[] GetTodayTargetID()
        {
            List<int> _ids = new List<int>();
            foreach (string _s in PlayerPrefs.GetString(IDS_KEY, string.Empty).Split(';'))
            {
                int _id;
                if (int.TryParse(_s, out _id)) _ids.Add(_id);
            }
            return _ids.ToArray();
        }

        #region Target process

        /// <summary>
        /// The saved process of a target, without this run's buffer; 0 for an unknown id.
        /// </summary>
        public int GetTargetProcessByID(int _id)
        {
            TargetItem _t = DataManager.targetInfos.Find(t => t.id == _id);
            if (_t == null || ProcessKey(_t.type) == null)
            {
                return 0;
            }
            return PlayerPrefs.GetInt(ProcessKey(_t.type), 0);
        }

        public void AddTargetProcessByType(RJ_DailyTarget _type, int _count)
        {
            int _n;
            buffer.TryGetValue(_type, out _n);
            buffer[_type] = _n + _count;
        }

        /// <summary>
        /// Moves the buffer into the process: a "Day" count is added, a "Once" count replaces a
        /// smaller one. Called when a run ends, or right after a count made outside a run.
        /// </summary>
        public void UpdateBufferToProcess()
        {
            foreach (KeyValuePair<RJ_DailyTarget, int> _b in buffer)
            {
                string _key = ProcessKey(_b.Key);
                if (_key == null) continue;
                int _process = PlayerPrefs.GetInt(_key, 0);
                PlayerPrefs.SetInt(_key, IsOnce(_b.Key) ? Mathf.Max(_process, _b.Value) : _process + _b.Value);
            }
            buffer.Clear();
        }

        public void SaveTargetProcessAll()
        {
            UpdateBufferToProcess();
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Every process and the buffer back to 0.
        /// </summary>
        public void ClearTargetProcessAll()
        {
            buffer.Clear();
            foreach (RJ_DailyTarget _type in System.Enum.GetValues(typeof(RJ_DailyTarget)))
            {
                if (ProcessKey(_type) != null) PlayerPrefs.SetInt(ProcessKey(_type), 0);
            }
        }
        #endregion

        #region target get state

        /// <summary>
        /// Whether today's reward of that target was collected.
        /// </summary>
        public bool GetTodayTargetGetStateByID(int _id)
        {
            return PlayerPrefs.GetInt(GET_KEY + _id, 0) == 1;
        }

        public void SetTodayTargetGetStateByID(int _id, bool _state)
        {
            PlayerPrefs.SetInt(GET_KEY + _id, _state ? 1 : 0);
        }
        #endregion

        public void debugg()
        {
            foreach (int _id in GetTodayTargetID())
            {
                TargetItem _t = DataManager.targetInfos.Find(t => t.id == _id);
                Debug.Log(string.Format("daily target {0} {1}: {2}/{3} got {4}", _id, _t == null ? "?" : _t.type.ToString(),
                    GetTargetProcessByID(_id), _t == null ? 0 : _t.count, GetTodayTargetGetStateByID(_id)));
            }
        }

        /// <summary>
        /// "Once" types come first in RJ_DailyTarget, up to dtJumpOnce.
        /// </summary>
        static bool IsOnce(RJ_DailyTarget _type)
        {
            return _type <= RJ_DailyTarget.dtJumpOnce;
        }

        static string ProcessKey(RJ_DailyTarget _type)
        {
            switch (_type)
            {
                case RJ_DailyTarget.dtEatIceOnce: return GameDefine.eatIceOnce;
                case RJ_DailyTarget.dtEatSeperateOnce: return GameDefine.eatSeperateOnce;
                case RJ_DailyTarget.dtEatNoGapOnce: return GameDefine.eatNoGapOnce;
                case RJ_DailyTarget.dtEatDiamonOnce: return GameDefine.eatDiamonOnce;
                case RJ_DailyTarget.dtJumpNormalOnce: return GameDefine.jumpNormalOnce;
                case RJ_DailyTarget.dtJumpDestroyOnce: return GameDefine.jumpDestroyOnce;
                case RJ_DailyTarget.dtJumpSpeedUpOnce: return GameDefine.jumpSpeedUpOnce;
                case RJ_DailyTarget.dtJumpOnce: return GameDefine.jumpOnce;
                case RJ_DailyTarget.dtEatIceDay: return GameDefine.eatIceDay;
                case RJ_DailyTarget.dtEatSeperateDay: return GameDefine.eatSeperateDay;
                case RJ_DailyTarget.dtEatNoGapDay: return GameDefine.eatNoGapDay;
                case RJ_DailyTarget.dtEatDiamondDay: return GameDefine.eatDiamondDay;
                case RJ_DailyTarget.dtJumpNormalDay: return GameDefine.jumpNormalDay;
                case RJ_DailyTarget.dtJumpDestroyDay: return GameDefine.jumpDestroyDay;
                case RJ_DailyTarget.dtJumpSpeedUpDay: return GameDefine.jumpSpeedUpDay;
                case RJ_DailyTarget.dtJumpDay: return GameDefine.jumpDay;
                case RJ_DailyTarget.dtUseCarrotJamDay: return GameDefine.useCarrotJamDay;
                case RJ_DailyTarget.dtUseAngleReliveDay: return GameDefine.useAngleReliveDay;
                case RJ_DailyTarget.dtUseCarrotDay: return GameDefine.useCarrotDay;
                case RJ_DailyTarget.dtADVideoDay: return GameDefine.ADVideoDay;
                case RJ_DailyTarget.dtReliveDay: return GameDefine.reliveDay;
                case RJ_DailyTarget.dtDeathDay: return GameDefine.deathDay;
                case RJ_DailyTarget.dtOnlineTimeDay: return GameDefine.onlineTimeDay;
                case RJ_DailyTarget.dtGameTimesDay: return GameDefine.gameTimesDay;
                default: return null;
            }
        }
    }
}
