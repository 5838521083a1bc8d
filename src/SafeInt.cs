/*
 * Holds an int as value XOR key, with a random key per constructed instance; GetValue XORs again
 * to recover the number. Operators build new instances with fresh keys and leave their operands
 * unchanged.
 */
using System;
using UnityEngine;

/// <summary>
/// Int kept XOR-ed with a per-instance random key, so the plain number is not in memory or the save.
/// </summary>
[Serializable]
public class SafeInt
{
    static readonly System.Random random = new System.Random();

    [SerializeField]
    private int key;
    [SerializeField]
    private int value;

    /// <summary>
    /// Key and value both stay 0 here, so GetValue gives 0.
    /// </summary>
    public SafeInt()
    {
    }

    public SafeInt(int value)
    {
        // For example, key 5 and value 3 store 6, and 6 XOR 5 gives 3 back.
        key = random.Next();
        this.value = value ^ key;
    }

    public int GetValue()
    {
        return value ^ key;
    }

    public static SafeInt operator +(SafeInt a, SafeInt b)
    {
        return new SafeInt(a.GetValue() + b.GetValue());
    }

    public static SafeInt operator -(SafeInt a, SafeInt b)
    {
        return new SafeInt(a.GetValue() - b.GetValue());
    }

    public static SafeInt operator +(SafeInt a, int b)
    {
        return new SafeInt(a.GetValue() + b);
    }

    public static SafeInt operator -(SafeInt a, int b)
    {
        return new SafeInt(a.GetValue() - b);
    }

    /// <summary>
    /// A new object is returned, so a++ rebinds a while other references to the old instance keep
    /// the old number.
    /// </summary>
    public static SafeInt operator ++(SafeInt a)
    {
        return new SafeInt(a.GetValue() + 1);
    }

    public static SafeInt operator --(SafeInt a)
    {
        return new SafeInt(a.GetValue() - 1);
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }
}
