// Stand-in for the maker's SharedKernel (not served by any registry): who created and last
// modified a row, and when; kept as an owned type in the row's own table.
using Microsoft.EntityFrameworkCore;
using System;

namespace SharedKernel.Global.Entities
{
    [Owned]
    public class CreateModify
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
