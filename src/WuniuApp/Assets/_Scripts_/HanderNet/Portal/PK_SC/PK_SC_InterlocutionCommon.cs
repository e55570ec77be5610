/*
 * Decodes the reply to a question-and-answer action: the points changed, the new points total, a
 * tip text and the action type. ProcessMsg hands all of them to
 * UITipsManager.InterlocutionCommonMsg.
 */
namespace E
{
    [HttpMessagePortal(78)]
    public class PK_SC_InterlocutionCommon : BaseHttpResponse{

        public int changNum;    //积分变动数量
        public int mycoin;      //当前积分总额
        public string TipsContent;  //提示内容
        public Interlocutioncomment interlocutionType;  //请求类型

        public PK_SC_InterlocutionCommon()
        {
        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            changNum = getInt(res,"num");
            mycoin = getInt(res,"money");
            TipsContent = getStr(res,"tips");
            // The integer is cast straight to Interlocutioncomment, so a number the enum does not
            // list still yields an enum value.
            interlocutionType = (Interlocutioncomment)getInt(res, "type");
        }

        public override void ProcessMsg()
        {
            UITipsManager.Instance.InterlocutionCommonMsg(this);
        }
    }
}
