/*
 * Updates an existing currency rate. The command adds a Code to the rate parameter DTO. The
 * handler rebuilds the entity with that code, passes it to UpdateAsync, and writes an "Edit" log
 * entry keyed by the code. It returns true with a success message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

public class UpdateCurrencyRateCommand : CurrencyRateParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateCurrencyRateCommandHandler : IRequestHandler<UpdateCurrencyRateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCurrencyRateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCurrencyRateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Passing request.Code as the final argument is what makes this an update of that record
        // rather than a new one, as with the null code used on create.
        var entity = new Domain.Entities.General.CurrencyRate(request.CurrencyTypeCode, request.FromDate, request.Rate,
            request.Summary, request.Code);
        await unitOfWork.CurrencyRateRepository.UpdateAsync(entity);
        // The log is keyed by request.Code rather than read from the entity, so it records the
        // code the caller asked to edit.
        await unitOfWork.CurrencyRateRepository.InsertLogAsync(_translate.GetValue("ویرایش نرخ ارز"), "Edit", request.Code.ToString());
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.EditCurrencyRateWasSuccessful
        };
    }
}
