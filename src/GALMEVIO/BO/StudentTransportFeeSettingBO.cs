/*
 * Holds the request and result shapes for setting transport fees per student. A
 * StudentTransportFeeSettingBO carries branch, terminal, class, section and admission filters. It
 * also holds a list of per-student month, route and fee-type rows to save, and a list of student
 * rows that return one string column per month plus route and terminal. The response wraps these
 * requests in a list with a code, message and record count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class StudentTransportFeeSettingBO
    {
        /// <summary>
        /// Each row carries a single MonthId as well as FromMonthId and ToMonthId bounds, next to
        /// the student, route, terminal and a text fee type.
        /// </summary>
        public List<StudentTransportFeeSettingList> StudentTransportFeeSettingList { get; set; }
        public int BranchId { get; set; }
        public int TerminalId { get; set; }
        public int CreatedBy { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string AdmissionNo { get; set; }
        public List<TransportFeeSettingStudentList> TransportFeeSettingStudentList { get; set; }
        public int SchoolId { get; set; }
    }

    public class ResponseStudentTransportFeeSettingBO
    {
        public List<StudentTransportFeeSettingBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class StudentTransportFeeSettingList
    {
        public int MonthId { get; set; }
        public int RouteId { get; set; }
        public int StudentId { get; set; }
        public string TransportFeeType { get; set; }
        public int TerminalId { get; set; }
        public int FromMonthId { get; set; }
        public int ToMonthId { get; set; }
        public string Description { get; set; }
    }

    public class TransportFeeSettingStudentList
    {
        /// <summary>
        /// Every column here is text, so StudentId, RouteId, TerminalId and BranchId arrive as
        /// strings. They must be parsed before comparing them with the int ids in
        /// StudentTransportFeeSettingList.
        /// </summary>
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public string ClassName { get; set; }
        public string RouteId { get; set; }
        public string SectionName { get; set; }
        public string RouteName { get; set; }
        public string NewId { get; set; }
        /// <summary>
        /// There is one string column per month, from Apr through Mar. Jul is declared ahead of
        /// Jun, so map the columns by name rather than by position.
        /// </summary>
        public string Apr { get; set; }
        public string May { get; set; }
        public string Jul { get; set; }
        public string Jun { get; set; }
        public string Aug { get; set; }
        public string Sep { get; set; }
        public string Oct { get; set; }
        public string Nov { get; set; }
        public string Dec { get; set; }
        public string Jan { get; set; }
        public string Feb { get; set; }
        public string Mar { get; set; }
        public string TerminalId { get; set; }
        public string BranchId { get; set; }
    }
}
