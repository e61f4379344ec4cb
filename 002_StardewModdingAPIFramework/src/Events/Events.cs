using Microsoft.Xna.Framework.Input;
using StardewValley;

namespace StardewModdingAPI.Events
{
    /// <summary>Events raised when the player's location changes.</summary>
    public static class LocationEvents
    {
        /// <summary>Raised after the player warps to a new location.</summary>
        public static event EventHandler<EventArgsCurrentLocationChanged>? CurrentLocationChanged;

        /// <summary>Raise <see cref="CurrentLocationChanged"/>.</summary>
        internal static void InvokeCurrentLocationChanged(GameLocation? newLocation)
        {
            CurrentLocationChanged?.Invoke(null, new EventArgsCurrentLocationChanged(newLocation));
        }
    }

    /// <summary>Events raised when the player uses a controller or mouse.</summary>
    public static class ControlEvents
    {
        /// <summary>Raised when the mouse state changes.</summary>
        public static event EventHandler<EventArgsMouseStateChanged>? MouseChanged;

        /// <summary>Raised when a controller button is pressed.</summary>
        public static event EventHandler<EventArgsControllerButtonPressed>? ControllerButtonPressed;

        /// <summary>Raised when a controller button is released.</summary>
        public static event EventHandler<EventArgsControllerButtonReleased>? ControllerButtonReleased;

        /// <summary>Raise <see cref="MouseChanged"/>.</summary>
        internal static void InvokeMouseChanged(MouseState newState)
        {
            MouseChanged?.Invoke(null, new EventArgsMouseStateChanged(newState));
        }

        /// <summary>Raise <see cref="ControllerButtonPressed"/>.</summary>
        internal static void InvokeButtonPressed(Buttons button)
        {
            ControllerButtonPressed?.Invoke(null, new EventArgsControllerButtonPressed(button));
        }

        /// <summary>Raise <see cref="ControllerButtonReleased"/>.</summary>
        internal static void InvokeButtonReleased(Buttons button)
        {
            ControllerButtonReleased?.Invoke(null, new EventArgsControllerButtonReleased(button));
        }
    }

    /// <summary>Events raised while the game draws.</summary>
    public static class GraphicsEvents
    {
        /// <summary>Raised after the game draws the HUD.</summary>
        public static event EventHandler? OnPostRenderHudEvent;

        /// <summary>Raise <see cref="OnPostRenderHudEvent"/>.</summary>
        internal static void InvokeOnPostRenderHudEvent()
        {
            OnPostRenderHudEvent?.Invoke(null, EventArgs.Empty);
        }
    }

    /// <summary>Event arguments for <see cref="LocationEvents.CurrentLocationChanged"/>.</summary>
    public class EventArgsCurrentLocationChanged : EventArgs
    {
        /// <summary>The player's new location.</summary>
        public GameLocation? NewLocation { get; }

        /// <summary>Construct an instance.</summary>
        public EventArgsCurrentLocationChanged(GameLocation? newLocation)
        {
            this.NewLocation = newLocation;
        }
    }

    /// <summary>Event arguments for <see cref="ControlEvents.MouseChanged"/>.</summary>
    public class EventArgsMouseStateChanged : EventArgs
    {
        /// <summary>The current mouse state.</summary>
        public MouseState NewState { get; }

        /// <summary>Construct an instance.</summary>
        public EventArgsMouseStateChanged(MouseState newState)
        {
            this.NewState = newState;
        }
    }

    /// <summary>Event arguments for <see cref="ControlEvents.ControllerButtonPressed"/>.</summary>
    public class EventArgsControllerButtonPressed : EventArgs
    {
        /// <summary>The controller button that was pressed.</summary>
        public Buttons ButtonPressed { get; }

        /// <summary>Construct an instance.</summary>
        public EventArgsControllerButtonPressed(Buttons button)
        {
            this.ButtonPressed = button;
        }
    }

    /// <summary>Event arguments for <see cref="ControlEvents.ControllerButtonReleased"/>.</summary>
    public class EventArgsControllerButtonReleased : EventArgs
    {
        /// <summary>The controller button that was released.</summary>
        public Buttons ButtonReleased { get; }

        /// <summary>Construct an instance.</summary>
        public EventArgsControllerButtonReleased(Buttons button)
        {
            this.ButtonReleased = button;
        }
    }
}
