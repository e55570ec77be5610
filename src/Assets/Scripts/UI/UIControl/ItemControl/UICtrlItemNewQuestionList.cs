/*
 * Lays out one entry of the new-question feed: avatar, badges, star power, question text with a
 * reward price, like state and an optional accepted answer. Setting Data redraws everything
 * through UpdateItem. UpdateItem then calls UpdateTrans, which stacks the answer block and footer
 * beneath the text and sizes the background from Height. The click handlers forward the entry's
 * ids to the market, user, comment and share managers. AcceptAnswer and AddCoinSuccess patch the
 * current entry in place when the qid matches.
 */
using System;
using UnityEngine;

namespace E
{
	public class UICtrlItemNewQuestionList : UICtrlViewItemBase<UIViewItemNewQuestionList>
	{
		private EInterlocutionInfo _data;
		
		public EInterlocutionInfo Data
		{
			get { return _data; }
			set 
			{
				_data = value;
				UpdateItem();
			}
		}

		/// <summary>
		/// The avatar branch in UpdateItem reads Index.
		/// </summary>
		public int Index { get; set; }
		
		/// <summary>
		/// Computes the full entry height. It starts from a fixed 294, and for an unfinished
		/// question it zeroes AnswerContent's height and subtracts 58. For example, with a content
		/// height of 100, an unfinished entry is 294 − 58 + 100 = 336, and a finished one with a
		/// 40-pixel answer is 294 + 100 + 40 = 434.
		/// </summary>
		public int Height
		{
			get
			{
				int height = (259 + 35);
				if (_data != null && !_data.isFinish)
				{
					_cachedView.AnswerContent.height = 0;
					height -= 58;
				}
				return height + _cachedView.content.height + _cachedView.AnswerContent.height;
			}
		}
		
		public override bool Init(Transform parent, Vector3 pos)
		{
			if (!base.Init(parent, pos))
			{
				return false;
			}
			
			_cachedView.uictrl = this;
			return true;
		}
		
		public void UpdateItem()
		{
			if (_data == null)
			{
				// A null entry is hidden instead of cleared.
				_uiTrans.gameObject.SetActive(false);
				return;
			}
			_uiTrans.gameObject.SetActive(true);
			
			_cachedView.finish.gameObject.SetActive(_data.isFinish);

			if (_data.newImage == null || _data.newImage == string.Empty)		//无默认头像
			{
				_cachedView.userTexture.gameObject.SetActive(false);
				_cachedView.userImage.gameObject.SetActive(true);
				_cachedView.userImage.spriteName = CommonTools.GetUserIcon(7);		//默认头像
			}
			else		//有头像
			{
				int imageId;
				// A numeric newImage selects a built-in icon by id. Any other non-empty string is
				// loaded as a resource into userTexture, and only the matching widget stays
				// active.
				bool isIcon = !Int32.TryParse(_data.newImage, out imageId);	//自定义，否则官方默认
				if (isIcon)
				{
					if (Index > 10)
					{
						ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.userTexture);
					}
					else
					{
						ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.userTexture);
					}
				}
				else
				{
					_cachedView.userImage.spriteName = CommonTools.GetUserIcon(imageId);
				}
				
				_cachedView.userTexture.gameObject.SetActive(isIcon);
				_cachedView.userImage.gameObject.SetActive(!isIcon);
			}
			
			_cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";
			
			for (int i = 0; i < _cachedView.starState.Length; i++)
			{
				_cachedView.starState[i].ChangeStarpower(_data.power);
			}
			
			_cachedView.vSprite.gameObject.SetActive(_data.v);
			_cachedView.vSprite.spriteName = CommonTools.GetVIcon(_data.dl);
			
			_cachedView.userName.text = _data.username;
			_cachedView.readNum.text = _data.readnum == 0 ? "阅读" : "阅读" + _data.readnum;

			_cachedView.arSign.gameObject.SetActive(_data.ar);
			_cachedView.realName.gameObject.SetActive(_data.realname == 2);
			string aa = _data.realname == 2 ? "2" : string.Empty;
			_cachedView.realName.spriteName = "realname" + aa;
			
			// The ar badge sits 80 pixels past the user name when v is set and 10 pixels past it
			// otherwise. The real-name badge sits at 150 when both v and ar are set, at 80 when
			// exactly one is set, and at 10 when neither is set.
			if(_data.v)
			{
				_cachedView.arSign.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 80) + Vector3.up * 2;
				if (_data.ar)
				{
					_cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 150) + Vector3.up * 2;
				}
				else
				{
					_cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 80) + Vector3.up * 2;
				}
			}
			else
			{
				_cachedView.arSign.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 10) + Vector3.up * 2;
				if (_data.ar)
				{
					_cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 80) + Vector3.up * 2;
				}
				else
				{
					_cachedView.realName.transform.localPosition = _cachedView.userName.transform.localPosition + Vector3.right * (_cachedView.userName.width + 10) + Vector3.up * 2;
				}
			}

			_cachedView.timeInfo.text = CommonTools.GetDateTime(CommonTools.getDateTime(_data.timeInfo)) + " " + _data.adr;
			_cachedView.price.text = _data.price.ToString();
			// The "空." + price prefix is coloured with zero alpha, so it takes up width in the
			// label without being seen.
			_cachedView.content.text = "[00000000]空." + _data.price + "[4f4f4fff]" + _data.content;
			
			_cachedView.LikeLabel.text = _data.likeNum == 0 ? "赞" : _data.likeNum.ToString();
			_cachedView.CommentLabel.text = _data.answerNum == 0 ? "回答" : _data.answerNum.ToString();
			if (_data.ispoint) {
				_cachedView.like.SetActive(false);
				_cachedView.unlike.SetActive(true);
			}else {
				_cachedView.like.SetActive(true);
				_cachedView.unlike.SetActive(false);
			}
			// Content must be height-limited before UpdateTrans, because UpdateTrans and Height
			// both read content.height.
			LimitHeight (_cachedView.content, 176);
			
			UpdateTrans();
		}
		
		private void UpdateTrans()
		{
			// Works downward from y −156: subtract the content height, then for an answered entry
			// subtract 10, place the answer block and subtract 53 plus the answer height, and
			// finally subtract 11 for the footer. For example, content 100 and no answer puts the
			// footer at −267.
			Vector3 pos = new Vector3(0, -156, 0);
			pos += Vector3.down * _cachedView.content.height;		//Height增加
			if (_data.isFinish)
			{
				_cachedView.AnswerTrans.gameObject.SetActive(true);
				pos += Vector3.down * 10;
				_cachedView.AnswerTrans.localPosition = pos;
				_cachedView.AnswerContent.text = "[838383ff]" + _data.answerName + "：[4f4f4fff]" + _data.answerContent;
				
				LimitHeight(_cachedView.AnswerContent, 132);
				pos += Vector3.down * (53 + _cachedView.AnswerContent.height);		//Height增加
			}
			else
			{
				_cachedView.AnswerTrans.gameObject.SetActive(false);
			}
			
			pos += Vector3.down * (11);		//Height增加
			_cachedView.bottom.localPosition = pos;
			
			// Reading Height here also zeroes AnswerContent's height for unfinished entries before
			// the background is sized.
			_cachedView.ground.height = Height + 2;
        }
		
		public void OnClickButtonHandler()
		{
			if (_data != null) {
				GUIManager.Instance.IsAskComment = true;
				MarketManager.Instance.OpenInterlocutionArticle(_data);
			}
		}
		
		public void OnClickUserHandler()
		{
			if (_data != null) {
				UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
			}
		}

		public void OnOpenContentUrlUser()
		{
			if (_cachedView.content != null) {
				// Looks up a link under the last touch point on the content label. A numeric link
				// opens that user's profile, a non-numeric link does nothing, and no link opens
				// the question instead.
				string str = _cachedView.content.GetUrlAtPosition (UICamera.lastHit.point);

				if (!string.IsNullOrEmpty (str)) {
					int key;
					bool flag = Int32.TryParse (str, out key);
					if (flag) {
						UserManager.Instance.OpenOhterUserInfoPanel (key);
					}
				} else {
					OnClickButtonHandler();
				}
			}
		}

		public void OnCollectClickHandler()
		{
			AppManager.Instance.MarketData.SendCollectInterlocution(_data.qid);
		}
		
		public void OnUnCollectClickHandler()
		{
			AppManager.Instance.MarketData.SendUnCollectInterlocution(_data.qid);
		}
		
		public void OnLikeClickHandler()
		{
			if (_data != null) {
				AppManager.Instance.CommentData.SendCancelOrPointPraise (_data.type, _data.qid, true);
			}
		}
		
		public void OnUnLikeClickHandler()
		{
			if (_data != null) {
				AppManager.Instance.CommentData.SendCancelOrPointPraise (_data.type, _data.qid, false);
			}
		}

		/// <summary>
		/// Marks the matching entry finished and shows its badge, and also updates MarketManager's
		/// current Interlocution if it has the same qid. The layout is not re-run here, so the
		/// answer block appears only after the next UpdateItem.
		/// </summary>
		public void AcceptAnswer(int qid)
		{
			if (_data != null && _data.qid == qid) {
				_data.isFinish = true;
				_cachedView.finish.gameObject.SetActive(true);

				if(MarketManager.Instance.Interlocution.qid == qid){
					MarketManager.Instance.Interlocution.isFinish = true;
				}
			}
		}

		/// <summary>
		/// Rebuilds the price text from _data.price without changing it, so the caller must already
		/// have updated _data.price.
		/// </summary>
		public void AddCoinSuccess(int qid)
		{
			if (_data != null && _data.qid == qid) {
				_cachedView.content.text = "[00000000]空"+_data.price+"[4f4f4fff]" + _data.content;
				_cachedView.price.text = _data.price.ToString();
			}
		}

		public void OnShareClickClick()
		{
			if (_data != null) {
				ShareManager.Instance.ShareInterlocution(_data);
			}
		}
	}
}
