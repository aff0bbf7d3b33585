/*
 * Declares a MediatR request for a sequence of cloud error DTOs, selected by a start date and an
 * integer error type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Common
{
    public class GetCloudErrorQuery : IRequest<BaseCommandResponse<IEnumerable<CloudErrorDto>>>
    {
        public DateTime FromDate { get; set; }
        public int ErrorType { get; set; }
    }
}
