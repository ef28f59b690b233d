using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.GeometryJump
{
    /// <summary>
    /// Lays the platforms in slots one step (smallSpace) apart, left to right from the player's
    /// start, with gaps and pickups, and runs the timed effects.
    /// </summary>
    public class GameManager : MonoBehaviorHelper
    {
        /// <summary> 0 normal (PlatformLogic), 1 SpeedUpLogic, 2 DangerousLogic </summary>
        public GameObject[] platformPrefabs;
        /// <summary> 0 diamond, 1 ice, 2 bridge (NoGapLogic), 3 split (SeparateLogic) </summary>
        public GameObject[] pickupPrefabs;

        public float smallSpace = 1.5f;
        /// <summary> Slots kept laid ahead of the player. </summary>
        public int aheadSlots = 14;
        /// <summary> Slots at the start that are plain platforms, so a run starts safe. </summary>
        public int safeSlots = 4;
        public float gapChance = 0.25f;
        public float specialChance = 0.2f;
        public float pickupChance = 0.3f;
        public float noGapDuration = 5f;
        public float carrotDuration = 5f;

        public bool isGaming;
        public bool carrotTime;
        public bool noGapTime;
        /// <summary> Bridges laid by this bridge effect. </summary>
        public List<BasePlantform> noGapList = new List<BasePlantform>();
        /// <summary> Platforms laid and not taken away yet. </summary>
        List<BasePlantform> platforms = new List<BasePlantform>();
        List<GameObject> pickups = new List<GameObject>();

        int lastSlot = -1;
        bool lastGap;
        int safeLeft;
        float y;

        void Start()
        {
            y = playerManager.transform.position.y;
            safeLeft = safeSlots;
            DoSpawn();
        }

        public void GameStart()
        {
            isGaming = true;
            dataManager.AddDailyTargetProcessByType(RJ_DailyTarget.dtGameTimesDay);
        }

        /// <summary>
        /// Goes on with a run after a revive: a plain platform under the player where it fell, and
        /// the chaser set back behind it.
        /// </summary>
        public void Relive()
        {
            int slot = Mathf.RoundToInt(playerManager.transform.position.x / smallSpace);
            Lay(0, slot);
            playerManager.transform.position = new Vector3(slot * smallSpace, y, 0);
            continuousMove.SetBack();
            isGaming = true;
        }

        /// <summary>
        /// Lays slots until aheadSlots are laid past the player, and takes away what is more than
        /// three slots behind.
        /// </summary>
        public void DoSpawn()
        {
            float px = playerManager.transform.position.x;
            while (lastSlot * smallSpace < px + aheadSlots * smallSpace)
            {
                LayNext();
            }
            float behind = px - 3 * smallSpace;
            platforms.RemoveAll(p => p == null || !p.gameObject.activeSelf || Hide(p.gameObject, behind));
            pickups.RemoveAll(p => p == null || !p.activeSelf || Hide(p, behind));
        }

        static bool Hide(GameObject _go, float _behind)
        {
            if (_go.transform.position.x >= _behind) return false;
            _go.SetActive(false);
            return true;
        }

        /// <summary> Never two gaps in a row, so a two-step jump always clears a gap. </summary>
        void LayNext()
        {
            lastSlot++;
            if (safeLeft > 0)
            {
                safeLeft--;
                lastGap = false;
                Lay(0, lastSlot);
                return;
            }
            if (!lastGap && !noGapTime && Random.Range(0f, 1f) < gapChance)
            {
                lastGap = true;
                return;
            }
            lastGap = false;
            int kind = Random.Range(0f, 1f) < specialChance ? Random.Range(1, 3) : 0;
            Lay(kind, lastSlot);
            if (kind != 0)
            {
                // A SpeedUp throws the player 4 slots on, so the slots up to there stay plain.
                safeLeft = 4;
            }
            else if (Random.Range(0f, 1f) < pickupChance)
            {
                LayPickup(Random.Range(0f, 1f) < 0.7f ? 0 : Random.Range(1, 4), lastSlot);
            }
        }

        /// <summary> Lays a platform of that kind in the slot, in place of one already there. </summary>
        BasePlantform Lay(int _kind, int _slot)
        {
            BasePlantform old = PlatformAt(_slot * smallSpace);
            if (old != null)
            {
                old.gameObject.SetActive(false);
                platforms.Remove(old);
            }
            GameObject go = BPoolMan.POOL["Platform"].Create(platformPrefabs[_kind]);
            go.transform.position = new Vector3(_slot * smallSpace, y, 0);
            BasePlantform p = go.GetComponent<BasePlantform>();
            p.isNoGap = false;
            platforms.Add(p);
            return p;
        }

        /// <summary> Puts a pickup where the player stands on the slot's platform. </summary>
        GameObject LayPickup(int _kind, int _slot)
        {
            GameObject go = BPoolMan.POOL["Pickup"].Create(pickupPrefabs[_kind]);
            go.transform.position = new Vector3(_slot * smallSpace, y, 0);
            pickups.Add(go);
            return go;
        }

        /// <summary> The platform that can be landed on at x, or null. </summary>
        public BasePlantform PlatformAt(float _x)
        {
            foreach (BasePlantform p in platforms)
            {
                if (p != null && p.gameObject.activeSelf && !p.isMoving && Mathf.Abs(p.transform.position.x - _x) < smallSpace / 2)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary> Bridges every gap laid ahead of the player; none are laid for noGapDuration. </summary>
        public void DoNoGap()
        {
            int from = Mathf.RoundToInt(playerManager.transform.position.x / smallSpace) + 1;
            for (int slot = from; slot <= lastSlot; slot++)
            {
                if (PlatformAt(slot * smallSpace) == null)
                {
                    BasePlantform p = Lay(0, slot);
                    p.isNoGap = true;
                    noGapList.Add(p);
                }
            }
            Invoke("EndNoGap", noGapDuration);
        }

        /// <summary> Bridges more than two slots ahead of the player go with the effect. </summary>
        void EndNoGap()
        {
            noGapTime = false;
            float far = playerManager.transform.position.x + 2.5f * smallSpace;
            foreach (BasePlantform p in noGapList)
            {
                if (p.isNoGap && p.transform.position.x > far) p.gameObject.SetActive(false);
            }
            noGapList.Clear();
        }

        public void CarrotSeparate()
        {
            carrotTime = true;
            Invoke("EndCarrot", carrotDuration);
        }

        void EndCarrot()
        {
            carrotTime = false;
        }
    }
}
