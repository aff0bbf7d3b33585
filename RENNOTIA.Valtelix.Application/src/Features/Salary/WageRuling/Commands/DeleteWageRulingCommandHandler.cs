/*
 * Deletes a wage ruling by code through WageRulingRepository.DeleteAsync and returns true with a
 * translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

internal sealed class DeleteWageRulingCommandHandler : IRequestHandler<DeleteWageRulingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteWageRulingCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This handler makes no existence or dependency check, so what DeleteAsync does with the
        // code decides the outcome.
        await unitOfWork.WageRulingRepository.DeleteAsync(request.Code);

        // Data is always true here, so a failure can surface only as an exception from the
        // repository call.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("حکم با موفقیت حذف شد"),
        };
    }
}
