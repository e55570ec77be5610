/*
 * Stacks the listed children in a top-to-bottom column, hanging each one directly below the column
 * so far. A nested container is laid out first. Otherwise the bounds merge every UIWidget in the
 * child's hierarchy, with a BoxCollider as fallback; a child with none of these is logged and
 * skipped. After the pass, the column is shifted vertically to match the container pivot, and the
 * container's width and height are stored.
 */
using UnityEngine;

public class UIVerticalContainer : UILayoutContainer
{
    public override void UpdateLayout()
    {
        Bounds totalBounds = new Bounds();

        Vector2 pivotOffset = NGUIMath.GetPivotOffset(this._pivot);
        for (int i = 0; i < this._childrenList.Count; ++i)
        {
            Transform tran = this._childrenList[i];

            if (tran == null)
            {
                TKLog.LogError("Container childern tran == null");
                continue;
            }

            Bounds bounds = new Bounds();
            UILayoutContainer layout = tran.GetComponent<UILayoutContainer>();
            if (layout != null)
            {
                layout.UpdateLayout();
                //将child的bounds相对于当前节点计算出来
                bounds = CalculateBoundsRelativeParent(layout);
            }
            else
            {
                // The first widget's bounds start the box, and each later one is folded in through
                // BointsHeTi, all relative to this container.
                UIWidget[] widgets = tran.GetComponentsInChildren<UIWidget>();
                if (widgets != null && widgets.Length > 0)
                {
                    for (int j = 0; j < widgets.Length; j++)
                    {
                        if (j == 0)
                        {
                            bounds = CalculateBoundsRelativeTrans(widgets[j], this._cachedTransform);
                        }
                        else
                        {
                            bounds = BoundsHeTi(bounds, CalculateBoundsRelativeTrans(widgets[j], this._cachedTransform));
                        }
                    }
                }
                else
                {
                    BoxCollider collider = tran.GetComponent<BoxCollider>();
                    if (collider != null)
                    {
                        bounds = CalculateBoundsRelativeParent(collider);
                    }
                    else
                    {
                        TKLog.LogError("Container childern not widget container BoxCollider");
                        continue;
                    }
                }
            }

            bounds = E.GUITools.MakePixelPerfect(bounds, false);
            //计算偏移量
            Vector3 center = new Vector3((1f - pivotOffset.x) * bounds.size.x, totalBounds.min.y, 0);
            center = E.GUITools.MakePixelPerfect(center, false);
            Vector3 offset = center - bounds.max;
            offset.z = 0;
            tran.localPosition += offset;
            bounds.center += offset;
            totalBounds.Encapsulate(bounds);

            // Padding goes only between children. Heights 30 and 20 with a padding of 5 span
            // 0..-30 and -35..-55.
            if (i < this._childrenList.Count - 1)
            {
                Vector3 vec3 = totalBounds.min;
                vec3.y -= this.Padding;
                totalBounds.min = vec3;
            }

            totalBounds = E.GUITools.MakePixelPerfect(totalBounds, false);
        }

        // A top pivot needs no shift, and a bottom pivot lifts the column by its full height (55 →
        // 0..55).
        Vector3 totalOffset = E.GUITools.MakePixelPerfect(new Vector3(0, (1f - pivotOffset.y) * totalBounds.size.y, 0), false);
        for (int i = 0; i < this._childrenList.Count; i++)
        {
            if (this._childrenList[i] == null)
            {
                continue;
            }

            this._childrenList[i].localPosition += totalOffset;
            this._childrenList[i].localPosition = E.GUITools.MakePixelPerfect(this._childrenList[i].localPosition, false);
        }

        this._width = (int) totalBounds.size.x;
        this._height = (int) totalBounds.size.y;
    }

    public override void ClearChildren()
    {
        for (int i = 0; i < this._childrenList.Count; i++)
        {
            // Destroys each child's GameObject before the base class clears the list.
            GameObject.Destroy(this._childrenList[i].gameObject);
        }

        base.ClearChildren();
    }
}
