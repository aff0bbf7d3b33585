/*
 * Fetches footer action data for the items of one capital document. The query names the document
 * serial. The handler forwards it, together with ActionFooter and Filter from ActionFooterModel,
 * to the repository and wraps the result.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetCapitalDocumentItemActionQuery : ActionFooterModel,
    IRequest<BaseCommandResponse<CapitalDocumentItemActionDto>>
{
    public long? DocumentSerial { get; set; }
}

internal sealed class GetCapitalDocumentItemActionQueryHandler
    (IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetCapitalDocumentItemActionQuery, BaseCommandResponse<CapitalDocumentItemActionDto>>
{
    /// <summary>
    /// The primary constructor parameter is copied into a readonly field, which Handle then uses.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<CapitalDocumentItemActionDto>> Handle(GetCapitalDocumentItemActionQuery request, CancellationToken cancellationToken)
    {
        var r = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository
            .GetAllItemActionAsync(request.ActionFooter, request.DocumentSerial, request.Filter);

        return new BaseCommandResponse<CapitalDocumentItemActionDto>
        {
            Data = r
        };
    }
}
