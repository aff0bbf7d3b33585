using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;
internal sealed partial class CreateDefaultSummaryCommandHandler : IRequestHandler<CreateDefaultSummaryCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
}
