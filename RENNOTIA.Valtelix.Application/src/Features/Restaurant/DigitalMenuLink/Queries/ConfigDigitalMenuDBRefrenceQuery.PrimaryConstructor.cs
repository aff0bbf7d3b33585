/*
 * Handles a MediatR request that opens a unit of work for the database named in the request and
 * reports success as a boolean response. The request reuses the digital menu link DTO shape, but
 * DatabaseName is the only field the handler reads.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries
{
    public class ConfigDigitalMenuDBRefrenceQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<bool>>
    {
    }

    internal sealed class ConfigDigitalMenuDBRefrenceQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<ConfigDigitalMenuDBRefrenceQuery, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<bool>> Handle(ConfigDigitalMenuDBRefrenceQuery request, CancellationToken cancellationToken)
        {
            // A null or empty database name returns a failed response with false data, and no unit
            // of work is created.
            if (string.IsNullOrEmpty(request.DatabaseName))
            {
                return BaseCommandResponse<bool>.Fail(false, "", "");
            }
            // The unit of work returned by Create is not used further. Data is true once Create
            // returns without throwing.
            _unitOfWorkContext.Create(request.DatabaseName!, true);
            return new BaseCommandResponse<bool> { Data = true };
        }
    }
}
