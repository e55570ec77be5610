/*
 * Decodes a question together with its answers: answers from "list" go into list, then "qid" and
 * "hasmore" are read. The question itself is decoded from "rq" last. ProcessMsg passes all of it
 * to CommentData.UpdateInterlocutionArticleList.
 */
using System.Collections.Generic;

namespace E
{
    [HttpMessagePortal(82)]
    public class PK_SC_InterlocutionArticle : BaseHttpResponse
    {
        public EInterlocutionInfo question;
        public List< EAnswerInfo > list = new List< EAnswerInfo >();
        public int questionId;
        public bool hasMore;



        public PK_SC_InterlocutionArticle()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // question is allocated before the answers are read but only filled at the end, from
            // res["rq"] through LitJson's indexer.
            question = new EInterlocutionInfo();

            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EAnswerInfo info = new EAnswerInfo();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            questionId = getInt(res, "qid");
            hasMore = getBool(res, "hasmore");
            question.DecodeJson(res["rq"]);
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.CommentData.UpdateInterlocutionArticleList(this);
        }
    }
}
