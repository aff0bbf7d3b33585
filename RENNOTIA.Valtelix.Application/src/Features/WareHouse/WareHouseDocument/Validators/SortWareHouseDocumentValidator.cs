/*
 * Validates the sort command by pulling in every rule of SortedWareHouseDocumentValidator through
 * Include, so both requests are checked against the same required fields and document-state
 * checks.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators;

public class SortWareHouseDocumentValidator : AbstractValidator<SortWareHouseDocumentCommand>
{
    public SortWareHouseDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new SortedWareHouseDocumentValidator(unitOfWorkContext, translate));
    }
}
