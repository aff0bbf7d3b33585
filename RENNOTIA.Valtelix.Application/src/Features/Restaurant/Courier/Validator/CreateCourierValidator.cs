/*
 * Rejects creating a courier for a correspondent that already has a courier record. A single async
 * rule on the whole command looks up the correspondent code and adds a translated duplicate
 * failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Validator;

public class CreateCourierValidator : AbstractValidator<CreateCourierCommand>
{
    public CreateCourierValidator(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        var response = RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            var entity = await unitOfWork.CourierRepository.GetByCorrespondentCodeAsync(command.CorrespondentCode);
            // A found entity counts as a duplicate only when its CorrespondentCode is non-zero; a
            // null result or a zero code passes.
            if (entity != null && entity.CorrespondentCode!=0)
            {
                context.AddFailure(translate.GetValue("شخص انتخاب شده قبلا به عنوان پیک ثبت شده است و اطلاعات تکراری است"));
            }
        });
    }
}
