/*
 * Queries club group settings with a caller-supplied predicate. The predicate is written against
 * the DTO type and converted with Mapster into a predicate over the ClubGroupSetting entity. It
 * goes to the repository together with an alias map, and the matching entities are mapped back to
 * DTOs for the success response.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Queries
{
    /// <summary>
    /// Get Collection
    /// </summary>
    public class GetClubGroupSettingQuery : IRequest<BaseCommandResponse<IEnumerable<ClubGroupSettingDto>>>
    {
        /// <summary>
        /// Callers express the filter in DTO terms, so they never need to reference the domain
        /// entity.
        /// </summary>
        public Expression<Func<ClubGroupSettingDto, bool>> predicate { get; set; }

        /// <summary>
        /// The handler passes this to the repository untouched and never reads it.
        /// </summary>
        public Dictionary<string, string> aliasMap { get; set; }
    }

    internal sealed class GetClubGroupSettingQueryHandler : IRequestHandler<GetClubGroupSettingQuery, BaseCommandResponse<IEnumerable<ClubGroupSettingDto>>>
    {
        #region Constructor(s)
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetClubGroupSettingQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        #endregion Constructor(s)
        public async Task<BaseCommandResponse<IEnumerable<ClubGroupSettingDto>>> Handle(GetClubGroupSettingQuery request, CancellationToken cancellationToken)
        {
            // Conversion happens before the repository call, so the repository receives an
            // entity-typed expression.
            var data = await _unitOfWorkContext.GetUnitOfWork().ClubGroupSettingRepository.GetAsync( request.predicate.Adapt<Expression<Func<ClubGroupSetting, bool>>>(), request.aliasMap);
            // Results are mapped back to DTOs, so callers get the same type they filtered on; an
            // empty result becomes an empty sequence.
            return BaseCommandResponse<IEnumerable<ClubGroupSettingDto>>.Success(data.Adapt<IEnumerable<ClubGroupSettingDto>>(), "عملیات با موفقیت انجام شد");
        }
    }
}
