/*
 * Validates the table list of a save-hall-table command in one custom rule. Each table with an
 * empty name adds a failure, and each name used more than once adds a failure that names it.
 */
using System.Linq;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Validators;

public class SaveHallTableValidator : AbstractValidator<SaveHallTableCommand>
{
    public SaveHallTableValidator(ITranslate translate)
    {
        RuleFor(c => c.Tables).Custom((tables, context) =>
        {
            if (tables.IsNotEmpty())
            {
                foreach (var item in tables)
                {
                    if (item.Name.IsEmpty())
                    {
                        context.AddFailure(translate.GetValue("نام میز وارد نشده است"));

                    }
                }

                // Names are grouped with default string equality, which is case-sensitive. For A,
                // B, A one failure names A, while A and a count as different names.
                var duplicates = tables.GroupBy(x => x.Name).Where(c => c.Count() > 1);
                foreach (var item in duplicates)
                {
                    context.AddFailure(string.Format(translate.GetValue("میز با نام {0} در سالن تکراری است"), item.Key));
                }
            }
        });
    }
}
