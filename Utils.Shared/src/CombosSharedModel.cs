/*
 * Two item shapes for combo lists that match except that Code is text in one and a 64-bit number
 * in the other.
 */
namespace Utils
{
    public class ComboItemStringSharedModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public long __Rc { get; set; }
    }

    public class ComboItemSharedModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public long __Rc { get; set; }
    }
}
