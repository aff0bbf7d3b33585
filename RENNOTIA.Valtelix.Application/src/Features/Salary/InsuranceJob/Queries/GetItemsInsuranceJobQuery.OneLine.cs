/*
 * Combo lookup request whose inherited Search and SelectedCode are handed to the repository to
 * list insurance jobs as code-name pairs.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;

public class GetItemsInsuranceJobQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>;
