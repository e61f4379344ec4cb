// Stand-in for the game's OggStreamSoundEffect class: a sound effect read from an .ogg file.
using NVorbis;

namespace Microsoft.Xna.Framework.Audio
{
    public class OggStreamSoundEffect
    {
        public readonly int SampleRate;
        public readonly int Channels;
        public readonly TimeSpan Duration;

        public OggStreamSoundEffect(string path)
        {
            using VorbisReader reader = new VorbisReader(path);
            SampleRate = reader.SampleRate;
            Channels = reader.Channels;
            Duration = reader.TotalTime;
        }
    }
}
