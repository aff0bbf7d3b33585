/*
 * Validates courier creation with FluentValidation. One async rule looks up the command's
 * correspondent code in the courier repository and adds a translated failure if a courier already
 * exists for it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Validator;
public class CreateCourierValidator : AbstractValidator<CreateCourierCommand>
{
    public CreateCourierValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var dto = await unitOfWorkContext.GetUnitOfWork().CourierRepository.GetByCorrespondentCodeAsync(command.CorrespondentCode);
            // A match counts only when a DTO comes back with a non-zero correspondent code. A null
            // result, or a DTO whose code is 0, lets the command through.
            if (dto != null && dto.CorrespondentCode != 0)
            {
                context.AddFailure(translate.GetValue("شخص انتخاب شده قبلا به عنوان پیک ثبت شده است و اطلاعات تکراری است"));
            }
            return;
        });
    }

}
