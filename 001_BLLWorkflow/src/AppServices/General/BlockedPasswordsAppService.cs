/*
 * Manages a table of blocked passwords through the unit of work. It offers a paged quick-search
 * list, lookup by id, add-or-edit save, delete, and a check of a candidate password against every
 * stored entry. Reads go straight to the repository. Writes first hand the caller's LogData to the
 * unit of work, then change the repository, then call Commit. AutoMapper converts between entity
 * and DTO for single-item reads and saves, while the paged list projects its fields by hand.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.General
{
    public class BlockedPasswordsAppService : IBlockedPasswordsAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public BlockedPasswordsAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public PagingResult<BlockedPasswordsDto> GetAll(QuickSearchDto search)
        {
            var allData = _unitOfWork.BlockedPasswordRepo.GetAllQueryable();

            // The filter applies only when the flag is set and the text is non-empty. It matches a
            // substring of the password or of the code rendered as text, so searching "12" also
            // finds code 120.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.Password.Contains(search.SrchQuickSearch)
                || x.BlockedPasswordCode.ToString().Contains(search.SrchQuickSearch)).AsQueryable().AsNoTracking();
            }

            var pagList = allData.Select(x => new BlockedPasswordsDto
            {
                BlockedPasswordCode = x.BlockedPasswordCode,
                Password = x.Password
            }).ToPagingResult(search.PagingRequest);

            return pagList;
        }

        public BlockedPasswordsDto GetById(int id)
        {
            var model = _unitOfWork.BlockedPasswordRepo.GetById(id);
            return _mapper.Map<BlockedPasswordsDto>(model);
        }
        public void Save(BlockedPasswordsDto model)
        {
            // LogData is handed to the unit of work before the repository call and Commit, so this
            // request's writes see it.
            _unitOfWork.LogData = this.LogData;

            var dto = _mapper.Map<BlockedPassword>(model);

            // A code with any value, zero included, is treated as an edit; only a null code adds a
            // new row.
            if (model.BlockedPasswordCode.HasValue)
            {
                _unitOfWork.BlockedPasswordRepo.Edit(dto.BlockedPasswordCode, dto);
            }
            else
            {
                _unitOfWork.BlockedPasswordRepo.Add(dto);
            }

            _unitOfWork.Commit();
        }
        public void Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // A missing id throws CustomException before Remove, so nothing is committed.
            var dto = _unitOfWork.BlockedPasswordRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.BlockedPasswordRepo.Remove(dto);
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Used to check in sign up if this password is contains in blocked password table or not
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool CheckIsPasswordContainsBlockedWord(string password)
        {
            // Returns true when the password is acceptable: either no entries are stored, or no
            // entry occurs anywhere inside it. For example, "abc123x" checked against a stored
            // "123" gives false.
            var allBlockedWord = _unitOfWork.BlockedPasswordRepo.GetAll().ToList();

            if (allBlockedWord == null || allBlockedWord.Count == 0)
            {
                return true;
            }

            if (allBlockedWord.Any(b => password.Contains(b.Password)))
            {
                return false;
            }

            return true;
        }
    }
}
