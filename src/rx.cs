// The obfuscated code's hidden strings: `rx.cJ(offset, rx.m9)` stands for the string at that offset.
// rx gives each offset one stable value of its own and decodes nothing.
using System;

internal static class rx
{
    internal static readonly Func<int, string> m9 = offset => "rx" + offset;
    internal static string cJ(int offset, Func<int, string> f) => f(offset);
}
