/*
 * Holds two FluentValidation validators for hall commands. DeleteHallValidator requires a
 * non-empty Code, then runs one async custom rule that asks the hall and ordering repositories
 * three things: whether the hall exists, whether tables are linked to it, and whether orders are
 * linked to it. Each check adds its own translated failure and runs whatever the earlier ones
 * found. SaveHallTableValidator checks a table list only when it has entries. It flags each table
 * with an empty name and each name used more than once.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Validators;

public class DeleteHallValidator : AbstractValidator<DeleteHallCommand>
{
    public DeleteHallValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule below
        // captures it.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد سالن وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            if ((await unitOfWork.HallRepository.IsEntityExistAsync(command.Code)).Not())
            {
                context.AddFailure(translate.GetValue("سالن وجود ندارد"));
            }

            if ((await unitOfWork.HallRepository.HasLinkTableAsync(command.Code)))
            {
                context.AddFailure(translate.GetValue("برای سالن انتخاب شده، چندین میز تعریف شده، برای حذف ابتدا بایستی از طریق ویرایش چیدمان سالن، میزها را حذف کنید"));
            }

            if ((await unitOfWork.OrderingRepository.HasLinkHallAsync(command.Code)))
            {
                context.AddFailure(translate.GetValue("برای سالن انتخاب شده، سفارش ثبت شده است امکان حذف وجود ندارد"));
            }
        });
    }
}


public class SaveHallTableValidator : AbstractValidator<SaveHallTableCommand>
{
    public SaveHallTableValidator(ITranslate translate)
    {
        RuleFor(c => c.Tables)
            .Custom((tables, context) =>
            {
                if (tables.IsNotEmpty())
                {
                    foreach (var table in tables)
                    {
                        if (table.Name.IsEmpty())
                        {
                            context.AddFailure(translate.GetValue("نام میز وارد نشده است"));
                        }
                    }

                    // Grouping uses the default string comparison, which is case-sensitive, so "A"
                    // and "a" are different names. For example, names A, B, A give one failure for
                    // A, with the name put into the message through {0}.
                    var groupedNames = tables.GroupBy(x => x.Name);
                    foreach (var group in groupedNames)
                    {
                        if (group.Count() > 1)
                        {
                            context.AddFailure(string.Format(translate.GetValue("میز با نام {0} در سالن تکراری است"), group.Key));
                        }
                    }
                }
            });

    }
}
