using StardewValley;
using StardewValley.GameData.SpecialOrders;
using Xunit;

namespace Tests;

public class GameDataTests
{
    [Fact]
    public void EnumNumbersMatchTheDataFiles()
    {
        // Data files store these enums by number, so the implicit order must not move.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Enum.GetValues<Season>().Select(s => (int)s));
        Assert.Equal(QuestDuration.TwoDays, Enum.Parse<QuestDuration>("3"));
        Assert.Equal(2, (int)Gender.Undefined);
    }
}
