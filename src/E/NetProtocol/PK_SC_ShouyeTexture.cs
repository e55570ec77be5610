/*
 * Reads 26 image strings from a flat reply into named fields and passes the whole object to
 * UserData.UpdateShouyeTexture. Each field gets the value of one numbered key. No field is changed
 * after DecodeJson, so the receiver sees exactly what this decode wrote.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(65)]
    public class PK_SC_ShouyeTexture : BaseHttpResponse
    {

        public string quotationImage;
        public string rankImage;
        public string zhiboImage;
        public string accountImage;
        /// <summary>
        /// Keys 5 to 9 fill the five ...Normal fields. Keys 10 to 14 then fill ...Image fields with
        /// the same five prefixes, in the same order.
        /// </summary>
        public string shouyeNormal;
        public string selfNormal;
        public string gonggaoNormal;
        public string messageNormal;
        public string mineNormal;
        public string shouyeImage;
        public string selfImage;
        public string gonggaoImage;
        public string messageImage;
        public string mineImage;
        public string topicImage;
        public string vImage;
        public string dataImage;
        public string ggImage;
        public string myMessageImage;
        public string myHBImage;
        public string myAskImage;
        public string yingkuiImage;
        public string dashangImage;
        public string memoImage;
        public string prewarnImage;
        public string myLikeImage;
        public PK_SC_ShouyeTexture()
        {

        }

        /// <summary>
        /// Fields are tied to keys only by number: image_update_1 through image_update_26 follow
        /// the order of the field declarations. If a key is renumbered or inserted, every later
        /// field gets another field's string. For example, if an entry is placed before key 5,
        /// shouyeNormal would no longer hold what the server sends as image_update_5.
        /// </summary>
        public override void DecodeJson(LitJson.JsonData res)
        {
            this.quotationImage = getStr(res, "image_update_1");
            this.rankImage = getStr(res, "image_update_2");
            this.zhiboImage = getStr(res, "image_update_3");
            this.accountImage = getStr(res, "image_update_4");
            this.shouyeNormal = getStr(res, "image_update_5");
            this.selfNormal = getStr(res, "image_update_6");
            this.gonggaoNormal = getStr(res, "image_update_7");
            this.messageNormal = getStr(res, "image_update_8");
            this.mineNormal = getStr(res, "image_update_9");
            this.shouyeImage = getStr(res, "image_update_10");
            this.selfImage = getStr(res, "image_update_11");
            this.gonggaoImage = getStr(res, "image_update_12");
            this.messageImage = getStr(res, "image_update_13");
            this.mineImage = getStr(res, "image_update_14");
            this.topicImage = getStr(res, "image_update_15");
            this.vImage = getStr(res, "image_update_16");
            this.dataImage = getStr(res, "image_update_17");
            this.ggImage = getStr(res, "image_update_18");
            this.myMessageImage = getStr(res, "image_update_19");
            this.myHBImage = getStr(res, "image_update_20");
            this.myAskImage = getStr(res, "image_update_21");
            this.yingkuiImage = getStr(res, "image_update_22");
            this.dashangImage = getStr(res, "image_update_23");
            this.memoImage = getStr(res, "image_update_24");
            this.prewarnImage = getStr(res, "image_update_25");
            this.myLikeImage = getStr(res, "image_update_26");

        }

        /// <summary>
        /// The whole instance is passed rather than single strings, so UpdateShouyeTexture can read
        /// all 26 fields at once.
        /// </summary>
        public override void ProcessMsg()
        {
            AppManager.Instance.UserData.UpdateShouyeTexture(this);
        }

    }
}
