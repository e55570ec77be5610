/*
 * None is zero, the default; the other values, numbered from 1 in listed order, name sub-panels
 * and entry points alike.
 */
namespace E
{
    /// <summary>
    /// MarketManager 当前打开的子界面, 以及首页的点击入口
    /// </summary>
    public enum EMarketPanel
    {
        None,
        Index,
        BuyNewGoods,
        Rank,
        Deposit,
        MultiMarket,
        Quotation,
        Search,
        SearchMoreGoods,
        SearchMoreUser,
        SearchMoreArticle,
        SearchDongtai,
        InterlocutionPanel,
        HangqingButton,
        HangQingIcon,
    }
}
