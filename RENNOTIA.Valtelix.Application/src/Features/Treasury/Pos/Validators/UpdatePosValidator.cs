/*
 * Checks an update request with the shared PosValidator rules plus one of its own: Code must be
 * non-empty and name an existing terminal in PosRepository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Validators;

public class UpdatePosValidator: AbstractValidator<UpdatePosCommand>
{
    public UpdatePosValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        Include(new PosValidator(translate, unitOfWorkContext));
        
        // NotEmpty on a long treats 0 as empty, so a Code of 0 gets the not-entered message.
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد کارتخوان وارد نشده است")).CustomAsync(async (code, context, token) =>
        {
            if ((await unitOfWork.PosRepository.IsEntityExistsAsync(code)).Not())
            {
                context.AddFailure(translate.GetValue("کد کارتخوان معتبر نمی باشد"));
            }
        });
    }
}
