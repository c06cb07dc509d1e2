/*
 * Declares reading and saving of contracts and their project links. Save takes the acting user and
 * date, while SaveProjectContracts takes only the list.
 */
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IContractConfigurationAppService : ILogData
    {
        IList<ContractDto> GetAll();
        void Save(List<ContractDto> contractList, int actionBy, DateTime actionDate);
        IList<ProjectContractDto> GetProjectContractByContractCode(int contractCode);
        void SaveProjectContracts(List<ProjectContractDto> projectContractList);
    }
}
