/*
 * Shows one question from EInterlocutionInfo in an ask list whose mode comes from
 * UserManager.Instance.Asktype. UpdateItem sets the content, a status text and color from isFinish
 * and isAccept, the time, and counters whose values and highlight depend on the mode and hasnew.
 * It then lays the counters out right to left from a fixed anchor, using each widget's measured
 * width. isShowLike decides whether the like group is part of that row. It is read only when Data
 * is assigned, so it should be set first.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item my ask list.
    /// </summary>
    public class UICtrlItemMyAskList : UICtrlViewItemBase<UIViewItemMyAskList>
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
        /// Read only by UpdateItem, so a change takes effect at the next Data assignment.
        /// </summary>
        public bool isShowLike = false;
        public int Height
        {
            get
            {
                int height = 145;
                return height;
            }
        }

        #region UnityMethod
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }
        #endregion
        public void UpdateItem()
        {
            // Null hides the row and skips every other update.
            if (_data == null)
            { this._uiTrans.gameObject.SetActive(false); return; }
            string timeinfo = string.Empty;
            _cachedView.content.text = _data.content;
            LimitHeight(_cachedView.content, 29);
            // An unfinished question gets NoFinishColor; a finished one splits on isAccept, and
            // both of those use FinishColor. timeinfo is computed the same way in all three
            // branches.
            if (_data.isFinish == false)
            {
                _cachedView.state.text = "待解决";
                _cachedView.state.color = UIConstDefine.NoFinishColor;
                timeinfo = CommonTools.GetDateTime(CommonTools.getDateTime(_data.timeInfo));
            }
            else
            {
                if (_data.isAccept == true)
                {
                    _cachedView.state.text = "已采纳";
                    _cachedView.state.color = UIConstDefine.FinishColor;
                    timeinfo = CommonTools.GetDateTime(CommonTools.getDateTime(_data.timeInfo));
                }
                else
                {
                    _cachedView.state.text = "已解决";
                    _cachedView.state.color = UIConstDefine.FinishColor;
                    timeinfo = CommonTools.GetDateTime(CommonTools.getDateTime(_data.timeInfo));
                }
            }
            // In MyAsk mode both counters show totals, red (RGB 251,99,98 scaled to 0..1) when
            // hasnew is true and grey (174,174,174) otherwise.
            if (UserManager.Instance.Asktype == AskType.MyAsk)
            {
                _cachedView.answer.text = "回答";
                if (_data.hasnew == true)
                {
                    _cachedView.likemeNum.text = _data.likeNum.ToString();
                    _cachedView.likemeNum.color = new Color(251f / 255f, 99f / 255f, 98f / 255f);
                    _cachedView.answerNum.text = _data.answerNum.ToString();
                    _cachedView.answerNum.color = new Color(251f / 255f, 99f / 255f, 98f / 255f);
                }
                else
                {
                    _cachedView.likemeNum.text = _data.likeNum.ToString();
                    _cachedView.likemeNum.color = new Color(174f / 255f, 174f / 255f, 174f / 255f);
                    _cachedView.answerNum.text = _data.answerNum.ToString();
                    _cachedView.answerNum.color = new Color(174f / 255f, 174f / 255f, 174f / 255f);
                }
            }

            // In MyAnswer mode only answerNum is set: newAnswerNum in red when hasnew, otherwise a
            // grey 0. In any other mode neither block runs and the counters keep their previous
            // text.
            if (UserManager.Instance.Asktype == AskType.MyAnswer)
            {
                _cachedView.answer.text = "回复";
                if (_data.hasnew == true)
                {
                    _cachedView.answerNum.text = _data.newAnswerNum.ToString();
                    _cachedView.answerNum.color = new Color(251f / 255f, 99f / 255f, 98f / 255f);
                }
                else
                {
                    _cachedView.answerNum.text = "0";
                    _cachedView.answerNum.color = new Color(174f / 255f, 174f / 255f, 174f / 255f);
                }
            }
            // Right-end anchor; each widget is placed at pos, and then pos moves left by that
            // widget's width plus a gap.
            Vector3 pos = new Vector3(696, -102, 0);
            _cachedView.timeinfo.text = timeinfo;

            // These are switched on here, but both branches below set them again, so only the
            // branch result counts.
            _cachedView.maohao1.gameObject.SetActive(true);
            _cachedView.likemeNum.gameObject.SetActive(true);
            _cachedView.likemeSprite.gameObject.SetActive(true);
            // Without likes the row is answerNum, maohao2, answer. E.g. answerNum width 30 and
            // maohao2 width 8 put answerNum at x 696, maohao2 at 656 and answer at 638.
            if (isShowLike == false)
            {
                _cachedView.likemeNum.gameObject.SetActive(false);
                _cachedView.maohao1.gameObject.SetActive(false);
                _cachedView.likemeSprite.gameObject.SetActive(false);
                _cachedView.fengexian.gameObject.SetActive(false);
                _cachedView.answerNum.transform.localPosition = pos;
                pos += Vector3.left * (_cachedView.answerNum.width + 10);
                _cachedView.maohao2.transform.localPosition = pos;
                pos += Vector3.left * (_cachedView.maohao2.width + 10);
                _cachedView.answer.transform.localPosition = pos;
            }
            else
            {
                _cachedView.likemeNum.gameObject.SetActive(true);
                _cachedView.maohao1.gameObject.SetActive(true);
                _cachedView.likemeSprite.gameObject.SetActive(true);
                _cachedView.fengexian.gameObject.SetActive(true);
                _cachedView.likemeNum.transform.localPosition = pos;
                pos += Vector3.left * (_cachedView.likemeNum.width + 10);
                _cachedView.maohao1.transform.localPosition = pos;
                // likemeSprite is raised by 5 and the next step lowers by 5 again, so only the
                // sprite sits above the baseline.
                pos +=  Vector3.left *(_cachedView.maohao1.width + 10)+Vector3.up*5f;
                _cachedView.likemeSprite.transform.localPosition = pos ;
                pos += Vector3.left * (_cachedView.likemeSprite.width + 7)+Vector3.down*5f;
                _cachedView.fengexian.transform.localPosition = pos;
                pos += Vector3.left * (_cachedView.fengexian.width + 7);
                _cachedView.answerNum.transform.localPosition = pos;
                pos += Vector3.left * (_cachedView.answerNum.width + 10);
                _cachedView.maohao2.transform.localPosition = pos;
                pos += Vector3.left * (_cachedView.maohao2.width + 10);
                _cachedView.answer.transform.localPosition = pos;
            }
        }

        /// <summary>
        /// Does nothing while _data is null.
        /// </summary>
        public void OnClickHandler()
        {
            if (_data != null)
            {
                MarketManager.Instance.OpenInterlocutionArticle(this._data);
            }
        }
    }
}
