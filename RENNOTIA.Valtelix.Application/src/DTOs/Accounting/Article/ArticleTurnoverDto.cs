/*
 * Adds a balance, a currency balance and a text balance state to each ArticleDto row.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;

public class ArticleTurnoverDto: ArticleDto
{
        public decimal Balance { get; set; }

        public decimal CurrencyBalance { get; set; }

        public string BalanceState { get; set; }
}
