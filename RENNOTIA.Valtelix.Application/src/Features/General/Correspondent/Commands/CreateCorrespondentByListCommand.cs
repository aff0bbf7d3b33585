/*
 * Creates many correspondents in one request by mapping each CorrespondentByListParamDto onto a
 * CreateCorrespondentCommand and sending it through MediatR, so every row passes through the
 * single-create handler and its rules. Items are sent one at a time in list order, each awaited
 * before the next, and the per-item responses are discarded.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands
{
    /// <summary>
    /// Carries the same CacheInvalidate key as the single create and delete commands.
    /// </summary>
    [CacheInvalidate("Audiencelated")]
    public class CreateCorrespondentByListCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Must not be null, since the handler enumerates it directly; an empty sequence sends
        /// nothing and still returns true.
        /// </summary>
        public IEnumerable<CorrespondentByListParamDto> List { get; set; }
    }

    internal sealed class CreateCorrespondentByListCommandHandler : IRequestHandler<CreateCorrespondentByListCommand, BaseCommandResponse<bool>>
    {
        private readonly IMediator _mediator;

        public CreateCorrespondentByListCommandHandler(IMediator mediator)
        {
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CreateCorrespondentByListCommand request, CancellationToken cancellationToken)
        {
            // A Send that throws ends the loop, so earlier items have already been sent and later
            // ones are not; only the fields set below are copied, and any others keep the
            // command's defaults.
            foreach (var item in request.List)
            {
                // A mobile number of exactly ten characters that starts with 9 gets a leading
                // zero, so 9000000001 becomes 09000000001; any other value, null included, is
                // passed unchanged.
                await _mediator.Send(new CreateCorrespondentCommand()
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
                    MobileNo = item.MobileNo?.StartsWith("9") == true && item.MobileNo.Length == 10 ? $"0{item.MobileNo}" : item.MobileNo,
                    NationalCode = item.NationalCode,
                    PostalCode = item.PostalCode,
                    Summary = item.Summary,
                    Tel = item.Tel,
                    Type = item.Type,
                    IsAudience = item.IsAudience,
                }, cancellationToken);
            }

            // true only means the loop finished, not that any item was created.
            return new BaseCommandResponse<bool>()
            {
                Data = true
            };
        }
    }
}
