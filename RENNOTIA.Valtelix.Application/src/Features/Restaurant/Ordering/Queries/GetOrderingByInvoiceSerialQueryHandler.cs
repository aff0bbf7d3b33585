/*
 * Loads one order by invoice serial and fills in its display fields. The handler first sends a
 * shipping-cost key-value query through MediatR to get a product code. It then resolves the fiscal
 * year and reads the order from the ordering repository. If the order is found, it derives elapsed
 * seconds and local date and time strings from the stored dates.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    internal sealed class GetOrderingByInvoiceSerialQueryHandler : IRequestHandler<GetOrderingByInvoiceSerialQuery, BaseCommandResponse<OrderingDto>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITokenHelper tokenHelper;
        private readonly IMediator mediator;

        public GetOrderingByInvoiceSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.tokenHelper = tokenHelper;
            this.mediator = mediator;
        }
        public async Task<BaseCommandResponse<OrderingDto>> Handle(GetOrderingByInvoiceSerialQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The shipping-cost product code is fetched before the repository call because the
            // lookup takes it as an argument.
            MelroriaShippingCostKeyValueDto productKeyValue = (await mediator.Send(new GetMelroriaShippingCostKeyValueQuery())).Data;

            // A fiscal year of 0 is replaced with the current year from the login token; any other
            // value is used as sent.
            var fiscalYear = request.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;

            OrderingDto? result = await unitOfWork.OrderingRepository.GetByInvoiceSerialAsync(request.InvoiceSerial, fiscalYear, productKeyValue.ProductCode);

            if (result != null)
            {
                // Gives the seconds elapsed since StartDate, measured against local DateTime.Now
                // and rounded with Math.Round's default to-even rule. For example, 90.4 s gives
                // 90, 90.5 s gives 90 and 91.5 s gives 92. An order with no StartDate gets 0.
                result.TotalSeconds = result.StartDate.HasValue ? Math.Round((DateTime.Now - result.StartDate.Value).TotalSeconds, 0).ToLong() : 0;
                result.RegTime = result.RegDate.GetTime();
                result.RegDateLocal = result.RegDate.GetSystemDate();
                result.StartDateLocal = result.StartDate?.GetSystemDate();
                result.EndDateLocal = result.EndDate?.GetSystemDate();
                // A missing delivery date and time become empty strings, while missing start and
                // end dates leave their local fields null.
                result.DeliveryDateLocal = result.DeliveryDateTime?.GetSystemDate() ?? "";
                result.DeliveryTime = result.DeliveryDateTime?.GetTime() ?? "";

                // Only reservations get hour strings, taken from the start and end dates; for
                // other orders these fields are not set here.
                if (result.IsReserve)
                {
                    result.ReserveFromHour = result.StartDate?.GetTime();
                    result.ReserveToHour = result.EndDate?.GetTime();
                }
            }

            return new BaseCommandResponse<OrderingDto>
            {
                Data = result,
            };
        }
    }
}
