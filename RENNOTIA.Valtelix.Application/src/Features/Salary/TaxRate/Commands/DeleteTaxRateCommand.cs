/*
 * Deletes a tax rate by its int Code through the repository and answers true with a translated
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

public class DeleteTaxRateCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code
    {
        get;
        set;
    }
}
internal sealed class DeleteTaxRateCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<DeleteTaxRateCommand, BaseCommandResponse<bool>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteTaxRateCommand request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No existence check is made here. Data is true whenever DeleteAsync returns, so a failure
        // reaches the caller only as an exception from the repository.
        await unitOfWork.TaxRateRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ضرایب مالیات با موفقیت حذف شد")
        };
    }
}
