/*
 * A tab title whose selected state is stored only as the underline's active flag; setting it shows
 * or hides the underline and turns the label red or grey.
 */
using UnityEngine;

namespace E
{
    public class UIViewDongtaiTitle : MonoBehaviour
    {
        /// <summary>
        /// 标题
        /// </summary>
        public UILabel TitleLabel;
        /// <summary>
        /// 下划线
        /// </summary>
        public GameObject LineGo;

        public bool IsSelect
        {
            get
            {
                // Reads the underline itself, so activating LineGo elsewhere also changes
                // IsSelect.
                return LineGo.activeSelf;
            }
            set
            {
                if (value)
                {
                    LineGo.SetActive(true);
                    TitleLabel.color = UIConstDefine.RedColor;
                }
                else
                {
                    LineGo.SetActive(false);
                    TitleLabel.color = UIConstDefine.GreyLabelColor;
                }
            }
        }

        private void Awake()
        {
            // Starts unselected, so the label is grey and the underline hidden whatever the scene
            // set up.
            IsSelect = false;
        }
    }
}
