/*
 * Seeds a branch database with raw SQL for delegating employee 9001, signer 9002, request type 74
 * and a one-step track 9000. It then adds a delegation request through
 * IEmployeeDelegationRequestAppService, in a scope whose tenant points at Workflow_Branch1.
 * Finally it finds the request again by its delegation id, loads it by code, and checks that the
 * request took type 74 from its track and kept its delegation.
 */
using BLL.Workflow._IAppServices.AdministrativeRequests;
using DAL.Workflow.ApplicationContext;
using Microsoft.Extensions.DependencyInjection;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using System;
using System.Threading.Tasks;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// Shares the api collection's WorkflowApiFactory with AutoApprovalJobTests, which is why its
    /// codes stay in the 9000 range.
    /// </summary>
    [Collection("api")]
    public class EmployeeDelegationRequestTests
    {
        private readonly WorkflowApiFactory _factory;

        public EmployeeDelegationRequestTests(WorkflowApiFactory factory)
        {
            _factory = factory;
        }

        [Fact]
        public async Task DelegationRequestIsAddedWithItsDelegationAndReadBackWithIt()
        {
            // Employee 9001 (user 9011) files along track 9000 (request type 74, delegation), signed by user 9012.
            _ = _factory.Services; // the start creates the branch databases
            // INSERT OR IGNORE lets a later run against the same database pass over rows that
            // already exist. The track is ordered and has a single step, for user type 2, assigned
            // to user 9012.
            _factory.ExecuteOnBranch(@"
                INSERT OR IGNORE INTO WF_RequestStatus (RequestStatusId, RequestStatusName, RequestStatusNameEn) VALUES (0, 'Pending', 'Pending');
                INSERT OR IGNORE INTO EmployeesExtend (EmployeeCode) VALUES (9001), (9002);
                INSERT OR IGNORE INTO Employees (EmployeeCode, Name, Arabic_Name, Active, IsActive) VALUES (9001, 'Delegating 9001', 'Delegating 9001', 1, 1), (9002, 'Signer 9002', 'Signer 9002', 1, 1);
                INSERT OR IGNORE INTO SecurityUser (SecurityUserCode, UserName, Name, Arabic_Name, EmployeeCode, UserTypeCode, IsActive, AttendanceByProject, RecieveEmailNotifications, IsGeneral) VALUES
                    (9011, 'user9011', 'Delegating 9001', 'Delegating 9001', 9001, 1, 1, 0, 0, 0), (9012, 'user9012', 'Signer 9002', 'Signer 9002', 9002, 2, 1, 0, 0, 0);
                INSERT OR IGNORE INTO WF_RequestType (RequestTypeId, RequestTypeName, RequestTypeNameEn, SenderPort, IsEnableSSL, SendEmailNotification, IsUsed, IsMobile, CanDelegation, DisplayUserName, IsArchive, IsEditable, WorkedByDefaultContract, WorkedByAssignmentContract, SendNotifToEmployee, IsMasterRequest, CategoryCode, SignatureApprovedCommentMandatory, SignatureRefusedComentMandatory, AsyncWhatsAppMessage, IsSmartRequest, IsAffectOnHR, IsRequestClosed, IsSignatureClosed)
                    VALUES (74, 'Delegation', 'Delegation', 0, 0, 0, 1, 0, 1, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0);
                INSERT OR IGNORE INTO WF_Track (TrackId, TrackName, TrackNameEn, IsOrdered, IsOverloadBudget, IgnoreDuplicateUser, SkippSendEmailAfterTrack, RequestTypeId, IsDefault, IsBridge, IsSkippable, MaxDaysCount, IsClosed, IsActive, AllowSkipPenaltyReq, IsAppraisal, IsPromotion)
                    VALUES (9000, 'Delegation 9000', 'Delegation 9000', 1, 0, 0, 0, 74, 0, 0, 0, 0, 0, 1, 0, 0, 0);
                INSERT OR IGNORE INTO WF_TrackDetails (TrackDetailId, TrackId, StepNumber, UserTypeId, UserId, Skippable, IsRecommandOnly) VALUES (9000, 9000, 1, 2, 9012, 0, 0);");

            using var scope = _factory.Services.CreateScope();
            // The tenant comes from the same scope as the service resolved below, and it is given
            // its server and database before that service is resolved.
            var tenant = scope.ServiceProvider.GetRequiredService<TenantContext>();
            (tenant.DbServer, tenant.DbName) = ("127.0.0.1", "Workflow_Branch1");
            var service = scope.ServiceProvider.GetRequiredService<IEmployeeDelegationRequestAppService>();
            // The DTO names track 9000 but no request type; the check at the end expects 74, the
            // type of track 9000. Add must also return a positive number.
            Assert.True(service.Add(new WfMasterRequestDto { TrackCode = 9000, EmployeeCode = 9001, CreatedBy = 9011, RequestDate = DateTime.Today, CreationDate = DateTime.Now,
                EmployeeDelegationRequestNavigations = new EmployeeDelegationRequestDto { DelegationId = 9001 } }) > 0);

            // Delegation id 9001 leads back to the master request code, which GetById then loads
            // together with its delegation navigation.
            var code = service.GetMasterRequestCodeByDelegationId(9001);
            var request = await service.GetById(code);
            // Comparing one tuple checks both the type and the delegation id in a single
            // assertion, and a failure shows both values.
            Assert.Equal((74, 9001), (request.RequestTypeCode, request.EmployeeDelegationRequestNavigations.DelegationId));
        }
    }
}
