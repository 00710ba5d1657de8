/*
 * Serializer contract that converts between JSON text and objects, with the target type given at
 * run time.
 */
using System;

namespace Moonlit;

public interface IJsonSerializer
{
    object Deserialize(string data, Type objectType);
    string Serialize(object value);
}
