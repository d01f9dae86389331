/*
 * Reads a string property that may arrive as either a JSON string or a JSON integer, and always
 * writes it back as a JSON string.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Lorvenex.Instruments
{
    public class CustomJsonConverterString : JsonConverter<string>
    {
        public override string? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.String:
                    return reader.GetString();
                case JsonTokenType.Number:
                    // Integers become decimal text, for example 42 becomes "42". GetInt64 throws
                    // if the number has a fraction or is outside the Int64 range.
                    return reader.GetInt64().ToString();
                default:
                    // Any other token type, such as a boolean, an object or an array, is rejected.
                    throw new JsonException();
            }
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value);
        }
    }
}
