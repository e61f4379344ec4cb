/*
 * Loads the native library once, when the object is built, and resolves its DrawHook export.
 * Repeated calls to update count a warm-up. On exactly the 300th call, if a player exists and the
 * export was found, update wraps the game's sprite batch in a GC handle. It follows pointers from
 * that handle and passes the resulting address to DrawHook once.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Graphics;
using StardewValley;

namespace belvito
{
    public class jiequ
    {
        public Game1 pgame1;
        /// <summary>
        /// This is set only when both the library and its export resolve.
        /// </summary>
        private bool hookFound = false;
        private bool handedOver = false;
        
        [DllImport("kernel32")]
        private extern static IntPtr LoadLibrary(string path);
        [DllImport("kernel32")]
        private extern static IntPtr GetProcAddress(IntPtr lib, string funcName);
        
        delegate int Drawhook(IntPtr de);
        Drawhook drawhook = null;
        
        /// <summary>
        /// The counter stops at 310, so it reaches 300 on only one call. If the player is null on
        /// that call, the handoff never happens.
        /// </summary>
        int updateCount = 0;
        string reply = new string(' ', 512);
        
        public jiequ()
        {
            IntPtr dllpoint = LoadLibrary("FQ1.dll");
            if (dllpoint == IntPtr.Zero)
            {
                return;
            }
            IntPtr drawhookpoint = GetProcAddress(dllpoint, "DrawHook");
            if (drawhookpoint == IntPtr.Zero)
            {
                return;
            }
            drawhook = Marshal.GetDelegateForFunctionPointer(drawhookpoint, typeof(Drawhook)) as Drawhook;
            hookFound = true;
        }
        
        public void update()
        {
            if (updateCount < 310)
            {
                updateCount++;
            }
            if (updateCount < 300)
            {
                return;
            }
            if (Game1.player == null)
            {
                return;
            }
            if (!hookFound)
            {
                return;
            }
            if (updateCount == 300)
            {
                GCHandle gc = GCHandle.Alloc(Game1.spriteBatch);
                IntPtr address = GCHandle.ToIntPtr(gc);
                address = ReadSpriteBatchAddress(address);
                drawhook(address);
                handedOver = true;
            }
        }
        
        public void sets(SpriteBatch sb)
        {
        }
        unsafe private IntPtr ReadSpriteBatchAddress(IntPtr ptr)
        {
            // The code reads a 32-bit value at the handle, adds 0x14 to it and reads the value
            // there. It then adds 0xb8 and reads once more.
            int address = *(int*)ptr;
            address += 0x14;
            address = *(int*)address;
            address += 0xb8;
            address = *(int*)address;
            return (IntPtr)address;
        }
    }
}
