/*
 * Looks up digital menu links in a named database and returns them as a list of DTOs. The query
 * inherits every filter field from DigitalMenuLinkDto. The handler passes them on unchanged, so
 * all filtering is done by the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries
{
    public class GetDigitalMenuLinkQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<List<DigitalMenuLinkDto>>>
    {
    }

    internal sealed class GetDigitalMenuLinkQueryHandler :
IRequestHandler<GetDigitalMenuLinkQuery, BaseCommandResponse<List<DigitalMenuLinkDto>>>
    {
        readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetDigitalMenuLinkQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<List<DigitalMenuLinkDto>>> Handle(GetDigitalMenuLinkQuery request, CancellationToken cancellationToken)
        {
            // The unit of work is built from request.DatabaseName, so links are read from that
            // database and not from the one GetUnitOfWork gives the other handlers.
            var unitOfWork = _unitOfWorkContext.Create(request.DatabaseName, true);

            // All seven filters are passed by position. Their order must match the Get parameters,
            // because swapping two of the same type would still compile.
            var items = await unitOfWork.DigitalMenuLinkRepository.Get(request.Id, request.ShortUrl, request.LockSerial,
                    request.Mode, request.MenuCode, request.HallCode, request.TableCode);

            return new BaseCommandResponse<List<DigitalMenuLinkDto>>
            {
                Data = items
            };
        }
    }
}
