/*
 * Extends a ResultSet of ArticleDto rows with three decimal totals: SumDebit, SumCredit and
 * SumRemained.
 */
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
public class ArticleSettledResultSet : ResultSet<ArticleDto>
{
    public decimal SumDebit { get; set; }
    public decimal SumCredit { get; set; }
    public decimal SumRemained { get; set; }
}
