/*
 * Sets or clears the confirmed state of invoices that each carry their own fiscal year, and can
 * trigger the store auto-print task for each invoice. The handler that takes only serials reads
 * the year from the login token. Here the state update, the store lookup and the task model all
 * use the fiscal year paired with each serial.
 */
using System;
using System.Collections.Generic;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// CommandHandler موقت برای کنترل قطعی حسابداری
/// </summary>
internal sealed class ConfirmOrderingWithFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IMediator mediator) : IRequestHandler<ConfirmOrderingWithFiscalYearCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;

    /// <summary>
    /// Invoices are processed one at a time in the given order, and an invoice's update completes
    /// before its print task is sent. An empty list changes nothing and still returns Data true.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(ConfirmOrderingWithFiscalYearCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        foreach (InvoiceSerialDataDto serial in request.InvoiceSerialsData)
        {
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(serial.InvoiceSerial, serial.FiscalYear, request.IsConfirmed);

            if (request.IsStoreAutoPrint)
            {
                // The pair's own fiscal year is passed through, so the print task works on the
                // same invoice that was just updated.
                await ExecuteValtelixRobotAsync(serial.InvoiceSerial, serial.FiscalYear);
            }
        }

        return new BaseCommandResponse<bool>() { Data = true, Message = request.IsConfirmed ? _translate.GetValue("تایید سفارشات انجام شد") : _translate.GetValue("برگشت از تایید سفارشات انجام شد") };
    }

    private async Task ExecuteValtelixRobotAsync(long serial, short fiscalYear)
    {
        // Only the user code comes from the login token; the fiscal year is the one supplied by
        // the caller.
        int issuerUserCode = _tokenHelper.LoginInfo.UserCode;

        _ = (await _mediator.Send(new GenerateUserTaskInputModelQuery()
        {
            TriggerType = UserTaskTriggerType.OnGeneratingOfferPriceRequest,
            Parameters = new
            {
                Serial = serial,
                FiscalYear = fiscalYear,
                IsForForeignLang = 1
            }
        })).Data;

        // Store values for this serial and year are comma-joined, so 3 and 7 become "3,7".
        var storeBaseFactors = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetStoresAsync(serial, fiscalYear);
        var model = new Dictionary<string, object?>()
        {
            { "FiscalYear" , fiscalYear },
            { "Serial" , serial },
            { "IsAutoPrintStore" , 1 },
            {"IsStoreAutoPrint" , true },
            {"Stores" , string.Join(",",storeBaseFactors) }
        };

        // A single-entry list, because the task command takes a list of models.
        var robotModels = new List<Dictionary<string, object?>>() { model };

        //نیازی به ثبت رکوردهای مربوطه در برنامه نیست 
        //چون درون گزارشات در قسمت اتوماتیک کافی است چاپ‌ها چند سری در نظر گرفته شوند  چاپگر سندهای انبار در سایت چاپگر ها
        _ = await _mediator.Send(new ExecuteOnEventUserTaskCommand()
        {
            TriggerType = UserTaskTriggerType.OnGeneratingOfferPriceRequest,
            EventUserCode = issuerUserCode,
            RobotModel = robotModels
        });

    }
}
