/*
 * Reads the user's profile values from a flat reply into public fields and passes the object to
 * UserData.OnUserInfoChanged. Several fields have names that differ from their JSON keys.
 */
using UnityEngine;
namespace E
{
    [HttpMessagePortalAttribute(3)]
    public class PK_SC_UserInfo : BaseHttpResponse
    {
        public string Username;
        public bool isDav = false;
        public int dl;
        public string Telephone;
        public int Image;
        public string newImage;
        public int userid;
        public int mycoin;
        public bool isAnswer;
        public bool sgin;
        public bool IsCloseLogin;
        public int power;
        public int duration;
        public int renzheng;
        public string introduction;
        public string qrcode;
        public bool hasAttenBar = false;

        public PK_SC_UserInfo()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            // Key-to-field pairs that don't match: "money" goes to mycoin, "force" to power, "old"
            // to duration, "jianjie" to introduction and "shareimage" to qrcode. When renaming a
            // field, keep its key unchanged.
            this.Username = getStr(res, "username");
            this.Telephone = getStr(res, "telephone");
            // There are two image fields. Image is an int read from "image", and newImage is a
            // string read from "newimage".
            this.Image = getInt(res, "image");
            this.newImage = getStr(res, "newimage");
            this.userid = getInt(res, "userid");
            this.mycoin = getInt(res, "money");
            this.isAnswer = getBool(res, "answer");
            this.sgin = getBool(res, "sgin");
            this.IsCloseLogin = getBool(res, "iscloselogin");
            this.power = getInt(res, "force");
            this.duration = getInt(res, "old");
            this.renzheng = getInt(res, "renzheng");
            this.introduction = getStr(res, "jianjie");
            this.qrcode = getStr(res, "shareimage");
            this.dl = getInt(res, "dl");
            // hasAttenBar starts as false and takes the value from "hasattenbar" here.
            this.hasAttenBar = getBool(res, "hasattenbar");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.OnUserInfoChanged(this);
        }
    }
}
