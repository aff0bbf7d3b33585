/*
 * Moves an ordering to another table by sending its code and the destination table code to the
 * ordering repository, then returns a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    public class TransferTableOrderingCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long OrderingCode { get; set; }
        public short DestinationTableCode { get; set; }
    }

    /// <summary>
    /// The handler checks nothing itself; whether the ordering or the destination table exists is
    /// left to UpdateTableAsync.
    /// </summary>
    internal sealed class TransferTableOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<TransferTableOrderingCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(TransferTableOrderingCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            await unitOfWork.OrderingRepository.UpdateTableAsync(request.OrderingCode, request.DestinationTableCode);

            return new BaseCommandResponse<bool>
            {
                Message = translate.GetValue("انتقال میز با موفقیت انجام شد")
            };
        }
    }
}
