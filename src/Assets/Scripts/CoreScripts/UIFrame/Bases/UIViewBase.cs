/*
 * View component holding the anchor side, size offsets, related panels, a default group id and a
 * message handler.
 */
using UnityEngine;

public class UIViewBase : UIContainer {
    public UIAnchor.Side UISideType;

    public float OffsetWidth;
    public float OffsetHeight;

    public UIPanel[] RelatedPanels;

    public int DefaultGroupId;

    public IUIMessage MessageHandler;

    protected virtual void InterlinkingUIElement() {
    }
}
