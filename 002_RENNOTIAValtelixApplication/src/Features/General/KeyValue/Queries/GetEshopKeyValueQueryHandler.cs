using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    /// <summary>
    /// Builds the shop defaults from eight stored keys; three of them, the default customer,
    /// customer group and detail account group, carry no Eshop prefix.
    /// </summary>
    internal sealed class GetEshopKeyValueQueryHandler : IRequestHandler<GetEshopKeyValueQuery, BaseCommandResponse<EshopKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _uowContext;
        public GetEshopKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _uowContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<EshopKeyValueDto>> Handle(GetEshopKeyValueQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _uowContext.GetUnitOfWork();

            string name = await unitOfWork.KeyValueRepository.GetValueAsync("EshopName");
            string activeStatus = await unitOfWork.KeyValueRepository.GetValueAsync("EshopIsActive");
            string DocType = await unitOfWork.KeyValueRepository.GetValueAsync("EshopDocumentType");
            string isNewPerson = await unitOfWork.KeyValueRepository.GetValueAsync("EshopIsNewCorrespondent");
            string defPerson = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultCustomer");
            string defPersonGroup = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultCustomerGroup");
            string defDetGroup = await unitOfWork.KeyValueRepository.GetValueAsync("DefaultDetailAccountGroup");
            string act = await unitOfWork.KeyValueRepository.GetValueAsync("EshopActivityName");

            // Identifiers pass -1 as the ToLong default and both flags pass false as the ToBool
            // default; Name and ActivityName stay raw strings.
            EshopKeyValueDto result = new EshopKeyValueDto()
            {
                Name = name,
                ActivityName = act,
                DefaultCustomer = defPerson.ToLong(-1),
                DefaultCustomerGroup = defPersonGroup.ToLong(-1),
                DefaultDetailAccountGroup = defDetGroup.ToLong(-1),
                DocumentType = DocType.ToLong(-1),
                IsActive = activeStatus.ToBool(false),
                IsNewCorrespondent = isNewPerson.ToBool(false)
            };

            return new BaseCommandResponse<EshopKeyValueDto>
            {
                Data = result
            };
        }
    }
}
