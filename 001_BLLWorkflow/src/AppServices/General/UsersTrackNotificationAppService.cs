/*
 * Reads and saves per-user settings for request tracker notifications through the
 * UsersTrackNotification repository. Reads map each entity and then fill in the track and request
 * type names for the current language from the related entities. Saves decide between add and edit
 * row by row and commit the whole batch once.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices.General
{
    /// <summary>
    /// Which users get mail and mobile notifications of the request tracker, per track and request
    /// type.
    /// </summary>
    public class UsersTrackNotificationAppService : IUsersTrackNotificationAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public LogData LogData { get; set; }

        public UsersTrackNotificationAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public List<UserTrackNotificationDto> GetUsersTrackNotification(int? userId, int? requestTypeId)
        {
            // Every language other than English uses TrackName and RequestTypeName.
            bool isEnglish = AppConfiguration.CurrentLanguage == Languages.English;
            var result = new List<UserTrackNotificationDto>();
            foreach (var entity in _unitOfWork.UsersTrackNotification.GetUsersTrackNotification(userId, requestTypeId))
            {
                var dto = _mapper.Map<UserTrackNotificationDto>(entity);
                // Null-conditional access leaves a name null when the track or request type is
                // null.
                dto.TrackName = isEnglish ? entity.Track?.TrackNameEn : entity.Track?.TrackName;
                dto.RequestTypeName = isEnglish ? entity.RequestType?.RequestTypeNameEn : entity.RequestType?.RequestTypeName;
                result.Add(dto);
            }
            return result;
        }

        /// <summary>
        /// A row without an id is added, one with an id is changed; all in one commit.
        /// </summary>
        public int SaveUserTrackNotification(List<UserTrackNotificationDto> lstUserTrackNotificationModel)
        {
            _unitOfWork.LogData = this.LogData;

            foreach (var model in lstUserTrackNotificationModel)
            {
                var entity = _mapper.Map<WfUserTrackNotification>(model);
                // An id above 0 edits that row; 0 or a negative id adds a new one. For example,
                // ids 0 and 12 add one row and edit row 12.
                if (model.UserTrackNotificationId > 0)
                    _unitOfWork.UsersTrackNotification.Edit(model.UserTrackNotificationId, entity);
                else
                    _unitOfWork.UsersTrackNotification.Add(entity);
            }

            // Nothing is committed per row; this single Commit saves the list, and its result is
            // returned.
            return _unitOfWork.Commit();
        }
    }
}
