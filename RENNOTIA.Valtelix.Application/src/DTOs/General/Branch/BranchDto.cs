/*
 * Branch reference with code and name; nullable checks are off, so Name may be null without
 * warnings.
 */
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Shared.Common.Models;

#nullable disable

using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Branch
{
    public class BranchDto
    {
        public long Code { get; set; }

        public string Name { get; set; }
    }
}
