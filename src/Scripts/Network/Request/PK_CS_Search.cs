/*
 * Builds the sa request. The search text passes through WriteUTF as sc, followed by p, n and t.
 */
using UnityEngine;

namespace E
{
	public class PK_CS_Search:BaseHttpRequest
	{
		public string searchText;
		public int p;
		public int n;
        public SearchType t;
		public PK_CS_Search ()
		{
			action = "sa";
		}
		
		public override void Encode ()
		{
			AddFormDic ("sc", WriteUTF (searchText));
			AddFormDic ("p",  p.ToString ());
			AddFormDic ("n",  n.ToString ());
            // The SearchType enum is sent as its integer value.
            AddFormDic("t", ((int)t).ToString());
		}
	}
}
