/*
 * Handles UpdateEmailCommand by passing its code, error, local send date and send time to the
 * email center repository's UpdateAsync. It goes through the current unit of work and returns Data
 * true once that call completes without throwing.
 */
using System;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands
{
    internal sealed class UpdateEmailCommandHandler(IUnitOfWorkContext unitOfWorkContext)
     : IRequestHandler<UpdateEmailCommand, BaseCommandResponse<bool>>
    {

        public async Task<BaseCommandResponse<bool>> Handle(UpdateEmailCommand request, CancellationToken cancellationToken)
        {
            await unitOfWorkContext.GetUnitOfWork().EmailCenterRepository.UpdateAsync(request.Code, request.Error, request.SendDateLocal, request.SendTime);

            return new BaseCommandResponse<bool>() { Data = true };
        }

    }

}
