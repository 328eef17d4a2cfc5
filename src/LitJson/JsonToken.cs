/*
 * Enumerates the token kinds a JSON reader reports while reading.
 */
using System;


namespace LitJson {
    public enum JsonToken {
        None,
        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }
}
