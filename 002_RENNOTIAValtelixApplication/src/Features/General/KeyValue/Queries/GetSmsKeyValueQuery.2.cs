using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetSmsKeyValueQueryHandler : IRequestHandler<GetSmsKeyValueQuery, BaseCommandResponse<SmsKeyValueDto>>
{
    IUnitOfWorkContext _unitOfWorkContext { get; }
}
