/*
 * Lists document types and saves the whole set in one call. Save compares the submitted list with
 * the stored rows, removes the rows left out, adds the new ones, edits the rest and commits them
 * all together. LogData is set by the caller and passed to the unit of work before any change.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class DocumentsTypesAppService : IDocumentsTypesAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public DocumentsTypesAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public IList<DocumentsTypesGridDto> GetAll()
        {
            // The rows are read without tracking and mapped straight to grid rows.
            return _mapper.Map<List<DocumentsTypesGridDto>>(_unitOfWork.DocumentsTypesRepo.GetAllQueryable().AsNoTracking().ToList());
        }

        /// <summary>
        /// The list is the whole table as the user left it: a row with code 0 is added, a stored
        /// row is edited, and a stored row missing from the list is removed.
        /// </summary>
        public void Save(List<DocumentsTypesDto> documentsTypes, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = this.LogData;

            var stored = _unitOfWork.DocumentsTypesRepo.GetAll().ToList();
            var keptCodes = documentsTypes.Select(x => x.DocumentsTypeCode).ToList();

            // For example, with stored codes 1, 2 and 3 and submitted codes 0, 2 and 3, row 1 is
            // removed, a new row is added, and rows 2 and 3 are edited.
            _unitOfWork.DocumentsTypesRepo.RemoveRange(stored.Where(x => !keptCodes.Contains(x.DocumentsTypeCode)).ToList());

            foreach (var dto in documentsTypes)
            {
                var entity = _mapper.Map<DocumentsType>(dto);
                var original = stored.FirstOrDefault(x => x.DocumentsTypeCode == dto.DocumentsTypeCode);

                // A nonzero code with no stored row is also added as new, and its code is reset to
                // 0.
                if (dto.DocumentsTypeCode == 0 || original == null)
                {
                    entity.DocumentsTypeCode = 0;
                    entity.Audit = new CreateModify { CreatedBy = actionBy, CreationDate = actionDate };
                    _unitOfWork.DocumentsTypesRepo.Add(entity);
                }
                else
                {
                    _unitOfWork.DocumentsTypesRepo.Edit(entity.DocumentsTypeCode, entity);
                    // An edited row that has no audit record gets one, with the editor recorded as
                    // its creator.
                    original.Audit ??= new CreateModify { CreatedBy = actionBy, CreationDate = actionDate };
                    original.Audit.ModifiedBy = actionBy;
                    original.Audit.ModificationDate = actionDate;
                }
            }

            _unitOfWork.Commit();
        }
    }
}
