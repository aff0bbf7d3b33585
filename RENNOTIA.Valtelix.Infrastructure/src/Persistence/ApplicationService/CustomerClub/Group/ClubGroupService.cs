/*
 * Checks the submitted club-group model, strips thousands separators from each group's purchase
 * limits, then creates or updates one group setting through the mediator. For a new setting, the
 * returned Id is stamped on every group. The group list is then sent as one modify command. The
 * method returns a fresh model holding only the group list reloaded with settings, so the caller
 * sees stored values rather than its own input.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.ApplicationService.Group;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupQuery.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Group;

public class ClubGroupService(IMediator mediator) : IClubGroupService
{
    private readonly IMediator _mediator = mediator;

    public async Task<ClubGroupModelService> SaveClubGroupAsync(ClubGroupModelService model)
    {
        // A null model, or a SettingDto that is null or empty, throws ArgumentException before any
        // command is sent.
        if (model == null || model.SettingDto == null || !model.SettingDto.Any())
            throw new ArgumentException("اطلاعات نامعتبر است.");

        model.GroupData.ForEach(x =>
        {
            // Removing commas turns a formatted amount such as "1,200,000" into "1200000" before
            // the strings are mapped to ClubGroupDto.
            x.MaxPurchase = x.MaxPurchase.Replace(",", "");
            x.MinPurchase = x.MinPurchase.Replace(",", "");
            x.MinPurchaseQuantity = x.MinPurchaseQuantity.Replace(",", "");
            x.MaxPurchaseQuantity = x.MaxPurchaseQuantity.Replace(",", "");
        });
        // The first setting entry is the one sent to both the create and the update command.
        var data = model.SettingDto.First();
        var settingId =  (short)0;
        // The Id comes from the first entry with a non-zero Id, and 0 when no entry has one; 0
        // selects the create branch.
        settingId = model.SettingDto.FirstOrDefault(x => x.Id != 0)?.Id ?? 0;
        if (settingId == 0)
        {
            var response = await _mediator.Send(new CreateClubGroupSettingCommand
            {
                Model = data
            });
            // Only newly created settings rewrite ClubGroupSettingId on the groups; on update,
            // each group keeps the value it was submitted with.
            settingId = response.Data;
            foreach (var item in model.GroupData)
                item.ClubGroupSettingId = settingId;
        }
        else
        {
            await _mediator.Send(new UpdateClubGroupSettingCommand { Model = data });
        }

        await _mediator.Send(new ModifyClubGroupListCommand
        {
            GroupData = model.GroupData.Adapt<List<ClubGroupDto>>()
        });

        // When the query returns no Data, the returned GroupData is an empty list.
        var all = await _mediator.Send(new GetAllClubGroupWithSettingQuery());
        return new ClubGroupModelService
        {
            GroupData = all.Data?.Result.Adapt<List<ClubGroupParamDto>>() ?? new()
        };
    }
}
