namespace StardewValley.GameData.Characters;

/// <summary>When a character appears in the calendar.</summary>
public enum CalendarBehavior
{
    /// <summary>Always show them in the calendar.</summary>
    AlwaysShown,

    /// <summary>Show nothing in the calendar until the player meets them.</summary>
    HiddenUntilMet,

    /// <summary>Don't show them in the calendar at all.</summary>
    HiddenAlways
}

/// <summary>The age stage of an NPC.</summary>
public enum NpcAge
{
    /// <summary>An adult character.</summary>
    Adult,

    /// <summary>A teenage character.</summary>
    Teen,

    /// <summary>A child character.</summary>
    Child
}

/// <summary>The manner of an NPC.</summary>
public enum NpcManner
{
    /// <summary>Someone with a neutral manner.</summary>
    Neutral,

    /// <summary>Someone very polite.</summary>
    Polite,

    /// <summary>Someone who is rude.</summary>
    Rude
}

/// <summary>The optimism of an NPC.</summary>
public enum NpcOptimism
{
    /// <summary>Someone who tends to have a positive outlook on life.</summary>
    Positive,

    /// <summary>Someone who tends to have a negative outlook on life.</summary>
    Negative,

    /// <summary>Someone without a strong optimistic or pessimistic leaning.</summary>
    Neutral,
}

/// <summary>The animation to play during an end-of-year slideshow.</summary>
public enum EndSlideShowBehavior
{
    /// <summary>Don't appear in the slideshow.</summary>
    Hidden,

    /// <summary>Appear in the main slideshow group.</summary>
    MainGroup,

    /// <summary>Appear in the trailing group at the end of the slideshow.</summary>
    TrailingGroup

}

/// <summary>The language spoken by this villager.</summary>
public enum NpcLanguage
{
    /// <summary>They speak the default language.</summary>
    Default,

    /// <summary>They speak Dwarvish.</summary>
    Dwarvish
}

/// <summary>The social anxiety of an NPC.</summary>
public enum NpcSocialAnxiety
{
    /// <summary>A mingling and outgoing villager.</summary>
    Outgoing,

    /// <summary>A villager who prefers more solitude.</summary>
    Shy,

    /// <summary>A villager without a strong leaning toward either mingling or solitude.</summary>
    Neutral,
}

/// <summary>When a character appears in the social tab.</summary>
public enum SocialTabBehavior
{
    /// <summary>Show them as "???" until the player meets them.</summary>
    UnknownUntilMet = 0,

    /// <summary>Show them in the social tab normally.</summary>
    AlwaysShown = 1,

    /// <summary>Don't show them in the social tab until the player meets them.</summary>
    HiddenUntilMet = 2,

    /// <summary>Don't show them in the social tab at all.</summary>
    HiddenAlways = 3
}
