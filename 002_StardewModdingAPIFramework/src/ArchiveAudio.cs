namespace StardewModdingAPI.Framework;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using Microsoft.Xna.Framework.Audio;
using NVorbis;

/// <summary>The Harmony patch which opens v2 OGG sound files through SMAPI's file abstraction instead of file paths.</summary>
internal static class ArchiveAudio
{
    /****
    ** Fields
    ****/
    /// <summary>The file-backed OGG reader constructor.</summary>
    private static readonly ConstructorInfo FileReader = typeof(VorbisReader).GetConstructor(new[] { typeof(string) });

    /// <summary>The helper which the transpiler calls instead of <see cref="FileReader"/>.</summary>
    private static readonly MethodInfo StreamReader = typeof(ArchiveAudio).GetMethod(nameof(ArchiveAudio.OpenReader), BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>Whether the transpiler has been applied.</summary>
    private static bool Applied;

    /****
    ** Methods
    ****/
    /// <summary>Apply the transpiler to <see cref="OggStreamSoundEffect"/> and <see cref="OggStream"/>.</summary>
    public static void Apply()
    {
        if (!FjordProfile.IsV2 || ArchiveAudio.Applied)
            return;

        Harmony harmony = new("DalroVel.ArchiveAudio");

        // Patch any method (including those of nested types) which references the file-backed constructor.
        foreach (Type type in new[] { typeof(OggStreamSoundEffect), typeof(OggStream) })
        {
            int applied = 0;

            foreach (MethodBase method in ArchiveAudio.GetMethods(type))
            {
                // Abstract and extern methods have no IL to scan or transpile.
                if (method.GetMethodBody() == null)
                    continue;

                bool usesFileReader = PatchProcessor
                    .GetOriginalInstructions(method)
                    .Any(instruction => instruction.opcode == OpCodes.Newobj && Equals(instruction.operand, ArchiveAudio.FileReader));

                if (usesFileReader)
                {
                    harmony.Patch(method, transpiler: new HarmonyMethod(typeof(ArchiveAudio), nameof(ArchiveAudio.UseArchiveReader)));
                    applied++;
                }
            }

            // Fail loudly if a type has no matching constructor call, rather than leave it
            // silently reading plain disk paths.
            if (applied == 0)
                throw new NotSupportedException($"No supported OGG read boundary found in {type.Name}.");
        }

        // Set only after both types are patched, so a later call won't patch the same methods a
        // second time.
        ArchiveAudio.Applied = true;
    }

    /// <summary>Get all methods declared by a type or its nested classes.</summary>
    /// <param name="type">The type to inspect.</param>
    private static IEnumerable<MethodBase> GetMethods(Type type)
    {
        return type
            .GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
            .Cast<MethodBase>()
            .Concat(type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
            .Concat(type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).SelectMany(ArchiveAudio.GetMethods));
    }

    /// <summary>Replace file-backed OGG opening with <see cref="ArchiveAudio.OpenReader"/>.</summary>
    /// <param name="instructions">The original IL instructions.</param>
    private static IEnumerable<CodeInstruction> UseArchiveReader(IEnumerable<CodeInstruction> instructions)
    {
        foreach (CodeInstruction instruction in instructions)
        {
            if (instruction.opcode == OpCodes.Newobj && Equals(instruction.operand, ArchiveAudio.FileReader))
            {
                // Swapping newobj for call keeps the evaluation stack unchanged, since OpenReader
                // takes the same single string argument and leaves one VorbisReader on the stack.
                instruction.opcode = OpCodes.Call;
                instruction.operand = ArchiveAudio.StreamReader;
            }

            yield return instruction;
        }
    }

    /// <summary>Open an OGG reader on a stream from SMAPI's file abstraction, disposing the stream if the reader can't be created.</summary>
    /// <param name="path">The path to open.</param>
    private static VorbisReader OpenReader(string path)
    {
        Stream stream = ModFiles.OpenRead(path);
        try
        {
            // NVorbis closes the stream when this reader is disposed, so the stream belongs to the
            // reader from here on.
            return new VorbisReader(stream, true);
        }
        catch
        {
            // The reader never took the stream if construction failed, so it is released here
            // before rethrowing.
            stream.Dispose();
            throw;
        }
    }
}
