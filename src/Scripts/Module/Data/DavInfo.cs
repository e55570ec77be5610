/*
 * Holds two image strings, bigimage and smallimage, read from JSON keys with the same names.
 */
using LitJson ;

namespace E
{
    public class DavInfo : BaseHttpResponse
    {
        public string bigimage;
        public string smallimage;

        public override void DecodeJson(JsonData res)
        {
            bigimage = getStr(res, "bigimage");
            smallimage = getStr(res, "smallimage");
        }
    }
}
