using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace StardewModdingAPI.Toolkit.Serialization
{
    /// <summary>Encapsulates reading and writing JSON files.</summary>
    public class JsonHelper
    {
        /*********
        ** Public methods
        *********/
        /// <summary>Read a JSON file, if it exists.</summary>
        /// <typeparam name="T">The model type.</typeparam>
        /// <param name="fullPath">The absolute file path.</param>
        /// <param name="result">The parsed content model, if the file exists and isn't empty.</param>
        /// <returns>Returns whether the file was read and parsed to a value.</returns>
        public bool ReadJsonFileIfExists<T>(string fullPath, [NotNullWhen(true)] out T? result)
        {
            result = File.Exists(fullPath)
                ? this.Deserialize<T>(File.ReadAllText(fullPath))
                : default;
            return result != null;
        }

        /// <summary>Save a data model to a JSON file, creating its folder if needed.</summary>
        /// <typeparam name="TModel">The model type.</typeparam>
        /// <param name="fullPath">The absolute file path.</param>
        /// <param name="model">The model to save.</param>
        public void WriteJsonFile<TModel>(string fullPath, TModel model)
            where TModel : class
        {
            string? dir = Path.GetDirectoryName(fullPath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(fullPath, this.Serialize(model));
        }

        /// <summary>Deserialize JSON text.</summary>
        /// <typeparam name="TModel">The model type.</typeparam>
        /// <param name="json">The JSON text.</param>
        public TModel? Deserialize<TModel>(string json)
        {
            return JsonConvert.DeserializeObject<TModel>(json);
        }

        /// <summary>Serialize a model to JSON text.</summary>
        /// <typeparam name="TModel">The model type.</typeparam>
        /// <param name="model">The model to serialize.</param>
        /// <param name="formatting">The formatting to apply.</param>
        public string Serialize<TModel>(TModel model, Formatting formatting = Formatting.Indented)
        {
            return JsonConvert.SerializeObject(model, formatting);
        }
    }
}
