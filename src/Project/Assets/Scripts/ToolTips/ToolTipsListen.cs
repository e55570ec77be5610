/*
 * Forwards NGUI's OnTooltip to Target by SendMessage with the show flag; without a target or
 * method name the event is dropped, and a missing receiver raises no error.
 */
using UnityEngine;

/// <summary>
/// 提示监听: 控件显示/隐藏提示时(NGUI的OnTooltip),通知目标对象的指定方法
/// </summary>
public class ToolTipsListen : MonoBehaviour
{
    /// <summary>
    /// 接收通知的对象
    /// </summary>
    public GameObject Target;

    /// <summary>
    /// 接收通知的方法名,参数为是否显示提示
    /// </summary>
    public string FunctionName;

    void OnTooltip(bool show)
    {
        if (Target == null || string.IsNullOrEmpty(FunctionName))
        {
            return;
        }
        Target.SendMessage(FunctionName, show, SendMessageOptions.DontRequireReceiver);
    }
}
