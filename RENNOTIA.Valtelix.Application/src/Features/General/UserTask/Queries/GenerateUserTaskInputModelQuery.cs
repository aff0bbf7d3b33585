/*
 * Builds the input model for a user task from its trigger type and an untyped parameters object.
 * For AfterInvoiceRegister it reads the invoice serial, fiscal year and three auto-print flags
 * from Parameters by reflection. It then looks up the hall code, sale model and store codes for
 * that invoice and returns everything as an anonymous object. For OnGeneratingOfferPriceRequest it
 * returns Parameters unchanged, and any other trigger type throws.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using System.Reflection;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

public class GenerateUserTaskInputModelQuery : IRequest<BaseCommandResponse<object>>
{
    public UserTaskTriggerType TriggerType { get; set; }
    /// <summary>
    /// This is typed as object so that any object, including an anonymous one, can be passed; its
    /// properties are found by name at run time.
    /// </summary>
    public object Parameters { get; set; }
}

internal sealed class GenerateUserTaskInputModelQueryHandler : IRequestHandler<GenerateUserTaskInputModelQuery, BaseCommandResponse<object>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GenerateUserTaskInputModelQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<object>> Handle(GenerateUserTaskInputModelQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        switch (request.TriggerType)
        {
            case UserTaskTriggerType.AfterInvoiceRegister:

                // Parameters must not be null here, because GetType is called on it. A missing
                // property short-circuits the whole ?. chain, so ToLong is skipped and ?? gives 0.
                // For example, a Parameters object without InvoiceSerial yields invoiceSerial 0. A
                // property that is present goes through ToLong with -1 passed in.
                var invoiceSerial = request.Parameters.GetType().GetProperty("InvoiceSerial")?.GetValue(request.Parameters).ToLong(-1) ?? 0;
                var fiscalYear = request.Parameters.GetType().GetProperty("FiscalYear")?.GetValue(request.Parameters).ToShort(-1) ?? 0;

                // A missing flag property gives an empty string. A present value is kept as text
                // through ToStringEmpty and is not converted to bool.
                var isAutoPrintStore = request.Parameters.GetType().GetProperty("IsAutoPrintStore")?.GetValue(request.Parameters).ToStringEmpty() ?? "";
                var isAutoPrintCashDesk = request.Parameters.GetType().GetProperty("IsAutoPrintCashDesk")?.GetValue(request.Parameters).ToStringEmpty() ?? "";
                var isAutoPrintDelivery = request.Parameters.GetType().GetProperty("IsAutoPrintDelivery")?.GetValue(request.Parameters).ToStringEmpty() ?? "";

                // The three lookups run one after another, all keyed by the same serial and fiscal
                // year, so a serial of 0 from a missing property is still queried.
                var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial, fiscalYear);
                var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial, fiscalYear);
                var storeCodes = await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial, fiscalYear);
                // The consumer sees the property names of the anonymous object, so renaming one
                // changes the returned shape. StoreCodes is the store list combined into one value
                // by Join.
                return new BaseCommandResponse<object>()
                {
                    Data = new
                    {
                        IsAutoPrintStore = isAutoPrintStore,
                        IsAutoPrintCashDesk = isAutoPrintCashDesk,
                        IsAutoPrintDelivery = isAutoPrintDelivery,
                        StoreCodes = storeCodes.Join(),
                        SaleModelCode = saleModelCode,
                        HallCode = hallCode,
                        FiscalYear = fiscalYear,
                        InvoiceSerial = invoiceSerial
                    }
                };
            case UserTaskTriggerType.OnGeneratingOfferPriceRequest:
                // The confirmed order's robot step sends Serial, FiscalYear and IsForForeignLang, and builds the robot's model itself.
                return new BaseCommandResponse<object>() { Data = request.Parameters };
            default:
                // This is not caught here, so an unhandled trigger type reaches the caller as a
                // NotSupportedException rather than as an error response.
                throw new NotSupportedException();
        }
    }
}
