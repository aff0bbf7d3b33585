/*
 * Holds a compile-time string constant for other code to reference.
 */
namespace RENNOTIA.Shared.Common.Utils
{
    public class ConstantManager
    {
        #region Ext Database - DB Apps
        /// <summary>
        /// As a const, callers embed this value when they compile.
        /// </summary>
        public const string TalrozaExtDbApp = "TalrozaExtDbErp";
        #endregion

    }
}
