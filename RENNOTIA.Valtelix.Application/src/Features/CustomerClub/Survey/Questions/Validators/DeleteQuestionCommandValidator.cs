/*
 * Stops questions from being deleted while any survey still uses them. The async rule asks the
 * survey repository whether any requested id is referenced, and only then loads the matching rows
 * to build a single failure message listing their question titles.
 */
using MediatR;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Validators;

public class DeleteQuestionCommandValidator : AbstractValidator<DeleteQuestionByIdsCommand>
{
	public DeleteQuestionCommandValidator(IUnitOfWorkContext unitOfWorkContext, MediatR.IMediator mediator, ITranslate translate)
	{
		// The unit of work is fetched once when the validator is constructed and reused by every
		// validation run of this instance.
		var unitOfWork = unitOfWorkContext.GetUnitOfWork();
		RuleFor(c => c).CustomAsync(async (command, context, token) =>
		{
			var isExist = await unitOfWork.SurveyInfoRepository.IsSurveyExistByQuestionIds(command.Ids);
			if (isExist == true)
			{
				var getInfo = await unitOfWork.SurveyInfoRepository.CheckSurveyExistByQuestionIds(command.Ids);

				// Singular wording is chosen when exactly one row comes back, plural otherwise.
				var questionText = getInfo.Count == 1 ?
					"سوال" :
					"سوالات";

				string message = translate.GetValue($"امکان حذف برای {questionText} زیر وجود ندارد چرا که در نظر سنجی بکار رفته است") + "\n";
				// Titles are listed one per line beneath the translated header line.
				message += string.Join("\n", getInfo.Select(r => r.QuestionTitle)) + "\n";
				context.AddFailure(message);
			}
		});
	}
}
