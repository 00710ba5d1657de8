/*
 * Extension helpers for bytes and byte arrays: packed BCD conversion, hex text, decoding with a
 * given encoding, and padding an array out to a length with a fill byte.
 */
using System.Text;

namespace Moonlit.Utility;

public static class ByteArrayHelper
{
    public static byte ToBcd(this byte value)
    {
        // Tens go in the high nibble and units in the low one: 45 gives 0x45.
        return (byte)((value / 10 << 4) + value % 10);
    }

    public static byte FromBcd(this byte value)
    {
        // 0x45 gives 4 * 10 + 5 = 45.
        return (byte)((value >> 4) * 10 + value % 16);
    }

    public static string ToHexString(this byte[] bytes)
    {
        // BitConverter gives "0A-FF"; removing the dashes leaves uppercase "0AFF".
        return BitConverter.ToString(bytes).Replace("-", "");
    }

    public static string ToString(this byte[] bytes, Encoding encoding)
    {
        return encoding.GetString(bytes);
    }

    public static byte[] PadRight(this byte[]? bytes, int length, byte value = 0)
    {
        var list = new List<byte>();
        if (bytes != null)
            list.AddRange(bytes);
        // If the array is already that long or longer, the loop adds nothing and the array is
        // never truncated.
        var rightLen = length - list.Count;
        while (rightLen-- > 0) list.Add(value);
        return list.ToArray();
    }

    public static byte[] PadLeft(this byte[]? bytes, int length, byte value = 0)
    {
        var leftLen = length;
        if (bytes != null)
            leftLen = length - bytes.Length;
        var list = new List<byte>();
        while (leftLen-- > 0) list.Add(value);
        if (bytes != null)
            list.AddRange(bytes);
        return list.ToArray();
    }
}
