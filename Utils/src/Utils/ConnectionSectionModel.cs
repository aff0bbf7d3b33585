namespace Utils
{
    /// <summary>
    /// یک سرور پایگاه داده از بخش ConnectionSections تنظیمات
    /// </summary>
    public class ConnectionSectionModel
    {
        /// <summary>
        /// جایگاه این سرور در فهرست ConnectionSections
        /// </summary>
        public int ServerIndex { get; set; }

        public string Server { get; set; }

        public string User { get; set; }

        /// <summary>
        /// کلمه عبور به شکل پنهان شده (با DecodeStringDotNet خوانده می شود)
        /// </summary>
        public string Password { get; set; }

        public string Database { get; set; }
    }
}
