/*
 * Keeps one TCP connection, reads it through a chain of asynchronous reads and cuts the byte
 * stream into messages. InitTcpClient starts the chain. Each ReadCallback appends its chunk to
 * _receiveBuf, lets ReadPackages decode every complete packet and pass it to OnDataReceive, then
 * posts the next read. Subclasses learn of state changes through OnConnected and OnDisconnected,
 * which SetConnectionState calls only when the state really changes. A read failure, the end of
 * the stream or a bad header closes the socket and moves the state to Disconnected.
 */
using System;
using System.Net.Sockets;

namespace E
{
    /// <summary>
    /// TCP长连接: 管理连接状态,接收数据并按包头拆成消息
    /// 包头: 0xAA55(2) + 消息类型(2) + 标志(1) + 校验码(2) + 数据长度(2)
    /// </summary>
    public abstract partial class NetworkTcpSocket
    {
        protected TcpClient _tcpClient;

        protected ConnectionState _connectionState = ConnectionState.Disconnected;

        private readonly bool _isEncrypted;
        private readonly bool _isCheckIntegrity;

        private NetworkStream _stream;
        /// <summary>
        /// Gets the raw chunk of each read. The chunk is copied into _receiveBuf before the next
        /// BeginRead can overwrite it.
        /// </summary>
        private readonly byte[] _readBuffer = new byte[NetworkConst.BufferSize];
        /// <summary>
        /// Accumulates bytes across reads, so a packet split over two reads is joined before it is
        /// parsed.
        /// </summary>
        private readonly ByteBuf _receiveBuf = new ByteBuf(NetworkConst.BufferSize);
        /// <summary>
        /// Guards only the swap inside SetConnectionState. IsConnected and IsConnecting read the
        /// field without it.
        /// </summary>
        private readonly object _lock = new object();

        protected NetworkTcpSocket(bool isEncrypted, bool isCheckIntegrity)
        {
            _isEncrypted = isEncrypted;
            _isCheckIntegrity = isCheckIntegrity;
        }

        protected abstract void OnConnected();

        protected abstract void OnDisconnected(Reason reason);

        protected abstract void OnDataReceive(BaseRequest msg);

        public bool IsConnected()
        {
            return _connectionState == ConnectionState.Connected;
        }

        public bool IsConnecting()
        {
            return _connectionState == ConnectionState.Connecting;
        }

        /// <summary>
        /// The old state is swapped under the lock, and the callbacks run after the lock is
        /// released. Setting the same state twice fires nothing, so calls from both HandleError and
        /// end-of-stream give one OnDisconnected. Connecting fires no callback.
        /// </summary>
        protected void SetConnectionState(ConnectionState state, Reason reason)
        {
            ConnectionState old;
            lock (_lock)
            {
                old = _connectionState;
                _connectionState = state;
            }
            if (old == state)
            {
                return;
            }
            if (state == ConnectionState.Connected)
            {
                OnConnected();
            }
            else if (state == ConnectionState.Disconnected)
            {
                OnDisconnected(reason);
            }
        }

        /// <summary>
        /// 连接建立后设置缓冲区并开始接收
        /// </summary>
        protected void InitTcpClient(TcpClient client)
        {
            _tcpClient = client;
            _tcpClient.NoDelay = true;
            _tcpClient.SendBufferSize = NetworkConst.SocketSendBufferSize;
            _tcpClient.ReceiveBufferSize = NetworkConst.SocketReceiveBufferSize;
            // Drops leftover bytes from a previous connection so they are not parsed as the start
            // of a new packet.
            _receiveBuf.Clear();
            _stream = _tcpClient.GetStream();
            // Passes the stream as the async state so ReadCallback can tell whether the read
            // belongs to the current stream.
            _stream.BeginRead(_readBuffer, 0, _readBuffer.Length, ReadCallback, _stream);
        }

        protected void HandleError(string error)
        {
            TKLog.LogError(error);
            // Close runs before the state change, so _stream is already null when OnDisconnected
            // runs.
            Close();
            SetConnectionState(ConnectionState.Disconnected, Reason.None);
        }

        private void ReadCallback(IAsyncResult ar)
        {
            NetworkStream stream = (NetworkStream)ar.AsyncState;
            int count;
            try
            {
                count = stream.EndRead(ar);
            }
            catch (Exception e)
            {
                // After Close, _stream is null or a newer stream, so a failing read on an old
                // stream is dropped without a second HandleError.
                if (stream == _stream)
                {
                    HandleError("ReadCallback Failed: " + e.Message);
                }
                return;
            }
            // EndRead returning 0 means the peer closed the stream, and no further read is posted.
            if (count <= 0)
            {
                Close();
                SetConnectionState(ConnectionState.Disconnected, Reason.None);
                return;
            }
            // If the chunk does not fit, already-read bytes are discarded to make room, and the
            // check is repeated. If it still fails, the unread data plus the new chunk exceed the
            // buffer.
            if (!_receiveBuf.IsWriteable(count))
            {
                _receiveBuf.DiscardReadBytes();
            }
            if (!_receiveBuf.IsWriteable(count))
            {
                HandleError("ReadCallback Failed: receive buffer is full");
                return;
            }
            _receiveBuf.WriteBytes(_readBuffer, 0, count);
            // Packets are decoded and OnDataReceive is called on the thread that runs this read
            // callback.
            ReadPackages();
            try
            {
                // The next read is posted only after parsing, so _readBuffer is never written
                // while it is being copied.
                stream.BeginRead(_readBuffer, 0, _readBuffer.Length, ReadCallback, stream);
            }
            catch (Exception e)
            {
                HandleError("BeginRead Failed: " + e.Message);
            }
        }

        /// <summary>
        /// 取出所有完整的包,不完整的留到下次
        /// </summary>
        private void ReadPackages()
        {
            // Mark and Reset let the header be peeked. The reader index only moves once a whole
            // packet is present.
            while (_receiveBuf.IsReadable(BaseRequest.PackageHeadSize))
            {
                int start = _receiveBuf.ReaderIndex;
                _receiveBuf.MarkReaderIndex();
                ushort head = _receiveBuf.ReadUShort();
                ushort msgType = _receiveBuf.ReadUShort();
                // The flag byte and check code are read only to step past them.
                _receiveBuf.ReadByte();
                _receiveBuf.ReadUShort();
                ushort msgSize = _receiveBuf.ReadUShort();
                _receiveBuf.ResetReaderIndex();
                // A wrong head closes the connection and returns without compacting the buffer.
                if (head != BaseRequest.PackageHead)
                {
                    HandleError("ReadPackages Failed: wrong package head " + head);
                    return;
                }
                // An incomplete packet stops the loop. Its header stays unread for the next
                // callback.
                if (!_receiveBuf.IsReadable(BaseRequest.PackageHeadSize + msgSize))
                {
                    break;
                }
                // When Handle yields null, the packet body is skipped by the index step below.
                BaseRequest msg = MessageHandler.Handle(msgType);
                if (msg != null)
                {
                    try
                    {
                        msg.SetEncrypt(0, _isEncrypted, _isCheckIntegrity);
                        msg.Decode(_receiveBuf);
                    }
                    catch (Exception e)
                    {
                        TKLog.LogError("Decode {0} Failed: {1}", msgType, e.Message);
                        msg = null;
                    }
                }
                // The next packet position comes from the header, not from what Decode consumed,
                // so a failed or short decode cannot shift later packets. With the 9 header bytes
                // read above, start 10 and msgSize 20, the index becomes 39.
                _receiveBuf.ReaderIndex = start + BaseRequest.PackageHeadSize + msgSize;
                if (msg != null)
                {
                    OnDataReceive(msg);
                }
            }
            _receiveBuf.DiscardReadBytes();
        }

        private void Close()
        {
            // _stream is cleared before closing, so the read callback of the closing stream sees a
            // mismatch.
            NetworkStream stream = _stream;
            _stream = null;
            if (stream != null)
            {
                stream.Close();
            }
            if (_tcpClient != null)
            {
                _tcpClient.Close();
            }
        }
    }
}
