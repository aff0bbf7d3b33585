using Utils;

namespace RENNOTIA.Valtelix.Application.Utils
{
    /// <summary>
    /// Writes error lines to a text file per day (error-yyyy-MM-dd.log) in the program's error_log
    /// folder, beside the XML error logs; each line starts with the time it was written.
    /// </summary>
    public static class FileLogger
    {
        private static readonly object _fileLock = new();

        public static void LogError(string message)
        {
            var root = ContextManager.ContentRootPath.IsNotEmpty() ? ContextManager.ContentRootPath : AppContext.BaseDirectory;
            var folder = Path.Combine(root, "error_log");
            Directory.CreateDirectory(folder);
            var filePath = Path.Combine(folder, $"error-{DateTime.Now:yyyy-MM-dd}.log");

            // One writer at a time, so lines from parallel requests do not interleave.
            lock (_fileLock)
            {
                File.AppendAllText(filePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
            }
        }
    }
}
