/*
 * Validates sorted-document queries only through the included SortedWareHouseDocumentValidator,
 * which receives the same unit-of-work context and translator. No rules are defined here, so the
 * included validator alone decides what passes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators;


public class GetSortedWareHouseDocumentValidator : AbstractValidator<GetSortedWareHouseDocumentQuery>
{
    public GetSortedWareHouseDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new SortedWareHouseDocumentValidator(unitOfWorkContext, translate));
    }
}
