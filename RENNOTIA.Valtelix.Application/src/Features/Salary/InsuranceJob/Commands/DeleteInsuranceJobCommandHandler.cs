/*
 * Deletes one insurance job by code through the current unit of work's repository, then returns
 * Data true with a translated success message. Data is true whenever DeleteAsync completes without
 * throwing, since its outcome is not inspected.
 */
using MediatR;
#nullable disable
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

internal sealed class DeleteInsuranceJobCommandHandler : IRequestHandler<DeleteInsuranceJobCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// Used only to translate the success message.
    /// </summary>
    private readonly ITranslate _translate;

    public DeleteInsuranceJobCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteInsuranceJobCommand request, CancellationToken cancellationToken)
    {

        // The checks for a non-zero code and for links to wage rulings live in
        // DeleteInsuranceJobCommandValidator, and this handler deletes without repeating them.
        await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.DeleteAsync(request.Code);

        // A failed delete reaches the caller only as an exception from the awaited DeleteAsync,
        // never as false.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("شغل بیمه با موفقیت حذف شد")
        };
    }
}
