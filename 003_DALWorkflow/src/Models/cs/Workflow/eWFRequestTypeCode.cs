/*
 * Names the request type ids as constants numbered one apart from 101 to 130, so code can compare
 * a RequestTypeId with a name instead of a bare number.
 */
namespace DAL.Workflow.Models.cs.Workflow
{
    /// <summary>
    /// Request types (RequestTypeId in WF_RequestType) of the student, academic and general
    /// requests that the request-type screens single out.
    /// </summary>
    public enum eWFRequestTypeCode
    {
        /// <summary>
        /// Each value must equal its RequestTypeId row, so renumbering a member points every use of
        /// it at a different request type. The Stu members, 101 to 108, cover student excuse,
        /// mission, permission, absence and termination requests.
        /// </summary>
        StuRegularExcuse = 101,
        StuOfficialMission = 102,
        StuNormalPermission = 103,
        StuAbsenceException = 104,
        StuRegularExcuseComittee = 105,
        StuRequestTermination = 106,
        StuAbsence = 107,
        StuRequestIntoToClassWithAbsenceLevel = 108,
        /// <summary>
        /// Values 109 to 121 carry no Stu or Ac prefix. They cover department permission, service,
        /// report, poll, transport and performance-evaluation import types.
        /// </summary>
        DepartmentHelthPermission = 109,
        AcceptOrRejectAddService = 110,
        GeneralExcuseListCreation = 111,
        LeaveGroupCreation = 112,
        ReportMobileDeviceApplicationUsage = 113,
        LeavesGroupsComparison = 114,
        AddReportsPlatform = 115,
        JobSatisfactionPoll = 116,
        CrucialData = 117,
        GarpYearlyEnd = 118,
        CampusTransportation = 119,
        ImportEmployeePerformanceEvaluation = 120,
        ImportEmployeesPerformanceEvaluationAtOnce = 121,
        /// <summary>
        /// The AcRequestReport members, 122 to 130, give one request type per audience level, from
        /// dean through school managers.
        /// </summary>
        AcRequestReportDean = 122,
        AcRequestReportVice = 123,
        AcRequestReportPresident = 124,
        AcRequestReportBoardOfTrustees = 125,
        AcRequestReportHeadsOfContracts = 126,
        AcRequestReportManagersOfContracts = 127,
        AcRequestReportHeadsOfDepartments = 128,
        AcRequestReportRepresentativesOfDepartment = 129,
        AcRequestReportSchoolManagers = 130
    }
}
