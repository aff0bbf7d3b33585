/*
 * Validates a question-creation command by applying the shared question DTO rules to its Data
 * payload, with failures reported under that property.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Validators;

public class CreateQuestionCommandValidator : AbstractValidator<CreateQuestionCommand>
{
	public CreateQuestionCommandValidator()
	{
		RuleFor(x => x.Data).SetValidator(new QuestionDtoValidator());
	}
}
