/*
 * Creates a wage receipt for one wage ruling, workshop and year-month. The handler builds the
 * domain entity from the three command values and inserts it through the wage receipt repository,
 * passing the logged-in user's base currency decimal count. CreateWageReceiptValidator checks the
 * count limit, the ruling and the contract for this same command type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

public class CreateWageReceiptCommand:IRequest<BaseCommandResponse<long>>
{
    public int YearMonth { get; set; }
    public long WageRulingCode { get; set; }
    public long WorkshopCode { get; set; }
}

internal sealed class CreateWageReceiptCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITokenHelper tokenHelper,
    ITranslate translate) : IRequestHandler<CreateWageReceiptCommand,BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateWageReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var wageReceiptDomain = new Domain.Entities.Salary.WageReceipt(request.YearMonth, request.WageRulingCode, request.WorkshopCode);
        await unitOfWork.WageReceiptRepository.InsertAsync(wageReceiptDomain,tokenHelper.LoginInfo.BaseCurrencyDecimalCount);

        // Data is set to 0 whatever the insert did, so only the translated message reports the
        // outcome to the caller.
        return new BaseCommandResponse<long> { Data = 0, Message = translate.GetValue("فیش با موفقیت ایجاد شد") };
    }
}
