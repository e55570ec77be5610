/*
 * Attaches a tooltip listener that carries a localization key to UI objects. The static helpers
 * reuse an existing listener or add a new one, point its Target at the object, and name
 * TooolTipsXXX as its callback by string.
 */
using UnityEngine;

public class UICommonTipListener : ToolTipsListen
{
    /// <summary>
    /// 提示的多语言Key
    /// </summary>
    public string TipKey;

    private void TooolTipsXXX(bool value)
    {
        if (string.IsNullOrEmpty(TipKey)) return;
        // When a key is set, a false value broadcasts OnClearTip; a true value does nothing here.
        if (!value)
        {
            Messenger.Broadcast("OnClearTip");
        }
    }
  
    public static UICommonTipListener AddTipToUIItem(GameObject go)
    {
        if (go == null)
        {
            TKLog.LogError("AddTipToUIItem called but go is null!");
            return null;
        }

        UICommonTipListener listener = go.GetComponent<UICommonTipListener>();
        if (listener != null)
        {
            // An empty key makes the handler return early until a key is assigned.
            listener.TipKey = string.Empty;
        }
        else
        {
            listener = go.AddComponent<UICommonTipListener>();
            listener.Target = go;
            listener.TipKey = string.Empty;
            listener.FunctionName = "TooolTipsXXX";
        }
        return listener;
    }

    public static void AddCommonParaTips(GameObject target, string tipsKey)
    {
        AddCommonParaTips(target, true, tipsKey);
    }

    public static void AddCommonParaTips(GameObject target, bool keyOrValue, string tips, bool attachCollider = true)
    {
        if (target == null)
        {
            TKLog.LogError("Cannot add common tips listener! target is null!");
            return;
        }

        UICommonTipListener listener = target.GetComponent<UICommonTipListener>();
        if (listener != null)
        {
            listener.TipKey = tips;
        }
        else
        {
            // The collider is added only when a new listener is created; an existing listener just
            // has its key replaced.
            if (attachCollider)
            {
                NGUITools.AddWidgetCollider(target, true);
            }
            listener = target.AddComponent<UICommonTipListener>();
            listener.Target = target;

            listener.TipKey = tips;

            listener.FunctionName = "TooolTipsXXX";
        }
    }
}
