/*
 * Returns one page of correspondent items, filtered by audience, financial type, personnel
 * assignment and active status, plus the search text and selected code inherited from
 * PagingComboItemParamDto. The handler forwards these to the repository's GetItemsAsync and wraps
 * the result in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetItemsCorrespondentQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CorrespondentItemDto>>>
    {
        /// <summary>
        /// Sent in JSON as the enum member's name.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public FinancialType FinancialType { get; set; }
        /// <summary>
        /// This and the next two nullable flags reach the repository unchanged, null included.
        /// </summary>
        public bool? AssignToPersonnel { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsAudience { get; set; }
    }

    internal sealed class GetItemsCorrespondentQueryHandler : IRequestHandler<GetItemsCorrespondentQuery, BaseCommandResponse<ResultSet<CorrespondentItemDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetItemsCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CorrespondentItemDto>>> Handle(GetItemsCorrespondentQuery request, CancellationToken cancellationToken)
        {
            // A missing PageNo defaults to page 1. The argument order differs from the property
            // order, with IsAudience passed first.
            var result = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetItemsAsync(request.IsAudience, request.FinancialType, request.AssignToPersonnel, request.IsActive, request.Search, request.SelectedCode, request.PageNo ?? 1);

            return new BaseCommandResponse<ResultSet<CorrespondentItemDto>>()
            {
                Data = result

            };
        }
    }
}
