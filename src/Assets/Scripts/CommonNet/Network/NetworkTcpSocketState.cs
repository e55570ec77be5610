/*
 * Declares the connection states and change reasons used by SetConnectionState. Only Connected and
 * Disconnected fire a callback.
 */
namespace E
{
    public abstract partial class NetworkTcpSocket
    {
        /// <summary>
        /// 连接状态
        /// </summary>
        public enum ConnectionState
        {
            // 新建的连接尚未连接(_connectionState 的默认值)
            Disconnected = 0,
            Connecting,
            Connected,
        }

        /// <summary>
        /// 连接状态改变的原因
        /// </summary>
        public enum Reason
        {
            None,
        }
    }
}
