/*
 * Exposes one process-wide static dictionary that maps string keys to integer counts.
 */
using System.Collections.Generic;

internal class CountRegistry
{
    /// <summary>
    /// Null until some code assigns it, because it has no initializer.
    /// </summary>
    internal static Dictionary<string, int> Counts;
}
