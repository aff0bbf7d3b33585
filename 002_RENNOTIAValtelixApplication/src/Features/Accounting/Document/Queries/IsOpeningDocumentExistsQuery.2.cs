using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class IsOpeningDocumentExistsQuery : IRequest<BaseCommandResponse<bool>>
{
}

/// <summary>
/// Checks whether an opening document exists for the fiscal year taken from the login token.
/// </summary>
internal sealed class IsOpeningDocumentExistsQueryHandler : IRequestHandler<IsOpeningDocumentExistsQuery, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	private readonly ITokenHelper _tokenHelper;

	public IsOpeningDocumentExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
	{
		this._unitOfWorkContext = unitOfWorkContext;
		this._tokenHelper = tokenHelper;
	}

	public async Task<BaseCommandResponse<bool>> Handle(IsOpeningDocumentExistsQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// The fiscal year comes from the token rather than the request, so a caller can only ask
		// about the year they are logged into.
		short fiscalYear = TextExtensions.ToShort(_tokenHelper.LoginInfo.CurrentYear);
		bool data = await unitOfWork.DocumentRepository.IsExistOpeningDocumentAsync(fiscalYear);
		return new BaseCommandResponse<bool>
		{
			Data = data
		};
	}
}
