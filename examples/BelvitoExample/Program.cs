// Example for 004: draws two texts through the native library, then builds the hook, which loads
// the library and resolves DrawHook, and runs the warm-up with no player.
using System;
using belvito;

var jk = new jiekou();
Console.WriteLine($"Reply: {jk.diaoyong("Hello, valley")}");
Console.WriteLine($"Reply: {jk.diaoyong("Good night")}");
var hook = new jiequ();
for (int i = 0; i < 310; i++)
    hook.update();
Console.WriteLine("Warm-up done with no player: nothing handed to DrawHook.");
