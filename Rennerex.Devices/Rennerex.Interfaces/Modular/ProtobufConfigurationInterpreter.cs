/*
 * Turns device data into protobuf configuration messages, and reads such messages back into it,
 * following XML profiles. On the write side, GetProtobufsForData asks the subclass for a profile
 * path. It then loads and caches that profile's Converter elements as ProtobufConverter objects
 * and yields one message for each converter whose applies test passes. On the read side,
 * ReadDataFromProtobufs unwraps each named message into a Configure object, runs every
 * ReadConverter from a plain or gzipped profile over them, then stores the profile's file name on
 * the device. Subclasses supply the profile choice, the configure message type, the Configure
 * extractor and the custom rule types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.zenmera.protobuf;
using Rennerex.Devices;
using System.Xml.Linq;
using System.Linq.Expressions;
using Rennerex.Protobuf;
using System.Reflection;
using System.IO;
using System.IO.Compression;

namespace Rennerex.Interfaces.Modular
{
    internal abstract class ProtobufConfigurationInterpreter<T> where T : AbstractTemptale
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();
        /// <summary>
        /// Maps a profile path to its parsed write converters, so each profile is read and compiled
        /// once per interpreter instance; the key is the path string as given, so two spellings of
        /// one file are cached separately.
        /// </summary>
        private Dictionary<string, IEnumerable<ProtobufConverter<T>>> converterCache = new Dictionary<string, IEnumerable<ProtobufConverter<T>>>();
        /// <summary>
        /// Chooses the write profile path for a device; GetProtobufsForData passes it to
        /// LoadConverters, where it is the cache key.
        /// </summary>
        protected abstract string GetProfile(T deviceData);

        protected ProtobufConfigurationInterpreter()
        {

        }

        /// <summary>
        /// Handles the code for the LoadReadConverters method.
        /// </summary>
        /// <param name="profilePath">The path to the profile.</param>
        /// <returns>The IEnumerable&lt;ReadConverter&lt;T&gt;&gt; list.</returns>
        private IEnumerable<ReadConverter<T>> LoadReadConverters(string profilePath)
        {
            // Because this method is an iterator, none of its body runs until the caller starts
            // enumerating; the type is resolved so that every ReadConverter compiles its
            // expressions against the device's configure message type.
            Type t = GetDeviceConfigureMessageType();
            string text;
            // A path ending in .gz is decompressed while it is read as text, and any other path is
            // read as plain text; LoadConverters has no such branch and loads its profile with
            // XDocument.Load.
            if (profilePath.EndsWith(".gz"))
            {
                using (FileStream fs = new FileStream(profilePath, FileMode.Open, FileAccess.Read))
                {
                    using (GZipStream gs = new GZipStream(fs, CompressionMode.Decompress))
                    {
                        using (StreamReader sr = new StreamReader(gs))
                        {
                            text = sr.ReadToEnd();
                        }
                    }
                }
            }
            else
            {
                text = File.ReadAllText(profilePath);
            }
            XDocument xml = XDocument.Parse(text);

            // A profile with no ReadConverter element throws InvalidDataException; being inside an
            // iterator, it surfaces at the first MoveNext in ReadDataFromProtobufs, not when
            // LoadReadConverters is called.
            if (xml.Root.Elements("ReadConverter").Count() > 0)
            {
                foreach (XElement e in xml.Root.Elements("ReadConverter"))
                {
                    // Converters are built one per element as they are enumerated and nothing is
                    // cached, so each ReadDataFromProtobufs call reads and parses the file again.
                    yield return new ReadConverter<T>(e, t, GetCustomReadRuleTypes());
                }
            }
            else
                throw new InvalidDataException("No converter defined to read back data from monitor.");
        }

        /// <summary>
        /// Handles the LoadConverters method.
        /// </summary>
        /// <param name="profilePath">The path to the profile.</param>
        /// <returns>The IEnumerable&lt;ProtobufConverter&lt;T&gt;&gt; list.</returns>
        private IEnumerable<ProtobufConverter<T>> LoadConverters(string profilePath)
        {
            // Checked once without the lock for the cached path and again inside it, so two
            // threads that miss together still build the list once.
            if (!converterCache.ContainsKey(profilePath))
            {
                lock (converterCache)
                {
                    if (!converterCache.ContainsKey(profilePath))
                    {
                        List<ProtobufConverter<T>> converters = new List<ProtobufConverter<T>>();
                        // Only Converter children of the root become write converters; a profile
                        // without any gives an empty list, which is cached like any other.
                        foreach (XElement e in XDocument.Load(profilePath).Root.Elements("Converter"))
                        {
                            ProtobufConverter<T> pc = new ProtobufConverter<T>(e, GetCustomRuleTypes());
                            converters.Add(pc);
                        }
                        // The list is stored only after every converter was built, so a parse or
                        // expression error throws without caching anything and the next call tries
                        // again.
                        converterCache[profilePath] = converters;
                    }
                }
            }
            return converterCache[profilePath];
        }

        /// <summary>
        /// Pulls the Configure part out of a full message; write converters use it to reach the
        /// configuration list, and ReadDataFromProtobufs uses it to unwrap incoming messages.
        /// </summary>
        protected abstract Configure GetConfigureObjectFromMessage(ProtobufMessage msg);
        protected abstract Type GetDeviceConfigureMessageType();

        /// <summary>
        /// Supply handlers for extra element names, beyond Rule, in write and read profiles
        /// respectively.
        /// </summary>
        protected abstract IEnumerable<ProtobufConverter<T>.ICustomRuleType> GetCustomRuleTypes();
        protected abstract IEnumerable<ReadConverter<T>.ICustomRuleType> GetCustomReadRuleTypes();

        /// <summary>
        /// Handles the ConvertToTargetType method.
        /// </summary>
        /// <param name="val">The value to convert.</param>
        /// <param name="t">The type to convert to.</param>
        /// <returns>The converted object.</returns>
        internal static object ConvertToTargetType(object val, Type t)
        {
            // Coerces a value to the exact CLR type of a configure field or device property; write
            // converters call it before setting configure fields, read converters before setting
            // device properties, and any type not listed here throws.
            object ret;
            if (t == typeof(string))
            {
                if (val is byte[])
                {
                    // Byte arrays become hex with the dashes removed, e.g. {0x0A, 0xFF} gives
                    // "0AFF", the form the byte[] branch below parses back.
                    ret = BitConverter.ToString((byte[])val).Replace("-", "");
                }
                else
                {
                    ret = val.ToString();
                }
            }
            else if (t == typeof(int))
            {
                ret = Convert.ToInt32(val);
            }
            else if (t == typeof(double))
            {
                ret = Convert.ToDouble(val);
            }
            else if (t == typeof(float))
            {
                ret = (float)Convert.ToDouble(val);
            }
            else if (t == typeof(uint))
            {
                ret = Convert.ToUInt32(val);
            }
            else if (t == typeof(Int64))
            {
                ret = Convert.ToInt64(val);
            }
            else if (t == typeof(UInt64))
            {
                ret = Convert.ToUInt64(val);
            }
            else if (t == typeof(bool))
            {
                // The strings 0 and 1 map directly; otherwise the lowercased text must be true or
                // false, e.g. "True" gives true while "yes" makes Convert.ToBoolean throw
                // FormatException.
                if (val.ToString() == "0")
                {
                    ret = false;
                }
                else if (val.ToString() == "1")
                {
                    ret = true;
                }
                else
                {
                    ret = Convert.ToBoolean(val.ToString().ToLowerInvariant());
                }
            }
            else if (t == typeof(byte[]))
            {
                string strVal = val.ToString();
                // Takes two hex digits per byte from even offsets, e.g. "0AFF" gives {0x0A, 0xFF};
                // with an odd length the last Substring runs past the end and throws.
                ret = Enumerable.Range(0, strVal.Length)
                               .Where(x => x % 2 == 0)
                               .Select(x => Convert.ToByte(strVal.Substring(x, 2), 16))
                               .ToArray();
            }
            else if (t == typeof(decimal))
            {
                ret = Convert.ToDecimal(val);
            }
            else
            {
                throw new Exception("Unknown protobuf type.");
            }
            return ret;
        }

        /// <summary>
        /// Gets the protobufs for a given temptale's data.
        /// </summary>
        /// <param name="deviceData">The device whose protobufs are to be generated.</param>
        /// <returns>A list of protobufs which correspond to the given device.</returns>
        public IEnumerable<ProtobufMessage> GetProtobufsForData(T deviceData)
        {
            string profilePath = GetProfile(deviceData);
            Type configureType = GetDeviceConfigureMessageType();
            // Converters are tried in profile order and each applicable one yields its own
            // complete message, so the result can hold zero, one or several messages.
            foreach (ProtobufConverter<T> pc in LoadConverters(profilePath))
                if (pc.Applies(deviceData))
                    yield return pc.Apply(deviceData, configureType, GetConfigureObjectFromMessage);
        }

        /// <summary>
        /// Configures a temptale's properties based on protobufs for the target device.
        /// </summary>
        /// <param name="deviceData">The target device.</param>
        /// <param name="protobufsAndNames">The protobufs for the target device.</param>
        /// <param name="radioProfilePath">The path to the profile.</param>
        public void ReadDataFromProtobufs(T deviceData, Dictionary<string, ProtobufMessage> protobufsAndNames, string radioProfilePath)
        {
            Type configureType = GetDeviceConfigureMessageType();
            // Each message is unwrapped under its own name, and a read rule's mode attribute picks
            // which one it reads by that key.
            Dictionary<string, Configure> configsAndNames = new Dictionary<string, Configure>();
            foreach (string s in protobufsAndNames.Keys)
                configsAndNames[s] = GetConfigureObjectFromMessage(protobufsAndNames[s]);
            // Read converters run in profile order on the same device object, so a later rule
            // writing a property overwrites an earlier one; the raw messages are passed along for
            // custom read rules.
            foreach (ReadConverter<T> rc in LoadReadConverters(radioProfilePath))
                rc.Apply(deviceData, configureType, configsAndNames, protobufsAndNames);

            // The profile's file name without its directory is stored only when the device's
            // runtime type has a RadioProfile property, e.g. a path ending in profiles/x.xml.gz
            // stores "x.xml.gz".
            PropertyInfo pi = deviceData.GetType().GetProperty("RadioProfile");
            if (pi != null)
            {
                FileInfo fi = new FileInfo(radioProfilePath);
                pi.SetValue(deviceData, fi.Name, null);
            }
        }
    }
}
