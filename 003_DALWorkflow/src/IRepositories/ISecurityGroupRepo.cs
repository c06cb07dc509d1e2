/*
 * Returns security groups for a user code; SecurityGroup is the interface's own type parameter, so
 * the element type is whatever an implementer binds.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface ISecurityGroupRepo<SecurityGroup> : IDisposable
    {
        List<SecurityGroup> GetAll(int userCode);
    }
}
