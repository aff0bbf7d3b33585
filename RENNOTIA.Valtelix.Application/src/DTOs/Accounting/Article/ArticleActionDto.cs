/*
 * Holds an article's debit and credit amounts, both in base terms and in foreign currency.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;

public sealed class ArticleActionDto
{
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }
    public decimal CurrencyDebit { get; set; }
    public decimal CurrencyCredit { get; set; }
}
