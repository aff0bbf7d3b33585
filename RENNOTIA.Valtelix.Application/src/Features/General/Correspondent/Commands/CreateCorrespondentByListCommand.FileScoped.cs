/*
 * Expands a batch of correspondent rows into one CreateCorrespondentCommand each and sends them
 * through the mediator one at a time, in list order, awaiting each send before the next. Each row
 * goes through the same handler as a single create, so that handler's audience and detail-account
 * branching applies row by row. Data is set to true once the loop ends, and the per-row responses
 * are not inspected.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

/// <summary>
/// Carries the same "Audiencelated" cache attribute as the single create and delete commands.
/// </summary>
[CacheInvalidate("Audiencelated")]
public class CreateCorrespondentByListCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Must be non-null because the handler enumerates it directly. An empty list sends nothing and
    /// still returns true.
    /// </summary>
    public IEnumerable<CorrespondentByListParamDto> List { get; set; }
}

internal sealed class CreateCorrespondentByListCommandHandler : IRequestHandler<CreateCorrespondentByListCommand, BaseCommandResponse<bool>>
{
    private readonly IMediator _mediator;
    public CreateCorrespondentByListCommandHandler(IMediator mediator)
    {
        this._mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreateCorrespondentByListCommand request, CancellationToken cancellationToken)
    {
        // An exception from any row's send leaves the loop, so the rows after it are not sent and
        // no response is built.
        foreach (var item in request.List)
        {
            // Copies the row field by field. MobileNo gains a leading 0 only when it is exactly 10
            // characters long and starts with 9, so a 10-digit 9xxxxxxxxx becomes 09xxxxxxxxx,
            // while an 11-digit value or one starting with 0 is kept as is. IsAudience is copied
            // too, so a row marked as audience skips detail-account handling.
            var correspondent = new CreateCorrespondentCommand()
            {
                FirstName = item.FirstName,
                LastName = item.LastName,
                AccessPrice1 = item.AccessPrice1,
                AccessPrice2 = item.AccessPrice2,
                AccessPrice3 = item.AccessPrice3,
                AccessPrice4 = item.AccessPrice4,
                AccessPrice5 = item.AccessPrice5,
                AccessPrice6 = item.AccessPrice6,
                Address = item.Address,
                BankAccountNumber = item.BankAccountNumber,
                BirthDate = item.BirthDate,
                CityCode = item.CityCode,
                Code = item.Code,
                CountryCode = item.CountryCode,
                DefaultCurrencyCode = item.DefaultCurrencyCode,
                DetailAccountCode = item.DetailAccountCode,
                DetailAccountGroupCode = item.DetailAccountGroupCode,
                EconomicCode = item.EconomicCode,
                Email = item.Email,
                GroupCode = item.GroupCode,
                IsActive = item.IsActive,
                IsCustomer = item.IsCustomer,
                IsMarketer = item.IsMarketer,
                IsPersonnel = item.IsPersonnel,
                IsSupplier = item.IsSupplier,
                MaxDebit = item.MaxDebit,
                MobileNo = item.MobileNo != null && item.MobileNo.StartsWith("9")&&item.MobileNo.Length==10 ? "0"+item.MobileNo:item.MobileNo,
                NationalCode = item.NationalCode,
                PostalCode = item.PostalCode,
                Summary = item.Summary,
                Tel = item.Tel,
                Type = item.Type,
                IsAudience = item.IsAudience
            };
            await _mediator.Send(correspondent, cancellationToken);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
}
