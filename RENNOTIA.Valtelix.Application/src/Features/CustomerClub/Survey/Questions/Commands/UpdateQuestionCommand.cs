/*
 * Replaces a survey question with the contents of a QuestionDto. The rating and options are
 * normalised the same way as on create. A new Question entity carrying the existing Id is then
 * built with the submitted options, and the repository's UpdateAsync result is returned.
 */
using System.Linq;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;

public class UpdateQuestionCommand : IRequest<BaseCommandResponse<bool>>
{
	public QuestionDto Data { get; set; }
}
internal sealed class UpdateQuestionCommandHandler : IRequestHandler<UpdateQuestionCommand, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public UpdateQuestionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<bool>> Handle(UpdateQuestionCommand request, CancellationToken cancellationToken)
	{
		if ((int)request.Data.Rating > 0 && (int)request.Data.Rating < 6)
		{
			// Clearing options here matches UpdateQuestionCommandValidator, which treats every
			// stored option as removed for ratings 1 to 5 and rejects the update if any of them is
			// used in an answer.
			request.Data.Options.Clear();
		}
		else
		{
			request.Data.Rating = (request.Data.Options.Any() ? RatingType.choice_question : RatingType.descriptive);
		}
		IUnitOfWork unitOfWork = this._unitOfWorkContext.GetUnitOfWork();
		Question entity = new Question(request.Data.QuestionTitle, request.Data.QuestionText, request.Data.IsMultiSelect, request.Data.Rating, request.Data.IsRequired, request.Data.AnswerMaxLength, request.Data.AnswerMinLength)
		{
			Id = request.Data.Id
		};
		foreach (QuestionOptionDto option in request.Data.Options)
		{
			entity.AddOption(option.Text, option.Id, option.OrderNo);
		}
		return BaseCommandResponse<bool>.Success(await unitOfWork.QuestionRepository.UpdateAsync(entity));
	}
}
