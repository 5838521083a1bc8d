// Stand-in for the LitJson fork's JsonIgnoreWhen flags (the LitJson 0.19.0 package lacks them).
using System;

namespace LitJson
{
    [Flags]
    public enum JsonIgnoreWhen
    {
        Serializing = 1,
        Deserializing = 2
    }
}
