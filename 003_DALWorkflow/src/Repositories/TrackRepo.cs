/*
 * Reads and edits workflow tracks, their day-range rows and their employee steps through the
 * shared WorkflowContext. Two lookups go straight to a branch database through Dapper. Most lists
 * are read untracked, so changing them saves nothing; GetById, the Find-based lookups and the
 * queryables return tracked entities. Adds, edits, copies and deletes are only staged, because
 * nothing here calls SaveChanges; they take effect when the caller commits. OverrideTrackDetail
 * joins the two tables, redirecting a track by the number of days a request covers.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class TrackRepo : ITrackRepo<WfTrack>
    {
        /// <summary>
        /// Dispose sets this to null, so any method called afterwards fails on the null context.
        /// </summary>
        private WorkflowContext _context;

        public TrackRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WfTrack GetById(int id)
        {
            // Tracked together with its WfTrackDetails, so edits to the track or its details are
            // saved by the next commit. Null when the id is unknown.
            return _context.WfTracks.Include(t => t.WfTrackDetails).FirstOrDefault(t => t.TrackId == id);
        }

        public WfTrack GetByIdAsNoTracking(int id)
        {
            // Same load without tracking. Changes to the returned graph are not saved, and new
            // instances come back even when the context already tracks this track.
            return _context.WfTracks.Include(t => t.WfTrackDetails).AsNoTracking().FirstOrDefault(t => t.TrackId == id);
        }

        public int? GetBridgeTrackId()
        {
            // Searches every request type and takes the first bridge track the database returns,
            // with no ordering. Null when no track is marked IsBridge.
            return _context.WfTracks.Where(t => t.IsBridge).Select(t => (int?)t.TrackId).FirstOrDefault();
        }

        public List<WfTrack> GetTraksByRequestType(int requestType)
        {
            // Only tracks that are active and not closed, so tracks closed by
            // SetTrackClosedAfterCopy are left out.
            return _context.WfTracks.AsNoTracking().Where(t => t.RequestTypeId == requestType && t.IsActive && !t.IsClosed).ToList();
        }

        public int? GetSkippableMainTrack(int requestTypeId)
        {
            // Null when the request type has no track that is both default and skippable.
            return _context.WfTracks.Where(t => t.RequestTypeId == requestTypeId && t.IsDefault && t.IsSkippable)
                .Select(t => (int?)t.TrackId).FirstOrDefault();
        }

        public bool CheckTrackIsOrdered(int trackId)
        {
            return _context.WfTracks.Any(t => t.TrackId == trackId && t.IsOrdered);
        }

        public IQueryable<WfTrack> GetAll(SearchEmpTrackDto search)
        {
            // A null search field makes its filter always true. For example, SrchRequestTypeId 5
            // with SrchTrackId null yields every track of type 5, and both null yield all tracks.
            // The query does not run here, so the caller can add paging or sorting before it
            // reaches the database.
            return _context.WfTracks.AsNoTracking()
                .Where(t => search.SrchRequestTypeId == null || t.RequestTypeId == search.SrchRequestTypeId)
                .Where(t => search.SrchTrackId == null || t.TrackId == search.SrchTrackId);
        }

        public List<WfTrack> GetAll()
        {
            return _context.WfTracks.AsNoTracking().ToList();
        }

        public bool CheckTrackWithVacationCode(byte? VacationCode)
        {
            // EF Core compares a null argument with IS NULL, so CheckTrackWithVacationCode(null)
            // is true when any track has no vacation code. The three checks below follow the same
            // rule.
            return _context.WfTracks.Any(t => t.VacationCode == VacationCode);
        }

        public bool CheckTrackWithGeneralRequestTypeCode(int? GeneralRequestTypeCode)
        {
            return _context.WfTracks.Any(t => t.GeneralRequestTypeCode == GeneralRequestTypeCode);
        }

        public bool CheckTrackWithTimePermissionCode(int? TimePermissionCode)
        {
            return _context.WfTracks.Any(t => t.TimePermissionCode == TimePermissionCode);
        }

        public bool CheckTrackWithletterAuthenticationCode(int? letterAuthenticationCode)
        {
            return _context.WfTracks.Any(t => t.LetterAuthenticationCode == letterAuthenticationCode);
        }

        public bool CheckOtherTrackExistForTrackId(int trackId)
        {
            // Looks in WfOtherEmployeeTracks, not WfTracks: true when any other-employee step
            // points at the track.
            return _context.WfOtherEmployeeTracks.Any(t => t.TrackId == trackId);
        }

        /// <summary>
        /// The other tracks of the model's request type.
        /// </summary>
        public List<WfTrack> GetTraksByRequestTypeandTrackId(WfTrack model)
        {
            // Closed and inactive tracks are included.
            return _context.WfTracks.AsNoTracking()
                .Where(t => t.RequestTypeId == model.RequestTypeId && t.TrackId != model.TrackId).ToList();
        }

        public bool CheckTrackWithGeneralRequestTypeCodeAndtrackId(int? GeneralRequestTypeCode, int? trackCode)
        {
            // Excludes the given track, so a track being edited does not clash with itself. With
            // trackCode null no track is excluded, and the result equals
            // CheckTrackWithGeneralRequestTypeCode.
            return _context.WfTracks.Any(t => t.GeneralRequestTypeCode == GeneralRequestTypeCode && t.TrackId != trackCode);
        }

        public bool CheckTrackWithVacationCodeAndtrackId(byte? VacationCode, int? trackCode)
        {
            return _context.WfTracks.Any(t => t.VacationCode == VacationCode && t.TrackId != trackCode);
        }

        public bool CheckTrackWithTimePermissionCodeAndTrackId(int? TimePermissionCode, int? trackCode)
        {
            return _context.WfTracks.Any(t => t.TimePermissionCode == TimePermissionCode && t.TrackId != trackCode);
        }

        public bool CheckTrackWithLetterAuthenticationCodeAndTrackId(int? letterAuthenticationCode, int? trackCode)
        {
            return _context.WfTracks.Any(t => t.LetterAuthenticationCode == letterAuthenticationCode && t.TrackId != trackCode);
        }

        public IQueryable<WfTrackMaxDay> GetAllWfTrackMaxDay()
        {
            // Tracked and unfiltered: every day-range row of every track.
            return _context.WfTrackMaxDays;
        }

        public WfTrackMaxDay GetWfTrackMaxDayById(int id)
        {
            // Find returns an already tracked row without querying, and null for an unknown key.
            return _context.WfTrackMaxDays.Find(id);
        }

        public void AddTrackMaxDays(WfTrackMaxDay entity)
        {
            _context.WfTrackMaxDays.Add(entity);
        }

        /// <summary>
        /// True when another default track of the request type has the same codes.
        /// </summary>
        public bool checkIsDefaultTrack(int? RequestTypeId, int? TrackId, int? GeneralRequestTypeCode, byte? VacationCode,
                                          byte? TimePermissionCode, int? letterAuthenticationCode)
        {
            // All four codes must be equal, nulls included. A default track with no codes
            // therefore conflicts only with another default track that also has none. The track
            // itself is excluded by TrackId.
            return _context.WfTracks.Any(t => t.RequestTypeId == RequestTypeId && t.IsDefault && t.TrackId != TrackId
                && t.GeneralRequestTypeCode == GeneralRequestTypeCode && t.VacationCode == VacationCode
                && t.TimePermissionCode == TimePermissionCode && t.LetterAuthenticationCode == letterAuthenticationCode);
        }

        /// <summary>
        /// True when another track of the request type is the bridge track.
        /// </summary>
        public bool checkIsBridgeTrack(int? RequestTypeId, int? TrackId)
        {
            return _context.WfTracks.Any(t => t.RequestTypeId == RequestTypeId && t.IsBridge && t.TrackId != TrackId);
        }

        /// <summary>
        /// The first day after the last stored day range of the track (1 when none is stored).
        /// </summary>
        public int GetNextMinDaysCount(int trackId)
        {
            // Example: ranges ending at 5 and 10 give 11. With no ranges, Max over the nullable
            // values is null and the result is 0 + 1 = 1. The (int?) cast lets an empty set yield
            // null instead of throwing.
            return (_context.WfTrackMaxDays.Where(d => d.TrackId == trackId).Max(d => (int?)d.MaxDaysCount) ?? 0) + 1;
        }

        public bool CheckExistTrackMaxDayBytrackId(int trackId)
        {
            return _context.WfTrackMaxDays.Any(d => d.TrackId == trackId);
        }

        public int GetTrackMaxDayBytrackIdFromTrackMaxDay(int trackId)
        {
            // The largest stored MaxDaysCount among the track's ranges, or 0 when it has none.
            // Unlike GetNextMinDaysCount, no 1 is added.
            return _context.WfTrackMaxDays.Where(d => d.TrackId == trackId).Max(d => (int?)d.MaxDaysCount) ?? 0;
        }

        public int GetTrackMaxDayBytrackIdfromTrack(int trackId)
        {
            // Reads the MaxDaysCount column of the track row itself, not of its ranges. Returns 0
            // when the track does not exist.
            return _context.WfTracks.Where(t => t.TrackId == trackId).Select(t => t.MaxDaysCount).FirstOrDefault();
        }

        public void DeleteTrackMaxDays(int id)
        {
            // An unknown id is ignored. The removal is staged until the commit.
            var maxDay = _context.WfTrackMaxDays.Find(id);
            if (maxDay != null)
                _context.WfTrackMaxDays.Remove(maxDay);
        }

        public List<WfTrack> GetTracksByRequestTypeisOverload(int requestType, bool isOverloadBudget)
        {
            // isOverloadBudget must match exactly, so false selects only tracks not marked as
            // overload budget.
            return _context.WfTracks.AsNoTracking()
                .Where(t => t.RequestTypeId == requestType && t.IsOverloadBudget == isOverloadBudget && t.IsActive && !t.IsClosed).ToList();
        }

        public List<WfTrack> GetAppraisalTracksByRequestType(int requestTypeId)
        {
            return _context.WfTracks.AsNoTracking().Where(t => t.RequestTypeId == requestTypeId && t.IsAppraisal).ToList();
        }

        /// <summary>
        /// Every track of the request type, closed ones included.
        /// </summary>
        public List<WfTrack> GetTrackListRequestType(int requestTypeId)
        {
            return _context.WfTracks.AsNoTracking().Where(t => t.RequestTypeId == requestTypeId).ToList();
        }

        public List<WfTrack> GetAppraisalTracksPromotionByRequestType(int requestTypeId)
        {
            return _context.WfTracks.AsNoTracking().Where(t => t.RequestTypeId == requestTypeId && t.IsAppraisal && t.IsPromotion).ToList();
        }

        public List<Levels> GetAllLevels()
        {
            return _context.Levels.AsNoTracking().ToList();
        }

        public void UpdateConfigParameter(string Key, string Value)
        {
            // Finds the parameter by its key and changes the tracked value. An unknown key is
            // ignored, not added.
            var parameter = _context.ConfigParameters.Find(Key);
            if (parameter != null)
                parameter.ConfigValue = Value;
        }

        public List<int> GetTraksCodesByRequestTypeIdandTrackId(int requestTypeId, int? trackId)
        {
            // A null trackId returns every track id of the request type. A given trackId returns a
            // list of at most one.
            return _context.WfTracks.Where(t => t.RequestTypeId == requestTypeId && (trackId == null || t.TrackId == trackId))
                .Select(t => t.TrackId).ToList();
        }

        public List<byte> GetlevelCodesByTrackCodes(List<int> TrackCodes)
        {
            // Returns the distinct level codes of the employee steps on the given tracks, skipping
            // steps without a level. An empty TrackCodes list gives an empty result.
            return _context.WfEmployeeTracks.Where(e => TrackCodes.Contains(e.TrackId) && e.LevelCode != null)
                .Select(e => e.LevelCode.Value).Distinct().ToList();
        }

        public List<Levels> GetlevelByLevelsCodes(List<byte> requestTypeLevelCodes)
        {
            return _context.Levels.AsNoTracking().Where(l => requestTypeLevelCodes.Contains(l.LevelCode)).ToList();
        }

        public void EditTrackMaxDays(WfTrackMaxDay model)
        {
            // The stored row is found by the model's key, reusing a tracked instance when there is
            // one.
            var stored = _context.WfTrackMaxDays.Find(model.TrackMaxDayCode);
            // With no stored row, or when the model is itself the tracked row, the model is marked
            // Modified and every column is written. When a different instance with that key is
            // tracked, attaching the model would throw. Its values are then copied onto the
            // tracked instance, and only changed columns are saved.
            if (stored == null || ReferenceEquals(stored, model))
            {
                _context.Entry(model).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(model);
        }

        /// <summary>
        /// Adds a copy of each employee step of the track to the new track.
        /// </summary>
        public void CopyEmployeeTrack(int trackId, int newTrackId)
        {
            // The steps are loaded untracked so they can be re-keyed, because a tracked entity's
            // key cannot be changed. Resetting EmployeeTrackCode to 0, its default, makes Add
            // treat each step as a new row. The new TrackId moves the step to the copy, and the
            // original steps stay untouched.
            foreach (var step in _context.WfEmployeeTracks.AsNoTracking().Where(e => e.TrackId == trackId).ToList())
            {
                step.EmployeeTrackCode = 0;
                step.TrackId = newTrackId;
                _context.WfEmployeeTracks.Add(step);
            }
        }

        public bool CheckIfExistTrackAllowSkipPenaltyReq(int? id)
        {
            return _context.WfTracks.Any(t => t.TrackId == id && t.AllowSkipPenaltyReq);
        }

        /// <summary>
        /// The request type's tracks as stored in the branch's own database.
        /// </summary>
        public List<WfTrack> GetBranchTrack(int branchId, int requestTypeId)
        {
            // Bypasses the context. The branch's WF_Track rows are mapped by column name onto
            // untracked WfTrack objects, closed and inactive tracks included.
            return DapperDataLayer.Query<WfTrack>(ConnectionManager.GetConnectionStringByBranch(branchId),
                "SELECT * FROM WF_Track WHERE RequestTypeId=@RequestTypeId",
                new Dictionary<string, object> { { "RequestTypeId", requestTypeId } }).ToList();
        }

        public List<WfTrack> GetTracksByRequestType(int requestTypeId, bool isOverloadBudget)
        {
            // Same result as GetTracksByRequestTypeisOverload: only active, open tracks with a
            // matching overload flag.
            return GetTracksByRequestTypeisOverload(requestTypeId, isOverloadBudget);
        }

        public WfTrack GetById(int id, int branchId)
        {
            // Reads from the branch database and returns null when the track is absent. Unlike
            // GetById(int), the result is untracked and has no details loaded.
            return DapperDataLayer.Query<WfTrack>(ConnectionManager.GetConnectionStringByBranch(branchId),
                "SELECT * FROM WF_Track WHERE TrackId=@TrackId",
                new Dictionary<string, object> { { "TrackId", id } }).FirstOrDefault();
        }

        /// <summary>
        /// The track that the day range holding daysCont sends the request to; the given track
        /// when no range with another track covers it.
        /// </summary>
        public WfTrack OverrideTrackDetail(WfTrack track, int daysCont)
        {
            // Example: track 7 has ranges 1–5 (no ToTrackId) and 6–10 (ToTrackId 9). daysCont 8
            // falls in 6–10, so track 9 is returned. daysCont 3 matches only the range without a
            // target, which the filter drops, so track 7 comes back. Both bounds are inclusive,
            // and overlapping ranges give whichever row the database returns first.
            var toTrackId = _context.WfTrackMaxDays
                .Where(d => d.TrackId == track.TrackId && d.MinDaysCount <= daysCont && daysCont <= d.MaxDaysCount && d.ToTrackId != null)
                .Select(d => d.ToTrackId).FirstOrDefault();
            // The target track is loaded untracked with its details. If it no longer exists, the
            // original track is kept instead of null.
            return toTrackId.HasValue ? GetByIdAsNoTracking(toTrackId.Value) ?? track : track;
        }

        public void SetTrackClosedAfterCopy(WfTrack entity)
        {
            // Closes the tracked instance found by key, not the passed entity, which stays
            // unchanged. An unknown key is ignored.
            var stored = _context.WfTracks.Find(entity.TrackId);
            if (stored != null)
                stored.IsClosed = true;
        }

        public WfTrack GetTracksByRequestTypeAndLocation(byte locationCode, int requestTypeId)
        {
            // The first active, open track for the request type and location. Null when none
            // matches.
            return _context.WfTracks.AsNoTracking()
                .FirstOrDefault(t => t.RequestTypeId == requestTypeId && t.LocationCode == locationCode && t.IsActive && !t.IsClosed);
        }

        public List<WfTrack> GetListActiveTrack()
        {
            return _context.WfTracks.AsNoTracking().Where(t => t.IsActive && !t.IsClosed).ToList();
        }

        public IQueryable<WfTrack> GetAllQueryable()
        {
            // Tracked and unfiltered, unlike GetAll().
            return _context.WfTracks;
        }

        /// <summary>
        /// Adds a copy of each other-employee step of the track to the new track.
        /// </summary>
        public void CopyEmployeeRequestTypeTrack(int trackId, int newTrackId)
        {
            // Same re-keying as CopyEmployeeTrack, applied to the other-employee steps: the key is
            // reset to 0 and TrackId set to the new track.
            foreach (var step in _context.WfOtherEmployeeTracks.AsNoTracking().Where(e => e.TrackId == trackId).ToList())
            {
                step.OtherEmployeeTrackCode = 0;
                step.TrackId = newTrackId;
                _context.WfOtherEmployeeTracks.Add(step);
            }
        }

        public bool CheckIstrackOverLoadBudget(int trackId)
        {
            return _context.WfTracks.Any(t => t.TrackId == trackId && t.IsOverloadBudget);
        }

        public WfTrack GetTrackByRequestTypeisOverload(int requestType, bool isOverloadBudget)
        {
            // Single-result form of GetTracksByRequestTypeisOverload. Null when no track matches.
            return _context.WfTracks.AsNoTracking()
                .FirstOrDefault(t => t.RequestTypeId == requestType && t.IsOverloadBudget == isOverloadBudget && t.IsActive && !t.IsClosed);
        }

        public void Dispose()
        {
            // Disposes the context this repository was given, which the unit of work shares with
            // every other repository. A second call returns at once.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
