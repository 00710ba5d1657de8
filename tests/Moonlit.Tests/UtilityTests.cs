/*
 * Tests for general utilities: bytes, dates and timestamps, decimals, delayed actions, dictionary
 * copying and deep merging, flag enums, null checks, guards, localised fallbacks, a fixed options
 * monitor, serializer and task helpers, generic type lookup and query-string editing. The helpers
 * above give a flags enum with one display name, a localizer knowing one resource, and a
 * serializer backed by System.Text.Json.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using Microsoft.Extensions.Localization;
using Moonlit.Options;
using Moonlit.Reflection;
using Moonlit.Utility;
using Xunit;

namespace Moonlit.Tests;

/// <summary>
/// Read, Write and Exec are single bits and ReadWrite is the union of the first two, so
/// deconstruction can report both single and combined members.
/// </summary>
[Flags]
public enum Access
{
    None = 0,
    [Display(Name = "Read access")] Read = 1,
    Write = 2,
    ReadWrite = Read | Write,
    Exec = 4
}

class Localizer : IStringLocalizer
{
    /// <summary>
    /// Only "hi" resolves; any other name comes back marked not found, with the name as its value.
    /// </summary>
    public LocalizedString this[string name] => name == "hi" ? new(name, "hello") : new(name, name, true);
    public LocalizedString this[string name, params object[] arguments] => this[name];
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) => Array.Empty<LocalizedString>();
}

class TextJsonSerializer : IJsonSerializer
{
    public object Deserialize(string data, Type objectType) => System.Text.Json.JsonSerializer.Deserialize(data, objectType);
    public string Serialize(object value) => System.Text.Json.JsonSerializer.Serialize(value);
}

public class UtilityTests
{
    [Fact]
    public void ByteArrayHelper_ConvertsAndPads()
    {
        // BCD keeps one decimal digit per nibble: 42 becomes 0x42 and back.
        Assert.Equal(0x42, ((byte)42).ToBcd());
        Assert.Equal(42, ((byte)0x42).FromBcd());
        Assert.Equal("0AFF", new byte[] { 0x0A, 0xFF }.ToHexString());
        Assert.Equal("hi", new byte[] { 0x68, 0x69 }.ToString(Encoding.ASCII));
        // Pads to the length, left or right, with zero or the given byte; null pads from empty,
        // and a longer array comes back unchanged.
        Assert.Equal(new byte[] { 0, 0, 1 }, new byte[] { 1 }.PadLeft(3));
        Assert.Equal(new byte[] { 1, 9, 9 }, new byte[] { 1 }.PadRight(3, 9));
        Assert.Equal(new byte[] { 7, 7 }, ((byte[])null).PadLeft(2, 7));
        Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3 }.PadRight(2));
        Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3 }.PadLeft(2));
    }

    [Fact]
    public void DateTimeUtility_BirthdayAndTimestamp()
    {
        var birth = new DateTime(1990, 5, 6);

        Assert.True(birth.IsBirthday(new DateTime(2026, 5, 6, 13, 0, 0)));
        Assert.False(birth.IsBirthday(new DateTime(2026, 6, 5)));
        // One day of 86400 seconds plus one second after the epoch gives 86401.
        Assert.Equal(86400 + 1, new DateTime(1970, 1, 2, 0, 0, 1).ToTimestamp());

        // A local time away from UTC gives the same timestamp as the UTC time it stands for.
        var zone = Environment.GetEnvironmentVariable("TZ");
        // TZ moves the runtime to a zone ahead of UTC, and ClearCachedData makes TimeZoneInfo read
        // it again; the finally restores both for other tests.
        Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
        TimeZoneInfo.ClearCachedData();
        try
        {
            var utc = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(utc.ToTimestamp(), utc.ToLocalTime().ToTimestamp());
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void DecimalUtility_TrimsTrailingZeros()
    {
        // Trailing zeros of the scale go, so 1.500 prints 1.5 while 100 keeps its integer zeros;
        // null stays null.
        Assert.Equal("1.5", 1.500m.Trim().ToString());
        Assert.Equal("100", 100m.Trim().ToString());
        Assert.Equal("2.5", ((decimal?)2.50m).Trim().ToString());
        Assert.Null(((decimal?)null).Trim());
    }

    [Fact]
    public async Task DelegateExecution_RunsAfterTheDelay()
    {
        var execution = new DelegateExecution();
        var ran = new TaskCompletionSource();
        var ranAsync = new TaskCompletionSource();
        var watch = System.Diagnostics.Stopwatch.StartNew();

        execution.Delay(TimeSpan.FromMilliseconds(200), () => ran.SetResult());
        execution.DelayAsync(TimeSpan.FromMilliseconds(200), async () => { await Task.Yield(); ranAsync.SetResult(); });

        // Neither action may have run when the calls return; the elapsed check allows 190 ms
        // against the 200 ms delay.
        Assert.False(ran.Task.IsCompleted || ranAsync.Task.IsCompleted);
        await Task.WhenAll(ran.Task, ranAsync.Task).WaitAsync(TimeSpan.FromSeconds(10));
        Assert.True(watch.ElapsedMilliseconds >= 190);
    }

    [Fact]
    public void DictionaryUtility_CopiesMergesAndReads()
    {
        var copy = new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 };

        Assert.Equal(copy, new Dictionary<string, int>().CopyFrom(copy));
        Assert.Equal(new Dictionary<string, int> { ["b"] = 2 }, new Dictionary<string, int>().CopyFrom(copy, new[] { "b" }));
        // A key already present makes CopyFrom throw ArgumentException.
        Assert.Throws<ArgumentException>(() => new Dictionary<string, int> { ["a"] = 0 }.CopyFrom(copy));
        // The second dictionary wins: b becomes 3 and c is added; below, RemoveKeys ignores the
        // absent z.
        Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 3, ["c"] = 4 },
            copy.Merge(new Dictionary<string, int> { ["b"] = 3, ["c"] = 4 }));
        Assert.Equal(new Dictionary<string, int> { ["b"] = 2 }, new Dictionary<string, int>(copy).RemoveKeys(new[] { "a", "z" }));
        Assert.Equal(2, copy.GetValue("b", 0));
        Assert.Equal(-1, copy.GetValue("z", -1));
    }

    [Fact]
    public void Extend_MergesDeeply_LaterArgumentsWin()
    {
        // Traced: N matches n regardless of case, so x stays 1 and y becomes 3; lists merge by
        // position, z replacing a; null for k leaves 1; the null argument is skipped; s is added.
        var result = DictionaryUtility.Extend(
            new Dictionary<string, object> { ["n"] = new Dictionary<string, object> { ["x"] = 1, ["y"] = 2 }, ["list"] = new object[] { "a", "b", "c" }, ["k"] = 1 },
            null,
            new Dictionary<string, object> { ["N"] = new Dictionary<string, object> { ["y"] = 3 }, ["list"] = new object[] { "z" }, ["k"] = null, ["s"] = "t" });

        Assert.Equal(new Dictionary<string, object> { ["x"] = 1, ["y"] = 3 }, (IDictionary<string, object>)result["n"]);
        Assert.Equal(new object[] { "z", "b", "c" }, result["list"]);
        Assert.Equal(1, result["k"]);
        Assert.Equal("t", result["s"]);
    }

    [Fact]
    public void EnumUtility_CombinesAndDeconstructsFlags()
    {
        // Values are ORed, so the repeated 2 counts once; a null list gives the second argument
        // back.
        Assert.Equal(Access.Write | Access.Exec, EnumUtility.Combine<Access>(new[] { 2, 2, 4 }));
        Assert.Equal(Access.Read, EnumUtility.Combine(null, Access.Read));
        Assert.Equal(new[] { Access.Write }, EnumUtility.Deconstruction(Access.Write));
        // Lists every defined non-zero member wholly inside the value, combined ones included, in
        // declaration order; None gives nothing.
        Assert.Equal(new[] { Access.Read, Access.Write, Access.ReadWrite, Access.Exec }, EnumUtility.Deconstruction(Access.ReadWrite | Access.Exec));
        Assert.Empty(EnumUtility.Deconstruction(Access.None));
    }

    [Fact]
    public void Enums_ParseDescribeAndFormat()
    {
        Assert.Equal(Access.Write, EnumUtility.Parse<Access>("Write"));
        Assert.Equal(Access.Write, EnumUtility.Parse<Access>("write", true));
        // EnumUtility.Parse is case-sensitive unless asked otherwise; EnumDescriptor.Parse ignores
        // case unless given false.
        Assert.Throws<ArgumentException>(() => EnumUtility.Parse<Access>("write"));
        Assert.Equal(Access.Exec, EnumDescriptor.Parse<Access>("exec"));
        Assert.Throws<ArgumentException>(() => EnumDescriptor.Parse<Access>("exec", false));
        Assert.Equal("4", ((Access?)Access.Exec).ToIntString());
        Assert.Null(((Access?)null).ToIntString());
        // The Display name when present, otherwise the member name.
        Assert.Equal("Read access", EnumUtility.GetEnumDescription(Access.Read));
        Assert.Equal("Write", EnumUtility.GetEnumDescription(Access.Write));
    }

    [Fact]
    public void NullChecks_IsNullOrEmptyAndIfNotNull()
    {
        Assert.True(((int[])null).IsNullOrEmpty());
        Assert.True(Array.Empty<int>().IsNullOrEmpty());
        Assert.False(new[] { 1 }.IsNullOrEmpty());
        Assert.Equal("a!", "a".IfNotNull(x => x + "!"));
        Assert.Null(((object)null).IfNotNull(x => x + "!"));
    }

    [Fact]
    public void GuardValidator_NotNull_ThrowsForNull()
    {
        GuardValidator.NotNull(new object(), "order");

        Assert.Equal("Not found order", Assert.Throws<MoonlitFaultException>(() => GuardValidator.NotNull(null, "order")).Message);
    }

    [Fact]
    public void GetStringOrDefault_FallsBackForMissingResources()
    {
        var localizer = new Localizer();

        Assert.Equal("hello", localizer.GetStringOrDefault("hi", "fallback").Value);
        var missing = localizer.GetStringOrDefault("bye", "fallback");
        // A missing resource keeps its name but takes the fallback as value.
        Assert.Equal(("bye", "fallback"), (missing.Name, missing.Value));
    }

    [Fact]
    public void AsOptionsMonitor_AlwaysGivesTheInstance()
    {
        var options = new Item();
        var monitor = OptionsUtility.AsOptionsMonitor(options);

        Assert.Same(options, monitor.CurrentValue);
        Assert.Same(options, monitor.Get("any"));
        // Names and change callbacks are ignored: every read gives the same instance, and OnChange
        // returns a NullDisposable.
        Assert.IsType<NullDisposable>(monitor.OnChange((_, _) => { }));
    }

    [Fact]
    public void Deserialize_UsesTheCallersSerializer()
    {
        Assert.Equal(3, new TextJsonSerializer().Deserialize<Item>("{\"Id\":3}").Id);
    }

    [Fact]
    public async Task TaskUtility_TryStartAndAnyContext()
    {
        var task = new Task<int>(() => 5);

        task.TryStart();
        // A second TryStart on a running or finished task does not throw, unlike Task.Start.
        task.TryStart();

        Assert.Equal(5, await task.AnyContext());
        await Task.Delay(1).AnyContext();
    }

    [Fact]
    public void TypeUtility_FindsGenericTypes_AndRejectsNonGenericOnes()
    {
        Assert.Equal(typeof(IEnumerable<int>), typeof(List<int>).GetGenericInterface(typeof(IEnumerable<>)));
        Assert.Null(typeof(string).GetGenericInterface(typeof(IList<>)));
        // A type built from the definition matches itself; string fits neither lookup and gives
        // null, while a non-generic or closed pattern throws MoonlitValidationException.
        Assert.Equal(typeof(NullOptionsMonitor<int>), typeof(NullOptionsMonitor<int>).GetGenericType(typeof(NullOptionsMonitor<>)));
        Assert.Null(typeof(string).GetGenericType(typeof(List<>)));
        Assert.Throws<MoonlitValidationException>(() => typeof(List<int>).GetGenericInterface(typeof(System.Collections.IEnumerable)));
        Assert.Throws<MoonlitValidationException>(() => typeof(List<int>).GetGenericType(typeof(List<int>)));
    }

    [Fact]
    public void UriBuilderUtility_AddsRemovesAndReplaces()
    {
        var builder = new UriBuilder("http://h/p?a=1");
        var uri = new Uri("http://h/p?a=1&b=2&c=3");

        // Key and value are form-encoded, space as + and & as %26, and the builder's own query
        // stays unchanged.
        Assert.Equal("?a=1&b+c=d%26e", builder.AddQuery("b c", "d&e").Query);
        Assert.Equal("?a=1", builder.Query);
        Assert.Equal("?x=1", new UriBuilder("http://h/p").AddQuery("x", "1").Query);
        // Key matching ignores case and works at the start, middle or end of the query; an absent
        // key returns the same Uri instance.
        Assert.Equal("http://h/p?a=1&c=3", uri.RemoveQuery("B").ToString());
        Assert.Equal("http://h/p?b=2&c=3", uri.RemoveQuery("a").ToString());
        Assert.Equal("http://h/p?a=1&b=2", uri.RemoveQuery("c").ToString());
        Assert.Same(uri, uri.RemoveQuery("d"));
        // Only whole query keys match: the path segment b=1 and the key ab stay.
        Assert.Equal("http://h/b=1?ab=1", new Uri("http://h/b=1?ab=1&b=1").RemoveQuery("b").ToString());
        // A relative url replaces the last path segment, one starting with / replaces the whole
        // path, and the query is dropped in both.
        Assert.Equal("http://h/a/c", new Uri("http://h/a/b?x=1").ReplaceRelativeUrl("c").ToString());
        Assert.Equal("http://h/d", new Uri("http://h/a/b?x=1").ReplaceRelativeUrl("/d").ToString());
    }
}
