/*
 * Converts protobuf-net contract objects to and from bytes, and turns a ProtobufMessage into text
 * by putting "@" before its Base64 form. The two byte methods pick the generic Serializer method
 * at run time through reflection, so the caller only needs a Type or an object. The two string
 * methods call the generic methods directly and form a matching pair.
 */
using System;
using System.IO;

namespace Rennerex.Protobuf {
    public class ProtobufUtil {
        public static byte[] SerializeToBytes(object protobufObj) {
            using (MemoryStream stream = new MemoryStream()) {
                Type objtype = protobufObj.GetType();
                foreach (var method in typeof(ProtoBuf.Serializer).GetMethods()) {
                    // This picks the first public Serialize overload whose first parameter is a
                    // Stream and closes it over the runtime type of protobufObj. If no overload
                    // matches, the loop ends and the method returns null.
                    if (method.Name == "Serialize" && method.GetParameters()[0].ParameterType == typeof(Stream)) {
                        method.MakeGenericMethod(new Type[] { objtype })
                            .Invoke(null, new object[] { stream, protobufObj });

                        return stream.ToArray();
                    }
                }

                return null;
            }
        }


        public static object DeserializeFromBytes(Type t, byte[] bytes) {
            using (MemoryStream stream = new MemoryStream()) {
                stream.Write(bytes, 0, bytes.Length);
                // The stream has to be rewound after writing. Otherwise Deserialize would start
                // reading at the end of the stream.
                stream.Position = 0;

                return typeof(ProtoBuf.Serializer).GetMethod("Deserialize", new Type[] { typeof(Stream) })
                    .MakeGenericMethod(new Type[] {t })
                    .Invoke(null, new object[] { stream });
            }
        }

        public static string Serialize(com.zenmera.protobuf.ProtobufMessage msg) {
            using (MemoryStream stream = new MemoryStream()) {
                ProtoBuf.Serializer.Serialize(stream, msg);

                return "@" + Convert.ToBase64String(stream.ToArray());
            }
        }

        public static com.zenmera.protobuf.ProtobufMessage DeserializeModern(string modernMessage) {
            // Only the format that Serialize produces is accepted. The "@" is checked and stripped
            // before Base64 decoding, and Convert.FromBase64String throws FormatException on
            // malformed text.
            if (!modernMessage.StartsWith("@")) {
                throw new Exception("Not a modern protobuf message.");
            }

            modernMessage = modernMessage.Substring(1);

            using (MemoryStream stream = new MemoryStream()) {
                byte[] bytes = Convert.FromBase64String(modernMessage);
                stream.Write(bytes, 0, bytes.Length);
                stream.Position = 0;

                return ProtoBuf.Serializer.Deserialize<com.zenmera.protobuf.ProtobufMessage>(stream);
            }
        }
    }
}
