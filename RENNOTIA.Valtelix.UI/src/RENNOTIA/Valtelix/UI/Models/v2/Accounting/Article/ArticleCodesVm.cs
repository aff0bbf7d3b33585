/*
 * Wraps a nullable list of article codes; nothing here removes duplicates or rejects an empty
 * list.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public sealed class ArticleCodesVm
{
    public IEnumerable<long>? Codes { get; set; }
}
