/*
 * Declares storage for workflow request types, their groups and their notification email setup, on
 * top of the shared IDomainRepository for WfRequestType. Reads mix Task-returning calls,
 * synchronous lists and IQueryable results that stay deferred until enumerated. Some members take
 * a branch id or a connection string, so a call can be aimed at a chosen database.
 */
using DALTATO.ArchitectureBase.IRepositories;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using entities = DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface IRequestTypeRepo : System.IDisposable
        , IDomainRepository<DAL.Workflow.Entities.WfRequestType>
    {

        IQueryable<entities.WfRequestType> GetAllTypeQueryable();
        int RemoveCheckTrack(DAL.Workflow.Entities.WfRequestType requestType);
        /// <summary>
        /// Asynchronous lookups: the caller must await the Task before using the entity, while
        /// GetRequestTypeById below returns synchronously.
        /// </summary>
        Task<DAL.Workflow.Entities.WfRequestType> GetByIdWithGroups(int id);
        Task<DAL.Workflow.Entities.WfRequestType> GetById(int id);
        entities.WfRequestType GetRequestTypeById(int id);
        Task<List<DAL.Workflow.Entities.WfRequestType>> GetAllType();
        void SaveRequestsSettings(DAL.Workflow.Entities.WfRequestType requestsSettings);
        Task<DAL.Workflow.Entities.WFSendEmailSetup> GetSendNotificationEmailSetup(int requestTypeId);
        void EditSendEmailSetup(DAL.Workflow.Entities.WFSendEmailSetup model);
        void AddSendEmailSetup(DAL.Workflow.Entities.WFSendEmailSetup model);
        Task<bool> HaveNotificationEmailSetup(int requestTypeId);
        Task<List<SubContractGroup>> GetSubContractGroups();
        Task<List<WFRequestTypeGroup>> GetRequestTypesGroupsAll();
        List<DAL.Workflow.Entities.WfRequestType> GetAllActiveTypes();
        List<WFRequestTypeGroup> GetRequestTypesGroupsAllLst();
        List<DAL.Workflow.Entities.WfRequestType> GetAllActiveTypesByGroups(int requestTypeGroupCode);
        PagingResult<DAL.Workflow.Entities.WfRequestType> GetAllSearch(RequestSearchModel search);
        /// <summary>
        /// Overload of the awaited GetById that adds branchId and returns the entity without a
        /// Task.
        /// </summary>
        entities.WfRequestType GetById(int id, int branchId);

        int GetRequestTypeRepoPrint(int requestTypeId);
        WfRequestType GetRequestTypeHint(int requestTypeId);
        bool CheckIsRequestTypeArchived(int requestTypeId);
        /// <summary>
        /// Overload that takes a connection string, so the caller picks which database the active
        /// types come from.
        /// </summary>
        List<entities.WfRequestType> GetAllActiveTypes(string conn);
        /// <summary>
        /// isAffectOnHR defaults to true, so a call with no argument passes true.
        /// </summary>
        List<WfRequestType> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true);
        void SaveRequestTypesClosingDate(List<WfRequestType> wfRequestTypes);
        /// <summary>
        /// Takes an expression tree, so the predicate can be translated into the store query and
        /// the result remains composable.
        /// </summary>
        IQueryable<entities.WfRequestType> FindBy(Expression<Func<WfRequestType, bool>> predicate);
        IQueryable<WFSendEmailSetup> GetAllSendNotificationEmailSetup();
        void Add(WfRequestType entity);
        void Edit(WfRequestType entity);
        void Remove(WfRequestType entity);
    }
}
