using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace LitJson
{
    /// <summary>
    /// Ignores a field/property from (de)serialization.
    /// If all are contained in <paramref name="usage"/>, the value will never be serialized or deserialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnore : Attribute
    {
        /// <summary>
        /// Ignore this field/property all the time
        /// </summary>
        public JsonIgnore()
        {
            // Default ignores both directions, so the member never appears in or is read from
            // JSON.
            Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
        }

        /// <param name="usage">When to ignore this field/property</param>
        public JsonIgnore(JsonIgnoreWhen usage)
        {
            // Flag values can be combined to ignore only one direction.
            Usage = usage;
        }

        public JsonIgnoreWhen Usage { get; private set; }
    }

    /// <summary>
    /// Ignores only the given members from a class/struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class JsonIgnoreMember : Attribute
    {
        public JsonIgnoreMember(params string[] members)
            : this((ICollection<string>)members)
        { }

        public JsonIgnoreMember(ICollection<string> members)
        {
            // Copies the names into a set, so duplicates collapse and later changes to the passed
            // collection don't affect it.
            Members = new HashSet<string>(members);
        }

        public HashSet<string> Members { get; private set; }
    }

    /// <summary>
    /// Forces the property or field to be serialized and deserialized even if writable/readable properties are disabled.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonInclude : Attribute
    {
    }

    /// <summary>
    /// Specifies an alias name to be used in place of a field/property name when serializing/deserializing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAlias : Attribute
    {
        /// <param name="aliasName">The name to serialize/deserialize</param>
        public JsonAlias(string aliasName, bool acceptOriginalName = false)
        {
            Alias = aliasName;
            // When true, the member's own name is accepted as well as the alias.
            AcceptOriginal = acceptOriginalName;
        }

        public string Alias { get; private set; }
        public bool AcceptOriginal { get; private set; }
    }
}
