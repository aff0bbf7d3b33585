/*
 * Creates a treaty row from a create command. Handle gets a unit of work, looks up the insurance
 * detail account only when its id is given, builds a TreatyRow entity from the request's name and
 * code plus that account's code, inserts it through the treaty-row repository, and returns the
 * entity's Code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

internal sealed class CreateTreatyRowCommandHandler : IRequestHandler<CreateTreatyRowCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public CreateTreatyRowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateTreatyRowCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        long? detailAccountCode = default;
        // The request carries the detail account's id, but the entity stores the account's Code,
        // so the id must be resolved through the repository first; with no id the stored code
        // stays null.
        if (request.InsuranceDetailAccountId.HasValue)
        {
            var detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(request.InsuranceDetailAccountId.Value);
            detailAccountCode = detailAccount.Code;
        }
        // The row's key is the Code supplied in the request, and that same value is what the
        // response returns as Data.
        var entity = new Domain.Entities.Salary.TreatyRow(request.Name,detailAccountCode, request.Code);
        await unitOfWork.TreatyRowRepository.InsertAsync(entity);
        return new()
        {
            Data = entity.Code,
            Message = _translate.GetValue("ردیف پیمان با موفقیت ثبت شد"),
        };
    }
}
