/*
 * Types for discount evaluation. TargetsDto carries an order date and the product prices to check.
 * ConditionEvaluationResult and CampaignDiscountEvaluationResult report pass state and messages
 * for each condition and campaign, and CampaignDiscountSummary groups the best discounts with the
 * campaign results. Every list starts empty.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.DiscountEnginDto
{
    public class CalculatedTargetPriceDto
    {
        public long ProductCode { get; set; }
        public long? PropertyProductCode { get; set; }
        public long Price { get; set; }
        public long DiscountAmount { get; set; }

        /// <summary>
        /// Casting to decimal before dividing keeps the fraction. Price 300 and DiscountAmount 1
        /// give 0.333 times 100, rounded to 0.3, where long division would give 0. A Price of 0
        /// returns 0 instead of dividing by zero.
        /// </summary>
        public decimal CalculatedDiscountPercent
        {
            get
            {
                if (Price == 0) return 0;
                return Math.Round((decimal)DiscountAmount / Price * 100, 1);
            }
        }
    }

    public class CampaignDiscountSummary
    {
        public List<CalculatedTargetPriceDto> BestDiscounts { get; set; }
        = new List<CalculatedTargetPriceDto>();
        public List<CampaignDiscountEvaluationResult> CampaignResults { get; set; }
            = new List<CampaignDiscountEvaluationResult>();
    }
    public class CampaignDiscountEvaluationResult
    {
        public int CampaignId { get; set; }
        public string CampaignName { get; set; }
        public bool IsPassed { get; set; }

        public List<CalculatedTargetPriceDto> DiscountTargets { get; set; }
            = new List<CalculatedTargetPriceDto>();

        public List<string> ResultMessage { get; set; } = new List<string>();
    }
    public class ConditionEvaluationResult
    {
        public bool IsPassed { get; set; }
        public List<string> Messages { get; set; } = new();
    }
    public class TargetsDto
    {
        public DateTime OrderDate { get; set; }
        public List<TargetsPriceDto> TargetsPrice { get; set; } = new();
    }
    public class TargetsPriceDto
    {
        public long ProductCode { get; set; }
        public long? PropertyProductCode { get; set; }
        public long Price { get; set; }
    }
}
