/*
 * Tests two belvito types: the text that jiekou.diaoyong returns, and how jiequ finds its hook and
 * warms up when no player exists.
 */
using System.Reflection;
using belvito;
using Xunit;

namespace Tests;

public class BelvitoTests
{
    [Fact]
    public void DiaoyongReturnsTheTextAsDrawnCutToTheReplyRoom()
    {
        // The native side writes at most 131 characters and the ending NUL into its 132-character room.
        string text = string.Concat(Enumerable.Repeat("Hello, valley. ", 14));
        // Fourteen copies of a 15-character phrase make 210 characters, so the cut to the reply
        // room is exercised.
        Assert.Equal(text[..131], new jiekou().diaoyong(text));
    }

    [Fact]
    public void JiequResolvesDrawHookAndWarmUpWithNoPlayerNeverHandsItOver()
    {
        var hook = new jiequ();
        Assert.True(Field(hook, "hookFound"));
        for (int i = 0; i < 310; i++)
            hook.update();
        Assert.False(Field(hook, "handedOver"));
    }

    static bool Field(jiequ hook, string name) =>
        (bool)typeof(jiequ).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(hook)!;
}
