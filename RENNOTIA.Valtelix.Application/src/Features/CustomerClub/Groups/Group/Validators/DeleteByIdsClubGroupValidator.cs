/*
 * Blocks deleting a set of club groups when the query repository returns any summary for the given
 * ids. One async rule checks the whole command. Its failure message is a translated header saying
 * the groups are used in customer status calculation, followed by each group name.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;
using MediatR;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Validators;

public class DeleteByIdsClubGroupValidator : AbstractValidator<DeleteByIdsClubGroupCommand>
{
    public DeleteByIdsClubGroupValidator(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c).CustomAsync(async (command, context, token)
            =>
        {


           
                var clubGroup = await unitOfWork
                    .ClubGroupQueryRepository
                    .GetClubGroupSummaryByGroupId(command.ClubGroupIds);

                // An empty result passes. A single returned group is enough to fail the whole
                // command.
                if (clubGroup.Count > 0)
                {

                    // Only the noun in the header changes: the singular form for one group, the
                    // plural for several.
                    var countText = clubGroup.Count == 1 ? "گروه" : "گروه های";
                    var errorMessage = translate.GetValue($"امکان حذف برای {countText} زیر وجود ندارد چرا که در محاسبه وضعیت مشتریان بکار رفته است") + "\n";
                    errorMessage += string.Join("\n", clubGroup.Select(r => { return r.GroupName; })) + "\n";
                    context.AddFailure(errorMessage);
                }

        });

    }
}
