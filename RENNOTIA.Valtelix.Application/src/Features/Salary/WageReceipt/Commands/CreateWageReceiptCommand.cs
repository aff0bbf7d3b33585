/*
 * Creates one wage receipt for a month from a ruling and a workshop. The handler builds the domain
 * entity from the command's three values and inserts it through WageReceiptRepository.
 * CreateWageReceiptValidator in this document checks the same command against the monthly count
 * limit, the ruling's existence and the contract.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using WageReceiptEntity = RENNOTIA.Valtelix.Domain.Entities.Salary.WageReceipt;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

public class CreateWageReceiptCommand : IRequest<BaseCommandResponse<long>>
{
    public int YearMonth { get; set; }
    public long WageRulingCode { get; set; }
    public long WorkshopCode { get; set; }
}

internal sealed class CreateWageReceiptCommandHandler : IRequestHandler<CreateWageReceiptCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateWageReceiptCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateWageReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // YearMonth is a single int here, unlike the separate Year and Month filters of the list
        // queries.
        var wageReceiptEntity = new WageReceiptEntity(request.YearMonth, request.WageRulingCode, request.WorkshopCode);

        // The base currency decimal count of the logged-in user, read from the token, is handed to
        // the insert along with the entity.
        await unitOfWork.WageReceiptRepository.InsertAsync(wageReceiptEntity, _tokenHelper.LoginInfo.BaseCurrencyDecimalCount);

        return new BaseCommandResponse<long>
        {
            Data = 0,
            Message = _translate.GetValue("فیش با موفقیت ایجاد شد"),
        };
    }
}
