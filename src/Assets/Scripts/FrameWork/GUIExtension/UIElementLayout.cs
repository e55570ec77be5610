/*
 * Turns a flat item index into a local grid position, filling each row left to right before moving
 * down.
 */
using UnityEngine;

public class UIElementLayout : MonoBehaviour
{
    public int HorizontalCount;

    public int VerticalCount;

    public int SpacingX;

    public int SpacingY;

    public int WholeShowCount
    {
        get { return this.HorizontalCount * this.VerticalCount; }
    }

    public Vector3 GetItemPosByIndex(int index)
    {
        if (index < 0 || this.HorizontalCount <= 0)
        {
            TKLog.LogWarning("GetItemPosByIndex called with a invalid!Index is {0},HorizontalCount is{1}. ", index, this.HorizontalCount);
            return Vector3.zero;
        }

        // With 3 columns, SpacingX 100 and SpacingY 50, index 7 is row 2, column 1, which gives
        // (100, -100, 0).
        int num = index / this.HorizontalCount;
        float y = -(float)(num * this.SpacingY);
        int num2 = index % this.HorizontalCount;
        float x = (float)(num2 * this.SpacingX);
        return new Vector3(x, y, 0f);
    }
}
