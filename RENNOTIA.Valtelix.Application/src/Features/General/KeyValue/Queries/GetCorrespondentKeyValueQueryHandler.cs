/*
 * Reads the correspondent form settings from the key-value store and maps them into
 * CorrespondentKeyValueDto. Two group codes are converted to numbers and five flags are compared
 * as text. The seven lookups are awaited one after another on the same unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    internal sealed class GetCorrespondentKeyValueQueryHandler : IRequestHandler<GetCorrespondentKeyValueQuery, BaseCommandResponse<CorrespondentKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetCorrespondentKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CorrespondentKeyValueDto>> Handle(GetCorrespondentKeyValueQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Of the seven settings, only this one comes from the LinkHesab key in the
            // Person_Group section; the other six are all read from Public.
            var personGroupValue = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group", "");
            var defaultDetailAccountGroup = personGroupValue.ToLong();

            // The e-shop settings handler reads this same DefaultCustomerGroup entry, so the two
            // handlers share one stored value.
            var defaultCorrespondentGroupValue = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultCustomerGroup", "Public", "");
            var defaultCorrespondentGroup = defaultCorrespondentGroupValue.ToLong();

            // The flags are kept as raw strings here and turned into booleans when the DTO is
            // built.
            var isNationalIdRequired = await unitOfWork.KeyValueRepository.GetValueAsync("RequiredCorrespondentId", "Public", "");

            var isAllowDuplicatedNationalId = await unitOfWork.KeyValueRepository.GetValueAsync("AllowDuplicateCorrespondentId", "Public", "");

            var isMobileNoRequired = await unitOfWork.KeyValueRepository.GetValueAsync("RequiredCorrespondentMobileNo", "Public", "");

            var isAllowDuplicatedMobileNo = await unitOfWork.KeyValueRepository.GetValueAsync("AllowDuplicateCorrespondentMobileNo", "Public", "");

            var isAllowDuplicatedTel = await unitOfWork.KeyValueRepository.GetValueAsync("AllowDuplicateCorrespondentTel", "Public", "");

            // A flag is true only for the exact text "1", so "0", "true" or empty all give false.
            // A group code that converts to zero or less becomes null: a stored 15 stays 15, and a
            // stored 0 becomes null.
            return new BaseCommandResponse<CorrespondentKeyValueDto>()
            {
                Data = new CorrespondentKeyValueDto()
                {
                    DefaultCorrespondentGroup = defaultCorrespondentGroup > 0 ? defaultCorrespondentGroup : null,
                    DefaultDetailAccountGroup = defaultDetailAccountGroup > 0 ? defaultDetailAccountGroup : null,
                    IsAllowDuplicatedNationalId = isAllowDuplicatedNationalId == "1",
                    IsNationalIdRequired = isNationalIdRequired == "1",
                    IsMobileNoRequired = isMobileNoRequired == "1",
                    IsAllowDuplicatedMobileNo = isAllowDuplicatedMobileNo == "1",
                    IsAllowDuplicatedTel = isAllowDuplicatedTel == "1"
                }
            };
        }
    }
}
