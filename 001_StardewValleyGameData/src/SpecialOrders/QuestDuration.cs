namespace StardewValley.GameData.SpecialOrders;

/// <summary>The deadline for completing a quest.</summary>
public enum QuestDuration
{
    /// <summary>Expires after a week.</summary>
    Week = 0,

    /// <summary>Expires at the end of the current month.</summary>
    Month = 1,

    /// <summary>Expires two weeks from now.</summary>
    TwoWeeks = 2,

    /// <summary>Expires two days from now.</summary>
    TwoDays = 3,

    /// <summary>Expires three days from now.</summary>
    ThreeDays = 4,

    /// <summary>Expires at the end of the current day (i.e., when the player next sleeps).</summary>
    OneDay = 5
}
