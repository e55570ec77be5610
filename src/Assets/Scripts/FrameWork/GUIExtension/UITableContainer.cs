/*
 * Places children in rows, each column at its own fixed x taken from ColumnPositions, with rows
 * descending by RowHeight from RowBasePosition, then sets the height from the number of rows used.
 */
using UnityEngine;

/// <summary>
/// c0,c1,c2,c3
/// r0
/// r1
/// r2
/// r3
/// </summary>
public class UITableContainer : UILayoutContainer
{
    public int[] ColumnPositions;

    public int RowBasePosition;

    public int RowHeight;

    protected override void Awake()
    {
        base.Awake();
        this._pivot = UIWidget.Pivot.TopLeft;
    }

    public override void UpdateLayout()
    {
        int rowCount = this.ColumnPositions.Length;
        for (int i = 0; i < this._childrenList.Count; ++i)
        {
            Transform t = this._childrenList[i];
            if (t == null)
            {
                TKLog.LogError("Error");
                continue;
            }

            UILayoutContainer tContainer = t.GetComponent<UILayoutContainer>();
            if (tContainer != null)
            {
                tContainer.UpdateLayout();
            }

            // rowCount holds the column count here; with 3 columns, child 4 is row 1, column 1.
            int r = i / rowCount;
            int c = i % rowCount;

            t.localPosition = new Vector3(this.ColumnPositions[c], this.RowBasePosition - r * this.RowHeight, 0);
        }

        // Rounds up, so 7 children in 3 columns fill 3 rows, and the width is left unchanged.
        this._height = (this.ChildrenCount + this.ColumnPositions.Length - 1) / this.ColumnPositions.Length*RowHeight;
    }
}
