/*==========================================================
    Summary： 事件消息系统
    Time：    2021.07.12
 * ========================================================*/

using System.Collections.Generic;
using UnityEngine.Events;

namespace ET
{
    /// <summary>
    /// Keeps one dictionary per argument count (0 to 4), each keyed by event name. Broadcast picks
    /// the dictionary by how many arguments it is given, so a listener only runs when the event is
    /// broadcast with its own argument count. A single name can hold separate chains in different
    /// dictionaries. Typed listeners are stored as object-taking wrappers, and the wrappers map
    /// lets RemoveListener find them again.
    /// </summary>
    public class EventCenter : SingleInstance<EventCenter>
    {
        //不同长度参数
        private Dictionary<string, UnityAction> dicEventNo = new Dictionary<string, UnityAction>();
        /// <summary>
        /// Values are multicast delegate chains. A key stays only while its chain is non-null,
        /// because the Remove methods drop emptied entries; Broadcast relies on this when it
        /// invokes without a null check.
        /// </summary>
        private Dictionary<string, UnityAction<object>> dicEventOne = new Dictionary<string, UnityAction<object>>();
        private Dictionary<string, UnityAction<object, object>> dicEventTwo = new Dictionary<string, UnityAction<object, object>>();
        private Dictionary<string, UnityAction<object, object, object>> dicEventThree = new Dictionary<string, UnityAction<object, object, object>>();
        private Dictionary<string, UnityAction<object, object, object, object>> dicEventFour = new Dictionary<string, UnityAction<object, object, object, object>>();
        /// <summary>
        /// Wrappers created by the typed AddListener overloads, keyed by event name and original action.
        /// </summary>
        private Dictionary<(string, System.Delegate), List<System.Delegate>> wrappers = new Dictionary<(string, System.Delegate), List<System.Delegate>>();

        /// <summary>
        /// Creates the list on the first registration of a pair. It keeps a list because the same
        /// action can be added more than once under one name, and each add produces a new wrapper
        /// instance.
        /// </summary>
        private void KeepWrapper(string eventName, System.Delegate action, System.Delegate wrapper)
        {
            if (!wrappers.TryGetValue((eventName, action), out List<System.Delegate> list))
            {
                list = new List<System.Delegate>();
                wrappers.Add((eventName, action), list);
            }
            list.Add(wrapper);
        }

        /// <summary>
        /// Hands back wrappers last-in-first-out and returns null when none is kept. For example,
        /// adding OnHp twice under "X" stores [w1, w2]; the first removal returns w2, and the
        /// second returns w1 and deletes the now-empty entry.
        /// </summary>
        private System.Delegate TakeWrapper(string eventName, System.Delegate action)
        {
            if (!wrappers.TryGetValue((eventName, action), out List<System.Delegate> list) || list.Count == 0)
            {
                return null;
            }
            System.Delegate wrapper = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            if (list.Count == 0)
            {
                wrappers.Remove((eventName, action));
            }
            return wrapper;
        }

        /// <summary>
        /// 广播事件无参数
        /// </summary>
        public void Broadcast(string eventName)
        {
            // Does nothing when no listener is registered. Listeners run in the order they were
            // added, and an exception from one stops the rest from running.
            if (dicEventNo.ContainsKey(eventName))
            {
                dicEventNo[eventName]();
            }
        }
        /// <summary>
        /// 广播事件一个参数
        /// </summary>
        public void Broadcast(string eventName, object value)
        {
            // The value travels as object. Each typed wrapper casts it to its own T1, so a
            // mismatched type throws InvalidCastException at broadcast time, and null throws when
            // T1 is a value type.
            if (dicEventOne.ContainsKey(eventName))
            {
                dicEventOne[eventName](value);
            }
        }
        /// <summary>
        /// 广播事件两个参数
        /// </summary>
        public void Broadcast(string eventName, object t1, object t2)
        {
            if (dicEventTwo.ContainsKey(eventName))
            {
                dicEventTwo[eventName](t1, t2);
            }
        }

        /// <summary>
        /// 广播事件三个参数
        /// </summary>
        public void Broadcast(string eventName, object t1, object t2, object t3)
        {
            if (dicEventThree.ContainsKey(eventName))
            {
                dicEventThree[eventName](t1, t2, t3);
            }
        }

        /// <summary>
        /// 广播事件四个参数
        /// </summary>
        public void Broadcast(string eventName, object t1, object t2, object t3, object t4)
        {
            if (dicEventFour.ContainsKey(eventName))
            {
                dicEventFour[eventName](t1, t2, t3, t4);
            }
        }

        /// <summary>
        /// 无参数的时候监听事件
        /// </summary>
        public void AddListener(string eventName, UnityAction action)
        {
            // Combining appends to the chain, so adding the same action twice makes it run twice
            // per broadcast.
            if (dicEventNo.ContainsKey(eventName))
            {
                dicEventNo[eventName] = dicEventNo[eventName] += action;
            }
            else
            {
                dicEventNo.Add(eventName, action);
            }
        }

        /// <summary>
        /// 一个参数的时候监听事件
        /// </summary>
        public void AddListener<T1>(string eventName, UnityAction<T1> action)
        {
            // A UnityAction<T1> cannot be stored as a UnityAction<object>, so this lambda does the
            // cast on each call.
            UnityAction<object> action1 = t =>
            {
                action((T1)t);
            };
            // The wrapper is recorded before it is subscribed. A fresh lambda would never equal
            // this instance, so RemoveListener can only unsubscribe it by looking it up here.
            KeepWrapper(eventName, action, action1);
            if (dicEventOne.ContainsKey(eventName))
            {
                dicEventOne[eventName] = dicEventOne[eventName] += action1;
            }
            else
            {
                dicEventOne.Add(eventName, action1);
            }
        }

        /// <summary>
        /// 两个参数的时候监听事件
        /// </summary>
        public void AddListener<T1, T2>(string eventName, UnityAction<T1, T2> action)
        {
            UnityAction<object, object> action2 = (t1, t2) =>
            {
                action((T1)t1, (T2)t2);
            };
            KeepWrapper(eventName, action, action2);
            if (dicEventTwo.ContainsKey(eventName))
            {
                dicEventTwo[eventName] = dicEventTwo[eventName] += action2;
            }
            else
            {
                dicEventTwo.Add(eventName, action2);
            }
        }
        /// <summary>
        /// 三个参数的时候监听时间
        /// </summary>
        public void AddListener<T1, T2, T3>(string eventName, UnityAction<T1, T2, T3> action)
        {
            UnityAction<object, object, object> action3 = (t1, t2, t3) =>
            {
                action((T1)t1, (T2)t2, (T3)t3);
            };
            KeepWrapper(eventName, action, action3);
            if (dicEventThree.ContainsKey(eventName))
            {
                dicEventThree[eventName] = dicEventThree[eventName] += action3;
            }
            else
            {
                dicEventThree.Add(eventName, action3);
            }
        }
        /// <summary>
        /// 四个参数的时候监听时间
        /// </summary> 
        public void AddListener<T1, T2, T3, T4>(string eventName, UnityAction<T1, T2, T3, T4> action)
        {
            UnityAction<object, object, object, object> action4 = (t1, t2, t3, t4) =>
            {
                action((T1)t1, (T2)t2, (T3)t3, (T4)t4);
            };

            // Works like the one-argument overload: the wrapper is kept under (eventName, action)
            // and then appended to this name's chain.
            KeepWrapper(eventName, action, action4);
            if (dicEventFour.ContainsKey(eventName))
            {
                dicEventFour[eventName] = dicEventFour[eventName] += action4;
            }
            else
            {
                dicEventFour.Add(eventName, action4);
            }
        }
        /// <summary>
        /// 移除监听（无参）
        /// </summary>
        public void RemoveListener(string eventName, UnityAction action)
        {
            // An unknown name returns at once without any change.
            if (!dicEventNo.ContainsKey(eventName))
            {
                return;
            }

            if (dicEventNo[eventName].GetInvocationList().Length != 0)
            {
                // Delegate subtraction removes the last matching occurrence. An action that is not
                // in the chain leaves the chain unchanged.
                dicEventNo[eventName] = dicEventNo[eventName] -= action;
            }
            // Removing the last listener leaves null, so the key is dropped and Broadcast skips
            // the name.
            if (dicEventNo[eventName] == null || dicEventNo[eventName].GetInvocationList().Length == 0)
            {
                dicEventNo.Remove(eventName);
            }
        }
        /// <summary>
        /// 移除监听（一个参数）
        /// </summary>
        public void RemoveListener<T1>(string eventName, UnityAction<T1> action)
        {
            if (!dicEventOne.ContainsKey(eventName))
            {
                return;
            }

            // Looks up the wrapper that AddListener stored for this typed action.
            UnityAction<object> action1 = (UnityAction<object>)TakeWrapper(eventName, action);
            // TakeWrapper runs only after the name check, so an unknown name never consumes a kept
            // wrapper. If nothing was kept for this action, the wrapper is null, and subtracting
            // null leaves the chain as it was.
            if (dicEventOne[eventName].GetInvocationList().Length != 0)
            {
                dicEventOne[eventName] = dicEventOne[eventName] -= action1;
            }
            if (dicEventOne[eventName] == null || dicEventOne[eventName].GetInvocationList().Length == 0)
            {
                dicEventOne.Remove(eventName);
            }
        }
        /// <summary>
        /// 移除监听（两个参数）
        /// </summary>
        public void RemoveListener<T1, T2>(string eventName, UnityAction<T1, T2> action)
        {
            if (!dicEventTwo.ContainsKey(eventName))
            {
                return;
            }

            // Casting a null wrapper to the delegate type is allowed and yields null, which the
            // subtraction below then ignores.
            UnityAction<object, object> action1 = (UnityAction<object, object>)TakeWrapper(eventName, action);
            if (dicEventTwo[eventName].GetInvocationList().Length != 0)
            {
                dicEventTwo[eventName] = dicEventTwo[eventName] -= action1;
            }
            if (dicEventTwo[eventName] == null || dicEventTwo[eventName].GetInvocationList().Length == 0)
            {
                dicEventTwo.Remove(eventName);
            }
        }
        /// <summary>
        /// 移除监听（三个参数）
        /// </summary>
        public void RemoveListener<T1, T2, T3>(string eventName, UnityAction<T1, T2, T3> action)
        {
            if (!dicEventThree.ContainsKey(eventName))
            {
                return;
            }

            UnityAction<object, object, object> action1 = (UnityAction<object, object, object>)TakeWrapper(eventName, action);
            if (dicEventThree[eventName].GetInvocationList().Length != 0)
            {
                dicEventThree[eventName] = dicEventThree[eventName] -= action1;
            }
            if (dicEventThree[eventName] == null || dicEventThree[eventName].GetInvocationList().Length == 0)
            {
                dicEventThree.Remove(eventName);
            }
        }
        /// <summary>
        /// 移除监听（四个参数）
        /// </summary>
        public void RemoveListener<T1, T2, T3, T4>(string eventName, UnityAction<T1, T2, T3, T4> action)
        {
            if (!dicEventFour.ContainsKey(eventName))
            {
                return;
            }

            UnityAction<object, object, object, object> action1 = (UnityAction<object, object, object, object>)TakeWrapper(eventName, action);
            if (dicEventFour[eventName].GetInvocationList().Length != 0)
            {
                dicEventFour[eventName] = dicEventFour[eventName] -= action1;
            }
            if (dicEventFour[eventName] == null || dicEventFour[eventName].GetInvocationList().Length == 0)
            {
                dicEventFour.Remove(eventName);
            }
        }
        /// <summary>
        /// 根据事件名字移除事件
        /// </summary>
        public void RemoveEvent(string eventName)
        {
            // Clears the name from all five dictionaries, whatever argument count its listeners
            // used.
            if (dicEventNo.ContainsKey(eventName))
            {
                dicEventNo.Remove(eventName);
            }

            if (dicEventOne.ContainsKey(eventName))
            {
                dicEventOne.Remove(eventName);
            }

            if (dicEventTwo.ContainsKey(eventName))
            {
                dicEventTwo.Remove(eventName);
            }

            if (dicEventThree.ContainsKey(eventName))
            {
                dicEventThree.Remove(eventName);
            }
            if (dicEventFour.ContainsKey(eventName))
            {
                dicEventFour.Remove(eventName);
            }
        }
        /// <summary>
        /// 移除所有事件
        /// </summary>
        public void RemoveAllEvent()
        {
            // Empties each dictionary and then replaces it with a new instance.
            dicEventNo.Clear();
            dicEventNo = new Dictionary<string, UnityAction>();
            dicEventOne.Clear();
            dicEventOne = new Dictionary<string, UnityAction<object>>();
            dicEventTwo.Clear();
            dicEventTwo = new Dictionary<string, UnityAction<object, object>>();
            dicEventThree.Clear();
            dicEventThree = new Dictionary<string, UnityAction<object, object, object>>();
            dicEventFour.Clear();
            dicEventFour = new Dictionary<string, UnityAction<object, object, object, object>>();
        }
    }
}
