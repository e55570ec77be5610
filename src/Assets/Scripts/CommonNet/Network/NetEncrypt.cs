/*
 * Applies a byte-wise cipher and a check code to packet bodies. Encrypt and Decrypt shift each
 * byte by a cycling byte of the 8-byte key and by its position, and they undo each other exactly
 * under byte wrap-around. CheckCode folds a byte range into a ushort, and GenerateKey packs two
 * ids into such a key. Package.Encode runs Encrypt and then CheckCode over the encrypted body;
 * Package.Decode runs Decrypt.
 */
using System;

namespace E
{
    public class NetEncrypt
    {
        public static void Encrypt(ByteBuf pIn, long key, ByteBuf pOut)
        {
            if (key == 0)
            {
                pOut = pIn;
                return;
            }

            byte[] keys = BitConverter.GetBytes(key);

            int idx = 0;
            int size = pIn.ReadableBytes();
            for (int i = 0; i < size; i++)
            {
                // idx cycles 0..7 over the key bytes, so byte 8 uses keys[0] again while i keeps
                // counting.
                if (idx > 7)
                {
                    idx = 0;
                }
                // Output is input plus key byte minus position, mod 256, and reading uses up pIn.
                // Input 10 at position 0 with key byte 3 gives 13; at position 20 the same bytes
                // give -7, stored as 249.
                pOut.WriteByte((byte)((pIn.ReadByte() + keys[idx++]) - i));
            }
        }

        public static void Decrypt(ByteBuf pIn, int len, long nKey, ByteBuf pOut)
        {
            byte[] keys = BitConverter.GetBytes(nKey);
            int idx = 0;
            for (int i = 0; i < len; i++)
            {
                if (idx > 7)
                {
                    idx = 0;
                }
                // Undoes Encrypt: 249 - 3 + 20 = 266, stored as 10. It needs the same key and must
                // also start at position 0, so a whole body has to be decrypted in one call.
                pOut.WriteByte((byte)((pIn.ReadByte() - keys[idx++]) + i));
            }
        }

        public static ushort CheckCode(ByteBuf pIn, int startIndex, int len)
        {
            ushort checkCode = 0;
            for (ushort i = 0; i < len; i++)
            {
                // Each step adds the 1-based position, multiplies by the byte and keeps 16 bits.
                // Bytes 2, 3 give (0+1)*2 = 2, then (2+2)*3 = 12, and the result is 12 XOR 0x1234.
                // A zero byte resets the running value to zero.
                checkCode = (ushort)((checkCode + i + 1) * pIn.Buf[startIndex + i]);
            }
            return (ushort)(checkCode ^ 0x1234);
        }

        /// <summary>
        /// certification fills bytes 0..3 and the low 32 bits of guid fill bytes 4..7, which are
        /// read back in host order. On a little-endian host, certification 1 and guid 2 give
        /// 0x0000000200000001; the upper 32 bits of guid are dropped.
        /// </summary>
        public static long GenerateKey(long guid, int certification)
        {
            byte[] value = new byte[8];
            value[0] = (byte)(certification);
            value[1] = (byte)(certification >> 8);
            value[2] = (byte)(certification >> 16);
            value[3] = (byte)(certification >> 24);
            value[4] = (byte)(guid);
            value[5] = (byte)(guid >> 8);
            value[6] = (byte)(guid >> 16);
            value[7] = (byte)(guid >> 24);
            return BitConverter.ToInt64(value, 0);
        }
    }
}
