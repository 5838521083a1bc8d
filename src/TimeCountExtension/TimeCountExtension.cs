/*
 * Keeps a set of named second counters running across sessions. Each item counts up once per
 * second and, on passing its limit, records a completion, fires its event and saves itself as JSON
 * in PlayerPrefs under its name. Start first restores every item from its saved entry, crediting
 * the whole cycles that elapsed while the game was closed, and only then begins the one-second
 * Count ticks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TimeCountExtension
{
    public class TimeCountExtension : MonoBehaviour
    {
        public Action OnCountCompleted;

        /// <summary>
        /// Set by the most recent Awake; GetTimeCountItem fails with a null reference if no
        /// instance has woken yet.
        /// </summary>
        public static TimeCountExtension instance;

        public List<TimeCountItem> listTimeCount;
        /// <summary>
        /// Captured in Start after loading; Count ticks only this many items, so items added later
        /// are not counted.
        /// </summary>
        int numTimeCountItem;
        TimeCountItem _itemTemp;

        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);

            instance = this;
        }

        /// <summary>
        /// Elapsed seconds are split into completed cycles, added to the saved ones, and a remainder.
        /// maxCountValue must be nonzero or the division throws. Example: closed for 250 s with
        /// maxCountValue 60 adds 4 completions and gives count 10.
        /// </summary>
        void LoadTimeCount()
        {
            DateTime currentTime = DateTime.Now;
            TimeSpan dateDiff;

            for (int i = 0; i < listTimeCount.Count; i++)
            {
                TimeCountItem _item = listTimeCount[i];
                string keyName = _item.name;
                string _jsonData = PlayerPrefs.GetString(keyName, "Noone");
                if (_jsonData != "Noone")
                {
                    TimeCountItem _itemSaved = JsonUtility.FromJson<TimeCountItem>(_jsonData);
                    _item.lastTime = _itemSaved.lastTime;
                    _item.count = _itemSaved.count;
                    _item.numCountCompleted = _itemSaved.numCountCompleted;

                    // Elapsed time is measured from the saved start of the item's current cycle.
                    dateDiff = currentTime - new DateTime(_itemSaved.lastTime);

                    int totalSec = (int)dateDiff.TotalSeconds;

                    _item.numCountCompleted += totalSec / _item.maxCountValue;

                    _item.count = totalSec % _item.maxCountValue;

                    // Only persistent listeners, set up in the inspector, make the event fire; the
                    // count includes completions already saved, not just new ones.
                    if (_item.numCountCompleted > 0 && _item.onCountCompleted.GetPersistentEventCount() > 0)
                    {
                        // Capped replay: 7 completions with maxNumCountCompleted 3 invokes the
                        // event 3 times.
                        int numLoop = _item.numCountCompleted > _item.maxNumCountCompleted ? _item.maxNumCountCompleted : _item.numCountCompleted;
                        for (int j = 0; j < numLoop; j++)
                        {
                            _item.onCountCompleted.Invoke();
                        }
                    }

                    // Backdates the cycle start by the leftover seconds, e.g. count 10 gives now
                    // minus 10 s, so later loads measure from that start.
                    DateTime startTime = currentTime.Subtract(new TimeSpan(0, 0, _item.count));
                    _item.lastTime = startTime.Ticks;

                }
                else
                {
                    _item.lastTime = DateTime.Now.Ticks;
                    _item.count = 0;
                    _item.numCountCompleted = 0;

                    // First run: stores a fresh zeroed entry so later loads take the restore
                    // branch.
                    SaveTimeCount(_item.name);
                }
            }
        }

        /// <summary>
        /// Writes every item with a matching name and flushes PlayerPrefs to disk at once.
        /// </summary>
        void SaveTimeCount(string name)
        {
            for (int i = 0; i < listTimeCount.Count; i++)
            {
                if (listTimeCount[i].name == name)
                {
                    string _jsonData = JsonUtility.ToJson(listTimeCount[i]);
                    PlayerPrefs.SetString(name, _jsonData);
                    PlayerPrefs.Save();
                }
            }
        }

        void SaveAllTimeCount()
        {

        }

        void Start()
        {
            LoadTimeCount();
            InvokeRepeating("Count", 0, 1);
            numTimeCountItem = listTimeCount.Count;
        }

        /// <summary>
        /// Returns the first item with that name, or null; the object is the live one ticked by
        /// Count, so edits to it take effect.
        /// </summary>
        public static TimeCountItem GetTimeCountItem(string name)
        {
            for (int i = 0; i < instance.listTimeCount.Count; i++)
            {
                if (instance.listTimeCount[i].name == name)
                {
                    return instance.listTimeCount[i];
                }
            }
            return null;
        }

        void Count()
        {
            for (int i = 0; i < numTimeCountItem; i++)
            {
                _itemTemp = listTimeCount[i];
                _itemTemp.count += 1;

                // The reset happens on the tick that takes count past maxCountValue, then the
                // event fires once and the item is saved.
                if (_itemTemp.count > _itemTemp.maxCountValue)
                {
                    _itemTemp.count = 0;
                    _itemTemp.lastTime = DateTime.Now.Ticks;
                    _itemTemp.numCountCompleted += 1;
                    _itemTemp.lastCheckNumCountCompleted = 0;

                    if (_itemTemp.onCountCompleted.GetPersistentEventCount() > 0)
                    {
                        _itemTemp.onCountCompleted.Invoke();
                    }

                    SaveTimeCount(_itemTemp.name);
                }
            }
        }

        /// <summary>
        /// Zeroes count and completions for each item with that name, restarts its cycle now and
        /// saves it.
        /// </summary>
        public void ResetTimeCount(string name)
        {
            for (int i = 0; i < listTimeCount.Count; i++)
            {
                _itemTemp = listTimeCount[i];
                if (_itemTemp.name == name)
                {
                    _itemTemp.count = 0;
                    _itemTemp.lastTime = DateTime.Now.Ticks;
                    _itemTemp.lastCheckNumCountCompleted = 0;
                    _itemTemp.numCountCompleted = 0;

                    SaveTimeCount(_itemTemp.name);
                }
            }
        }
    }

    [Serializable]
    public class TimeCountItem
    {
        public string name;

        [Tooltip("Số giây đếm")]
        public int maxCountValue;

        [Tooltip("Số lần invoke event tối đa")]
        public int maxNumCountCompleted;

        [Tooltip("Số giây đang đếm")]
        public int count;

        [Tooltip("Số lần đếm xong")]
        public int numCountCompleted;

        [Tooltip("Số lần đếm xong được kiểm tra gần nhất")]
        public int lastCheckNumCountCompleted;

        [Tooltip("Thời gian bắt đầu đếm gần nhất")]
        public long lastTime;

        public UnityEvent onCountCompleted;
    }
}
