/*
 * Request for the "getThreeDaysTopdownRanking" action that sends dzpid as a form field.
 */
using UnityEngine;

namespace E
{
    public class PK_CS_ThreeDaysTopdownRanking : BaseHttpRequest
    {
        public int dzpid;
        public PK_CS_ThreeDaysTopdownRanking()
        {
            action = "getThreeDaysTopdownRanking";
        }

        public override void Encode()
        {
            AddFormDic("dzpid", dzpid.ToString());
        }
    }
}
