using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

internal sealed class GetDocumentActionQueryHandler : IRequestHandler<GetDocumentActionQuery,
    BaseCommandResponse<DocumentActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<DocumentActionDto>> Handle(GetDocumentActionQuery request,
        CancellationToken cancellationToken)
    {
        // Filters must mirror GetAllDocumentQuery so the footer totals match the rows listed.
        var data = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetAllActionAsync(
            request.ActionFooter,
            request.FromDateLocal.GetSystemDate(), request.ToDateLocal.GetSystemDate()
            , request.FromNumber, request.ToNumber, request.State, request.HasReferenceDocument,
            request.SelectionCriteria, request.Filter, request.Type, request.IsNote, request.IssuerSystem);

        return new()
        {
            Data = data
        };
    }
}
