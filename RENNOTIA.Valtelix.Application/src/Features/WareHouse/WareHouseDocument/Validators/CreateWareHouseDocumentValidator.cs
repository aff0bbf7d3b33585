/*
 * Validates create-document parameters only by including the shared FactorValidator with the same
 * four dependencies. No rules are defined here, so changes to create-time validation belong in
 * FactorValidator.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators;

public class CreateWareHouseDocumentValidator : AbstractValidator<CreateWareHouseDocumentParamDto>
{
    public CreateWareHouseDocumentValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, 
        ITokenHelper tokenHelper, 
        IMediator mediator)
    {
        Include(new FactorValidator(unitOfWorkContext,translate,tokenHelper,mediator));

    }
}
