/*
 * Defines the create command for a point of sale and its MediatR handler. The handler builds a new
 * PointOfSale aggregate from the request fields and attaches any users, POS entries and wallets
 * the request supplies. It then inserts the entity through the unit of work's repository and
 * writes an "Ins" log entry. Finally it returns the entity's code with a translated success
 * message.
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
    /// <summary>
    /// Adds no members to PointOfSaleParamDto. The response's Data is the short code of the created
    /// point of sale.
    /// </summary>
    public class CreatePointOfSaleCommand : PointOfSaleParamDto, IRequest<BaseCommandResponse<short>>
    {
    }

    internal sealed class CreatePointOfSaleCommandHandler : IRequestHandler<CreatePointOfSaleCommand, BaseCommandResponse<short>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreatePointOfSaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<short>> Handle(CreatePointOfSaleCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // No code argument is passed here; the update handler differs by appending
            // request.Code as the last constructor argument.
            var entity = new Domain.Entities.Restaurant.PointOfSaleAggregate.PointOfSale(request.Name, request.LocationCode, request.CashDeskCode, request.StoreCode,
                request.IsCash, request.IsPos, request.IsCheque, request.IsWallet, request.IsPaymentGateway, request.IsDebit,
                request.MaxCash, request.MaxCheque, request.Summary);

            // A null Users, Pos or Wallets collection is skipped, so the entity is built with none
            // of that kind instead of failing on the loop.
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

            await unitOfWork.PointOfSaleRepository.InsertAsync(entity);
            // entity.Code is read only after InsertAsync completes. The same value becomes both
            // the log key and the response's Data.
            await unitOfWork.PointOfSaleRepository.InsertLogAsync(_translate.GetValue("ایجاد مرکز فروش جدید"), "Ins", entity.Code.ToString());

            return new BaseCommandResponse<short>
            {
                Data = entity.Code,
                Message = _translate.GetValue("مرکز فروش جدید با موفقیت ایجاد شد")
            };
        }
    }
}
