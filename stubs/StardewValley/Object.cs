// Stand-in for the game's Object class: an item, described by its line in Game1.objectInformation.
namespace StardewValley
{
    public class Object
    {
        public string name;
        private readonly int category;

        /// <summary>
        /// initialStack is ignored in this stub, unlike the game's Object, which sets the item's
        /// stack from it.
        /// </summary>
        public Object(int parentSheetIndex, int initialStack)
        {
            // "Name/price/edibility/Type Category/DisplayName/Description"
            string[] fields = Game1.objectInformation[parentSheetIndex].Split('/');
            name = fields[0];
            string[] type = fields[3].Split(' ');
            category = type.Length > 1 ? int.Parse(type[1]) : 0;
        }

        public string getCategoryName() => category switch
        {
            -2 => "Mineral",
            -4 => "Fish",
            -16 => "Resource",
            -75 => "Vegetable",
            -79 => "Fruit",
            -80 => "Flower",
            _ => ""
        };
    }
}
