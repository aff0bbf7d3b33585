/*
 * Wraps a result of type T with a message, a description and an Error flag. Success, Failure and
 * Fail build instances: Failure leaves Data at its default, while Fail keeps the data and still
 * marks an error. The implicit conversion and ToSuccessResult both wrap a bare value through
 * Success with its fixed default message. None of them sets CorrelationId.
 */
namespace RENNOTIA.Valtelix.Application.Responses
{
    public class BaseCommandResponse<T>
    {
        public T Data { get; set; }
        public string Message { get; set; }
        public string Description { get; set; }
        public bool Error { get; set; }
        public string CorrelationId { get; set; }

        public static BaseCommandResponse<T> Success(T data, string message = "عملیات با موفقیت انجام شد", string description = "") =>
            new()
            {
                Data = data,
                Message = message,
                Description = description,
                Error = false
            };

        // متد Failure چون data واقعاً وجود ندارد
        public static BaseCommandResponse<T> Failure(string message, string description = "") =>
            new()
            {
                Data = default,
                Message = message,
                Description = description,
                Error = true
            };

        /// <summary>
        /// Builds an error response that still carries data; the message defaults to empty.
        /// </summary>
        public static BaseCommandResponse<T> Fail(T data, string message = "", string description = "") =>
            new()
            {
                Data = data,
                Message = message,
                Description = description,
                Error = true
            };

        // امکان برگرداندن T به عنوان موفقیت با پیام پیش‌فرض
        public static implicit operator BaseCommandResponse<T>(T data) =>
            Success(data);
    }

    // extension سبک‌وزن برای سینتکس T.ToSuccessResult()
    public static class ResultExtensions
    {
        public static BaseCommandResponse<T> ToSuccessResult<T>(this T value) =>
            BaseCommandResponse<T>.Success(value);
    }
}
