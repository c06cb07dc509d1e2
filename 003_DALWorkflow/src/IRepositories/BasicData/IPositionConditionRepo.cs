using System.Collections.Generic;
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IPositionConditionRepo
    {
        /// <summary>
        /// The active conditions of the position.
        /// </summary>
        List<PositionCondition> GetByPosition(string positionCode);
    }
}
