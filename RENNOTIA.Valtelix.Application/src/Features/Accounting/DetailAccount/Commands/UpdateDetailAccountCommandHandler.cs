using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

/// <summary>
/// Rebuilds the detail account picked by Code from the request, writes an "Edit" log entry and
/// returns the stored account. An unset Id keeps the account's current Id.
/// </summary>
internal sealed class UpdateDetailAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateDetailAccountCommand, BaseCommandResponse<DetailAccountDto>>
{
    public async Task<BaseCommandResponse<DetailAccountDto>> Handle(UpdateDetailAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Group and branch are not part of an update; the repository leaves them as stored.
        var entity = new Domain.Entities.Accounting.DetailAccount
        {
            Code = request.Code,
            Id = request.Id ?? (await unitOfWork.DetailAccountRepository.GetByCodeAsync(request.Code)).Id,
            Name = request.Name,
            LatinName = request.LatinName,
            MaxDebit = request.MaxDebit,
            MaxCredit = request.MaxCredit,
            CurrencyTypeCode = request.CurrencyTypeCode
        };

        await unitOfWork.DetailAccountRepository.UpdateAsync(entity);

        await unitOfWork.DetailAccountRepository.InsertLogAsync(translate.EditTafsil, "Edit", entity.Code.ToString());

        var result = await unitOfWork.DetailAccountRepository.GetByCodeAsync(entity.Code);

        return new BaseCommandResponse<DetailAccountDto>
        {
            Data = result,
            Message = string.Format(translate.Format_TafsilWithId_Edited, entity.Id)
        };
    }
}
