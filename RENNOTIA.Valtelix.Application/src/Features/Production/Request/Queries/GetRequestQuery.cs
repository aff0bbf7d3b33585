/*
 * Loads one production request by its Code and adds local-calendar copies of its registration,
 * required and tracking dates. If no request is found, the response carries null Data and no
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;



namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;



public class GetRequestQuery : IRequest<BaseCommandResponse<RequestDto>>
{
    /// <summary>
    /// Key of the request to load, passed straight to the repository's GetAsync.
    /// </summary>
    public long Code { get; set; }

}

internal sealed partial class GetRequestQueryHandler : IRequestHandler<GetRequestQuery, BaseCommandResponse<RequestDto>>
{

    public async Task<BaseCommandResponse<RequestDto>> Handle(GetRequestQuery request, CancellationToken cancellationToken)
    {


            var result = await unitOfWorkContext.GetUnitOfWork().RequestRepository.GetAsync(request.Code);
            // Skips the date conversion when no row matched, so a missing request does not throw
            // here.
            if (result != null)
            {
                result.RegDateLocal = result.RegDate.GetSystemDate();
                result.RequiredDateLocal = result.RequiredDate?.GetSystemDate();
                result.TrackingDateLocal = result.TrackingDate?.GetSystemDate();
            }


            return new BaseCommandResponse<RequestDto>() { Data = result };

    }
}
