/*
 * Serves a paged list of correspondent items by passing the request's filters straight to the
 * repository's GetItemsAsync. The filters are audience, financial type, personnel assignment,
 * active state, free-text search and selected code.
 */
using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetItemsCorrespondentQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CorrespondentItemDto>> >
    {
        /// <summary>
        /// Reads and writes the enum in JSON as its member name rather than as its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public FinancialType FinancialType { get; set; }
        
        /// <summary>
        /// The nullable flags are passed through unchanged, so null reaches the repository as null.
        /// </summary>
        public bool? AssignToPersonnel { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsAudience { get; set; }
    }

    internal sealed class GetItemsCorrespondentQueryHandler : IRequestHandler<GetItemsCorrespondentQuery,
        BaseCommandResponse<ResultSet<CorrespondentItemDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetItemsCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CorrespondentItemDto>>> Handle(GetItemsCorrespondentQuery request,
            CancellationToken cancellationToken)
        {
            // The arguments are positional and IsAudience comes first, unlike the property order,
            // so any reordering must follow GetItemsAsync's signature. A missing PageNo becomes
            // page 1.
            var items =
                await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetItemsAsync(
                    request.IsAudience, request.FinancialType, request.AssignToPersonnel, request.IsActive,
                    request.Search, request.SelectedCode, request.PageNo ?? 1);
            return new BaseCommandResponse<ResultSet<CorrespondentItemDto>>
            {
                Data = items
            };
        }
    }
}
