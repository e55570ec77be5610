/*
 * State codes are numbered explicitly from 0 to 15, so each name keeps its value however the
 * members are ordered. A received state outside that range casts to an unnamed value.
 */
namespace E
{
    /// <summary>
    /// 通用消息(PK_SC_CommonMessage)的 state, 由 UITipsManager.HandlerCommonMsg 提示
    /// </summary>
    public enum EResult
    {
        /// <summary>
        /// Zero is also the default of an unset EResult, so an uninitialised state reads as
        /// Unlogin.
        /// </summary>
        Unlogin = 0,
        wordLimit = 1,
        DeleteCacheDataSuccess = 2,
        ActivityCutOff = 3,
        LoginSuccess = 4,
        PasswordError = 5,
        PhoneNotRegistered = 6,
        PhoneRegistered = 7,
        SnsCodeError = 8,
        CheckSnsCodeSuccess = 9,
        ChangePasswordSuccess = 10,
        AddDongtaiSuccess = 11,
        CommentSuccess = 12,
        FeedbackSuccess = 13,
        CoinNotEnough = 14,
        OperateFailed = 15,
    }
}
