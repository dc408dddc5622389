/*
 * Base class of the header and of every payload: a zeroed buffer of a fixed size whose fields are
 * read and written at byte offsets, little-endian, and which is sent and received whole.
 */
using System;
using System.Buffers.Binary;
using System.Runtime.InteropServices;

namespace Alea.Api
{
    [ComVisible(false)]
    public class ByteUnion
    {
        /// <summary>
        /// The backing buffer. Accessors rely on span and array bounds: an offset or length past
        /// the end throws ArgumentOutOfRangeException, and WriteBytes throws ArgumentException when
        /// the bytes don't fit.
        /// </summary>
        protected byte[] _data;

        public ByteUnion(UInt32 size)
        {
            _data = new byte[size];
        }

        /// <summary>
        /// The setter installs the caller's array itself, not a copy. Its length becomes the
        /// payload's size, and later writes change that array.
        /// </summary>
        public byte[] DataBytes
        {
            get { return _data; }
            set { _data = value; }
        }

        public byte ReadByte(UInt32 offset)
        {
            return _data[offset];
        }

        public void WriteByte(UInt32 offset, byte value)
        {
            _data[offset] = value;
        }

        public Int16 ReadInt16(UInt32 offset)
        {
            // Reads two bytes at offset, low byte first, so the bytes 34 12 give 0x1234. The wider
            // readers and writers follow the same order.
            return BinaryPrimitives.ReadInt16LittleEndian(_data.AsSpan((int)offset));
        }

        public void WriteInt16(UInt32 offset, Int16 value)
        {
            BinaryPrimitives.WriteInt16LittleEndian(_data.AsSpan((int)offset), value);
        }

        public Int32 ReadInt32(UInt32 offset)
        {
            return BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan((int)offset));
        }

        public void WriteInt32(UInt32 offset, Int32 value)
        {
            BinaryPrimitives.WriteInt32LittleEndian(_data.AsSpan((int)offset), value);
        }

        public Int64 ReadInt64(UInt32 offset)
        {
            return BinaryPrimitives.ReadInt64LittleEndian(_data.AsSpan((int)offset));
        }

        public void WriteInt64(UInt32 offset, Int64 value)
        {
            BinaryPrimitives.WriteInt64LittleEndian(_data.AsSpan((int)offset), value);
        }

        public byte[] ReadBytes(UInt32 offset, UInt32 length)
        {
            // Returns a new array, so changing it leaves the buffer untouched.
            return _data.AsSpan((int)offset, (int)length).ToArray();
        }

        public void WriteBytes(UInt32 offset, byte[] bytes)
        {
            // A null array throws. A shorter array leaves the bytes after it unchanged.
            bytes.CopyTo(_data, (int)offset);
        }
    }
}
