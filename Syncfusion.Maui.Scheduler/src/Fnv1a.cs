/// <summary>
/// Class which provides the hash computation.
/// </summary>
internal sealed class Fnv1a
{
    /// <summary>
    ///  It provides the hash value.
    /// </summary>
    /// <param name="s">Non null string value.</param>
    /// <returns>Hash value of string.</returns>
    internal static uint ComputeStringHash(string? s)
    {
        // Null returns 0; an empty string returns 2166136261 because the loop never runs.
        var hash = uint.MinValue;
        if (s != null)
        {
            hash = 2166136261;
            for (var i = 0; i < s.Length; i++)
            {
                // The product wraps modulo 2^32 in an unchecked context.
                hash = (s[i] ^ hash) * 16777619u;
            }
        }

        return hash;
    }
}
