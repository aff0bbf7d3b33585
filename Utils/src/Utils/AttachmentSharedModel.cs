namespace Utils
{
    /// <summary>
    /// پیوست ذخیره شده برای نمایش در کنترل attachment
    /// </summary>
    public class AttachmentSharedModel
    {
        public long Code { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// حجم فایل به بایت
        /// </summary>
        public long FileSize { get; set; }
    }
}
