/*
 * Allows a merge only when at least two numbers are given and all of them are in the temporary
 * state. None of them may be reported by IsExistsFromOtherSystemAsync for the current fiscal year.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public sealed class MergeDocumentCommandValidator : AbstractValidator<MergeDocumentCommand>
{
    public MergeDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        // NotEmpty covers null and empty lists, and the custom check adds its own message when
        // exactly one number is sent.
        RuleFor(c => c.Numbers)
            .NotEmpty().WithMessage(translate.NoDocumentSelectedToCombine).Custom((numbers, context) =>
            {
                if (numbers?.Count() == 1)
                {
                    context.AddFailure(translate.AtLeastDocumentSelectedToCombineTheDocumentMustBe2Items);
                }
            });
        // Both repository checks always run, so a request can receive both failures at once.
        RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
        {
            var isTemp =await unitOfWork.DocumentRepository.IsInTempStateAsync(c.Numbers!);
            if (isTemp.Not())
            {
                context.AddFailure(translate.GetValue("تعدادی از اسناد در وضعیت موقت قرار ندارد امکان ترکیب سند وجود ندارد"));
            }

            var isExists = await unitOfWork.DocumentRepository.IsExistsFromOtherSystemAsync(fiscalYear, c.Numbers!);
            if (isExists)
            {
                context.AddFailure(translate.AllDocumentsMustHaveSameStatusDateAndAccountingSystem);
            }
        });
    }
}
