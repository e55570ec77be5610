/*
 * A numeric badge whose count is kept as label text: positive values show it, anything else hides
 * and clears it.
 */
using UnityEngine;

public class UIViewMainTagTishi : MonoBehaviour
{
    public UILabel TishiLabel;
    public UISprite bg;

    public int Tishi
    {
        get
        {
            // An empty label reads back as 0.
            return string.IsNullOrEmpty(TishiLabel.text) ? 0 : int.Parse(TishiLabel.text);
        }
        set
        {
            if (value > 0)
            {
                gameObject.SetActive(true);
                TishiLabel.text = value.ToString();
            }
            else
            {
                gameObject.SetActive(false);
                TishiLabel.text = string.Empty;
            }
            // The background grows by 10 per digit plus 20, so 12 gives 40 and a cleared label
            // gives 20.
            bg.width = TishiLabel.text.Length * 10 + 20;
        }
    }
}
