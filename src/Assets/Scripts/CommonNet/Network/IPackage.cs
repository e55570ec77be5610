namespace E
{
    /// <summary>
    /// 网络包: 从字节流解出, 编码进字节流
    /// </summary>
    public interface IPackage
    {
        void Decode(ByteBuf bb);
        void Encode(ByteBuf bb);
    }
}
