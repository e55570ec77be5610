/*
 * Holds a fixed-size byte array with separate read and write cursors for building and parsing
 * binary packets. Writes append at WriterIndex, reads take bytes from ReaderIndex, and the
 * readable data is the span between the two. Multi-byte values pass through BitConverter and
 * ReverseOrder, which reverses bytes only on big-endian hosts, so the buffer holds little-endian
 * bytes on every host. The array never grows: reading or writing past a cursor limit throws
 * IndexOutOfRangeException, and DiscardReadBytes or Clear reclaim used space. Mark and Reset pairs
 * save and restore a cursor, which Package uses to patch a header field after the body is written.
 */
using System;
using System.Text;
using UnityEngine;

namespace E
{
   public class ByteBuf
   {
      private byte[] _buf;
      /// <summary>
      /// The checked reads and writes keep 0 &lt;= _readerIndex &lt;= _writerIndex &lt;= capacity;
      /// the public setters skip those checks, so code that assigns a cursor directly must keep
      /// this order itself.
      /// </summary>
      private int _readerIndex;
      private int _writerIndex;
      private int _markedReaderIndex;
      private int _markedWriterIndex;

      public ByteBuf(int capacity)
      {
         _buf = new byte[capacity];
      }

      //buffer
      public byte[] Buf
      {
         get{return _buf;}
         set{_buf = value;}
      }

      //readerIndex
      public int ReaderIndex
      {
         get{return _readerIndex;}
         set{_readerIndex = value;}
      }

      //writerIndex
      public int WriterIndex
      {
         get{return _writerIndex;}
         set{_writerIndex = value;}
      }

      private int _capacity { get { return _buf.Length; } }

      public int Capacity { get { return _capacity; } }

      public int ReadableBytes()
      {
         return _writerIndex - _readerIndex;
      }

      public bool IsReadable(int size = 1)
      {
         return _writerIndex - _readerIndex >= size;
      }

      public int WriteableBytes()
      {
         return _capacity - _writerIndex;
      }

      public bool IsWriteable(int size = 1)
      {
         return _capacity - _writerIndex >= size;
      }

      /// <summary>
      /// Room available once the bytes already read are discarded. With capacity 16, reader 4 and
      /// writer 10 this gives 16 - 6 = 10, while WriteableBytes gives 6.
      /// </summary>
      public int MaxWriteableBytes()
      {
         return _capacity - (_writerIndex - _readerIndex);
      }

      public void Clear()
      {
         _readerIndex = 0;
         _writerIndex = 0;
      }

      //MarkReaderIndex
      public void MarkReaderIndex()
      {
         _markedReaderIndex = _readerIndex;
      }

      //ResetReaderIndex
      public void ResetReaderIndex()
      {
         _readerIndex = _markedReaderIndex;
      }

      //MarkWriterIndex
      public void MarkWriterIndex()
      {
         _markedWriterIndex = _writerIndex;
      }

      //ResetWriterIndex
      public void ResetWriterIndex()
      {
         _writerIndex = _markedWriterIndex;
      }

      /// <summary>
      /// Moves the unread bytes to the start. With reader 3 and writer 10, bytes 3..9 are copied to
      /// 0..6, leaving reader 0 and writer 7; when everything has been read, only the cursors are
      /// reset. Saved marks are not shifted, so a mark taken earlier no longer points at the same
      /// byte.
      /// </summary>
      public void DiscardReadBytes()
      {
         if (_readerIndex == 0)
         {
            return;
         }

         if (_readerIndex == _writerIndex)
         {
            _readerIndex = 0;
            _writerIndex = 0;
         }
         else
         {
            int i = 0;
            int j = _readerIndex;
            int k = _writerIndex - _readerIndex;
            while (i < k)
            {
               _buf[i] = _buf[j];
               ++i; ++j;
            }
            _writerIndex -= _readerIndex;
            _readerIndex = 0;
         }
      }

      /// <summary>
      /// Reverses len bytes from startIndex in place and returns the same array; -1 for either
      /// argument means the whole array. Because it does nothing on little-endian hosts, host-order
      /// BitConverter bytes end up little-endian either way.
      /// </summary>
      public byte[] ReverseOrder(byte[] dt, int startIndex = -1, int len = -1)
      {
         if (startIndex == -1 || len == -1)
         {
            startIndex = 0;
            len = dt.Length;
         }
         
         if (BitConverter.IsLittleEndian || len <= 1)
         {
            return dt;
         }

         int end = startIndex + len - 1;
         byte temp = 0;
         int beg = startIndex;
         // loopEnd is the last index of the first half. For startIndex 2 and len 4 it is 3, so
         // bytes 2/5 and 3/4 are swapped; for an odd length the middle byte stays put.
         int loopEnd = startIndex - 1 + (len >> 1);
         while (beg <= loopEnd)
         {
            temp = dt[end];
            dt[end] = dt[beg];
            dt[beg] = temp;
            beg++;
            end--;
         }
         return dt;
      }

      /// <summary>
      /// For a fixed-size read this throws before any byte is used, leaving ReaderIndex unchanged.
      /// ReadUTF has already used its 2-byte length when its second check fails.
      /// </summary>
      public void CheckReaderIndex(int len)
      {
         if (_readerIndex + len > _writerIndex)
         {
            throw new System.IndexOutOfRangeException();
         }
      }

      /// <summary>
      /// Only the byte value 1 reads as true; 0 and every other value read as false.
      /// </summary>
      public bool ReadBool()
      {
         CheckReaderIndex(1);
         return _buf[_readerIndex++] == 1;
      }

      public byte ReadByte()
      {
         CheckReaderIndex(1);
         return _buf[_readerIndex++];
      }

       public byte[] ReadBytes(int count)
       {
           CheckReaderIndex(count);
           byte[] tmp = new byte[count];
           Buffer.BlockCopy(_buf, _readerIndex, tmp, 0, count);
           _readerIndex += count;
           return tmp;
       }

      public sbyte ReadSbyte()
      {
         return (sbyte) this.ReadByte();
      }

      /// <summary>
      /// Each multi-byte read follows the same steps: check the size, reorder those bytes into host
      /// order, convert at the cursor, then advance. On big-endian hosts the reorder rewrites the
      /// bytes inside _buf.
      /// </summary>
      public Double ReadDouble()
      {
         CheckReaderIndex(8);
         ReverseOrder(_buf, _readerIndex, 8);
         Double result = BitConverter.ToDouble(_buf, _readerIndex);
         _readerIndex += 8;
         return result;
      }

      public float ReadFloat()
      {
         CheckReaderIndex(4);
         ReverseOrder(_buf, _readerIndex, 4);
         float result = BitConverter.ToSingle(_buf, _readerIndex);
         _readerIndex += 4;
         return result;
      }

      public int ReadInt()
      {
         CheckReaderIndex(4);
         ReverseOrder(_buf, _readerIndex, 4);
         int result = BitConverter.ToInt32(_buf, _readerIndex);
         _readerIndex += 4;
         return result;
      }

      public long ReadLong()
      {
         CheckReaderIndex(8);
         ReverseOrder(_buf, _readerIndex, 8);
         long result = BitConverter.ToInt64(_buf, _readerIndex);
         _readerIndex += 8;
         return result;
      }

      public short ReadShort()
      {
         CheckReaderIndex(2);
         ReverseOrder(_buf, _readerIndex, 2);
         short result = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         return result;
      }

      public ushort ReadUShort()
      {
         CheckReaderIndex(2);
         ReverseOrder(_buf, _readerIndex, 2);
         ushort result = BitConverter.ToUInt16(_buf, _readerIndex);
         _readerIndex += 2;
         return result;
      }

      public uint ReadUInt()
      {
         CheckReaderIndex(4);
         ReverseOrder(_buf, _readerIndex, 4);
         uint result = BitConverter.ToUInt32(_buf, _readerIndex);
         _readerIndex += 4;
         return result;
      }

      /// <summary>
      /// Reads the layout that WriteUTF(string) writes: a ushort length that counts a trailing zero
      /// byte, then the text. Decoding len - 1 bytes drops that zero while the cursor skips all len
      /// bytes, so for "hi" the length is 3, two bytes are decoded and three are used.
      /// </summary>
      public string ReadUTF()
      {
         CheckReaderIndex(2);
         ushort len = ReadUShort();
         CheckReaderIndex(len);
         string data = Encoding.UTF8.GetString(_buf, _readerIndex, len - 1);
         _readerIndex += len;
         return data;
      }

      /// <summary>
      /// Reads a fixed-width field of count bytes, such as one written by WriteUTF(string, int),
      /// and cuts the text at the first zero byte; the cursor always moves by the full count.
      /// </summary>
      public string ReadUTF(int count)
      {
         CheckReaderIndex(count);
         string data = Encoding.UTF8.GetString(_buf, _readerIndex, count);
         _readerIndex += count;
         return data.Split('\0')[0];
      }

      public Vector3 ReadVector3()
      {
         CheckReaderIndex(12);
         ReverseOrder(_buf, _readerIndex, 4);
         float x = BitConverter.ToSingle(_buf, _readerIndex);
         _readerIndex += 4;
         ReverseOrder(_buf, _readerIndex, 4);
         float y = BitConverter.ToSingle(_buf, _readerIndex);
         _readerIndex += 4;
         ReverseOrder(_buf, _readerIndex, 4);
         float z = BitConverter.ToSingle(_buf, _readerIndex);
         _readerIndex += 4;
         return new Vector3(x, y, z);
      }

      /// <summary>
      /// Each axis is an int16 multiplied by scale, so with scale 0.01 a raw 123 reads as 1.23.
      /// WriteShortVector3 multiplies by its own scale, so a writer using 100 pairs with a reader
      /// using 0.01.
      /// </summary>
      public Vector3 ReadShortVector3(float scale = 1.0f)
      {
         CheckReaderIndex(6);
         ReverseOrder(_buf, _readerIndex, 2);
         short x = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         ReverseOrder(_buf, _readerIndex, 2);
         short y = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         ReverseOrder(_buf, _readerIndex, 2);
         short z = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         return new Vector3(x * scale, y * scale, z * scale);
      }

      /// <summary>
      /// Reads nine bytes, three per axis: an int16 whole part, then an sbyte added as hundredths.
      /// </summary>
      public Vector3 ReadFixedVector3()
      {
         CheckReaderIndex(9);
         ReverseOrder(_buf, _readerIndex, 2);
         short x = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         sbyte xFixed = (sbyte)_buf[_readerIndex];
         _readerIndex += 1;

         ReverseOrder(_buf, _readerIndex, 2);
         short y = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         sbyte yFixed = (sbyte)_buf[_readerIndex];
         _readerIndex += 1;

         ReverseOrder(_buf, _readerIndex, 2);
         short z = BitConverter.ToInt16(_buf, _readerIndex);
         _readerIndex += 2;
         sbyte zFixed = (sbyte)_buf[_readerIndex];
         _readerIndex += 1;

         // For example, x = 12 with xFixed = -5 gives 11.95.
         return new Vector3(x + xFixed * 0.01f, y + yFixed * 0.01f, z + zFixed * 0.01f);
      }

      /// <summary>
      /// Same check as CheckReaderIndex, made against capacity: nothing is written when the value
      /// would not fit, because the array never grows.
      /// </summary>
      public void CheckWriterIndex(int len)
      {
         if (_writerIndex + len > _capacity)
         {
            throw new System.IndexOutOfRangeException();
         }
      }

      public void WriteBool(bool b)
      {
         WriteByte((byte)(b ? 1 : 0));
      }

      public void WriteByte(byte b)
      {
         CheckWriterIndex(1);
         _buf[_writerIndex++] = b;
      }

      public void WriteSbyte(sbyte b)
      {
         WriteByte((byte)b);
      }

      /// <summary>
      /// -1 for either ofs or count copies all of data from its start.
      /// </summary>
      public void WriteBytes(byte[] data, int ofs = -1, int count = -1)
      {
         if (ofs == -1 || count == -1)
         {
            ofs = 0;
            count = data.Length;
         }

         CheckWriterIndex(count);
         Buffer.BlockCopy(data, ofs, _buf, _writerIndex, count);
         _writerIndex += count;
      }

      /// <summary>
      /// Each typed write takes BitConverter's host-order bytes, puts them in little-endian order
      /// through ReverseOrder and appends them through WriteBytes, so one capacity check covers the
      /// whole value.
      /// </summary>
      public void WriteDouble(Double d)
      {
         byte[] data = BitConverter.GetBytes(d);
         WriteBytes(ReverseOrder(data));
      }

      public void WriteFloat(float f)
      {
         byte[] data = BitConverter.GetBytes(f);
         WriteBytes(ReverseOrder(data));
      }

      public void WriteInt(int i)
      {
         byte[] data = BitConverter.GetBytes(i);
         WriteBytes(ReverseOrder(data));
      }

      public void WriteUInt(uint i)
      {
         byte[] data = BitConverter.GetBytes(i);
         WriteBytes(ReverseOrder(data));
      }

      public void WriteLong(long l)
      {
         byte[] data = BitConverter.GetBytes(l);
         WriteBytes(ReverseOrder(data));
      }

      public void WriteShort(short s)
      {
         byte[] data = BitConverter.GetBytes(s);
         WriteBytes(ReverseOrder(data));
      }

      public void WriteUShort(ushort us)
      {
         byte[] data = BitConverter.GetBytes(us);
         WriteBytes(ReverseOrder(data));
      }

      /// <summary>
      /// Writes a ushort length equal to the byte count plus one, then the UTF-8 bytes, then a zero
      /// byte, so "hi" becomes 03 00 68 69 00. The 32768 cap keeps len + 1 within a ushort.
      /// </summary>
      public void WriteUTF(string str)
      {
         byte[] data = Encoding.UTF8.GetBytes(str);
         int len = data.Length;
         if (len > 32768)
         {
            throw new System.FormatException("String length cannot be greater then 32768 !");
         }
         WriteUShort(Convert.ToUInt16(len + 1));
         WriteBytes(data);
         WriteByte(0);
      }

      /// <summary>
      /// Always writes exactly count bytes. Shorter text is padded with zeros; text of count bytes
      /// or more is cut so that the last byte is zero, leaving at most count - 1 bytes of text. For
      /// example, "abcdef" with count 4 becomes 'a','b','c',0.
      /// </summary>
      public void WriteUTF(string str, int count)
      {
         if (count > 32768)
         {
             throw new System.FormatException("String length cannot be greater then 32768 !");
         }
         byte[] data = new byte[count];
         byte[] sData = Encoding.UTF8.GetBytes(str);
         int len = sData.Length;
         if (count <= len)
         {
            Buffer.BlockCopy(sData, 0, data, 0, count);
            data[count - 1] = 0x00;
         }
         else
         {
            Buffer.BlockCopy(sData, 0, data, 0, len);
            for (int i = len; i < count; ++i)
            {
               data[i] = 0x00;
            }
         }
         WriteBytes(data);
      }

      public void WriteVector3(Vector3 v)
      {
         WriteFloat(v.x);
         WriteFloat(v.y);
         WriteFloat(v.z);
      }

      /// <summary>
      /// The cast truncates toward zero after scaling, so 1.239 with scale 100 is stored as 123;
      /// scaled values must stay within the short range to be stored.
      /// </summary>
      public void WriteShortVector3(Vector3 v, float scale = 1.0f)
      {
         WriteShort((short)(v.x * scale));
         WriteShort((short)(v.y * scale));
         WriteShort((short)(v.z * scale));
      }
   }
}
