using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Storage encoding of the saved values: the text of the number in base 64 of its UTF-8 bytes.
/// </summary>
public static class EncryptionHandler64
{
    public static string Encrypt(string value)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
    }

    public static long Decrypt(string value)
    {
        return long.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(value)));
    }
}
