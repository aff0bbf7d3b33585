/*
 * Builds the input model for a user task from its trigger type. Only AutoPrintInvoice is handled:
 * it reads named values from an arbitrary Parameters object by reflection, then uses the invoice
 * serial and fiscal year to fetch the hall code, sale model code and stores from the repositories.
 * The result is an anonymous object, so consumers depend on its property names. Any other trigger
 * type throws NotImplementedException.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries
{
    internal sealed class GenerateUserTaskInputModelQueryHandler : IRequestHandler<GenerateUserTaskInputModelQuery
        , BaseCommandResponse<object>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GenerateUserTaskInputModelQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<object>> Handle(GenerateUserTaskInputModelQuery request
            , CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            switch (request.TriggerType)
            {
                case UserTaskTriggerType.AutoPrintInvoice:
                {
                    // Properties are looked up by exact name on the runtime type of Parameters, so
                    // any object exposing these public properties works. A null Parameters throws
                    // NullReferenceException at GetType. If a property is missing, the
                    // null-conditional chain yields null and the ?? default applies: 0 for the
                    // serial, while ToLong itself is given -1.
                    var invoiceSerial = request.Parameters.GetType().GetProperty("InvoiceSerial")
                        ?.GetValue(request.Parameters).ToLong(-1) ?? 0;
                    // A missing FiscalYear property gives 0. Otherwise the value is converted
                    // through ToShort.
                    var fiscalYear = request.Parameters.GetType().GetProperty("FiscalYear")
                            ?.GetValue(request.Parameters).ToShort()
                        ?? 0;
                    // The three auto-print flags are kept as strings rather than parsed to
                    // booleans, and a missing property gives an empty string.
                    var isAutoPrintStore = request.Parameters.GetType().GetProperty("IsAutoPrintStore")
                        ?.GetValue(request.Parameters).ToStringEmpty() ?? "";
                    var isAutoPrintCashDesk = request.Parameters.GetType().GetProperty("IsAutoPrintCashDesk")
                        ?.GetValue(request.Parameters).ToStringEmpty() ?? "";
                    var isAutoPrintDelivery = request.Parameters.GetType().GetProperty("IsAutoPrintDelivery")
                        ?.GetValue(request.Parameters).ToStringEmpty() ?? "";
                    // All three lookups use the same serial and fiscal year pair, so a defaulted 0
                    // is passed on to every one of them.
                    var hallCode = await unitOfWork.OrderingRepository
                        .GetHallCodeByInvoiceSerialAsync(invoiceSerial, fiscalYear);
                    var baseModelCode = await unitOfWork.BaseFactorRepository
                        .GetSaleModelCodeAsync(invoiceSerial, fiscalYear);
                    var stores = await unitOfWork.BaseFactorRepository
                        .GetStoresAsync(invoiceSerial, fiscalYear);
                    // Stores is flattened through Join with a comma separator. The serial and
                    // fiscal year are echoed back so the model is self-contained.
                    return new BaseCommandResponse<object>
                    {
                        Data = new
                        {
                            IsAutoPrintStore = isAutoPrintStore,
                            IsAutoPrintCashDesk = isAutoPrintCashDesk,
                            IsAutoPrintDelivery = isAutoPrintDelivery,
                            Stores = stores.Join(","),
                            BaseModelCode = baseModelCode,
                            HallCode = hallCode,
                            FiscalYear = fiscalYear,
                            InvoiceSerial = invoiceSerial
                        }
                    };
                }

                // Every trigger type other than AutoPrintInvoice lands here and throws, so adding
                // a trigger needs its own case.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
