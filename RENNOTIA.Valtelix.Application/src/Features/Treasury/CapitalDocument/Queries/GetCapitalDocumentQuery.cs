/*
 * Loads one capital document by serial for display. When the document exists, the handler fills
 * the local-form date of the header and the local tracking date of each item, then wraps the
 * document in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetCapitalDocumentQuery : IRequest<BaseCommandResponse<DTOs.Treasury.CapitalDocument.CapitalDocumentDto>>
{
    public long Serial { get; set; }
}

internal sealed class GetCapitalDocumentQueryHandler : IRequestHandler<GetCapitalDocumentQuery, BaseCommandResponse<CapitalDocumentDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CapitalDocumentDto>> Handle(GetCapitalDocumentQuery request, CancellationToken cancellationToken)
    {
        var document = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository
            .GetAsync(request.Serial);
        // A serial that matches nothing returns a response whose Data is null, with no error
        // message.
        if (document != null)
        {
            document.DateLocal = document.Date.GetSystemDate();
            // Each item's tracking date is converted separately, so a document with no items only
            // gets its header date set.
            foreach (var item in document.Items)
            {
                item.TrackingDateLocal = item.TrackingDate.GetSystemDate();
            }
        }
        return new BaseCommandResponse<CapitalDocumentDto>
        {
            Data = document
        };
    }
}
