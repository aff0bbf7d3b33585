/*
 * Defines the update command for a point of sale, which adds the target Code to the shared
 * parameter fields, and its handler. The handler rebuilds the whole aggregate from the request,
 * passing Code as the constructor's last argument. It re-adds the users, POS entries and wallets
 * the request carries, hands the entity to UpdateAsync, and writes an "Edit" log entry before
 * returning true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands
{
    public class UpdatePointOfSaleCommand : PointOfSaleParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Identifies the point of sale being edited; the create command has no such property.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class UpdatePointOfSaleCommandHandler : IRequestHandler<UpdatePointOfSaleCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdatePointOfSaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdatePointOfSaleCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var entity = new Domain.Entities.Restaurant.PointOfSaleAggregate.PointOfSale(request.Name, request.LocationCode, request.CashDeskCode, request.StoreCode,
                request.IsCash, request.IsPos, request.IsCheque, request.IsWallet, request.IsPaymentGateway, request.IsDebit,
                request.MaxCash, request.MaxCheque, request.Summary, request.Code);

            // No stored record is loaded here, so the entity holds only the child items present in
            // the request. A null collection adds nothing rather than keeping existing items.
            if (request.Users != null)
            {
                foreach (var item in request.Users)
                {
                    entity.AddUser(item);
                }
            }
            if (request.Pos != null)
            {
                foreach (var item in request.Pos)
                {
                    entity.AddPos(item);
                }
            }
            if (request.Wallets != null)
            {
                foreach (var item in request.Wallets)
                {
                    entity.AddWallet(item);
                }
            }

            await unitOfWork.PointOfSaleRepository.UpdateAsync(entity);
            // The log key is read from the entity's Code, not directly from request.Code.
            await unitOfWork.PointOfSaleRepository.InsertLogAsync(_translate.GetValue("ویرایش مرکز فروش"), "Edit", entity.Code.ToString());

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("مرکز فروش با موفقیت ویرایش شد")
            };
        }
    }
}
