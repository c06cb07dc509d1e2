/*
 * Manages user types and the disclaimer conditions linked to each one, reading through
 * UserTypeRepo and UserTypeDisclaimerConditionRepo and mapping with AutoMapper. GetAll and
 * GetAllUserTypes return the same list ordered by code. Add, Edit, Delete and
 * SaveUserTypeDisclaimerCondition each copy LogData to the unit of work, stage their changes and
 * Commit once. Delete clears the type's conditions in the same commit, before the type itself.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DALTATO.Exceptions;
using DAL.Workflow;
using Models.Workflow;
using SharedKernel.Global.Resource;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.General
{
    public class UserTypeAppService : IUserTypeAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public LogData LogData { get; set; }

        public UserTypeAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public List<UserTypeDto> GetAll()
        {
            return _mapper.Map<List<UserTypeDto>>(_unitOfWork.UserTypeRepo.GetAllQueryable().OrderBy(p => p.UserTypeCode).ToList());
        }

        public UserTypeDto GetById(int id)
        {
            // Unlike the GetById methods of the sibling services, an unknown id throws
            // CustomException here.
            var entity = _unitOfWork.UserTypeRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);
            return _mapper.Map<UserTypeDto>(entity);
        }

        public int GetMaxCode()
        {
            // Casting to int? makes Max give null on an empty table, which becomes 0; over
            // non-nullable values Max on no rows would throw. For example, codes 1, 4 and 9 give
            // 9.
            return _unitOfWork.UserTypeRepo.GetAllQueryable().Select(p => (int?)p.UserTypeCode).Max() ?? 0;
        }

        public int Add(UserTypeDto model)
        {
            _unitOfWork.LogData = this.LogData;
            var entity = _mapper.Map<DAL.Workflow.UserType>(model);
            _unitOfWork.UserTypeRepo.Add(entity);
            _unitOfWork.Commit();
            // Read after Commit, so the code is whatever the insert left on the entity.
            return entity.UserTypeCode;
        }

        public int Edit(UserTypeDto model)
        {
            _unitOfWork.LogData = this.LogData;
            // The key comes from the model itself; a missing type throws before Edit is called.
            if (_unitOfWork.UserTypeRepo.GetById(model.UserTypeCode) == null)
                throw new CustomException(CommonRes.MsgNoData);
            _unitOfWork.UserTypeRepo.Edit(model.UserTypeCode, _mapper.Map<DAL.Workflow.UserType>(model));
            return _unitOfWork.Commit();
        }

        public int Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;
            var entity = _unitOfWork.UserTypeRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);
            // Conditions are removed before the type so none is left referring to it.
            _unitOfWork.UserTypeDisclaimerConditionRepo.RemoveRange(_unitOfWork.UserTypeDisclaimerConditionRepo.Find(p => p.UserTypeCode == id));
            _unitOfWork.UserTypeRepo.Delete(entity);
            return _unitOfWork.Commit();
        }

        public List<UserTypeDisclaimerConditionDto> GetUserTypeDisclaimerCondition(int userTypeCode)
        {
            var conditions = _unitOfWork.UserTypeDisclaimerConditionRepo.Find(p => p.UserTypeCode == userTypeCode)
                .OrderBy(p => p.DisclaimerConditionCode).ToList();
            return _mapper.Map<List<UserTypeDisclaimerConditionDto>>(conditions);
        }

        /// <summary>
        /// Replaces the user type's stored conditions with the ones given, in one commit.
        /// </summary>
        public void SaveUserTypeDisclaimerCondition(SaveUserTypeDisclaimerConditionDto dto)
        {
            _unitOfWork.LogData = this.LogData;
            if (_unitOfWork.UserTypeRepo.GetById(dto.UserTypeCode) == null)
                throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.UserTypeDisclaimerConditionRepo.RemoveRange(_unitOfWork.UserTypeDisclaimerConditionRepo.Find(p => p.UserTypeCode == dto.UserTypeCode));
            // A null list counts as empty, so the call then only clears the stored conditions.
            // Distinct stops a repeated code from being added twice; for example, codes 3, 3 and 5
            // add rows for 3 and 5.
            _unitOfWork.UserTypeDisclaimerConditionRepo.AddRange((dto.DisclaimerConditionCodes ?? new List<int>()).Distinct()
                .Select(code => new UserTypeDisclaimerCondition { UserTypeCode = dto.UserTypeCode, DisclaimerConditionCode = code }));
            _unitOfWork.Commit();
        }

        public List<UserTypeDto> GetAllUserTypes()
        {
            return GetAll();
        }
    }
}
