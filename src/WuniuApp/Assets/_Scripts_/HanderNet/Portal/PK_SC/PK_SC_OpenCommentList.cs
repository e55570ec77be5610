/*
 * Decodes a page of comments on one piece of content. It reads EDongtaiItem entries from "list",
 * the target's "id" and "type", the "orderid" and "ordertype" pair, and the "up" and "hot" flags.
 * All of these are handed to DongtaiData.UpdateOpenComment.
 */
using System.Collections.Generic;
namespace E
{
    [HttpMessagePortal(110)]
    public class PK_SC_OpenCommentList : BaseHttpResponse {

        public EContentType type;
        public int id;
        public EContentType orderType;
        public int orderId;
        public bool hasMore;
        public bool isUpComment;
        public bool isHotComment;
		public List< EDongtaiItem > list = new List< EDongtaiItem >();

        public PK_SC_OpenCommentList()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            LitJson.JsonData data = getJson(res,"list");
            for(int i = 0;i<data.Count;i++)
            {
                EDongtaiItem info = new EDongtaiItem();
                info.DecodeJson(data[i]);
                list.Add(info);
            }
            id = getInt(res, "id");
            // Both type and orderType are cast from plain integers to EContentType, so any number
            // yields an enum value.
            type = (EContentType)getInt(res, "type");
            hasMore = getBool(res,"hasmore");
            isUpComment = getBool(res,"up");
            isHotComment = getBool(res,"hot");
            orderId = getInt(res, "orderid");
            orderType = (EContentType)getInt(res, "ordertype");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.DongtaiData.UpdateOpenComment(this);
        }
    }
}
