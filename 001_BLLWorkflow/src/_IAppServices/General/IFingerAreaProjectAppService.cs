/*
 * Declares finger area project maintenance: two GetAll overloads with different return types,
 * search, save, remove and a unit-code existence check. It also has two uploads that take raw file
 * bytes along with the acting user and time.
 */
using Models.Workflow;
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface IFingerAreaProjectAppService : ILogData
    {
        FingerAreaProjectFAPDto GetById(int id);
        /// <summary>
        /// A call with no arguments binds to the parameterless GetAll below, not to this overload
        /// with its default of 0. Pass fingerAreaCode explicitly to reach this one.
        /// </summary>
        IList<FingerAreaProjectFAPDto> GetAll(int fingerAreaCode = 0);
        List<FingerAreaProjectsDto> GetAll();
        List<FingerAreaProjectFAPDto> GetAllSearch(DAL.Workflow.Models.FingerAreaProjectsSerchModel search);
        int Save(FingerAreaProjectFAPDto model, int id = 0);
        int UploadProjectFile(byte[] bytes, int actionBy, DateTime actionDate);
        int UploadProjectUnitFile(byte[] bytes, int actionBy, DateTime actionDate);
        int Remove(int id);
        bool IsFingerAreaUnitsCodeExist(DAL.Workflow.Models.FingerAreaUnitModel model);
    }
}
