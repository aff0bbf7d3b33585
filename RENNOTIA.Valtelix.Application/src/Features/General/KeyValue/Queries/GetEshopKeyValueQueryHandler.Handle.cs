/*
 * Builds EshopKeyValueDto from eight entries in the Public section, read one after another through
 * the same unit of work. Name and activity name are returned as stored text. The customer,
 * customer group, account group and document type go through ToLong, and the two flags go through
 * ToBool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetEshopKeyValueQueryHandler : IRequestHandler<GetEshopKeyValueQuery, BaseCommandResponse<EshopKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetEshopKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<EshopKeyValueDto>> Handle(GetEshopKeyValueQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var name = await unitOfWork.KeyValueRepository.GetValueAsync("EshopName", "Public", "");

            var isActive = await unitOfWork.KeyValueRepository.GetValueAsync("EshopIsActive", "Public", "");

            var documentType = await unitOfWork.KeyValueRepository.GetValueAsync("EshopDocumentType", "Public", "");

            var isNewCorrespondent = await unitOfWork.KeyValueRepository.GetValueAsync("EshopIsNewCorrespondent", "Public", "");

            var defaultCustomer = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultCustomer", "Public", "");

            var defaultCustomerGroup = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultCustomerGroup", "Public", "");

            var defaultDetailAccountGroup = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultDetailAccountGroup", "Public", "");

            var activityName = await unitOfWork.KeyValueRepository.GetValueAsync("EshopActivityName", "Public", "");

            // DefaultCustomerGroup is the same key that the correspondent settings handler reads,
            // but here its ToLong result is passed on without the positive check that turns 0 into
            // null there. DefaultDetailAccountGroup comes from its own Public key here, not from
            // the LinkHesab entry that the correspondent handler uses for its field of the same
            // name.
            return new BaseCommandResponse<EshopKeyValueDto>()
            {
                Data = new EshopKeyValueDto()
                {
                    Name = name,
                    ActivityName = activityName,
                    DefaultCustomer = defaultCustomer.ToLong(),
                    DefaultCustomerGroup = defaultCustomerGroup.ToLong(),
                    DefaultDetailAccountGroup = defaultDetailAccountGroup.ToLong(),
                    DocumentType = documentType.ToLong(),
                    IsActive = isActive.ToBool(),
                    IsNewCorrespondent = isNewCorrespondent.ToBool(),
                }
            };
        }
    }
}
