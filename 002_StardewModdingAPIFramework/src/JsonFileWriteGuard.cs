/*
 * Writes a settings model to JSON only when its content differs in meaning from what is already on
 * disk. Both sides are parsed into tokens and compared with AreEquivalent. A file that cannot be
 * parsed is rewritten.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StardewModdingAPI.Framework;

internal static class JsonFileWriteGuard
{
    /// <summary>
    /// Returns true when the file was written and false when the existing content already matched.
    /// Only JsonReaderException is absorbed, so other read errors propagate.
    /// </summary>
    public static bool WriteIfChanged<TModel>(StardewModdingAPI.Toolkit.Serialization.JsonHelper jsonHelper, string path, TModel model) where TModel : class
    {
        if (File.Exists(path))
        {
            try
            {
                var current = JToken.Parse(File.ReadAllText(path));
                var next = JToken.Parse(jsonHelper.Serialize(model, Formatting.Indented));
                if (AreEquivalent(current, next))
                    return false;
            }
            catch (JsonReaderException)
            {
                // Preserve SMAPI's existing recovery behavior for malformed user files.
            }
        }

        jsonHelper.WriteJsonFile(path, model);
        return true;
    }

    /// <summary>
    /// Compares tokens recursively. Object property order is ignored, array order is not, and
    /// numbers are compared by value.
    /// </summary>
    internal static bool AreEquivalent(JToken left, JToken right)
    {
        // Integer and float tokens are compared as decimals, so 1 and 1.0 match. A number outside
        // decimal range fails to parse, so the tokens count as different and the file is written.
        if (left.Type is JTokenType.Float or JTokenType.Integer && right.Type is JTokenType.Float or JTokenType.Integer)
            return decimal.TryParse(left.ToString(Formatting.None), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal leftNumber)
                && decimal.TryParse(right.ToString(Formatting.None), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal rightNumber)
                && leftNumber == rightNumber;
        if (left.Type != right.Type)
            return false;
        if (left is JObject leftObject && right is JObject rightObject)
        {
            var leftProperties = leftObject.Properties().ToArray();
            var rightProperties = rightObject.Properties().ToArray();
            if (leftProperties.Length != rightProperties.Length)
                return false;
            foreach (var property in leftProperties)
            {
                // Names are matched ordinally, so "Key" and "key" are different properties.
                JToken? counterpart = rightObject.GetValue(property.Name, StringComparison.Ordinal);
                if (counterpart is null || !AreEquivalent(property.Value, counterpart))
                    return false;
            }
            return true;
        }
        if (left is JArray leftArray && right is JArray rightArray)
        {
            if (leftArray.Count != rightArray.Count)
                return false;
            for (int i = 0; i < leftArray.Count; i++)
            {
                if (!AreEquivalent(leftArray[i], rightArray[i]))
                    return false;
            }
            return true;
        }
        // Strings, booleans, nulls and other leaf tokens fall through to Json.NET's own equality.
        return JToken.DeepEquals(left, right);
    }
}
