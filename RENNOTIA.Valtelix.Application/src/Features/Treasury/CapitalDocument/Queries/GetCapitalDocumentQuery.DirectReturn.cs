/*
 * Loads one capital document by serial. When the document is found, its DateLocal and every item's
 * TrackingDateLocal are filled from the stored dates using GetSystemDate.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;

public class GetCapitalDocumentQuery : IRequest<BaseCommandResponse<CapitalDocumentDto>>
{
    public long Serial { get; set; }
}
internal sealed class GetCapitalDocumentQueryHandler : IRequestHandler<GetCapitalDocumentQuery, BaseCommandResponse<CapitalDocumentDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CapitalDocumentDto>> Handle(GetCapitalDocumentQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().CapitalDocumentRepository.GetAsync(request.Serial);
        // A missing document skips the date conversion and is returned as null Data, without an
        // error.
        if (result is not null)
        {
            result.DateLocal = result.Date.GetSystemDate();
            foreach (var item in result.Items)
                item.TrackingDateLocal = item.TrackingDate.GetSystemDate();
        }

        // The DTO is returned with its local dates filled in.
        return new BaseCommandResponse<CapitalDocumentDto>() { Data = result };
    }
}
