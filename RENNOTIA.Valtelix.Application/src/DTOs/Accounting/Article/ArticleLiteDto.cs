/*
 * Carries a minimal article row: its code, document date, and debit and credit amounts.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;

public sealed class ArticleLiteDto
{
    public long Code { get; set; }
    public DateTime DocumentDate { get; set; }
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }
}
