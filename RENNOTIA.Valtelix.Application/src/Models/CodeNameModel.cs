/*
 * Pairs a numeric Code with a Name; CodeNameRcModel adds an __Rc integer.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class CodeNameModel
{
    public long Code { get; set; }
    public string Name { get; set; }
}

public class CodeNameRcModel: CodeNameModel
{
    public int __Rc { get; set; }
}
