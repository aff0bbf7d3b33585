/*
 * Checks a question's title and text for presence and length. For choice questions it also
 * requires at least one option and checks each option's text and order number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Validators;

public class QuestionDtoValidator : AbstractValidator<QuestionDto>
{
	public QuestionDtoValidator()
	{
		RuleFor(x => x.QuestionTitle).NotEmpty()
			.WithMessage("عنوان سوال الزامی است")
			.MaximumLength(250)
			.WithMessage("عنوان سوال نباید بیش از 250 کاراکتر باشد");

		RuleFor(x => x.QuestionText).NotEmpty()
			.WithMessage("متن سوال الزامی است")
			.MaximumLength(2000)
			.WithMessage("متن سوال نباید بیش از 2000 کاراکتر باشد");

		// Option rules run only when Rating is choice_question. For any other rating, Options is
		// not checked even if it is empty or holds blank entries.
		When(x => 
			x.Rating == RatingType.choice_question ||
			x.Rating == RatingType.choice_question,
			() =>
			{
				RuleFor(x => x.Options)
					.NotEmpty()
					.WithMessage("لطفا حداقل یک گزینه اضافه کنید");

				RuleForEach(x => x.Options)
					.ChildRules(option =>
					{
						option.RuleFor(o => o.Text)
							.NotEmpty()
							.WithMessage("متن گزینه نباید خالی باشد")
							.MaximumLength(250)
							.WithMessage("متن گزینه نباید بیش از 250 کاراکتر باشد");

						// Zero is accepted, so options numbered from 0 pass and only negative
						// order numbers fail.
						option.RuleFor(o => o.OrderNo)
							.GreaterThanOrEqualTo(0)
							.WithMessage("OrderNo نامعتبر است");
					});
			});
	}
}
