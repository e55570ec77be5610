namespace E
{

    public class NetworkConst
    {
        /// <summary>
        /// 连接超时时间 秒
        /// </summary>
        public const int TimeOut = 1;

        /// <summary>
        /// socket发送Buffer大小 Byte
        /// </summary>
        public const int SocketSendBufferSize = 1024 * 256;

        /// <summary>
        /// socket接收Buffer大小 Byte
        /// </summary>
        public const int SocketReceiveBufferSize = 1024 * 256;

        /// <summary>
        /// 接收数据Buffer 大小 Byte
        /// </summary>
        public const int BufferSize = 1024 * 128;

        /// <summary>
        /// 数据包数据部分最大长度 Byte,
        /// </summary>
        public const int PackageMaxLen = 1024 * 50;

        /// <summary>
        /// 小端序
        /// </summary>
        public const bool UseLittleEndian = true;

        public const int PingIntervalMillisecond = 3000;
    }
}
