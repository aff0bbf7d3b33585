/*
 * Registers a new warehouse document type. The validator takes its rules from
 * DocumentTypeCommandValidator. The handler maps the request onto a DocumentType domain entity,
 * inserts it through the unit of work, and returns the entity's code with a translated message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public class CreateDocumentTypeCommand : DocumentTypeCommandDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateDocumentTypeCommandHandler : IRequestHandler<CreateDocumentTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateDocumentTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateDocumentTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The arguments are positional, and several share a type (the account codes, the bool
        // flags), so reordering them still compiles but fills the wrong fields. Keep this order
        // matched to the entity constructor. StateInOut is cast to int, and the last argument is
        // always true here.
        var entity = new Domain.Entities.Store.DocumentType(request.Name, (int)request.StateInOut, request.IsDocumentable,
            request.IsInventoryEffectable, request.Summary,
            request.ParentCode, request.CorrespondentSubsidiaryAccountCode,
            request.ActualCostDetailAccountCode, request.ActualCostSubsidiaryAccountCode,
            request.InOutDetailAccountCode,
            request.InOutSubsidiaryAccountCode, request.InventoryDetailAccountCode,
            request.InventorySubsidiaryAccountCode,
            request.IsBaseCorrespondentChangable, request.IsOnlyConfirmedBaseFetchable,
            request.IsBaseRequire, request.BaseTypeCode,
            request.TaxPayersInvoiceTemplate,
            request.TaxPayersInvoiceType,
            true);

        await unitOfWork.DocumentTypeRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("نوع سند با موفقیت ثبت شد")
        };
    }
}

public sealed class CreateDocumentTypeCommandValidator : AbstractValidator<CreateDocumentTypeCommand>
{
    public CreateDocumentTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Include copies every rule of DocumentTypeCommandValidator into this validator, so create
        // requests are checked only by those shared rules.
        Include(new DocumentTypeCommandValidator(translate, unitOfWorkContext));
    }
}
