/*
 * Lays children out on a fixed grid from a top-left pivot, filling row by row. It refuses children
 * beyond rows times columns and recomputes its width and height after each layout.
 */
using UnityEngine;

/// <summary>
/// c0,c1,c2,c3
/// r0
/// r1
/// r2
/// r3
/// </summary>
public class UIGridContainer : UILayoutContainer
{
    public int RowCount;

    public int ColumnCount;

    public int RowHeight;

    public int ColumnWidth;

    public int PaddingColumn;

    public int PaddingRow;

    public int MaxCount
    {
        get { return this.ColumnCount * this.RowCount; }
    }

    protected override void Awake()
    {
        base.Awake();
        this._pivot = UIWidget.Pivot.TopLeft;
    }

    public override bool AddChild(Transform tran)
    {
        if (this.ChildrenCount == this.MaxCount)
        {
            return false;
        }

        return base.AddChild(tran);
    }

    public override void UpdateLayout()
    {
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

            // With 4 columns of width 80 and column padding 10, child 5 is row 1, column 1, so x
            // is 90.
            int r = i / this.ColumnCount;
            int c = i % this.ColumnCount;

            t.localPosition = new Vector3(c * (this.PaddingColumn + this.ColumnWidth),
                -r * (this.PaddingRow + this.RowHeight), 0);
        }

        // Size covers the whole configured grid, not just the filled cells, and padding counts
        // only between cells: 4 columns of 80 with padding 10 give 350.
        this._width = this.ColumnCount * this.ColumnWidth + Mathf.Max(this.ColumnCount - 1, 0) * this.PaddingColumn;
        this._height = this.RowCount * this.RowHeight + Mathf.Max(this.RowCount - 1, 0) * this.PaddingRow;
    }
}
