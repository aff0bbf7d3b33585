/*
 * Reads the customer-club configuration, stored as a JSON array in one key-value entry, and
 * returns the entry whose group name matches the request. A unit of work is fetched on each call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetCustomerClubConfigFieldKeyValueQuery : IRequest<BaseCommandResponse<AllowFilterFieldDto>>
    {
        public string GroupName { get; set; }
    }

    internal sealed class GetCustomerClubConfigFieldKeyValueQueryHandler : IRequestHandler<GetCustomerClubConfigFieldKeyValueQuery, BaseCommandResponse<AllowFilterFieldDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetCustomerClubConfigFieldKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<AllowFilterFieldDto>> Handle(GetCustomerClubConfigFieldKeyValueQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The entry is looked up by key and group, with an empty string as the third argument.
            // A missing or blank value is handled just below.
            var customerClubConfigFieldValue = await unitOfWork.KeyValueRepository.GetValueAsync("CustomerClubConfigField", "ClubConfig", "");

            // When nothing is stored, the result is success with an empty DTO rather than null.
            if (string.IsNullOrEmpty(customerClubConfigFieldValue))
            {
                return BaseCommandResponse<AllowFilterFieldDto>.Success(new AllowFilterFieldDto(), "عملیات با موفقیت انجام شد", "");
            }

            // GroupName is compared by exact string equality. If no entry matches, FirstOrDefault
            // gives null and the response still reports success with null data.
            return BaseCommandResponse<AllowFilterFieldDto>.Success(JsonSerializer.Deserialize<IEnumerable<AllowFilterFieldDto>>(customerClubConfigFieldValue)!.FirstOrDefault(x => x.GroupName == request.GroupName), "عملیات با موفقیت انجام شد", "");
        }
    }
}
