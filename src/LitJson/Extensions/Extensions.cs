/*
 * Adds WriteProperty overloads to LitJson's JsonWriter that write a property name and then its
 * value in one call, for long, string, bool and double values.
 */
namespace LitJson.Extensions
{
    public static class Extensions
    {
        public static void WriteProperty(this JsonWriter w, string name, long value)
        {
            // The name must be written first, because the value that follows becomes that
            // property's value.
            w.WritePropertyName(name);
            w.Write(value);
        }

        public static void WriteProperty(this JsonWriter w, string name, string value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }

        public static void WriteProperty(this JsonWriter w, string name, bool value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }

        public static void WriteProperty(this JsonWriter w, string name, double value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }
    }

}
