/*
 * Runs a footer action over the items of one capital document. The query adds a DocumentSerial to
 * the ActionFooter and Filter values it inherits. The handler passes these three values to
 * GetAllItemActionAsync and wraps whatever comes back as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetCapitalDocumentItemActionQuery : ActionFooterModel,
    IRequest<BaseCommandResponse<CapitalDocumentItemActionDto>>
{
    /// <summary>
    /// The serial is nullable and reaches the repository as it is. This handler applies no user
    /// restriction.
    /// </summary>
    public long? DocumentSerial { get; set; }
}
internal sealed class GetCapitalDocumentItemActionQueryHandler
    : IRequestHandler<GetCapitalDocumentItemActionQuery, BaseCommandResponse<CapitalDocumentItemActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalDocumentItemActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CapitalDocumentItemActionDto>> Handle(GetCapitalDocumentItemActionQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The arguments are the action, the document serial and then the filter, in this order.
        var documentItem = await unitOfWork.CapitalDocumentRepository.GetAllItemActionAsync(
            request.ActionFooter, request.DocumentSerial, request.Filter);

        return new BaseCommandResponse<CapitalDocumentItemActionDto> { Data = documentItem };
    }
}
