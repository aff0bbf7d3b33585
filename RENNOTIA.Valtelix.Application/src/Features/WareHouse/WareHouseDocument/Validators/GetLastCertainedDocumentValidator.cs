/*
 * Rejects a last-certained-document query whose DocumentTypeCodes is null or empty, using a
 * translated message. It is the only rule, so every other query field passes unchecked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators;

public class GetLastCertainedDocumentValidator : AbstractValidator<GetLastCertainedDocumentQuery>
{
    public GetLastCertainedDocumentValidator(ITranslate translate)
    {
        #region NotEmpty

        RuleFor(c => c.DocumentTypeCodes)
            .NotEmpty().WithMessage(translate.GetValue("لیست نوع اسناد وارد نشده است"));

        #endregion

    }
}
