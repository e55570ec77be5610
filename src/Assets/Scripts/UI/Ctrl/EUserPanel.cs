/*
 * None, the default zero value, means no sub-screen is open.
 */
namespace E
{
    /// <summary>
    /// UserManager 当前打开的子界面
    /// </summary>
    public enum EUserPanel
    {
        None,
        UserInfo,
        Login,
        Register,
        Prewarning,
        MyFavorite,
        ChooseImage,
        MyDongtai,
        AddMemo,
        Memo,
        MyAsk,
        MeLike,
        Setting,
        Mymessage,
    }
}
