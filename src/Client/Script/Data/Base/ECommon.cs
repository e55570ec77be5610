/*
 * Numeric enums for comment targets, information tab tags and a second, similarly named category
 * set.
 */
using UnityEngine;

namespace E
{
    public enum ECommentType
    {
        Article = 1,
        Dav = 2,
        Comment = 3,
        Goods = 4,
    }

    public enum EInformationMainTag
    {
        /// <summary>
        /// None sits at -1 so that Hot can take 0.
        /// </summary>
        None = -1,
        Hot = 0,
        FLT = 1,
        NJS = 2,
        JMJ = 3,
        HX = 4,
        NF = 5,
        ZN = 6,
        JS = 7,
        NC = 8,
        YI = 9,
        HQ = 10,
    }

	/// <summary>
	/// Uses the same names as EInformationMainTag but numbers them differently: HQ, YI and NC are
	/// 8, 9 and 10 here against 10, 9 and 8 there.
	/// </summary>
	public enum EDzp
	{
		FLT = 1,
		NJS = 2,
		JMJ = 3,
		HX = 4,
		NF = 5,
		ZN = 6,
		JS = 7,
		HQ = 8,
		YI = 9,
		NC = 10,
		MAX = 11,
	}
}
