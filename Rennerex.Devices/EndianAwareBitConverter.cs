/*
 * Converts primitive values to and from byte arrays in a byte order chosen at construction,
 * whatever the host's own order is. The constructor compares the requested order with
 * BitConverter.IsLittleEndian once and stores whether bytes must be flipped. The GetBytes
 * overloads other than the byte one get host-order bytes from BitConverter and flip them in place
 * when needed. Each multi-byte reader copies the value's bytes starting at the index, flips the
 * copy, and decodes it at offset zero. When the two orders match, both directions pass straight
 * through to BitConverter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace Rennerex.Devices
{
    public class EndianAwareBitConverter
    {
        /// <summary>
        /// True when the requested order differs from the host's; only the constructor sets it, so
        /// it stays fixed for the object's lifetime.
        /// </summary>
        private bool needsReverse;

        public bool IsLittleEndian { get; private set; }

        public EndianAwareBitConverter(bool isLittleEndian)
        {
            this.IsLittleEndian = isLittleEndian;
            // Example: asking for big-endian (false) on a little-endian host gives true, so
            // GetBytes(0x01020304) turns host bytes 04 03 02 01 into 01 02 03 04.
            this.needsReverse = isLittleEndian != BitConverter.IsLittleEndian;
        }

        /// <summary>
        /// Reverses the array in place and returns the same instance, so callers pass a freshly
        /// made array such as the one BitConverter.GetBytes returns.
        /// </summary>
        private byte[] ReverseAsNeeded(byte[] b)
        {
            if (needsReverse)
            {
                Array.Reverse(b);
            }

            return b;
        }

        public byte[] GetBytes(bool value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(char value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(double value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(short value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(int value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(long value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(float value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(ushort value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(uint value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        public byte[] GetBytes(ulong value)
        {
            byte[] b = BitConverter.GetBytes(value);
            return ReverseAsNeeded(b);
        }

        /// <summary>
        /// A single byte has no order, so it is wrapped directly without checking needsReverse.
        /// </summary>
        public byte[] GetBytes(byte value)
        {
            return new byte[] { value };
        }

        /// <summary>
        /// One byte needs no order handling; an index outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public byte ToByte(byte[] b, int index)
        {
            return b[index];
        }

        public bool ToBoolean(byte[] b, int index)
        {
            if (needsReverse)
            {
                // Skip and Take build a new slice, so the caller's array is never reversed; with
                // one byte the reversal leaves the value unchanged.
                byte[] reversed = b.Skip(index).Take(1).Reverse().ToArray();
                return BitConverter.ToBoolean(reversed, 0);
            }
            else
            {
                return BitConverter.ToBoolean(b, index);
            }
        }

        public char ToChar(byte[] b, int index)
        {
            if (needsReverse)
            {
                // A char is two bytes, so only the pair at index is copied and swapped before
                // decoding.
                byte[] reversed = b.Skip(index).Take(2).Reverse().ToArray();
                return BitConverter.ToChar(reversed, 0);
            }
            else
            {
                return BitConverter.ToChar(b, index);
            }
        }

        public double ToDouble(byte[] b, int index)
        {
            if (needsReverse)
            {
                byte[] reversed = b.Skip(index).Take(8).Reverse().ToArray();
                return BitConverter.ToDouble(reversed, 0);
            }
            else
            {
                // Orders match, so BitConverter reads directly at the index and does its own
                // bounds checking.
                return BitConverter.ToDouble(b, index);
            }
        }

        public short ToInt16(byte[] b, int index)
        {
            if (needsReverse)
            {
                byte[] reversed = b.Skip(index).Take(2).Reverse().ToArray();
                return BitConverter.ToInt16(reversed, 0);
            }
            else
            {
                return BitConverter.ToInt16(b, index);
            }
        }

        public int ToInt32(byte[] b, int index)
        {
            if (needsReverse)
            {
                // Example: bytes 01 02 03 04 read as big-endian on a little-endian host are copied
                // as 04 03 02 01, which decodes to 0x01020304.
                byte[] reversed = b.Skip(index).Take(4).Reverse().ToArray();
                return BitConverter.ToInt32(reversed, 0);
            }
            else
            {
                return BitConverter.ToInt32(b, index);
            }
        }

        public long ToInt64(byte[] b, int index)
        {
            if (needsReverse)
            {
                byte[] reversed = b.Skip(index).Take(8).Reverse().ToArray();
                return BitConverter.ToInt64(reversed, 0);
            }
            else
            {
                return BitConverter.ToInt64(b, index);
            }
        }

        public float ToFloat(byte[] b, int index)
        {
            // Same result as ToSingle, offered under the C# keyword name float.
            return this.ToSingle(b, index);
        }

        public float ToSingle(byte[] b, int index)
        {
            if (needsReverse)
            {
                byte[] reversed = b.Skip(index).Take(4).Reverse().ToArray();
                return BitConverter.ToSingle(reversed, 0);
            }
            else
            {
                return BitConverter.ToSingle(b, index);
            }
        }

        public ushort ToUInt16(byte[] b, int index)
        {
            if (needsReverse)
            {
                // Reading 00 FF as big-endian on a little-endian host flips the pair to FF 00 and
                // yields 255.
                byte[] reversed = b.Skip(index).Take(2).Reverse().ToArray();
                return BitConverter.ToUInt16(reversed, 0);
            }
            else
            {
                return BitConverter.ToUInt16(b, index);
            }
        }

        public uint ToUInt32(byte[] b, int index)
        {
            if (needsReverse)
            {
                byte[] reversed = b.Skip(index).Take(4).Reverse().ToArray();
                return BitConverter.ToUInt32(reversed, 0);
            }
            else
            {
                return BitConverter.ToUInt32(b, index);
            }
        }

        public ulong ToUInt64(byte[] b, int index)
        {
            if (needsReverse)
            {
                byte[] reversed = b.Skip(index).Take(8).Reverse().ToArray();
                return BitConverter.ToUInt64(reversed, 0);
            }
            else
            {
                return BitConverter.ToUInt64(b, index);
            }
        }
    }
}
