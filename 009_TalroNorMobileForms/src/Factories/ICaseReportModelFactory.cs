/*
 * Factory contract that builds a CaseReportModel from a CaseReport DTO.
 */
using TELRETIA.Portable.DTO.CaseReport;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Factories
{
    public interface ICaseReportModelFactory
    {
        CaseReportModel Create(CaseReport caseReport);
    }
}
