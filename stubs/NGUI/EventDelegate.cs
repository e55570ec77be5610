// Stand-in for NGUI's EventDelegate: a serializable call (a delegate, or a target object and a method name) that NGUI widgets keep in lists and execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public bool oneShot = false;

    [NonSerialized] Callback mCachedCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCachedCallback = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCachedCallback = null; }
    }

    public bool isValid
    {
        get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    void Set(Callback call)
    {
        mCachedCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
        else
        {
            mTarget = null;
            mMethodName = null;
        }
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mCachedCallback = null;
    }

    Callback Resolve()
    {
        if (mCachedCallback != null) return mCachedCallback;
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
        MethodInfo method = null;
        for (Type t = mTarget.GetType(); t != null && method == null; t = t.BaseType)
        {
            // Only methods with no parameters are found here; NGUI's EventDelegate can also bind
            // methods that take parameters, filled from its parameter list.
            method = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        }
        if (method == null)
        {
            Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            return null;
        }
        mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method);
        return mCachedCallback;
    }

    public bool Execute()
    {
        Callback call = Resolve();
        if (call == null) return false;
        call();
        return true;
    }

    public override string ToString()
    {
        if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        return mMethodName ?? "[delegate]";
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (obj is Callback callback)
        {
            return callback.Equals(mCachedCallback) || (callback.Target == (object)mTarget && callback.Method.Name == mMethodName);
        }
        if (obj is EventDelegate del)
        {
            if (mCachedCallback != null && del.mCachedCallback != null) return mCachedCallback.Equals(del.mCachedCallback);
            return (object)mTarget == (object)del.mTarget && mMethodName == del.mMethodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mMethodName == null ? 0 : mMethodName.GetHashCode();
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // Unlike NGUI, which walks the live list in place and removes a one-shot entry after it
        // runs, this stub drops null entries, runs a snapshot taken beforehand, and removes
        // one-shot entries before calling them.
        list.RemoveAll(d => d == null);
        EventDelegate[] copy = list.ToArray();
        foreach (EventDelegate del in copy)
        {
            if (del.oneShot) list.Remove(del);
            del.Execute();
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.isValid) return true;
        }
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        // A null list returns null silently here; NGUI also logs a warning.
        if (list == null) return null;
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(callback)) return existing;
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(ev)) return;
        }
        EventDelegate copy = new EventDelegate(ev.mTarget, ev.mMethodName);
        copy.mCachedCallback = ev.mCachedCallback;
        copy.oneShot = ev.oneShot;
        list.Add(copy);
    }
}
