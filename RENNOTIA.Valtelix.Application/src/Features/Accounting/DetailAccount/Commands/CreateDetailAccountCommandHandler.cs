using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

/// <summary>
/// Creates a detail account in the given group, writes an "Ins" log entry and returns the stored
/// account. Its Code is the next free code of the group; an unset Id takes the next free Id.
/// </summary>
internal sealed class CreateDetailAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper) : IRequestHandler<CreateDetailAccountCommand, BaseCommandResponse<DetailAccountDto>>
{
    public async Task<BaseCommandResponse<DetailAccountDto>> Handle(CreateDetailAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The insert takes Code and Id as given, so both are worked out here first. The account
        // belongs to the branch of the logged-in user, as the repository reads filter by it.
        var entity = new Domain.Entities.Accounting.DetailAccount
        {
            Code = await unitOfWork.DetailAccountRepository.GetMaxCodeAsync(request.GroupCode),
            Id = request.Id ?? await unitOfWork.DetailAccountRepository.GetMaxIdAsync(request.GroupCode),
            Name = request.Name,
            LatinName = request.LatinName,
            GroupCode = request.GroupCode,
            BranchCode = tokenHelper.LoginInfo?.BranchCode,
            MaxDebit = request.MaxDebit,
            MaxCredit = request.MaxCredit,
            CurrencyTypeCode = request.CurrencyTypeCode
        };

        await unitOfWork.DetailAccountRepository.InsertAsync(entity);

        await unitOfWork.DetailAccountRepository.InsertLogAsync(translate.InsertTafsil, "Ins", entity.Code.ToString());

        // Read back so callers get the stored account with its currency and group names.
        var result = await unitOfWork.DetailAccountRepository.GetByCodeAsync(entity.Code);

        return new BaseCommandResponse<DetailAccountDto>
        {
            Data = result,
            Message = string.Format(translate.Format_TafsilWithId_Inserted, entity.Id)
        };
    }
}
