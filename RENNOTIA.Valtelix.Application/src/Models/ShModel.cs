/*
 * ShModel groups one Sh1Model with a list of Sh2Model rows.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Models;

public class ShModel
{
    public Sh1Model Sh1 { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null until assigned.
    /// </summary>
    public List<Sh2Model> Sh2 { get; set; }
}

public class Sh1Model
{
    /// <summary>
    /// Sh1Model has a string Id and single-letter string properties A through O, plus Z.
    /// </summary>
    public string Id { get; set; }
    public string A  { get; set; }
    public string B  { get; set; }
    public string C  { get; set; }
    public string D  { get; set; }
    public string E  { get; set; }
    public string F  { get; set; }
    public string G  { get; set; }
    public string H  { get; set; }
    public string I  { get; set; }
    public string J  { get; set; }
    public string K  { get; set; }
    public string L  { get; set; }
    public string M  { get; set; }
    public string N  { get; set; }
    public string O  { get; set; }
    public string Z  { get; set; }
}
public class Sh2Model
{
    /// <summary>
    /// Here Id is a long, unlike Sh1Model's string Id, and the string properties run A through F,
    /// plus Z.
    /// </summary>
    public long Id { get; set; }
    public string A { get; set; }
    public string B { get; set; }
    public string C { get; set; }
    public string D { get; set; }
    public string E { get; set; }
    public string F { get; set; }
    public string Z { get; set; }
}
