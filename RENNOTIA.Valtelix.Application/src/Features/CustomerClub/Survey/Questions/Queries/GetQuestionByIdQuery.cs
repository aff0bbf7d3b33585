/*
 * Fetches one survey question by id and returns the repository's QuestionDto as a success. The
 * value is not checked, so an unknown id yields whatever GetByIdAsync gives back, still flagged as
 * success. UpdateQuestionCommandValidator reads the same repository method to find the stored
 * options.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;

public class GetQuestionByIdQuery : IRequest<BaseCommandResponse<QuestionDto>>
{
	public int Id { get; set; }
}
internal sealed class GetQuestionByIdQueryHandler : IRequestHandler<GetQuestionByIdQuery, BaseCommandResponse<QuestionDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetQuestionByIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<QuestionDto>> Handle(GetQuestionByIdQuery request, CancellationToken cancellationToken)
	{
		return BaseCommandResponse<QuestionDto>.Success(await this._unitOfWorkContext.GetUnitOfWork().QuestionRepository.GetByIdAsync(request.Id));
	}
}
