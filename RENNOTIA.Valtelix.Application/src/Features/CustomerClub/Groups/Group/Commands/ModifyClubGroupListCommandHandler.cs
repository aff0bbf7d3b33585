using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands
{
    /// <summary>
    /// Modify Club Group List
    /// </summary>
    internal sealed class ModifyClubGroupListCommandHandler : IRequestHandler<ModifyClubGroupListCommand, BaseCommandResponse<bool>>
    {
        #region Constructor(s)

        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;

        public ModifyClubGroupListCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        #endregion Constructor(s)
        /// <summary>
        /// pass List of Club Group then Do all Insert,Update,Delete operation if it necessary
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(ModifyClubGroupListCommand request, CancellationToken cancellationToken)
        {
            // fetch ClubGroup list
            var lstGroup = await _unitOfWorkContext.GetUnitOfWork().ClubGroupRepository.GetAsync();
            // The list is materialized once so every later lookup and the delete pass compare
            // against the same snapshot taken before any insert or update.
            var clubGroups = lstGroup.ToList();
            if (clubGroups.Any())
            {
                // Every incoming tier is bound to the setting id of the first stored tier; with no
                // stored tiers the incoming setting ids are left as sent.
                request.GroupData.ForEach(x => x.ClubGroupSettingId = clubGroups.FirstOrDefault()?.ClubGroupSettingId ?? 0);
            }

            // One failed step only clears this flag; the loop keeps going, so earlier and later
            // changes stay applied and nothing is rolled back.
            bool result = true;
            // loop through GroupData, Check if any club Group coming from UI Grid belong to itself then Update If not Insert it. 
            foreach (var group in request.GroupData)
            {
                // An id of zero or below always goes to create, even if a stored row had that id,
                // so new grid rows can be sent with Id 0.
                if (clubGroups.Any(x => x.Id == group.Id && group.Id > 0))
                {
                    var resultUpdate = await _mediator.Send(new UpdateClubGroupCommand()
                    {
                        Model = group
                    }, cancellationToken);
                    if (!resultUpdate.Data)
                    {
                        result = false;
                    }
                }
                else{

                 var resultCreate = await _mediator.Send(new CreateClubGroupCommand()
                 {
                     Model = group
                 }, cancellationToken);
                 // Create reports a new id; zero or a negative value is read as failure.
                 if (resultCreate.Data <= 0)
                 {
                     result = false;                        
                 }
                }
            }

            // Check all Club Groups that currently exist. but In UI grid , they didn't exist so we have to delete them.
            var deleteItems = clubGroups.Where(x => request.GroupData.All(g => g.Id != x.Id)).ToList();

            foreach (var item in deleteItems)
            {
                var resultDel = await _mediator.Send(new DeleteClubGroupCommand()
                {
                   ClubGroupId = item.Id
                }, cancellationToken);
                if (!resultDel.Data)
                {
                    result = false;
                }
            }

            // Success is always returned; the outcome of the individual steps is carried only in
            // the boolean data.
            return BaseCommandResponse<bool>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
