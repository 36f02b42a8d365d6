/*
 * Defines two serializable data holders: one holds a single maximum data length, and GLNLog holds
 * a StartTime and an ordered list of GLN_entry records. Each entry carries a GLN number, an in
 * token, an out token and a record type. Entries are added through AddGLNEntry or the public list
 * directly, and GLNLogCount reports the list size.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Rennerex.Devices
{
    [Serializable]
    public class RF2MaximumDataLength
    {
        /// <summary>
        /// System field.
        /// </summary>
        public int MaxDataLength;
    }

    // --------------------------------
    // @Class          : GLN_Log
    // @Description    : XML serializable GLN Log class
    // --------------------------------
    [Serializable]
    public class GLNLog
    {
        /// <summary>
        /// The constructor creates this list, so a new log starts with an empty list; because it is
        /// a public field it can be replaced, and GLNLogCount then counts the replacement.
        /// </summary>
        public List<GLN_entry> GLNLogList;
        public GLNLog()
        {
            GLNLogList = new List<GLN_entry>();
        }

        private DateTime _StartTime;

        public DateTime StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        // --------------------------------
        //  -> Count
        // 		Returns the number of entries
        // --------------------------------
        public int GLNLogCount
        {
            get { return GLNLogList.Count; }
        }

        // --------------------------------
        // GLN_entry
        // 		A GLN data item. Used for serialization
        // --------------------------------
        [Serializable]
        public class GLN_entry
        {
            /// <summary>
            /// Only the constructor sets these fields and the properties only read them, so an
            /// entry never changes after it is built; InToken returns _InTime and OutToken returns
            /// _OutTime.
            /// </summary>
            private UInt64 _GLN;
            private UInt32 _InTime;
            private UInt32 _OutTime;
            private UInt32 _Type;

            public GLN_entry(ulong gln, uint intime, uint outtime, uint Type)
            {
                _GLN = gln;
                _InTime = intime;
                _OutTime = outtime;
                _Type = Type;
            }

            public ulong GLN
            {
                get { return _GLN; }
            }

            public UInt32 InToken
            {
                get { return _InTime; }
            }

            public UInt32 OutToken
            {
                get { return _OutTime; }
            }

            public UInt32 RecType
            {
                get { return _Type; }
            }
        }

        // --------------------------------
        // @Function : AddGLNEntry()
        // @Summary  : Adds a GLN Check in/out event in the collection.
        // --------------------------------
        public void AddGLNEntry(UInt64 gln, UInt32 inToken, UInt32 outToken, UInt32 pType)
        {
            // Entries are kept in call order; duplicates are not checked, and both copies remain.
            GLN_entry entry = new GLN_entry(gln, inToken, outToken, pType);
            GLNLogList.Add(entry);
        }
    }
}
