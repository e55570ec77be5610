/*
 * Frames binary messages as a 9-byte header followed by a body. The header holds a marker ushort,
 * the message type, a flag byte whose bit 0 marks an encrypted body and bit 1 a check code, then
 * the check code and the body size. A subclass overrides WriteByte to write its body and ReadByte
 * to parse it. Encode and Decode add and remove the header, encrypting or decrypting through
 * NetEncrypt with the key from SetEncrypt.
 */
namespace E
{
    public class BaseRequest : IPackage
    {
        private const ushort Head = 0xAA55;

        public ushort MsgType;
        private byte _flag;
        private ushort _checkCode;
        private ushort _msgSize;

        private long _key;

        private bool _isEncrypted;
        private bool _isCheckIntegrity;

        /// <summary>
        /// 设置密匙以及是否加密、是否校验完整性
        /// </summary>
        /// <param name="key"></param>
        /// <param name="isEncrypted"></param>
        /// <param name="isCheckIntegrity"></param>
        public void SetEncrypt(long key, bool isEncrypted, bool isCheckIntegrity)
        {
            _key = key;
            _isEncrypted = isEncrypted;
            _isCheckIntegrity = isCheckIntegrity;
        }

        /// <summary>
        /// These scratch buffers are static and shared by every instance: a body is built or
        /// decrypted here before being copied. Encode and Decode calls must therefore not overlap
        /// across threads, and a body over 51200 bytes fails with IndexOutOfRangeException.
        /// </summary>
        private static ByteBuf _tempEncodeByteBuf = new ByteBuf(51200);
        private static ByteBuf _tempDecodeByteBuf = new ByteBuf(51200);

        /// <summary>
        /// 2 + 2 + 1 + 2 + 2 bytes: marker, type, flag, check code and size.
        /// </summary>
        public static int PackageHeadSize = 9;
        public static ushort PackageHead = 0xAA55;

        //解密
        public void Decode(ByteBuf bb)
        {
            // 读取消息的前2项并检查. | 读取消息类型ID.
            _tempDecodeByteBuf.Clear();
            // Uses up the marker; the fields after it follow the order that Encode writes them in.
            bb.ReadUShort();
            MsgType = bb.ReadUShort();
            _flag = bb.ReadByte();
            _checkCode = bb.ReadUShort();
            _msgSize = bb.ReadUShort();
            int startReaderIndex = bb.ReaderIndex;
            // Only bit 0 of the received flag chooses decryption, so the sender decides the path;
            // the key still comes from SetEncrypt.
            if ((_flag & 1) == 1) //解密
            {
                NetEncrypt.Decrypt(bb, _msgSize, _key, _tempDecodeByteBuf);
                ReadByte(_tempDecodeByteBuf);
            }
            else
            {
                ReadByte(bb);
            }
            // Decrypt reads exactly _msgSize bytes. On the plain path ReadByte must read exactly
            // the body, and a shorter or longer read throws here after the cursor has already
            // moved.
            int readLen = bb.ReaderIndex - startReaderIndex;
            if (readLen != _msgSize)
            {
                throw new System.IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Reads nothing by default, so a subclass whose plain body is not empty must override this
        /// or Decode throws.
        /// </summary>
        public virtual void ReadByte(ByteBuf byteBuf) { }

        //加密
        public void Encode(ByteBuf bb)
        {
            _tempEncodeByteBuf.Clear();
            bb.WriteUShort(Head);
            bb.WriteUShort(MsgType);
            // The body is written into the scratch buffer first, so its size is known before the
            // header fields that follow the type are written.
            WriteByte(_tempEncodeByteBuf);
            _msgSize = (ushort)_tempEncodeByteBuf.ReadableBytes();

            // Bits are only ever set, never cleared, so encoding the same instance again keeps the
            // bits from earlier settings.
            if (_isEncrypted)
                _flag |= 0x01;
            if (_isCheckIntegrity)
                _flag |= 0x02;

            bb.WriteByte(_flag);
            // The check-code slot is written now with the last computed value, and it is
            // overwritten below once the body bytes exist.
            int checkCodePosition = bb.WriterIndex;
            bb.WriteUShort(_checkCode);
            bb.WriteUShort(_msgSize);
            int startWriterIndex = bb.WriterIndex;
            if (_isEncrypted && _key != 0)
            {
                NetEncrypt.Encrypt(_tempEncodeByteBuf, _key, bb);
            }
            else
            {
                // Copies from index 0, which is where the cleared scratch buffer starts.
                bb.WriteBytes(_tempEncodeByteBuf.Buf, 0, _tempEncodeByteBuf.ReadableBytes());
            }

            //写入校验码
            if (_isCheckIntegrity)
            {
                // The code covers the body bytes as they stand in bb, after any encryption. It is
                // patched into the header slot by moving WriterIndex back, then restoring it from
                // the mark.
                _checkCode = NetEncrypt.CheckCode(bb, startWriterIndex, _msgSize);
                bb.MarkWriterIndex();
                bb.WriterIndex = checkCodePosition;
                bb.WriteUShort(_checkCode);
                bb.ResetWriterIndex();
            }
        }

        public virtual void WriteByte(ByteBuf byteBuf) { }
        public virtual void ProcessMsg() { }
    }
}
