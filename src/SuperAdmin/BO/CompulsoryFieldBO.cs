/*
 * A compulsory column definition, made up of a type, an id and a column name, with a response
 * wrapper. It is the plain form of the rows that AssignCompulsoryFieldBO ties to a branch.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.SuperAdmin.BO
{
    public class CompulsoryFieldBO
    {
        public string Action { get; set; }
        public string ColumnType { get; set; }
        public int Id { get; set; }
        public string CompulsoryColumnName { get; set; }
    }
    public class ResponseCompulsoryFieldBO
    {
        public List<CompulsoryFieldBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
