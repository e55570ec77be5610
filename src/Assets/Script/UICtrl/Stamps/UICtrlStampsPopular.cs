/*
 * Fills a user card with a name, avatar, badges, follower count and stars whenever `Data` is set.
 * It also runs a rotating loading icon that turns every 0.2 s and stops by itself after 5 s.
 * Follow and unfollow requests are sent through UserData, and 0.2 s later the popular list is
 * requested again.
 */
using UnityEngine;
using System.Collections;

using E;


public class UICtrlStampsPopular : MonoBehaviour
{
	
	public UILabel nameLabel;
	public UILabel followersCount;

	public UISprite userPicSprite;
	public UITexture userPicTexture;

	public UISprite changeRollingPic;

	public Transform attentionlabel;
	public Transform attentionSprite;
	
	/// <summary>
	/// Start of the current loading spin; `LateUpdate` stops the spin once 5 seconds have passed.
	/// </summary>
	private float _startime = 0f;
	private bool _isLoading = false;
	/// <summary>
	/// Time of the last rotation step; the icon turns once every 0.2 s.
	/// </summary>
	private float _refreshTime = 0f;
	public UISprite v;
	
	public UISprite arSign;

	public ChangeStarState[] stars;
	public UIViewMarketIndexPanel ctrlMarketIndex;

	private static UICtrlStampsPopular _instance;
	/// <summary>
	/// Holds whichever instance ran `Awake` last, and null before any has.
	/// </summary>
	public static UICtrlStampsPopular Instance
	{
		get
		{
			return _instance;
		}
	}
	void Awake()
	{
		_instance = this;
	}
	
	public bool IsLoading
	{
		get
		{
			return this._isLoading;
		}
	}

	
	private UserInfo _data;
	public UserInfo Data
	{
		get
		{
			return this._data;
		}
		set
		{
			this._data = value;
            // Assigning `Data` redraws the card right away.
            this.UpdateUserInfo();
		}
	}
	
	public void UpdateUserInfo()
	{
		if (this._data != null)
		{
			// The badge's x position depends on `ar`: a dav user with `ar` gets -257, without it
			// -235, and a non-dav user the reverse while the badge is hidden.
			if (this._data.isdav)
			{
				this.v.gameObject.SetActive(true);
				v.spriteName = CommonTools.GetVIcon(this._data.dl);
				if (this._data.ar) {
					this.v.transform.localPosition = new Vector3(-257f,-1100f,0f);
				}
				else {
					this.v.transform.localPosition = new Vector3(-235f,-1100f,0f);
				}
			}
			else
			{
				this.v.gameObject.SetActive(false);
				if (this._data.ar) {
					this.v.transform.localPosition = new Vector3(-235f,-1100f,0f);
				}
				else {
					this.v.transform.localPosition = new Vector3(-257f,-1100f,0f);
				}
			}
            if (this._data.newImage == null || this._data.newImage == string.Empty)
			{
				this.userPicTexture.gameObject.SetActive(false);
				this.userPicSprite.gameObject.SetActive(true);
				// With no image set, built-in icon 7 is used.
				this.userPicSprite.spriteName = CommonTools.GetUserIcon(7);
			}
			else
			{
				int icon;
                // `bResult` is true when `newImage` is not an integer, and then it is loaded as a
                // resource into the texture. An integer such as "5" picks built-in icon 5 on the
                // sprite instead.
                bool bResult = !int.TryParse(this._data.newImage, out icon);
				if(bResult)
				{
					ResourceManager.Instance.RetrieveUIMaterial(this._data.newImage, userPicTexture,null,null);
				}
				else
				{
					this.userPicSprite.spriteName = CommonTools.GetUserIcon(icon);
				}
				this.userPicSprite.gameObject.SetActive(!bResult);
				this.userPicTexture.gameObject.SetActive(bResult);
			}
			this.attentionlabel.gameObject.SetActive(this._data.isAttation);
			this.attentionSprite.gameObject.SetActive(!this._data.isAttation);
			// Names longer than 10 characters are cut to 9 plus "...", so a 12-character name
			// shows 9 characters; a 10-character name is kept whole.
			if (this._data.username.ToCharArray().Length > 10) {
				this.nameLabel.text = this._data.username.Substring(0,9) + "...";
			}
			else {
				this.nameLabel.text = this._data.username;
			}
			this.arSign.gameObject.SetActive(this._data.ar);

			this.followersCount.text = this._data.fansNum + "粉丝";
			
			for(int i = 0;i<this.stars.Length;i++)
			{
				// Every star receives the same power value.
				this.stars[i].ChangeStarpower(this._data.power);
			}
		}
		else
		{
			
		}
		
	}
	
	public void StartLoading()
	{
		// Repeated calls while already loading are ignored, so the 5-second limit counts from the
		// first call.
		if (this._isLoading) { return; }
		this._isLoading = true;
		_startime = Time.realtimeSinceStartup;

		_refreshTime = Time.realtimeSinceStartup;
	}
	
	public void StopLoading()
	{
		this._isLoading = false;
		// Resets the icon's rotation when loading ends.
		this.changeRollingPic.cachedTransform.eulerAngles = Vector3.zero;
	}
	
	
	
	void LateUpdate()
	{
		if (this._isLoading)
		{
			if(Time.realtimeSinceStartup - _startime > 5f)
			{//最多转5秒
				this.StopLoading();
				return;
			}
			if(Time.realtimeSinceStartup - _refreshTime > 0.2f)
			{
				_refreshTime = Time.realtimeSinceStartup;
				// `Vector3.back` is (0,0,-1), so each step turns the icon 100 degrees about z;
				// about 25 steps fit in the 5-second limit.
				this.changeRollingPic.cachedTransform.eulerAngles += Vector3.back *100;
			}
		}
	}
	
	private void OnClick()
	{
		if (this._data != null)
		{
			UserManager.Instance.OpenOhterUserInfoPanel(this._data.userid);
		}
	}

	public void OnClickAttention()
	{
		StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.IndexAttentionButton,-1,-1,-1,string.Empty);
		if (this._data != null) {
			if(this._data.isAttation)
			{
				// Unfollowing asks for confirmation first, and the confirm button then runs
				// `OnUnGuanzhuClickHandler`.
				UITipsManager.Instance.ShowSureOrCancel("确定不再关注TA？");
				UITipsManager.Instance.OnSureClickTips = OnUnGuanzhuClickHandler;
			}
			else{
				// Following is sent without confirmation, followed by a delayed refresh.
				AppManager.Instance.UserData.SendAttentionRequest(this._data.userid,true);
				StartCoroutine(UpdateInfo());
			}
		}
	}

	public void OnOpenOtherUser()
	{
		if(this._data != null)
		{
			UserManager.Instance.OpenOhterUserInfoPanel(this._data.userid);
		}
	}
	
	public void OnUnGuanzhuClickHandler()
	{
		if (this._data != null) {
			AppManager.Instance.UserData.SendAttentionRequest(this._data.userid,false);
			StartCoroutine(UpdateInfo());
		}
	}

	public void UpdatePoplarInfo()
	{
		StartCoroutine(UpdateInfo());
	}

	IEnumerator UpdateInfo()
	{
		yield return new WaitForSeconds (0.2f);
        // Index 0 re-requests from 0; any other index goes back 3, so 6 requests from 3.
        if (AppManager.Instance.UserData.StampsUserIndex == 0)
        {
            HttpNetworkManager.Instance.SendStampsPopular(0);
        }
        else
        {
            HttpNetworkManager.Instance.SendStampsPopular(AppManager.Instance.UserData.StampsUserIndex - 3);
        }
	}
	
	
}
