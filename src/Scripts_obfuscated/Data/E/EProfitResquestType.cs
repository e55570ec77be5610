namespace E
{
    /// <summary>
    /// 收益请求(uud 的 rt)中按大商平台的请求
    /// </summary>
    public enum EProfitResquestType
    {
        // rt 1 添加、2 修改、3 删除交易、4 交易列表由调用处直接传数字;
        // ProfitData.GetProfitInfo 对回包 type 5 更新平台商品收益, 对 6 弹出删除结果
        DzpProfitList = 5,
        DzpProfitDelete = 6,
    }
}
