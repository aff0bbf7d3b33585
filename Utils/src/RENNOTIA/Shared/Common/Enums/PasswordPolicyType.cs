namespace RENNOTIA.Shared.Common.Enums
{
    /// <summary>
    /// قاعده کلمه عبور
    /// </summary>
    public enum PasswordPolicyType
    {
        /// <summary>
        /// فقط کمترین و بیشترین طول
        /// </summary>
        None = 0,

        /// <summary>
        /// دست کم یک رقم و یک حرف انگلیسی
        /// </summary>
        DigitAndLetter = 1,

        /// <summary>
        /// دست کم یک رقم، یک حرف بزرگ، یک حرف کوچک و یک نویسه خاص
        /// </summary>
        FixDigits = 2
    }
}
