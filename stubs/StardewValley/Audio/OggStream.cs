// Stand-in for the game's OggStream class: music decoded from an .ogg file.
using NVorbis;

namespace Microsoft.Xna.Framework.Audio
{
    public class OggStream
    {
        public readonly string Path;

        public OggStream(string path)
        {
            Path = path;
        }

        /// <summary>Decodes the whole file into interleaved samples.</summary>
        public float[] ReadAll()
        {
            using VorbisReader reader = new VorbisReader(Path);
            float[] samples = new float[reader.TotalSamples * reader.Channels];
            int read = reader.ReadSamples(samples, 0, samples.Length);
            Array.Resize(ref samples, read);
            return samples;
        }
    }
}
