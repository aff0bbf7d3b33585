/*
 * Updates a treaty row from an edit command. Handle follows the create path: it resolves the
 * optional insurance detail account id to that account's code, builds a fresh TreatyRow from the
 * request's name, that code and the request's Code, and passes it to the repository's UpdateAsync.
 * The stored row is never loaded first, so every value the entity holds comes from the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

internal sealed class UpdateTreatyRowCommandHandler : IRequestHandler<UpdateTreatyRowCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateTreatyRowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateTreatyRowCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        long? detailAccountCode = default;
        // Without an id the detail account code is null, so an update that omits the account
        // writes null rather than keeping the stored code.
        if (request.InsuranceDetailAccountId.HasValue)
        {
            var detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(request.InsuranceDetailAccountId.Value);
            detailAccountCode = detailAccount.Code;
        }
        var entity = new Domain.Entities.Salary.TreatyRow(request.Name,detailAccountCode, request.Code);
        await unitOfWork.TreatyRowRepository.UpdateAsync(entity);
        return new()
        {
            Data = true,
            Message = _translate.GetValue("ردیف پیمان با موفقیت ویرایش شد"),
        };
    }
}
