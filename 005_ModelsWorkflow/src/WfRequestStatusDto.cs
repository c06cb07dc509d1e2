/*
 * A request status with two names; its id is a byte, so it holds 0 to 255.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    public class WfRequestStatusDto
    {
        public byte RequestStatusId { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
