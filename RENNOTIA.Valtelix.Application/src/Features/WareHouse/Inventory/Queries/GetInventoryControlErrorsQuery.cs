/*
 * Builds a list of messages for documents that the warehouse repository reports as having products
 * with a negative stock balance before them. The handler reads document headers for the requested
 * serials in the current fiscal year. For each header whose StateInOut is zero or less, it asks
 * for the products with a negative balance before that document's date and time. Each reported
 * product adds one translated, formatted message. The list is returned as data, and an empty list
 * means nothing was reported.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;

public class GetInventoryControlErrorsQuery : IRequest<BaseCommandResponse<IEnumerable<string>>>
{
    public required IEnumerable<long> Serials { get; set; }
}

internal sealed class GetInventoryControlErrorsQueryHandler : IRequestHandler<GetInventoryControlErrorsQuery, BaseCommandResponse<IEnumerable<string>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public GetInventoryControlErrorsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<IEnumerable<string>>> Handle(GetInventoryControlErrorsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The fiscal year from the login token scopes both the header lookup and each inventory
        // check below.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        var factorHeaders = await unitOfWork.BaseFactorRepository.GetHeaderAsync(request.Serials, fiscalYear);

        List<string> errors = [];
        foreach (var factor in factorHeaders)
        {
            // Only headers with StateInOut zero or negative are checked; positive values produce
            // no messages.
            if (factor.StateInOut <= 0)
            {
                var inventory = await unitOfWork.WareHouseDocumentRepository.GetNegativeProductInventoryBeforeFactorAsync(fiscalYear, factor.Serial, factor.Date.GetPersianDate(), factor.Time);
                // A null result is handled like an empty one: this header adds no messages.
                if (inventory != null)
                {
                    foreach (var product in inventory)
                    {

                        // Each reported product adds one message. Placeholders {0} to {6} are
                        // filled in order with document number, type name, product name, store
                        // name, amount, serial and system-formatted date, so edits to the template
                        // must keep these indices aligned.
                        errors.Add(string.Format(
                        _translate.GetValue("عدم امکان تائید سند شماره {0} نوع سند: {1}. مانده منفی برای کالای {2} در انبار {3} به میزان {4} سریال سند {5} تاریخ سند {6}"),
                        factor.Number,
                        factor.DocumentTypeName,
                        product.Name,
                        product.StoreName,
                        product.InventoryAmount,
                        factor.Serial,
                        factor.Date.GetSystemDate()
                       ));
                    }
                }
            }
        }

        // No failure flag or message is set here; a non-empty list is the only sign that problems
        // were found.
        return new BaseCommandResponse<IEnumerable<string>>
        {
            Data = errors
        };
    }
}
