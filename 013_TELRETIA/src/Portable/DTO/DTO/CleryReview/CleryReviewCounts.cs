/*
 * Six drug, alcohol and weapon referral and arrest counts, plus the record count and min/max dates
 * inherited from CleryReviewDateRange.
 */
namespace TELRETIA.Portable.DTO.DTO.CleryReview
{
    public class CleryReviewCounts : CleryReviewDateRange
    {
        public int DrugReferrals { get; set; }
        public int AlcoholReferrals { get; set; }
        public int WeaponReferrals { get; set; }
        public int DrugArrests { get; set; }
        public int AlcoholArrests { get; set; }
        public int WeaponArrests { get; set; }
    }
}
