/*
 * Binds the unit-of-work context to a named database. The query carries the digital menu link
 * fields, and its handler checks that a database name is given, creates a unit of work for it, and
 * replies true.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries
{
    public class ConfigDigitalMenuDBRefrenceQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<bool>>
    {
    }

    internal sealed class ConfigDigitalMenuDBRefrenceQueryHandler :
        IRequestHandler<ConfigDigitalMenuDBRefrenceQuery, BaseCommandResponse<bool>>
    {
        readonly IUnitOfWorkContext _unitOfWorkContext;

        public ConfigDigitalMenuDBRefrenceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(ConfigDigitalMenuDBRefrenceQuery request, CancellationToken cancellationToken)
        {
            // When the name fails IsNotEmpty, the handler returns Fail with false and empty
            // messages, and no unit of work is created.
            if (!request.DatabaseName.IsNotEmpty())
            {
                return BaseCommandResponse<bool>.Fail(false, string.Empty, string.Empty);
            }

            // The returned unit of work is discarded; the call is made for its effect on the
            // context.
            _unitOfWorkContext.Create(request.DatabaseName, true);

            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }
    }
}
