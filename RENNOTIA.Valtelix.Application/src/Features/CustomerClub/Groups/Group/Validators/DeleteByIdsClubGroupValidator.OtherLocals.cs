/*
 * Validates a request to delete club groups by their ids. One async rule covers the whole command.
 * It asks the club group query repository for summaries of the given ids, and if any come back it
 * adds one failure naming those groups. The unit of work is fetched once in the constructor and
 * captured by the rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Validators;

public class DeleteByIdsClubGroupValidator : AbstractValidator<DeleteByIdsClubGroupCommand>
{
    public DeleteByIdsClubGroupValidator(
    IUnitOfWorkContext unitOfWorkContext,
    MediatR.IMediator mediator,
    ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The rule targets the command itself, so one failure covers all the ids at once instead
        // of one failure per id.
        RuleFor(c => c)
        .CustomAsync(async (command, context, token) =>
        {
            var campaignClubGroups = await unitOfWork.ClubGroupQueryRepository.GetClubGroupSummaryByGroupId(command.ClubGroupIds);
            // Any returned summary blocks the delete; an empty result adds no failure and the rule
            // passes.
            if (campaignClubGroups.Count > 0)
            {
                // Picks the singular wording when exactly one group matched and the plural wording
                // otherwise.
                var count = campaignClubGroups.Count == 1 ? "گروه" : "گروه های";
                var message = translate.GetValue("امکان حذف برای " + count + " زیر وجود ندارد چرا که در محاسبه وضعیت مشتریان بکار رفته است") + "\n";
                // Each group name goes on its own line, with a trailing newline. For example,
                // groups A and B give "header\nA\nB\n".
                message += string.Join("\n", campaignClubGroups.Select(r => r.GroupName)) + "\n";

                context.AddFailure(message);
            }
        });
    }
}
