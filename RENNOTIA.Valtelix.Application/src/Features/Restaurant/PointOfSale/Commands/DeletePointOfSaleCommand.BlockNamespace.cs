/*
 * Deletes a point of sale by its short code through the unit of work's repository. It then records
 * a "Del" log entry keyed by that code and returns true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands
{
    public class DeletePointOfSaleCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    internal sealed class DeletePointOfSaleCommandHandler : IRequestHandler<DeletePointOfSaleCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeletePointOfSaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeletePointOfSaleCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Nothing here inspects a result from DeleteAsync, so Data is true whenever both calls
            // complete without throwing. The log entry is written only after the delete has been
            // awaited.
            await unitOfWork.PointOfSaleRepository.DeleteAsync(request.Code);
            await unitOfWork.PointOfSaleRepository.InsertLogAsync(_translate.GetValue("حذف مرکز فروش"), "Del", request.Code.ToString());

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("مرکز فروش با موفقیت حذف شد")
            };
        }
    }
}
