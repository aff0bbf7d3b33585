/*
 * Fetches the survey questions whose ids are in the request list and returns them as a success.
 * The list is passed to GetByIdsAsync unchanged, so order, duplicates and ids that match nothing
 * are left entirely to the repository. The handler adds no checks and no mapping.
 */
using System.Collections.Generic;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;

public class GetQuestionsByIdsQuery : IRequest<BaseCommandResponse<List<QuestionDto>>>
{
	public List<int> Ids { get; set; }
}
internal sealed class GetQuestionsByIdsQueryHandler : IRequestHandler<GetQuestionsByIdsQuery, BaseCommandResponse<List<QuestionDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetQuestionsByIdsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<List<QuestionDto>>> Handle(GetQuestionsByIdsQuery request, CancellationToken cancellationToken)
	{
		return BaseCommandResponse<List<QuestionDto>>.Success(await this._unitOfWorkContext.GetUnitOfWork().QuestionRepository.GetByIdsAsync(request.Ids));
	}
}
