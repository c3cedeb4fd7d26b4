/*
 * The same six referral and arrest counts as CleryReviewCounts, but without the inherited record
 * count and date range.
 */
namespace TELRETIA.Portable.DTO.DTO.CleryReview
{
    public class CleryReviewCountsToExport
    {
        public int DrugReferrals { get; set; }
        public int AlcoholReferrals { get; set; }
        public int WeaponReferrals { get; set; }
        public int DrugArrests { get; set; }
        public int AlcoholArrests { get; set; }
        public int WeaponArrests { get; set; }
    }
}
