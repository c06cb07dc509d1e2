/*
 * Declares storage and checks for workflow tracks, their per-track maximum-day records and levels,
 * and copying of employee track assignments. It extends the shared IDomainRepository for WfTrack,
 * yet GetById(int) returns the type parameter TWfTrack while most other members use WfTrack
 * directly. Many members are bool existence checks for a track matched by a vacation, time
 * permission, general request type or letter authentication code. These come in variants with and
 * without a track id.
 */
using DALTATO.ArchitectureBase.IRepositories;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface ITrackRepo<TWfTrack> : System.IDisposable
        , IDomainRepository<WfTrack>
    {
        TWfTrack GetById(int id);
        /// <summary>
        /// Counterpart of GetById whose name refers to Entity Framework's no-tracking reads.
        /// </summary>
        TWfTrack GetByIdAsNoTracking(int id);
        /// <summary>
        /// Returns int?, so an absent bridge track can come back as null instead of an id.
        /// </summary>
        int? GetBridgeTrackId();
        List<WfTrack> GetTraksByRequestType(int requestType);

        int? GetSkippableMainTrack(int requestTypeId);

        bool CheckTrackIsOrdered(int trackId);

        IQueryable<WfTrack> GetAll(SearchEmpTrackDto search);
        List<WfTrack> GetAll();

        /// <summary>
        /// These checks take only the code; the AndTrackId variants below add a nullable trackCode.
        /// </summary>
        bool CheckTrackWithVacationCode(byte? VacationCode);

        bool CheckTrackWithGeneralRequestTypeCode(int? GeneralRequestTypeCode);

        bool CheckTrackWithTimePermissionCode(int? TimePermissionCode);
        bool CheckTrackWithletterAuthenticationCode(int? letterAuthenticationCode);

        bool CheckOtherTrackExistForTrackId(int trackId);

        List<WfTrack> GetTraksByRequestTypeandTrackId(WfTrack model);

        bool CheckTrackWithGeneralRequestTypeCodeAndtrackId(int? GeneralRequestTypeCode, int? trackCode);

        bool CheckTrackWithVacationCodeAndtrackId(byte? VacationCode, int? trackCode);

        bool CheckTrackWithTimePermissionCodeAndTrackId(int? TimePermissionCode, int? trackCode);
        bool CheckTrackWithLetterAuthenticationCodeAndTrackId(int? letterAuthenticationCode, int? trackCode);

        IQueryable<WfTrackMaxDay> GetAllWfTrackMaxDay();
        WfTrackMaxDay GetWfTrackMaxDayById(int id);
        void AddTrackMaxDays(WfTrackMaxDay entity);

        /// <summary>
        /// Every input is nullable, so callers can leave out codes that do not apply.
        /// TimePermissionCode is byte? here but int? in the single checks above, so an int must be
        /// cast.
        /// </summary>
        bool checkIsDefaultTrack(int? RequestTypeId, int? TrackId, int? GeneralRequestTypeCode, byte? VacationCode,
                                          byte? TimePermissionCode, int? letterAuthenticationCode);
        bool checkIsBridgeTrack(int? RequestTypeId, int? TrackId);

        int GetNextMinDaysCount(int trackId);
        bool CheckExistTrackMaxDayBytrackId(int trackId);

        int GetTrackMaxDayBytrackIdFromTrackMaxDay(int trackId);

        int GetTrackMaxDayBytrackIdfromTrack(int trackId);

        void DeleteTrackMaxDays(int id);

        List<WfTrack> GetTracksByRequestTypeisOverload(int requestType, bool isOverloadBudget);
        List<WfTrack> GetAppraisalTracksByRequestType(int requestTypeId);

        #region Track History
        List<WfTrack> GetTrackListRequestType(int requestTypeId);

        #endregion

        List<WfTrack> GetAppraisalTracksPromotionByRequestType(int requestTypeId);
        List<Levels> GetAllLevels();

        /// <summary>
        /// Key and value are both strings, so a typed setting has to be converted by the caller.
        /// </summary>
        void UpdateConfigParameter(string Key, string Value);


        /// <summary>
        /// The three calls line up by type: track codes feed GetlevelCodesByTrackCodes, whose byte
        /// level codes feed GetlevelByLevelsCodes to load Levels.
        /// </summary>
        List<int> GetTraksCodesByRequestTypeIdandTrackId(int requestTypeId, int? trackId);
        List<byte> GetlevelCodesByTrackCodes(List<int> TrackCodes);
        List<Levels> GetlevelByLevelsCodes(List<byte> requestTypeLevelCodes);

        void EditTrackMaxDays(WfTrackMaxDay model);
        /// <summary>
        /// Copies take a source trackId and a newTrackId, as does CopyEmployeeRequestTypeTrack
        /// below.
        /// </summary>
        void CopyEmployeeTrack(int trackId, int newTrackId);

        bool CheckIfExistTrackAllowSkipPenaltyReq(int? id);
        List<WfTrack> GetBranchTrack(int branchId, int requestTypeId);

        List<WfTrack> GetTracksByRequestType(int requestTypeId, bool isOverloadBudget);

        WfTrack GetById(int id, int branchId);
        /// <summary>
        /// Returns a WfTrack rather than void, so callers should use the returned value after
        /// passing a track and a day count.
        /// </summary>
        WfTrack OverrideTrackDetail(WfTrack track, int daysCont);
        void SetTrackClosedAfterCopy(WfTrack entity);

        WfTrack GetTracksByRequestTypeAndLocation(byte locationCode, int requestTypeId);

        List<WfTrack> GetListActiveTrack();
        IQueryable<WfTrack> GetAllQueryable();
        void CopyEmployeeRequestTypeTrack(int trackId, int newTrackId);
        bool CheckIstrackOverLoadBudget(int trackId);
        /// <summary>
        /// Single-track form of GetTracksByRequestTypeisOverload, which returns a list for the same
        /// arguments.
        /// </summary>
        WfTrack GetTrackByRequestTypeisOverload(int requestType, bool isOverloadBudget);
    }
}
