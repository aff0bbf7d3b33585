/*
 * Validates a ModifyClubGroupListCommand as a whole. The list must be non-empty. Each group needs
 * a name, a minimum purchase amount and quantity no larger than their maximums, and positive
 * quantities. Names must be unique once trimmed and lowercased, and the purchase-amount ranges of
 * different groups must not overlap.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Validators
{
    public class ModifyClubGroupValidator : AbstractValidator<ModifyClubGroupListCommand>
    {
        public ModifyClubGroupValidator()
        {
            RuleFor(x => x.GroupData)
                .NotEmpty()
                .WithMessage("حداقل یک گروه باید وارد شود.");

            RuleForEach(x => x.GroupData)
                .ChildRules(group =>
                {
                    group.RuleFor(g => g.GroupName)
                        .NotEmpty()
                        .WithMessage("نام گروه نمی‌تواند خالی باشد.");

                    group.RuleFor(g => g.MinPurchase)
                        .LessThanOrEqualTo(g => g.MaxPurchase)
                        .WithMessage(g => $"در گروه '{g.GroupName}' حداقل خرید نمی‌تواند بزرگتر از حداکثر خرید باشد.");

                    group.RuleFor(g => g.MinPurchaseQuantity)
                        .LessThanOrEqualTo(g => g.MaxPurchaseQuantity)
                        .WithMessage(g => $"در گروه '{g.GroupName}' حداقل تعداد خرید نمی‌تواند بزرگتر از حداکثر تعداد خرید باشد.");

                    group.RuleFor(g => g.MinPurchaseQuantity)
                        .GreaterThan(0)
                        .WithMessage("حداقل تعداد خرید باید بزرگتر از صفر باشد.");

                    group.RuleFor(g => g.MaxPurchaseQuantity)
                        .GreaterThan(0)
                        .WithMessage("حداکثر تعداد خرید باید بزرگتر از صفر باشد.");
                });

            // Names are trimmed and lowercased before grouping, so "Gold" and " gold " count as
            // duplicates; null names share one key, so two nameless groups also fail this rule.
            RuleFor(x => x.GroupData)
                .Must(groups =>
                    groups == null ||
                    !groups.GroupBy(g => g.GroupName?.Trim().ToLower())
                           .Where(g => g.Count() > 1)
                           .Any())
                .WithMessage("نام گروه‌ها نباید تکراری باشند.");
            // A null list passes here because the NotEmpty rule above already reports it.
            RuleFor(x => x.GroupData)
                .Must(groups =>
                {
                    if (groups == null)
                        return true;

                    // Sorting by MinPurchase means each range only needs comparing with the next
                    // one; ranges that touch fail, e.g. 0–100 then 100–200 fails since 100 >= 100,
                    // while 0–99 then 100–200 passes.
                    var sorted = groups.OrderBy(g => g.MinPurchase).ToList();

                    for (int i = 0; i < sorted.Count - 1; i++)
                    {
                        if (sorted[i].MaxPurchase >= sorted[i + 1].MinPurchase)
                            return false;
                    }

                    return true;
                })
                .WithMessage("بازه مبلغ خرید گروه‌ها نباید همپوشانی داشته باشد.");

        }
    }
}
