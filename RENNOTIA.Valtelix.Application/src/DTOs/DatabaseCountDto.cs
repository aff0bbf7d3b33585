/*
 * Holds an integer count together with a creation DateTime.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs;

public class DatabaseCountDto
{
    public int Count { get; set; }
    public DateTime CreatedDate { get; set; }
}
