/*
 * Per-command settings table, keyed by the byte value of a byte-backed enum. Through ICommandTable
 * it tells the serial layer how many bytes each command returns and how long to wait for it. The
 * constructor creates a default entry for every enum member. The Set and Make methods then adjust
 * entries until CompleteModifications is called; after that they throw, but lookups still work.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices.Modular
{
    public class ModularDeviceCommandTable<T> : ICommandTable
        where T : struct, IConvertible, IComparable, IFormattable
    {
        private Dictionary<byte, ModCommandInfo> internalDict = new Dictionary<byte, ModCommandInfo>();
        private bool isModifyable = true;

        public ModularDeviceCommandTable()
        {
            // Generic constraints cannot require an enum, so this is checked at run time. A
            // non-byte underlying type is rejected because entries are keyed by byte.
            if (!typeof(T).IsEnum)
                throw new NotSupportedException("ModularDeviceCommandTable can only use Enums as type parameters.");
            if (Enum.GetUnderlyingType(typeof(T)) != typeof(byte))
                throw new NotSupportedException("ModularDeviceCommandTable can only use Enums backed as bytes.");

            // Every member gets a default entry up front, so lookups with any defined value
            // succeed. A byte with no matching member makes the dictionary throw
            // KeyNotFoundException.
            foreach (T item in Enum.GetValues(typeof(T)))
                internalDict[ConvertCommand(item)] = new ModCommandInfo();
        }

        public void SetPacketized(T item)
        {
            if (!isModifyable)
                throw new Exception("ModularDeviceCommandTable cannot be modified after completion.");

            // ModCommandInfo is a class, so changing the fetched instance updates the stored entry
            // without writing it back.
            ModCommandInfo info = internalDict[ConvertCommand(item)];
            // -1 marks a packetized reply. HasKnownChecksumByte treats any negative count as a
            // reply that carries a checksum.
            info.ReturnByteCount = -1;
        }

        public void SetReturnDataSize(T item, int size)
        {
            if (!isModifyable)
                throw new Exception("ModularDeviceCommandTable cannot be modified after completion.");

            ModCommandInfo info = internalDict[ConvertCommand(item)];
            info.ReturnByteCount = size;
        }

        public void SetWaitTime(T item, int time)
        {
            if (!isModifyable)
                throw new Exception("ModularDeviceCommandTable cannot be modified after completion.");

            ModCommandInfo info = internalDict[ConvertCommand(item)];
            info.WaitTime = time;
        }

        public void MakeResetCommand(T item)
        {
            if (!isModifyable)
                throw new Exception("ModularDeviceCommandTable cannot be modified after completion.");

            ModCommandInfo info = internalDict[ConvertCommand(item)];
            info.IsReset = true;
        }

        /// <summary>
        /// Modifications cannot be turned back on, so all Set and Make calls must come before this.
        /// </summary>
        public void CompleteModifications() { isModifyable = false; }

        public bool IsRepeatedCommand(byte command)
        {
            return internalDict[command].Repeated;
        }

        public int ExpectedBytesReturned(byte command)
        {
            return internalDict[command].ReturnByteCount;
        }

        public int WaitTime(byte command)
        {
            return internalDict[command].WaitTime;
        }

        public bool IsResetCommand(byte command)
        {
            return false;
        }

        public bool HasKnownChecksumByte(byte command)
        {
            // Example: after SetPacketized the count is -1, so this returns true. With the default
            // count of 1 it returns false.
            return ExpectedBytesReturned(command) < 0;
        }

        private T ConvertCommand(byte command)
        {
            return (T)Enum.ToObject(typeof(T), command);
        }

        private byte ConvertCommand(T command)
        {
            // Reads the enum's underlying byte through IConvertible. The constructor's check
            // guarantees the value fits in a byte.
            return Convert.ToByte(command);
        }

        private class ModCommandInfo
        {
            public int ReturnByteCount { get; set; }
            public bool Repeated { get; set; }
            public int WaitTime { get; set; }
            public bool IsReset { get; set; }

            public ModCommandInfo()
            {
                ReturnByteCount = 1; // Assume 1 return byte.
                Repeated = false; // Assume commands are not repeated.
                WaitTime = 2000; // Default to 2000 for wait time.
                IsReset = false;
            }
        }
    }
}
