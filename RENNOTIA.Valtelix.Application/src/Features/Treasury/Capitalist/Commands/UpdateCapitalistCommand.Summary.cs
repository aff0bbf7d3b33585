using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

/// <summary>
/// Unlike create, Code is required here, since it identifies the holder to edit.
/// </summary>
public partial class UpdateCapitalistCommand : CapitalistParamDto, IRequest<BaseCommandResponse<bool>>
{
}
