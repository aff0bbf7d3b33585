namespace RENNOTIA.Valtelix.Application.Models
{
    /// <summary>
    /// Outcome of a service call, with messages, errors and a return code.
    /// </summary>
    public class ServiceResultModel
    {
        public string[] FinalMessages { get; set; }
        /// <summary>
        /// Can be null when no errors were set.
        /// </summary>
        public ErrorModel[] Errors { get; set; }
        /// <summary>
        /// true= اگر فراخوانی مانند ردیف بعدی بودن خروج بدون مشکل اجرا می شود
        /// </summary>
        public bool ReturnValue { get; set; }
        public string ReturnCode { get; set; }
        public string ReturnParams { get; set; }
    }

    public class ErrorModel
    {
        public string Description { get; set; }
        public long ErrorCode { get; set; }
        public string MessageText { get; set; }
    }
}
