/*
 * Displays one popular topic: setting Data shows its title and loads its small image into the
 * texture, and clicking the label logs a statistics event and then opens that topic by id.
 */
using E;
using UnityEngine;

public class UICtrlPopularTopic : MonoBehaviour
{
    private PopularTopicInfo _data;
    public UILabel topicLabel;
    public UITexture topicTexture;

    public PopularTopicInfo Data
    {
        get
        {
            return this._data;
        }
        // Every assignment refreshes the display; assigning null keeps the previous label and
        // image.
        set
        {
            this._data = value;
            this.UpdateTopicLabelInfo();
        }
    }

    public void UpdateTopicLabelInfo()
    {
        if (_data != null)
        {
            this.topicLabel.text = this._data.title;
            ResourceManager.Instance.RetrieveUIMaterial(this._data.smallimage, this.topicTexture, null, null, false);
        }
    }
    public void OnClickTopicLabel()
    {
        if (_data != null)
        {
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexHotTopicButton, -1, 102, _data.id, string.Empty, null);
            InformationManager.Instance.OpenTopic(_data.id);
        }
    }
}
