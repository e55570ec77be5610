/*
 * Activity record decoded from JSON, with Copy to overwrite one instance from another. type and
 * smallType are integer codes cast to enums.
 */
using LitJson ;

namespace E
{
    public class EActivity : BaseHttpResponse
    {
        public int id ;
        public string title ;
        public string photo ;
        public EActivityType type ;
        public ESmallAdvType smallType ;
        public string param ;
        public long begin ;
        public long end ;
        public string bigphoto ;
        /// <summary>
        /// IsDongtai is set by neither DecodeJson nor Copy, so it changes only when assigned from
        /// outside this class.
        /// </summary>
        public bool IsDongtai ;

        public override void DecodeJson(JsonData res)
        {
            id = getInt(res, "id");
            title = getStr(res, "title");
            photo = getStr(res, "photo");
            type = (EActivityType)getInt(res,"type");
            param = getStr(res, "param");
            begin = getLong(res, "begin");
            end = getLong(res, "end");
            bigphoto = getStr(res, "bigphoto");
            // smallType is read from the bigtype key. The cast does not check that the value is
            // defined in ESmallAdvType.
            smallType = (ESmallAdvType)getInt(res,"bigtype");
        }
        
        public void Copy(EActivity msg)
        {
            id = msg.id;
            title = msg.title;
            photo = msg.photo;
            type = msg.type;
            param = msg.param;
            begin = msg.begin;
            end = msg.end;
            bigphoto = msg.bigphoto;
            smallType  = msg.smallType;
        }
    }
}
