/*
 * Sets a sprite's fill from an int `power`: exactly `starMin` gives half, `starMax` or more gives
 * full, and anything else gives empty. For example, with `starMin` 3 and `starMax` 4, a power of 3
 * gives 0.5, 4 or 9 gives 1, and 2 gives 0.
 */
using UnityEngine;
namespace E
{
    public class ChangeStarState : MonoBehaviour
    {
        public UISprite sprite;
        public int starMin;
        public int starMax;
        private float min = 0.5f;
        private float max = 1f;

        public void ChangeStarpower(int power)
        {
            if (power == starMin)
            {
                sprite.fillAmount = min;
            }
            else if (power >= starMax)
            {
                sprite.fillAmount = max;
            }
            else
            {
                sprite.fillAmount = 0;
            }
        }
    }
}
