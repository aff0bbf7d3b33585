/*
 * Validates SortWareHouseDocumentCommand by including every rule of
 * SortedWareHouseDocumentValidator. This relies on the command being usable as a
 * SortedWareHouseDocumentParamDto, so it gets the same required-field checks and document-state
 * checks.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankCheque.Params;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators
{
	public class SortWareHouseDocumentValidator : AbstractValidator<SortWareHouseDocumentCommand>
	{
		public SortWareHouseDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
		{
			Include(new SortedWareHouseDocumentValidator(unitOfWorkContext, translate));
		}
	}
}
