namespace RENNOTIA.Valtelix.Application.Extensions
{
    /// <summary>
    /// Helpers for string dictionaries such as query parameters.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets the value for a specified key in the dictionary. 
        /// If the key does not exist, it adds the key with the default value and returns it.
        /// </summary>
        /// <param name="queryParams">The dictionary to search or add into.</param>
        /// <param name="key">The key to lookup or add.</param>
        /// <param name="defaultValue">The default value to use if the key does not exist.</param>
        /// <returns>The value for the key, the existing value if key was found, or the default value if key was added.</returns>
        public static string GetOrAddDefault(this Dictionary<string, string> queryParams, string key, string defaultValue)
        {
            if (!queryParams.TryGetValue(key, out var currentVal))
            {
                // Key not present, add it with the default value
                currentVal = defaultValue;
                // The indexer is used so the entry is added, not replaced. TryGetValue has already
                // shown the key is absent.
                queryParams[key] = currentVal;
            }
            return currentVal;
        }
    }
}
