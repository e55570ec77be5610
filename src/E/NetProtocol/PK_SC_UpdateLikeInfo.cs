/*
 * Decodes one like change (the state, the target id, a count, the content type and the qid) and
 * sends the same object to five data handlers.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(21)]
    public class PK_SC_UpdateLikeInfo : BaseHttpResponse
    {
        public bool isLike;
        public int id;
        public int num;
        public EContentType pt;
        public int qid;//问答Id
        public PK_SC_UpdateLikeInfo()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // Any nonzero "value" means liked. For example, 1 or 2 gives true and only 0 gives
            // false.
            isLike = getInt(res, "value") == 0 ? false : true;
            id = getInt(res, "id");
            num = getInt(res, "num");
            pt = (EContentType)getInt(res, "pt");
            qid = getInt(res, "qid");


        }

        /// <summary>
        /// All five handlers get the same instance one after another, so if one of them changes its
        /// fields, the handlers called later see that change.
        /// </summary>
        public override void ProcessMsg()
        {
            AppManager.Instance.CommentData.UpdateLikeInfo(this);
            AppManager.Instance.DongtaiData.UpdateLikeInfo(this);
            AppManager.Instance.BarPosysData.UpdateLikeInfo(this);
            AppManager.Instance.MarketData.UpdateQuestionLikeInfo(this);
            AppManager.Instance.CommentData.UpdateAnswerLikeInfo(this);
        }
    }
}
