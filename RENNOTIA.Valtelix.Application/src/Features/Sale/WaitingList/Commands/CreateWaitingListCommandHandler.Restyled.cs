/*
 * Creates a temporary waiting-list record for the signed-in user. It builds the aggregate from the
 * request header and adds each item with its modifiers, resolving product codes from product ids
 * where needed. It then inserts the aggregate and returns its code with a translated success
 * message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Commands;

internal sealed class CreateWaitingListCommandHandler : IRequestHandler<CreateWaitingListCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateWaitingListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateWaitingListCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var userCode = _tokenHelper.LoginInfo.UserCode;
        var entity = new Domain.Entities.Sale.WaitingListAggregate.WaitingList(request.SaleSystemCode,
            userCode,
            request.CorrespondentCode,
            request.CorrespondentTitle,
            request.Summary,
            request.Date);

        // A null Items list is allowed and yields a record with no items.
        if (request.Items != null)
        {
            foreach (var item in request.Items)
            {
                // A product code of 0 means the item was given by ProductId instead, and the full
                // id is looked up in the repository. When the id holds a dash, the segment after
                // the first dash becomes the property code, so "42-7" sets ProductPropertyCode
                // from "7". The resolved values are written back onto the request item.
                if (item.ProductCode == 0 && item.ProductId.IsNotEmpty())
                {
                    item.ProductCode = await unitOfWork.ProductRepository.GetProductCodeAsync(item.ProductId!);
                    if (item.ProductId!.Contains("-"))
                        item.ProductPropertyCode = item.ProductId.Split("-")[1].ToLong();
                }

                var waitingListItem = entity.AddItem(item.ProductCode, item.ProductPropertyCode, item.UnitCode, item.Qty, item.SumPrice, item.Discount, item.Tax, item.Toll);
                if (item.Modifiers != null)
                    foreach (var modifier in item.Modifiers)
                        waitingListItem.AddModifier(modifier.Code, modifier.Price);
            }
        }

        await unitOfWork.WaitingListRepository.InsertAsync(entity);
        // The code is read from the entity only after InsertAsync has completed.
        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("ثبت موقت با موفقیت انجام شد") };
    }
}
