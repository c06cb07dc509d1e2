/*
 * Employee search criteria. The Srch fields are nullable or strings, so each can be left empty,
 * while UserId is a plain int that always has a value, 0 by default.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class EmployeeSearch
    {
        public int? SrchEmployeeCode { get; set; }
        public string SrchName { get; set; }
        public string SrchSectionCode { get; set; }
        public string SrchDepartmentCode { get; set; }
        public byte? SrchLocationCode { get; set; }
        public int UserId { get; set; }
    }
}
