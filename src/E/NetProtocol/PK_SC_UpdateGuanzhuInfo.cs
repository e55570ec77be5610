/*
 * Reads two values, the integer "ui" and the flag "aoc", and passes them to
 * OtherUserData.UpdateGuanzhuInfo. The field names are the same as the JSON keys.
 */
using UnityEngine;

namespace E
{
    [HttpMessagePortalAttribute(53)]
    public class PK_SC_UpdateGuanzhuInfo : BaseHttpResponse
    {
        public int ui;
        public bool aoc;

        public PK_SC_UpdateGuanzhuInfo()
        {

        }

        public override void DecodeJson(LitJson.JsonData res)
        {
            ui = getInt(res, "ui");
            aoc = getBool(res, "aoc");
        }

        public override void ProcessMsg()
        {
            AppManager.Instance.OtherUserData.UpdateGuanzhuInfo(this);
        }
    }
}
