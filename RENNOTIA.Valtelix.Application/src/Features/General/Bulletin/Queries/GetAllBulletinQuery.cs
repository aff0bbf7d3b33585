/*
 * Returns one page of bulletins matching the inherited filter, sort and page number, optionally
 * narrowed by a validation state. The handler forwards these values to the repository and returns
 * its result set unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries
{
    public class GetAllBulletinQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BulletinsDto>>>
    {
        /// <summary>
        /// With this converter, the enum is read from and written to JSON as its member name rather
        /// than its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public BulletinValidationState? ValidationState { get; set; }
    }
    internal sealed class GetAllBulletinQueryHandler : IRequestHandler<GetAllBulletinQuery, BaseCommandResponse<ResultSet<BulletinsDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetAllBulletinQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<BulletinsDto>>> Handle(GetAllBulletinQuery request, CancellationToken cancellationToken)
        {
            // A missing ValidationState becomes the enum's default value, the member numbered
            // zero, so the repository always receives a concrete state. The filter, sort and page
            // number come from FilterModel.
            ResultSet<BulletinsDto> bulletinsDtos = await _unitOfWorkContext.GetUnitOfWork().BulletinRepository.GetAllAsync(request.ValidationState.GetValueOrDefault(), request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<BulletinsDto>>
            {
                Data = bulletinsDtos,
            };
        }
    }
}
