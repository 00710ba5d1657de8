/*
 * Tests for assorted helpers: typed reads of XML elements with fallbacks, signing and filtering
 * XML, a logging context's text, an observer list, symmetric encryption of a byte slice, a timer
 * whose ticks never overlap, and a phone check. The classes above are test doubles: a signer
 * writing the child count, an observer recording arguments, and a logger counting errors that
 * carry an exception.
 */
using System.Security.Cryptography;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;
using Moonlit.Logging;
using Moonlit.PatternDesign;
using Moonlit.Security;
using Moonlit.Timers;
using Moonlit.Utility;
using Moonlit.Validations;
using Moonlit.Xml;
using Xunit;

namespace Moonlit.Tests;

class AttributeSign : IXmlSign
{
    public void Sign(XElement root) => root.SetAttributeValue("sign", root.Elements().Count());
}

class Recorder : PatternDesign.IObserver<string>
{
    public List<string> Seen { get; } = new();
    public void Update(string arg) => Seen.Add(arg);
}

class ErrorLogger : ILogger
{
    public int Errors;
    public IDisposable BeginScope<TState>(TState state) => null;
    public bool IsEnabled(LogLevel logLevel) => true;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
    {
        if (logLevel == LogLevel.Error && exception != null)
            Interlocked.Increment(ref Errors);
    }
}

public class OrderContext : LoggingContext
{
    public int OrderId { get; set; }
}

public class MiscTests
{
    /// <summary>
    /// d and c hold one time in two layouts, bad holds text no reader parses, and s is empty.
    /// </summary>
    static readonly XElement Xml = XElement.Parse(
        "<r><d>2024-05-06 07:08:09</d><c>20240506070809</c><m>1.5</m><f>true</f><s></s><i>42</i><bad>x</bad></r>");

    [Fact]
    public void XmlUtility_ReadsTypedElements_OrTheDefault()
    {
        var when = new DateTime(2024, 5, 6, 7, 8, 9);

        Assert.Equal(when, Xml.Element("d", DateTime.MinValue));
        Assert.Equal(when, Xml.Element("c", DateTime.MinValue, DateTimeFormat.OnlyChar));
        // The separated layout fails under OnlyChar and gives the default, as does a missing
        // element.
        Assert.Equal(DateTime.MinValue, Xml.Element("d", DateTime.MinValue, DateTimeFormat.OnlyChar));
        Assert.Equal(DateTime.MinValue, Xml.Element("bad", DateTime.MinValue));
        Assert.Equal(DateTime.MaxValue, Xml.Element("none", DateTime.MaxValue));
        Assert.Equal(1.5m, Xml.Element("m", 0m));
        Assert.Equal(-1m, Xml.Element("bad", -1m));
        Assert.True(Xml.Element("f", false));
        Assert.True(Xml.Element("bad", true));
        // An empty element yields the empty string; only a missing element gives the default.
        Assert.Equal("", Xml.Element("s", "default"));
        Assert.Equal("default", Xml.Element("none", "default"));
        Assert.Equal(42, Xml.Element("i", 0));
        Assert.Equal(-1, Xml.Element("bad", -1));
    }

    [Fact]
    public void XmlUtility_SignsACopy_AndFiltersChildren()
    {
        var xml = XElement.Parse("<r a='1'><b>2</b><a/><c></c></r>");

        // sign="3" is the child count written by AttributeSign; Sign returns a changed copy, since
        // xml itself has no sign afterwards.
        Assert.Equal("<r a=\"1\" sign=\"3\"><b>2</b><a /><c></c></r>", xml.Sign(new AttributeSign()).ToString(SaveOptions.DisableFormatting));
        Assert.Null(xml.Attribute("sign"));
        Assert.Equal("<r><a /><b>2</b><c></c></r>", xml.SortByElementNames().ToString(SaveOptions.DisableFormatting));
        // Each of these returns a root holding only the chosen children, without the root's
        // attribute; TrimEmpty drops the self-closed a but keeps c.
        Assert.Equal("<r><b>2</b><c></c></r>", xml.TrimEmpty().ToString(SaveOptions.DisableFormatting));
        Assert.Equal("<r><b>2</b></r>", xml.Where(x => x.Name == "b").ToString(SaveOptions.DisableFormatting));
    }

    [Fact]
    public void LoggingContext_PrintsTheDerivedProperties()
    {
        Assert.Equal("{\"OrderId\":7}", new OrderContext { OrderId = 7 }.ToString());
    }

    [Fact]
    public void Observable_NotifiesEachRegisteredObserverOnce()
    {
        var observable = new Observable<string>();
        var first = new Recorder();
        var second = new Recorder();

        observable.Register(first);
        // first is registered twice yet sees each notice once; second stops receiving after
        // Unregister.
        observable.Register(first);
        observable.Register(second);
        observable.Notify("a");
        observable.Unregister(second);
        observable.Notify("b");

        Assert.Equal(new[] { "a", "b" }, first.Seen);
        Assert.Equal(new[] { "a" }, second.Seen);
    }

    [Fact]
    public void SymmetricAlgorithm_DecryptsWhatItEncrypted()
    {
        using var aes = Aes.Create();
        var data = System.Text.Encoding.UTF8.GetBytes("xxmoonlit back endxx");

        // Encrypts the 16 bytes between the two leading and two trailing x's; decrypting all of
        // the output gives that slice back.
        var encrypted = aes.Encryptor(data, 2, data.Length - 4);

        Assert.NotEqual(data[2..^2], encrypted);
        Assert.Equal(data[2..^2], aes.Dencryptor(encrypted, 0, encrypted.Length));
    }

    static async Task WaitUntil(Func<bool> condition)
    {
        // Polls every 10 ms for up to 500 tries, then asserts, so a slow run fails with an
        // assertion rather than hanging.
        for (var i = 0; i < 500 && !condition(); i++)
            await Task.Delay(10);
        Assert.True(condition());
    }

    [Fact]
    public async Task ConcurrentTimer_SkipsBusyTicks_LogsErrors_StopsAndStartsAgain()
    {
        var logger = new ErrorLogger();
        var timer = new ConcurrentTimer(logger, 10);
        int ticks = 0, running = 0;
        var overlapped = false;
        // Each tick lasts 50 ms and throws; running counts handlers in flight, so one starting
        // before another ends sets overlapped.
        timer.Elapsed += (_, _) =>
        {
            overlapped |= Interlocked.Increment(ref running) > 1;
            Interlocked.Increment(ref ticks);
            Thread.Sleep(50);
            Interlocked.Decrement(ref running);
            throw new InvalidOperationException("handler fault");
        };

        timer.Start();
        await WaitUntil(() => ticks >= 3);
        timer.Stop();
        // Waits 100 ms for a tick in progress to finish, then 200 ms more, during which the count
        // must not move.
        await Task.Delay(100);
        var stopped = ticks;
        await Task.Delay(200);

        Assert.Equal(stopped, ticks);
        Assert.False(overlapped);
        // One logged error per tick, since every handler call throws.
        Assert.Equal(stopped, logger.Errors);
        timer.Start();
        await WaitUntil(() => ticks > stopped);
        timer.Stop();
    }

    [Fact]
    public void PhoneAttribute_AcceptsDigitsOnly()
    {
        var phone = new PhoneAttribute();

        Assert.True(phone.IsValid("13800138000"));
        Assert.True(phone.IsValid(""));
        Assert.False(phone.IsValid("138-0013"));
    }
}
