/*
 * Contract pairing a method that writes to an output stream with one that reads from an input
 * stream.
 */
using java.io;

namespace bririlin.unity.util
{
    public interface ISerializable
    {
        void Serialize(OutputStream stream);
        void Deserialize(InputStream stream);
    }
}
