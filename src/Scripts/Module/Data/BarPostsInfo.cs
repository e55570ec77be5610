/*
 * Bar summary record. DecodeJson reads its eight fields from JSON keys, and Copy overwrites this
 * instance with another's values field by field.
 */
using LitJson ;

namespace E
{
    public class BarPostsInfo : BaseHttpResponse
    {
        public string image ;
        public string barname ;
        public int barid;
        public int attentionNum ;
        public bool isAttation ;
        public BarPosts type ;
        public int attNum;
        public int totalPosts;
        public override void DecodeJson(JsonData res)
        {
            // image is read from the pic key.
            image = getStr(res, "pic");
            attentionNum = getInt(res, "attentionNum");
            // isAttation comes from the attation key, spelled as in the response.
            isAttation = getBool(res, "attation");
            barname = getStr(res, "barname");
            barid = getInt(res, "barid");
            // The type integer is cast to BarPosts without checking that it is a defined value.
            type = (BarPosts)getInt(res, "type");
            attNum = getInt(res, "attNum");
            totalPosts = getInt(res, "totalPosts");
        }

        public void Copy(BarPostsInfo ui)
        {
            attentionNum = ui.attentionNum;
            image = ui.image;
            barid = ui.barid;
            barname = ui.barname;
            isAttation = ui.isAttation;
            type = ui.type;
            attNum = ui.attNum;
            totalPosts = ui.totalPosts;
        }

    }
}
