// Stand-in for LitJson's JsonException: thrown when text is not valid JSON or cannot be mapped.
using System;

namespace LitJson
{
    public class JsonException : ApplicationException
    {
        public JsonException(string message) : base(message)
        {
        }

        public JsonException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
