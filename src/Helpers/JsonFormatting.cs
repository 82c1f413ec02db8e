using System.IO;
using Newtonsoft.Json;

namespace JwtTools.Helpers
{
    /// <summary>
    /// How many spaces each nesting level of formatted JSON is indented by.
    /// </summary>
    public enum Indentation
    {
        TwoSpaces = 2
    }

    public static class JsonFormatting
    {
        /// <summary>
        /// Re-indents compact JSON, one member or element a line. Tokens are copied as read:
        /// strings are not parsed as dates and members keep their order.
        /// </summary>
        public static string Format(this string json, Indentation indentation)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            using (var text = new StringWriter())
            {
                using (var writer = new JsonTextWriter(text) { Formatting = Formatting.Indented, Indentation = (int)indentation, IndentChar = ' ' })
                {
                    writer.WriteToken(reader);
                }
                return text.ToString();
            }
        }
    }
}
