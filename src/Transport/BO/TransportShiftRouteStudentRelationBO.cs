using System;
using System.Collections.Generic;
using System.Web;

namespace BusinessLayer.Transport.BO
{
    /// <summary>
    /// Request record for putting students on a round (save, SaveWithoutClass, activedeactive,
    /// delete, get, notassign) and for the students of a terminal. studentIdList holds the students
    /// to add, studentTransportrelationIdList the existing assignments to change.
    /// TransportShiftRouteRelationId is sent as text.
    /// </summary>
    public class TransportShiftRouteStudentRelationBO
    {
        public string Action { get; set; }
        public string TransportShiftRouteRelationId { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public int TerminalId { get; set; }
        public int CreatedBy { get; set; }
        public int IsActive { get; set; }
        public List<StudentIdList> studentIdList { get; set; }
        public List<StudentTransportrelationIdList> studentTransportrelationIdList { get; set; }
        public List<StudentTransportUnAssignList> studentTransportUnAssignList { get; set; }
        public List<StudentTransportAssignList> studentTransportAssignList { get; set; }
    }

    public class ResponseTransportShiftRouteStudentRelationBO
    {
        public List<TransportShiftRouteStudentRelationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// A student to put on the round.
    /// </summary>
    public class StudentIdList
    {
        public int StudentId { get; set; }
    }

    /// <summary>
    /// An existing student-round assignment, by its row id.
    /// </summary>
    public class StudentTransportrelationIdList
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// A student on the round: Id is the assignment row.
    /// </summary>
    public class StudentTransportAssignList
    {
        public int Id { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string TransportName { get; set; }
        public string ShiftName { get; set; }
        public string RouteName { get; set; }
        public string IsActive { get; set; }
        public int RoundNo { get; set; }
    }

    /// <summary>
    /// A student not on the round (or of a terminal).
    /// </summary>
    public class StudentTransportUnAssignList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public string RollNo { get; set; }
        public string AdmissionNumber { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }
}
