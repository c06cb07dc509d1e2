// Stand-in for the maker's DALTATO.ArchitectureBase (not served by any registry): the privilege
// codes of the ERP screens, as stored in the users' security group privileges.
namespace DALTATO.ArchitectureBase.APPServices.ApplicationServices
{
    public enum ePrivilageCode
    {
        TrainingRequestAdd = 3401,
        StudentOfficialMission = 3402,
        StudentNormalPermission = 3403,
        StudentAbsent = 3404,
        GeneralExcuse = 3405,
        StudentSettlement = 3406,
        StudentAbsence = 3407,
        StudentEntryLesson = 3408,
        DepartmentHelthPermission = 3409,
        AcceptOrRejectAddServicePage = 3410,
        AcademicRequestReportDean = 3411,
        AcademicRequestReportVice = 3412,
        AcademicRequestReportPresident = 3413,
        AcademicRequestReportBoardOfTrustees = 3414,
        AcademicRequestReportHeadsOfContracts = 3415,
        AcademicRequestReportManagersOfContracts = 3416,
        AcademicRequestReportHeadsOfDepartments = 3417,
        AcademicRequestReportDepartmentRepresentatives = 3418,
        AcademicRequestReportSchoolManagers = 3419
    }
}
