/*
 * Creates a currency rate record. The command reuses the rate parameter DTO's fields. The handler
 * builds the entity without a code, inserts it, and writes an "Ins" log entry keyed by the
 * entity's code. It returns that code with a success message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

public class CreateCurrencyRateCommand : CurrencyRateParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateCurrencyRateCommandHandler : IRequestHandler<CreateCurrencyRateCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCurrencyRateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCurrencyRateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The last constructor argument is the code. It is null here, whereas the update handler
        // passes the request's Code.
        var entity = new Domain.Entities.General.CurrencyRate(request.CurrencyTypeCode, request.FromDate, request.Rate, request.Summary, null);
        await unitOfWork.CurrencyRateRepository.InsertAsync(entity);
        // The log entry and the response both read entity.Code as it stands after InsertAsync, so
        // the insert must come first.
        await unitOfWork.CurrencyRateRepository.InsertLogAsync(_translate.GetValue("ایجاد نرخ ارز"), "Ins", entity.Code.ToString());
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.InsertCurrencyRateWasSuccessful
        };
    }
}
