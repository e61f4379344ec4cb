namespace StardewValley.GameData.Shops;

/// <summary>Implements how stock limits are enforced.</summary>
public enum LimitedStockMode
{
    /// <summary>Limit stock counts are for all players combined.</summary>
    Global,

    /// <summary>Each player has their own limit.</summary>
    Player,

    /// <summary>Stock limits are ignored.</summary>
    None
}

/// <summary>Limits which player can view and purchase from this shop.</summary>
public enum ShopOwnerType
{
    /// <summary>Anyone can view and purchase from this shop.</summary>
    Any = 1,

    /// <summary>Only the named NPC owner applies.</summary>
    NamedNpc = 0,

    /// <summary>Any owner or no owner.</summary>
    AnyOrNone = 2,

    /// <summary>No owner.</summary>
    None = 3
}

/// <summary>Indicates under which conditions the stack size (x#) is shown on the icon.</summary>
public enum StackSizeVisibility
{
    /// <summary>Hide the stack size on sale icons.</summary>
    Hide,

    /// <summary>Show the stack size on sale icons.</summary>
    Show,

    /// <summary>Show the stack size on sale icons only if stacks are different from one.</summary>
    ShowIfMultiple,
}
