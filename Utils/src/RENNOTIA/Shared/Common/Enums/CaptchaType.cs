namespace RENNOTIA.Shared.Common.Enums
{
    /// <summary>
    /// نویسه های تصویر امنیتی
    /// </summary>
    public enum CaptchaType
    {
        /// <summary>
        /// رقم، حرف بزرگ و حرف کوچک انگلیسی
        /// </summary>
        Mixed = 0,

        /// <summary>
        /// رقم و حرف کوچک انگلیسی
        /// </summary>
        FixDigits = 1,

        /// <summary>
        /// فقط رقم
        /// </summary>
        OnlyDigits = 2
    }
}
