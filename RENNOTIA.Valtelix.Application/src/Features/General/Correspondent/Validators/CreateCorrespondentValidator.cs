/*
 * Validates creation of one correspondent. It pulls in the shared CorrespondentValidator rules and
 * limits the code's text length. Only when the values are supplied does it check that the detail
 * account exists and that the code is not already taken.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Validators
{
    public class CreateCorrespondentValidator : AbstractValidator<CreateCorrespondentCommand>
    {
        public CreateCorrespondentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IConfiguration configuration, IMediator mediator)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            Include(new CorrespondentValidator(unitOfWorkContext, translate, configuration, mediator));

            // The length is measured on Code's string form, so a code of 16 or more digits fails
            // with this message.
            RuleFor(c => c.Code.ToStringEmpty()).MaximumLength(15).WithMessage(translate.GetValue("تعداد کاراکتر های وارد شده برای کد طرف حساب بیش از حد مجاز است"));
            
            When(c => c.DetailAccountCode.HasValue, () =>
            {
                RuleFor(c => c.DetailAccountCode).CustomAsync(async (detailAccountCode, context, token) =>
                {
                    if ((await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(detailAccountCode ?? -1)).Not())
                        context.AddFailure(translate.GetValue("کد یا شناسه حساب تفصیلی طرف حساب معتبر نمی باشد"));
                });
            });

            // A code that does not convert to a positive number skips the duplicate check. For a
            // positive code such as 1001 that already exists, the failure message is formatted
            // with that code.
            When(c => c.Code.ToLong(-1) > 0 , () => {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    if (await unitOfWork.CorrespondentRepository.IsEntityExistsAsync(code.Value) == true)
                        context.AddFailure(string.Format(translate.Format_CustomerCode_AlreadyRegisteredToCustomerList, code));
                });
            });
        }
    }
}
