// Stand-in for the game's Farmer class: the player.
namespace StardewValley
{
    public class Farmer
    {
        public string Name = "";
        public bool CanMove = true;
    }
}
