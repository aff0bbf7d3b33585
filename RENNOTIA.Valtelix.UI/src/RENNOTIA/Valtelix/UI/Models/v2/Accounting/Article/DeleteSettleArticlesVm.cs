/*
 * Names one source article, by code and debit or credit type, together with the settled article
 * codes linked to it.
 */
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public sealed class DeleteSettleArticlesVm
{
    public IEnumerable<long>? SettledArticleCodes { get; set; }

    public long SourceArticleCode { get; set; }

    public DebitCreditType SourceArticleType { get; set; }
}
