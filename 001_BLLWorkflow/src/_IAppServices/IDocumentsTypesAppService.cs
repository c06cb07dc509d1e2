/*
 * Declares listing document types as grid rows and saving a batch of them with the acting user and
 * date.
 */
using Models.Workflow;
using System;
using System.Collections.Generic;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices
{
    public interface IDocumentsTypesAppService : ILogData
    {
        IList<DocumentsTypesGridDto> GetAll();
        void Save(List<DocumentsTypesDto> documentsTypes, int actionBy, DateTime actionDate);
    }
}
