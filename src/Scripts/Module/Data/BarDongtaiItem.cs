/*
 * Post record decoded from an HTTP JSON response. DecodeJson fills the fields from named keys,
 * several of which differ from the field names, and Copy moves one record's values into another.
 * Numbers are read with getInt or getLong, the bar id is parsed from a string, and showTexture is
 * filled from a JSON array.
 */
using LitJson ;
using System.Collections.Generic;

namespace E
{
    public class BarDongtaiItem : BaseHttpResponse
    {
        public int id ;
        public int userid ;
        public int barid ;
        public string username ;
        public string title ;
        public string content ;
        public long publishtime ;
        public long updatetime ;
        public string adr;
        public int pointNum ;
        public bool ispoint ;
        public int commentNum ;
        public int readNum ;
        public string newImage ;
        public string source ;
        public int power;
        public int registerduration;
        public BarPosts type ;
        public EContentType contentType;
        public bool ar; // 是否AR认证
        public bool v; // 是否V认证
        /// <summary>
        /// The initial value of 1 lasts only until DecodeJson runs, because DecodeJson overwrites
        /// dl with the value of the dl key.
        /// </summary>
        public int dl = 1;//大V水平(1,2,3) 
        public int realname; // 实名认证
        /// <summary>
        /// The list is created empty, so DecodeJson can append to it right away.
        /// </summary>
        public List<string> showTexture = new List<string>();
        public override void DecodeJson(JsonData res)
        {
            // The id comes from the linkid key, not from a key named id.
            id = getInt(res, "linkid");
            userid = getInt(res, "userid");
            // tiebaid is read as a string and parsed. int.TryParse sets barid to 0 when the text
            // is null or not an integer: "15" gives 15, while "x" gives 0.
            int.TryParse(getStr(res, "tiebaid"), out barid);
            username = getStr(res, "username");
            content = getStr(res, "content");
            // The integer is cast to BarPosts without a range check, so a value not defined in the
            // enum is stored as it is.
            type = (BarPosts)getInt(res, "type");
            publishtime = getLong(res, "publishtime");
            updatetime = getLong(res, "updatetime");
            pointNum = getInt(res, "pointNum");
            commentNum = getInt(res, "commentNum");
            readNum = getInt(res, "readNum");
            newImage = getStr(res, "image");
            power = getInt(res, "power");
            registerduration = getInt(res, "registerduration");
            source = getStr(res, "source");
            title = getStr(res, "title");
            contentType = (EContentType)getInt(res, "contentType");
            // adr takes the value of the tiebaname key.
            adr = getStr(res, "tiebaname");
            v = getBool(res, "v");
            dl = getInt(res, "dl");
            ar = getBool(res, "ar");
            // realname is an integer read from the renzheng key.
            realname = getInt(res, "renzheng");
            ispoint = getBool(res, "ispoint");
            // Each element of the showTexture array is converted with ToString and appended to the
            // existing list. This method does not clear the list first.
            JsonData json = getJson(res, "showTexture");
            for (int i = 0; i < json.Count; i++)
            {
                string str = json[i].ToString();
                showTexture.Add(str);
            }
        }

        /// <summary>
        /// Copies every field set by DecodeJson from another record. showTexture is assigned by
        /// reference, so both records then share one list, and any later addition through either
        /// one shows in both.
        /// </summary>
        public void Copy(BarDongtaiItem comment)
        {
            id = comment.id;
            userid = comment.userid;
            username = comment.username;
            content = comment.content;
            publishtime = comment.publishtime;
            updatetime = comment.updatetime;
            pointNum = comment.pointNum;
            commentNum = comment.commentNum;
            readNum = comment.readNum;
            newImage = comment.newImage;
            type = comment.type;
            showTexture = comment.showTexture;
            power = comment.power;
            registerduration = comment.registerduration;
            source = comment.source;
            title = comment.title;
            contentType = comment.contentType;
            v = comment.v;
            dl = comment.dl;
            ar = comment.ar;
            adr = comment.adr;
            barid = comment.barid;
            realname = comment.realname;
            ispoint = comment.ispoint;
        }
    }
}
