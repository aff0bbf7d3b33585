/*
 * Holds a shared static prefix string whose value is chosen by Init.
 */
namespace RENNOTIA.Shared.Common.Constants
{
    public static class WebSessionDBO
    {
        public static string dbo { get; private set; } = "";

        /// <summary>
        /// Passing true leaves the prefix empty; passing false sets the fixed bracketed qualifier
        /// ending in a dot.
        /// </summary>
        public static void Init(bool enabled) => dbo = enabled ? "" : "[ValtelixPlusExtDbApp].";
    }
}
