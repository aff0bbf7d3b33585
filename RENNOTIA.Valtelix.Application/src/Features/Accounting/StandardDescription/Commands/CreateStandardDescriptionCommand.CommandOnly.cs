/*
 * A MediatR request carrying the standard-description parameters it inherits from
 * StandardDescriptionParamDto, answered with a response that wraps a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public class CreateStandardDescriptionCommand : StandardDescriptionParamDto, IRequest<BaseCommandResponse<long>>
{
}
