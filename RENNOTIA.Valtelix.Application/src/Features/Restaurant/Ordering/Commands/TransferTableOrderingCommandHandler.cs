/*
 * Moves an ordering to another table. The handler passes the ordering code and the destination
 * table straight to the ordering repository and returns a translated success message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

internal sealed class TransferTableOrderingCommandHandler : IRequestHandler<TransferTableOrderingCommand, BaseCommandResponse<bool>> {
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public TransferTableOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(TransferTableOrderingCommand request, CancellationToken cancellationToken) {
        // No checks run here before the update; a fresh unit of work is fetched for each call.
        await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.UpdateTableAsync(request.OrderingCode, request.DestinationTableCode);
        // Only the message is set on the response, and Data is left unassigned.
        return new BaseCommandResponse<bool> {
            Message = _translate.GetValue("انتقال میز با موفقیت انجام شد")
        };
    }
}
