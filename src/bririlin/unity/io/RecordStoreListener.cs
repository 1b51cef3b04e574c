/*
 * Callback contract that receives a data output stream and an exception for a failed record write,
 * and returns a boolean.
 */
using System;

using java.io;

namespace bririlin.unity.io
{
    public interface RecordStoreListener
    {
        bool OnWriteRecordError(DataOutputStream dos, Exception err);
    }
}
