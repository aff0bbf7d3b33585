using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Validators;

/// <summary>
/// Rejects an update that would drop answer options already used in survey responses, listing every
/// such option in one failure message.
/// </summary>
public class UpdateQuestionCommandValidator : AbstractValidator<UpdateQuestionCommand>
{
	public UpdateQuestionCommandValidator(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
	{
		base.RuleFor(x => x.Data).SetValidator(new QuestionDtoValidator(), Array.Empty<string>());
		IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
		base.RuleFor((UpdateQuestionCommand c) => c).CustomAsync(async delegate (UpdateQuestionCommand command, ValidationContext<UpdateQuestionCommand> context, CancellationToken token)
		{
			// Options stored for the question whose Id is absent from the submitted list are the
			// ones being removed; only those are checked against responses. A scale rating (types 1 to 5)
			// keeps no options (the handler clears them), so then every stored option is removed.
			List<QuestionOptionDto> removedOptions = (await unitOfWork.QuestionRepository.GetByIdAsync(command.Data.Id)).Options.Where((QuestionOptionDto eo) => ((int)command.Data.Rating > 0 && (int)command.Data.Rating < 6) || !command.Data.Options.Any((QuestionOptionDto o) => o.Id == eo.Id)).ToList();
			List<int> ids = removedOptions.Select((QuestionOptionDto x) => x.Id).ToList();
			if (await unitOfWork.QuestionRepository.IsOptionInResult(ids, command.Data.Id))
			{
				List<QuestionOptionDto> usedOptions = await unitOfWork.QuestionRepository.CheckOptionExistInResult(ids, command.Data.Id);
				// Singular or plural wording is chosen by how many used options were found.
				string optionWord = ((usedOptions.Count == 1) ? "گزینه" : "گزینه های");
				string message = translate.GetValue("امکان حذف برای " + optionWord + " زیر وجود ندارد چرا که در پاسخ نامه بکار رفته است") + "\n";
				// Each blocked option's text goes on its own line after the translated message.
				message += string.Join("\n", usedOptions.Select((QuestionOptionDto r) => r.Text));
				message += "\n";
				context.AddFailure(message);
			}
		});
	}
}
