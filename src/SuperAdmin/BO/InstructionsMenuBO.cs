/*
 * InstructionsMenuBO holds a menu entry's category, id, name and active flag, and
 * ResponseInstructionsMenuBO returns a list of them with a code, a message and a count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class InstructionsMenuBO
    {
        public string Action { get; set; }
        public int CategoryId { get; set; }
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        public string IsActive { get; set; }
    }
    public class ResponseInstructionsMenuBO
    {
        public List<InstructionsMenuBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
