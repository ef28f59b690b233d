using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 分数: the points of this run. The last run's points and the best ever are kept in
    /// PlayerPrefs as the points come in, so they survive a restart.
    /// </summary>
    [System.Serializable]
    public class Score
    {
        const string BEST_KEY = "BestScore";
        const string LAST_KEY = "LastScore";

        int point = 0;

        public int GetPoint()
        {
            return point;
        }

        /// <summary>
        /// 加分
        /// </summary>
        /// <returns>加分后的分数</returns>
        public int AddPoint(int _p)
        {
            point += _p;
            PlayerPrefs.SetInt(LAST_KEY, point);
            if (point > GetBest())
            {
                PlayerPrefs.SetInt(BEST_KEY, point);
            }
            return point;
        }

        /// <summary>
        /// 最高分
        /// </summary>
        public int GetBest()
        {
            return PlayerPrefs.GetInt(BEST_KEY, 0);
        }

        /// <summary>
        /// The points of the latest run that scored; during a run, this run's points.
        /// </summary>
        public int GetLast()
        {
            return PlayerPrefs.GetInt(LAST_KEY, 0);
        }
    }
}
