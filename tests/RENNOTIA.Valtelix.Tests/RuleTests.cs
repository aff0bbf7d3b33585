/*
 * Unit tests for pure rules that need no database: invoice line and price arithmetic, campaign
 * discounts, translation lookup, two validators, and the Tools helpers that build SQL conditions
 * and fill message placeholders. Each test builds its service directly and checks exact figures or
 * strings, so any change in rounding, capping or quoting shows up here first.
 */
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Domain.ValueObjects.DiscountEngin;
using RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.DiscountEngin;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Calculators;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using Utils;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The rules the jobs rest on: invoice line and price arithmetic, translation lookup and validators.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Builds a Translate over an accessor whose HttpContext may be null; a null context gives a
    /// lookup with no cookie and no user token.
    /// </summary>
    private static Translate NewTranslate(HttpContext? context = null) =>
        new(new HttpContextAccessor { HttpContext = context });

    [Fact]
    public void Invoice_line_strips_embedded_tax_then_discounts_and_floors_tax_and_toll_on_the_net()
    {
        // The expected figures trace as follows: 119,000 carries 10% tax and 9% toll, so one unit
        // is 100,000 and two are 200,000. A 10% discount leaves 180,000. Tax is 18,000 and toll is
        // 16,200 on that net, for a total of 214,200.
        var line = new InvoiceLineCalculationService(null).CalculateLine(119_000, 0, 2, 10, true, 10, 9, true);

        Assert.Equal(200_000, line.BaseAmount);
        Assert.Equal(20_000, line.DiscountAmount);
        Assert.Equal(180_000, line.NetAmount);
        Assert.Equal(18_000, line.TaxAmount);
        Assert.Equal(16_200, line.TollAmount);
        Assert.Equal(214_200, line.TotalAmount);
    }

    [Fact]
    public void Invoice_line_caps_the_discount_at_the_base_and_refuses_no_quantity()
    {
        var service = new InvoiceLineCalculationService(null);

        // A fixed discount of 5,000 on a base of 1,000 is expected to stop at the base, so net and
        // total are zero rather than negative.
        var line = service.CalculateLine(1_000, 0, 1, 5_000, false, 10, 0, false);
        Assert.Equal(0, line.NetAmount);
        Assert.Equal(0, line.TotalAmount);

        // A quantity of zero throws ArgumentException instead of returning an empty line.
        Assert.Throws<ArgumentException>(() => service.CalculateLine(1_000, 0, 0, 0, false, 0, 0, false));
    }

    [Fact]
    public void Price_rules_clamp_the_unit_price_work_percents_back_and_round_by_base()
    {
        var prices = new PriceCalculatorService(null);

        // A unit price above the limit passed in is expected to yield zero, not a clamped or
        // negative value.
        Assert.Equal(0, prices.CalculateFi(1_000, 0, 2_000, false, 0, 0, false, 1));
        // 30 of tax on a base of 300 works back to a rate of 10.
        Assert.Equal(10, prices.RetrieveTaxPercent(300, 0, 3, 0, 30));
        // A zero base gives a rate of zero rather than a division by zero.
        Assert.Equal(0, prices.RetrieveTaxPercent(0, 3, 30));
        // The key joins the prefix with the given codes in ascending order, so [3, 1] becomes
        // "P_1_3".
        Assert.Equal("P_1_3", prices.CalPriceInfo(300, 0, 3, 0, 0, 0, "P", [3, 1]).ProductKey);

        // 12,300 on a base of 500 comes down to 12,000, and the 300 removed is returned as the
        // second value.
        Assert.Equal((12_000m, 300m), prices.SmartRound(12_300, 500));
        Assert.Equal((12_200m, 0m), prices.SmartRound(12_700, 500));
        // A base of zero leaves the amount as it is, with nothing removed.
        Assert.Equal((12_345m, 0m), prices.SmartRound(12_345, 0));
    }

    [Fact]
    public async Task Campaign_discounts_apply_where_conditions_pass_and_keep_the_best_per_product()
    {
        // The evaluator reads condition fields from the DiscountContext dictionary through the
        // default interpreter, so the context below must carry "TotalAmount".
        var calculator = new DiscountEnginCalculator(new DiscountEngineConditionEvaluator(new DefaultDiscountFieldInterpreter(), null));
        var today = DateTime.Today;
        CampaignDto Campaign(decimal minTotal, params CampaignDiscountDto[] discounts) => new()
        {
            Conditions = [new UserTaskConditionNewDto { FieldName = "TotalAmount", FieldType = UserTaskFieldType.Numeric, Operator = ConditionOperator.GreaterThan, OperandValue1 = minTotal.ToString() }],
            Discounts = discounts
        };
        CampaignDiscountDto Discount(bool isPercent, decimal amount, decimal maxAmount, params long[] products) => new()
        {
            IsPercent = isPercent, Amount = amount, MaxAmount = maxAmount, StartDate = today.AddDays(-1), EndDate = today,
            Targets = products.Select(p => new CampaignTargetDto { Code = p }).ToList()
        };

        // Only the first campaign passes, since a TotalAmount of 5,000 is above 1,000 and not
        // above 10,000. Its 15% on 200,000 is 30,000, capped by MaxAmount at 25,000. Its
        // untargeted 800 reaches product 2 but is expected to stop at that product's price of 500.
        // The 90% discount never applies.
        var result = await calculator.CalculateDiscountForProducts(
            [Campaign(1_000, Discount(true, 15, 25_000, 1), Discount(false, 800, 0)), Campaign(10_000, Discount(true, 90, 0))],
            new DiscountContext(new Dictionary<string, object> { ["TotalAmount"] = 5_000m }) { CustomerPurchaseAmount = 5_000 },
            new TargetsDto { OrderDate = today, TargetsPrice = [new() { ProductCode = 1, Price = 200_000 }, new() { ProductCode = 2, Price = 500 }] });

        // One result per product, each keeping the larger discount, so product 1 keeps 25,000 over
        // 800.
        Assert.Equal([(1L, 25_000L), (2L, 500L)], result.OrderBy(r => r.ProductCode).Select(r => (r.ProductCode, r.DiscountAmount)));
    }

    [Fact]
    public void Translation_follows_the_user_token_then_the_cookie_and_records_unknown_labels()
    {
        // The dictionary is loaded once through one instance, and the Translate instances built
        // afterwards read the same entries. The language "EN" is matched by a cookie value of
        // "en".
        NewTranslate().InitDictionary([
            new DictionaryDto { Lang = "EN", Name = "آزمون ترجمه", Value = "Translation test" },
            new DictionaryDto { Lang = "ar", Name = "آزمون ترجمه", Value = "اختبار" }
        ]);

        var cookie = new DefaultHttpContext();
        // The lang cookie holds the language code encoded with ToEncodingBase64String, not the
        // plain code.
        cookie.Request.Headers.Cookie = "lang=" + "en".ToEncodingBase64String();
        Assert.Equal("Translation test", NewTranslate(cookie).GetValue("آزمون ترجمه"));

        var token = new DefaultHttpContext();
        token.Request.Headers.Cookie = "lang=" + "en".ToEncodingBase64String();
        // When both are present, the language in the X-User-Token JSON header wins over the
        // cookie.
        token.Request.Headers["X-User-Token"] = "{\"Language\":\"ar\"}";
        Assert.Equal("اختبار", NewTranslate(token).GetValue("آزمون ترجمه"));

        var translate = NewTranslate();
        // With no request there is no language, so a known label comes back unchanged.
        Assert.Equal("آزمون ترجمه", translate.GetValue("آزمون ترجمه"));
        Assert.Equal("برچسب ناشناخته آزمون", translate.GetValue("برچسب ناشناخته آزمون"));
        // An unknown label is recorded in GetNoTokenList under a key that starts with "|".
        Assert.Contains("|برچسب ناشناخته آزمون", translate.GetNoTokenList().Keys);
        // An empty label returns string.Empty rather than being recorded or looked up.
        Assert.Equal(string.Empty, translate.GetValue(""));
    }

    [Fact]
    public void Loan_installments_and_commission_must_make_up_the_loan()
    {
        var validator = new LoanValidator(NewTranslate());
        LoanCommandDto Loan(long commission, params long[] installments) => new()
        {
            LoanAmount = 10_000_000,
            CommissionAmount = commission,
            Installments = installments.Select(a => new LoanInstallmentCommandDto { Amount = a }).ToList()
        };

        // The commission and the installments must add up to the loan: 400,000 + 4,800,000 +
        // 4,800,000 = 10,000,000. Without the commission they reach only 9,600,000, so the second
        // loan fails.
        Assert.True(validator.Validate(Loan(400_000, 4_800_000, 4_800_000)).IsValid);
        Assert.False(validator.Validate(Loan(0, 4_800_000, 4_800_000)).IsValid);
    }

    [Theory]
    [InlineData(140201, 140212, 0)]
    [InlineData(140213, 140212, 1)]
    [InlineData(14021, 140213, 2)]
    [InlineData(130001, 140212, 1)]
    public void Tax_rate_year_months_are_six_digits_with_a_month_up_to_twelve(int start, int end, int failures)
    {
        // Failures are counted, not just flagged. Month 13 gives one error. A five-digit start
        // together with a month-13 end gives two. 130001 is expected to give one, so the rule
        // checks more than the digit count and the month.
        var result = new TaxRateValidator(NewTranslate()).Validate(new TaxRateParamDto
        {
            StartYearMonth = start,
            EndYearMonth = end,
            Summary = ""
        });

        Assert.Equal(failures, result.Errors.Count);
    }

    [Fact]
    public void User_task_conditions_become_a_where_clause_with_literals_kept_inside_quotes()
    {
        // With no conditions the clause is the always-true "WHERE 1 = 1 ", which leaves room to
        // append " AND ..." parts.
        Assert.Equal("WHERE 1 = 1 ", Tools.ConvertConditionToSql(null));

        // The numeric operand "1,500" loses its separator, and a non-numeric second operand
        // becomes NULL. A "]" in a field name is doubled inside the brackets, and a quote in a
        // string literal is doubled inside N'...'.
        var sql = Tools.ConvertConditionToSql([
            new UserTaskConditionNewDto { FieldName = "Mablagh", FieldType = UserTaskFieldType.Numeric, Operator = ConditionOperator.Between, OperandValue1 = "1,500", OperandValue2 = "x" },
            new UserTaskConditionNewDto { FieldName = "Name]x", FieldType = UserTaskFieldType.String, Operator = ConditionOperator.Like, OperandValue1 = "O'Neil" }
        ]);

        Assert.Equal("WHERE 1 = 1  AND CAST([Mablagh] as decimal(25,4)) between 1500 AND NULL AND CAST([Name]]x] as nvarchar(max)) like N'%O''Neil%'", sql);
        // A date left empty compares with NULL.
        Assert.Equal("WHERE 1 = 1  AND CAST([Tarikh] as date) = NULL", Tools.ConvertConditionToSql([
            new UserTaskConditionNewDto { FieldName = "Tarikh", FieldType = UserTaskFieldType.Date, Operator = ConditionOperator.Equal, OperandValue1 = "" }
        ]));
    }

    [Fact]
    public void Message_placeholders_take_the_model_values_and_unknown_ones_are_blanked()
    {
        // @@Name-style placeholders take the model's property values, and an unknown one such as
        // @@Missing is replaced with nothing.
        Assert.Equal("Dear Ali, your code is 12. ", Tools.ReplaceMessage("Dear @@Name, your code is @@Code. @@Missing", new { Name = "Ali", Code = 12 }));
        // A dictionary works as the model too. "a@@b" is left as is, so a marker joined to the
        // text before it is not treated as a placeholder.
        Assert.Equal("a@@b Ali", Tools.ReplaceMessage("a@@b @@Name", new Dictionary<string, object> { ["Name"] = "Ali" }));
    }
}
