using System.Reflection;
using belvito;
using Xunit;

namespace Tests;

public class BelvitoTests
{
    [Fact]
    public void DiaoyongReturnsEachTextAsDrawnWithoutTheLastTail()
    {
        // The reply buffer is reused: a shorter second text must come back alone.
        var jk = new jiekou();
        Assert.Equal("Hello, valley", jk.diaoyong("Hello, valley"));
        Assert.Equal("Good night", jk.diaoyong("Good night"));
    }

    [Fact]
    public void JiequResolvesDrawHookAndWarmUpWithNoPlayerNeverHandsItOver()
    {
        var hook = new jiequ();
        Assert.True(Field(hook, "cunzai"));
        for (int i = 0; i < 310; i++)
            hook.update();
        Assert.False(Field(hook, "csh"));
    }

    static bool Field(jiequ hook, string name) =>
        (bool)typeof(jiequ).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(hook)!;
}
