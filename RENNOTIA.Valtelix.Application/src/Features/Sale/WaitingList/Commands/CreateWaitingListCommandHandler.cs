/*
 * Creates a temporary waiting list for the logged-in user from a create command and stores it. The
 * handler builds the aggregate from the command's header fields and the user code in the login
 * token. It then adds each item and its modifiers through the aggregate, and inserts the aggregate
 * only after all items are attached. Items that arrive with only a product id have their product
 * and property codes resolved before they are added.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using System.Threading;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Commands
{
    internal sealed class CreateWaitingListCommandHandler :
        IRequestHandler<CreateWaitingListCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;


        public CreateWaitingListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper
            , ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateWaitingListCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var userCode = _tokenHelper.LoginInfo.UserCode;
            var entity = new Domain.Entities.Sale.WaitingListAggregate.WaitingList(request.SaleSystemCode, userCode, request.CorrespondentCode,
                request.CorrespondentTitle, request.Summary, request.Date);
            // A null item list yields a waiting list with no items, which is still inserted.
            if (request.Items != null)
                foreach (var item in request.Items)
                {
                    // The lookup happens only when ProductCode is 0 and ProductId is present; a
                    // nonzero code is used as given. The resolved values are written back onto the
                    // request item.
                    if (item.ProductCode == 0 && item.ProductId.IsNotEmpty())
                    {
                        item.ProductCode = await unitOfWork.ProductRepository.GetProductCodeAsync(item.ProductId);
                        if (item.ProductId.Contains("-"))
                        {
                            // The property code is the second piece after splitting on dashes, so
                            // "P12-7" gives 7, with -1 passed to ToLong. Without a dash,
                            // ProductPropertyCode keeps the value it arrived with.
                            var strPropertyCode = item.ProductId.Split("-")[1];
                            item.ProductPropertyCode = strPropertyCode.ToLong(-1);
                        }
                    }
                    var waitingListItem = entity.AddItem(item.ProductCode, item.ProductPropertyCode, item.UnitCode, item.Qty,
                    item.SumPrice, item.Discount, item.Tax, item.Toll);
                    if (item.Modifiers != null)
                        foreach (var modifier in item.Modifiers)
                            waitingListItem.AddModifier(modifier.Code, modifier.Price);
                }


            await unitOfWork.WaitingListRepository.InsertAsync(entity);

            // Code is read from the entity only after InsertAsync completes.
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = _translate.GetValue("ثبت موقت با موفقیت انجام شد")
            };
        }
    }
}
