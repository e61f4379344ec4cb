/*
 * Loads the native library once, when the object is built, and resolves its DrawHook export.
 * Repeated calls to update count a warm-up. On exactly the 300th call, if a player exists and the
 * export was found, update wraps the game's sprite batch in a GC handle. It follows pointers from
 * that handle and passes the resulting address to DrawHook once.
 */
using belvito;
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
        private bool cunzai = false;
        private bool csh = false;
        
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
        int jici = 0;
        string zhongzhuan = new string(' ', 512);
        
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
            cunzai = true;
        }
        
        public void update()
        {
            if (jici < 310)
            {
                jici++;
            }
            if (jici < 300)
            {
                return;
            }
            if (Game1.player == null)
            {
                return;
            }
            if (!cunzai)
            {
                return;
            }
            if (jici == 300)
            {
                GCHandle gc = GCHandle.Alloc(Game1.spriteBatch);
                IntPtr aa = GCHandle.ToIntPtr(gc);
                aa = qusb(aa);
                drawhook(aa);
                csh = true;
            }
        }
        
        public void sets(SpriteBatch sb)
        {
        }
        unsafe private IntPtr qusb(IntPtr ptr)
        {
            // The code reads a 32-bit value at the handle, adds 0x14 to it and reads the value
            // there. It then adds 0xb8 and reads once more.
            int aa = *(int*)(IntPtr)ptr;
            aa += 0x14;
            aa = *(int*)(IntPtr)aa;
            aa += 0xb8;
            aa = *(int*)(IntPtr)aa;
            return (IntPtr)aa;
        }
    }
}
