/*
 * Holds the criteria for searching employee residences. The filters include type, division,
 * expiry, HR status, establishment codes, and the user's employee codes.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class SearchEmployeeResidenceDto
    {
        public int ResidenceTypeCode { get; set; }
        public string DivisionCode { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public List<int?> HRStatusCodeList { get; set; }
        public List<string> divisionCodeList { get; set; }
        public List<int?> establishmentCodeList { get; set; }
        public int userCode { get; set; }
        public List<int> userEmployeesFullOption { get; set; }
        public byte? generalTypeCode { get; set; }
    }
}
