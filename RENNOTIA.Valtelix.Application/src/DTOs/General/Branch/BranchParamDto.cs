/*
 * Branch input carrying a name, an active flag and an optional detail account code, but no Code.
 */
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Shared.Common.Models;

#nullable disable

using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Branch
{
    public class BranchParamDto
    {
        public string Name { get; set; }

        public bool IsActive { get; set; }

        public long? DetailAccountCode { get; set; }
    }
}
