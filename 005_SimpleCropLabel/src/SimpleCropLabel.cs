/*
 * Shows the name of the crop, fruit tree or tree under the cursor in a small box while the player
 * holds the right mouse button or the controller A button on the farm or in the greenhouse. At
 * start, only the location-change handler is attached. Entering either place attaches the input
 * and HUD handlers and builds a lookup of vegetable, fruit and flower names keyed by object index;
 * leaving for anywhere else detaches them and empties the lookup. On a press, the input handlers
 * call Find_Crop, which stores the found index and name in static fields, and the HUD handler
 * draws from those fields each frame. Releasing the button runs Clear_Cursor_State, which sets the
 * index to -1 and so hides the box.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using StardewModdingAPI;
using StardewModdingAPI.Events;
using StardewValley;
using StardewValley.Menus;
using StardewValley.TerrainFeatures;
using Object = StardewValley.Object;

namespace SimpleCropLabel
{
    public class SimpleCropLabel : Mod
    {
        /// <summary>
        /// Guards against attaching the handlers twice and building the lookup twice.
        /// </summary>
        private static bool   is_subscribed         = false;
        /// <summary>
        /// Empty while outside Farm and Greenhouse; the input handlers ignore presses then.
        /// </summary>
        private static string current_location      = "";
        /// <summary>
        /// True while the right mouse button or A is held, so a later mouse change can tell a
        /// release from idle movement.
        /// </summary>
        private static bool   previous_button_state = false;
        /// <summary>
        /// Last tile looked up; (-1, -1) is the reset value, so the next lookup always runs.
        /// </summary>
        private static Vector2 previous_cursor_pos = new Vector2(-1, -1);
        /// <summary>
        /// Object index or tree constant under the cursor; -1 means there is no label to draw.
        /// </summary>
        private static int crop_index = -1;
        private static string crop_name = "";
        /// <summary>
        /// Maps an object index to its name, for the Vegetable, Fruit and Flower categories only.
        /// </summary>
        private static Dictionary<int, string> all_crops = new Dictionary<int, string>();


        /// <summary>
        /// Only the location handler is attached here; the rest are attached lazily on reaching the
        /// farm or greenhouse.
        /// </summary>
        public override void Entry(params object[] objects)
        {
            LocationEvents.CurrentLocationChanged += LocationEvents_CurrentLocationChanged;
        }


        private static void LocationEvents_CurrentLocationChanged(
            object                         sender,
            EventArgsCurrentLocationChanged e
        )
        {
            if (e.NewLocation == null)
                return;

            // Moving between Farm and Greenhouse keeps the existing subscriptions and only
            // switches the location Find_Crop reads from.
            if (e.NewLocation.name.Equals("Farm") ||
                e.NewLocation.name.Equals("Greenhouse"))
            {
                current_location = e.NewLocation.name;
                if (!is_subscribed)
                {
                    current_location = e.NewLocation.name;
                    ControlEvents.MouseChanged               += ControlEvents_MouseChanged;
                    ControlEvents.ControllerButtonPressed    += ControlEvents_ControllerButtonPressed;
                    ControlEvents.ControllerButtonReleased   += ControlEvents_ControllerButtonReleased;
                    GraphicsEvents.OnPostRenderHudEvent      += GraphicsEvents_OnPostRenderHudEvent;
                    Object object_temp = null;
                    // Each object index is instantiated once to read its category name, so
                    // harvests in any other category get no label.
                    foreach (KeyValuePair<int, string> item in Game1.objectInformation)
                    {
                        object_temp = new Object(item.Key, 1);
                        if (object_temp.getCategoryName().Equals("Vegetable") ||
                            object_temp.getCategoryName().Equals("Fruit")     ||
                            object_temp.getCategoryName().Equals("Flower"))
                        {
                            all_crops.Add(item.Key, object_temp.name);
                        }
                    }
                    is_subscribed = true;
                }
            }
            else if (!e.NewLocation.name.Equals("Farm") ||
                     !e.NewLocation.name.Equals("Greenhouse"))
            {
                if (is_subscribed)
                {
                    current_location = "";
                    ControlEvents.MouseChanged                -= ControlEvents_MouseChanged;
                    ControlEvents.ControllerButtonPressed     -= ControlEvents_ControllerButtonPressed;
                    ControlEvents.ControllerButtonReleased    -= ControlEvents_ControllerButtonReleased;
                    GraphicsEvents.OnPostRenderHudEvent       -= GraphicsEvents_OnPostRenderHudEvent;
                    // Emptying the lookup lets the next arrival rebuild it, because Dictionary.Add
                    // throws on a key already present.
                    all_crops.Clear();
                    Clear_Cursor_State();
                    is_subscribed = false;
                }
            }
        }


        private static void ControlEvents_MouseChanged(object sender, EventArgsMouseStateChanged e)
        {
            if (!Game1.hasLoadedGame         ||
                Game1.fadeToBlack            ||
                Game1.eventUp                ||
                Game1.dialogueUp             ||
                Game1.menuUp                 ||
                !Game1.player.CanMove        ||
                Game1.activeClickableMenu != null)
            {
                return;
            }

            // && binds tighter than ||, so this returns when the button is up and was not held
            // before, or when outside the farm and greenhouse.
            if (e.NewState.RightButton != ButtonState.Pressed &&
                !previous_button_state ||
                current_location.Length < 1)
                return;

            if (e.NewState.RightButton != ButtonState.Pressed &&
                previous_button_state)
            {
                Clear_Cursor_State();
                return;
            }

            // While the button is held, each further mouse change runs Find_Crop again, so
            // dragging updates the label tile by tile.
            previous_button_state = true;
            Find_Crop();
        }

        private static void ControlEvents_ControllerButtonPressed(object sender, EventArgsControllerButtonPressed e)
        {
            if (!Game1.hasLoadedGame         ||
                Game1.fadeToBlack            ||
                Game1.eventUp                ||
                Game1.dialogueUp             ||
                Game1.menuUp                 ||
                !Game1.player.CanMove        ||
                Game1.activeClickableMenu != null ||
                current_location.Length < 1)
            {
                return;
            }

            // Only the press triggers a lookup, so with a controller the label shows the tile that
            // was under the cursor when A went down.
            if (e.ButtonPressed == Buttons.A)
            {
                previous_button_state = true;
                Find_Crop();
           }
        }

        private static void ControlEvents_ControllerButtonReleased(object sender, EventArgsControllerButtonReleased e)
        {
            if (!Game1.hasLoadedGame         ||
                Game1.fadeToBlack            ||
                Game1.eventUp                ||
                Game1.dialogueUp             ||
                Game1.menuUp                 ||
                !Game1.player.CanMove        ||
                Game1.activeClickableMenu != null)
            {
                return;
            }

            if (e.ButtonReleased == Buttons.A)
                Clear_Cursor_State();
        }

        private static void GraphicsEvents_OnPostRenderHudEvent(object sender, EventArgs e)
        {
            // crop_index is tested first because a failed lookup in Find_Crop leaves crop_name
            // null; the short circuit keeps Length from being read then.
            if (crop_index == -1 || crop_name.Length < 1)
            {
                return;
            }

            if (!Game1.hasLoadedGame         ||
                Game1.fadeToBlack            ||
                Game1.eventUp                ||
                Game1.dialogueUp             ||
                Game1.menuUp                 ||
                !Game1.player.CanMove        ||
                Game1.activeClickableMenu != null)
            {
                return;
            }

            var size   = Game1.smallFont.MeasureString(crop_name);
            var offset = Game1.tileSize / 2;

            // With a tileSize of 64, offset is 32, so a name 100 pixels wide gives a box 132 wide
            // and at least 60 high, placed 32 pixels right of and below the mouse.
            var width  = (int)size.X + offset;
            var height = Math.Max(60, (int)size.Y);


            var x = Game1.getOldMouseX() + offset;
            var y = Game1.getOldMouseY() + offset;
            // With a viewport width of 1280 and the mouse at x 1200, x starts at 1232 and the box
            // would end at 1364, so it is pulled back to 1148 and dropped a further 32 pixels.
            if (x + width > Game1.viewport.Width)
            {
                x = Game1.viewport.Width - width;
                y += offset;
            }

            // At the bottom edge the box moves up to fit and shifts right by the offset instead,
            // as far as the right edge allows.
            if (y + height > Game1.viewport.Height)
            {
                // With a viewport height of 720, a height of 60 and y at 700, y becomes 660, and x
                // moves 32 further right unless that would pass the right edge.
                x = Math.Min(x + offset, Game1.viewport.Width - width);
                y = Game1.viewport.Height - height;
            }

            IClickableMenu.drawTextureBox(
                Game1.spriteBatch,
                Game1.menuTexture,
                new Rectangle(0, 256, 60, 60),
                x,
                y,
                width,
                height,
                Color.White
            );

            // The text is inset a quarter tile from the box's top-left corner.
            Utility.drawTextWithShadow(
                Game1.spriteBatch,
                crop_name,
                Game1.smallFont,
                new Vector2(x + Game1.tileSize / 4, y + Game1.tileSize / 4),
                Game1.textColor
            );
        }
        

        private static void Find_Crop()
        {
            // An unchanged tile skips the lookup on repeated mouse events; Clear_Cursor_State
            // resets the stored tile so a fresh press always looks up.
            if (previous_cursor_pos == Game1.currentCursorTile)
                return;
            
            previous_cursor_pos = Game1.currentCursorTile;
            // Reset before the lookup so a tile with no terrain feature hides the label.
            crop_index = -1;
            TerrainFeature terrain_feature = null;
            if (!Game1.getLocationFromName(current_location).terrainFeatures.TryGetValue(previous_cursor_pos, out terrain_feature))
            {
                return;
            }

            if (terrain_feature is HoeDirt && (terrain_feature as HoeDirt).crop != null)
            {
                // HoeDirt and FruitTree both give an object index, which all_crops turns into a
                // name below.
                crop_index = (terrain_feature as HoeDirt).crop.indexOfHarvest;
            }
            else if (terrain_feature is FruitTree)
            {
                crop_index = (terrain_feature as FruitTree).indexOfFruit;
            }
            else if (terrain_feature is Tree)
            {
                crop_index = (terrain_feature as Tree).treeType;
                // Tree types 4 and 5 are folded onto the bushyTree and leafyTree constants so the
                // switch can name them.
                if (crop_index == 4)
                {
                    crop_index = Tree.bushyTree;
                }
                else if (crop_index == 5)
                {
                    crop_index = Tree.leafyTree;
                }
                switch (crop_index)
                {
                    case Tree.bushyTree:
                        crop_name = "Oak Tree";
                        break;
                    case Tree.leafyTree:
                        crop_name = "Maple Tree";
                        break;
                    case Tree.pineTree:
                        crop_name = "Pine Tree";
                        break;
                    case Tree.palmTree:
                        crop_name = "Palm Tree";
                        break;
                    case Tree.mushroomTree:
                        crop_name = "Big Mushroom Tree";
                        break;
                    default:
                        crop_index = -1;
                        break;
                }
                // Trees return here with their name already set and skip the object lookup,
                // because their index is a tree type rather than an object index.
                return;
            }
            else
            {
                return;
            }
            // A missing index, such as a harvest outside the three categories, hides the label.
            if (!all_crops.TryGetValue(crop_index, out crop_name))
            {
                crop_index = -1;
            }
        }

        private static void Clear_Cursor_State()
        {
            previous_button_state  = false;
            // Assigning the struct's members in place works because previous_cursor_pos is a
            // field, not a property.
            previous_cursor_pos.X  = -1;
            previous_cursor_pos.Y  = -1;
            crop_index             = -1;
        }

    }
}
