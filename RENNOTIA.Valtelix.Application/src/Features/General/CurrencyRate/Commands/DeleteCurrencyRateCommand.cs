/*
 * Deletes a currency rate by code. The handler removes the record through the repository and
 * writes a "Del" log entry keyed by the requested code. It then returns true with a success
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

public class DeleteCurrencyRateCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteCurrencyRateCommandHandler : IRequestHandler<DeleteCurrencyRateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteCurrencyRateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCurrencyRateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // No existence check happens in this handler. Data is true whenever DeleteAsync and the
        // log write finish without throwing.
        await unitOfWork.CurrencyRateRepository.DeleteAsync(request.Code);
        await unitOfWork.CurrencyRateRepository.InsertLogAsync(_translate.GetValue("حذف نرخ ارز"), "Del", request.Code.ToString());
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.DeleteCurrencyRateWasSuccessful
        };
    }
}
