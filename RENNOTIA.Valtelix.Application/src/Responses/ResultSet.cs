/*
 * Wraps a result collection with a separate RecordCount, as a sequence or an array.
 */
namespace RENNOTIA.Valtelix.Application.Responses
{
    public class ResultSet<T>
    {
        public int RecordCount { get; set; }
        public IEnumerable<T> Result { get; set; }
    }

    public class ResultSetArray<T>
    {
        public int RecordCount { get; set; }
        public T[] Result { get; set; }
    }
}
