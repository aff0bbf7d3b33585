/*
 * Declares the empty MediatR request asking for correspondent key-value settings as a
 * CorrespondentKeyValueDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetCorrespondentKeyValueQuery : IRequest<BaseCommandResponse<CorrespondentKeyValueDto>>
{
}
