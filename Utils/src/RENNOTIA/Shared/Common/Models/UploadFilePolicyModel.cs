/*
 * Limits for uploads: allowed extensions start empty, size defaults to 8 × 1024 × 1024 bytes, and
 * count defaults to 5 files.
 */
namespace RENNOTIA.Shared.Common.Models
{
    public class UploadFilePolicyModel
    {
        /// <summary>
        /// پسوندهای مجاز
        /// </summary>
        public string[] AllowFileExtension { get; set; } = [];

        /// <summary>
        /// حداکثر حجم فایل های مجاز
        /// </summary>
        public long AllowFileSize { get; set; } = 8388608; //8MB

        /// <summary>
        /// حداکثر تعداد فایل
        /// </summary>
        public long AllowFileCount { get; set; } = 5;
    }
}
