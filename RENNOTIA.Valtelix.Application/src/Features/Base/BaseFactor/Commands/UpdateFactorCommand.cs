/*
 * Update request that carries every factor field from FactorParamDto, plus a nullable
 * return-from-canceled flag and the item rows removed during editing.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

public class UpdateFactorCommand:FactorParamDto,IRequest<BaseCommandResponse<bool>>
{
    public bool? IsReturnFromCanceled { get; set; }
    public IEnumerable<FactorItemLiteDto> Out_DeletedProducts { get; set; }
}
