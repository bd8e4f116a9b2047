/*
 * Tests that saving attendance, saving a doubt and reconciling gateway fee orders produce the
 * right outgoing posts and database changes. The constructor builds a fresh branch, class, section
 * and student chain for each test, and every test checks its results by searching
 * Services.Requests, which maps request paths to bodies. Names, order ids and body searches embed
 * branchId, so each test picks out only its own request or order, even when other tests have
 * posted too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.GALMEVIO.API;
using BusinessLayer.GALMEVIO.BO;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    // The outside web services, through the local stand-in that the settings point at.
    public class WebServicesTests : HostContext
    {
        private readonly int branchId, classId, sectionId, studentId;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own rows and ids.
        /// </summary>
        public WebServicesTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Web services branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // The branchId suffix makes the student name unique, which lets the attendance test
            // find its post by name alone.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, MobileNo1) VALUES (@0, @1, @2, @3, '9000000007')",
                branchId, classId, sectionId, "Tara Absent" + branchId);
        }

        [Fact]
        public void AbsentStudentOfTheDemoSchoolGetsAWhatsAppPostNamingTheStudent()
        {
            string today = DateTime.Today.ToString("dd-MM-yyyy");
            ((System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"])["WhatsAppClientId"] = "client" + branchId;
            var saved = Attendance._getInstance.SaveUpdateAttendance(new AttendanceBo
            {
                Action = "save", BranchId = branchId, ClassId = classId, SectionId = sectionId, sectionId = sectionId, SchoolCode = "demo",
                FromDate = today, ToDate = today, TodayDate = today, date = today,
                SectionList = new List<SectionMaster> { new SectionMaster { SectionId = sectionId } },
                StudentAttendanceList = new List<StudentAttendanceRecord> { new StudentAttendanceRecord { StudentId = studentId, Absent = 1, StudentName = "Tara Absent" + branchId, MobileNo1 = "9000000007" } }
            }).Result;

            Assert.Equal("1", saved.responseCode);
            // Single fails if no recorded post, or more than one, contains this student's name.
            var post = Services.Requests.Single(r => r.Value.Contains("Tara Absent" + branchId));
            Assert.Equal("/WAApi/send", post.Key);
            // The stored mobile number "9000000007" is expected in the post with 91 in front:
            // "919000000007".
            Assert.Contains("919000000007", post.Value);
            Assert.Contains("\"clientid\":\"client" + branchId + "\"", post.Value);
        }

        [Fact]
        public void SavedDoubtAnswersOneAndItsNotificationIsPosted()
        {
            int staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Ravi Kumar')", branchId);

            var saved = DoutesMaster._getInstance.SaveDoutes(new DoutesMasterBO
            {
                Title = "Fractions", Description = "Chapter 3", StudentId = studentId, TeacherId = staffId, BranchId = branchId, CreateBy = studentId
            });

            Assert.Equal("1", saved.responseCode);
            // The trailing comma stops branch 12 from also matching a body that holds branch 123.
            var post = Services.Requests.Single(r => r.Value.Contains("\"BranchId\":" + branchId + ","));
            Assert.Equal("/Examinsider/EIService.svc/SendStaffNotification", post.Key);
            // The notification's StudentId field is expected to carry the teacher's staff id.
            Assert.Contains("\"StudentId\":" + staffId + ",", post.Value);
        }

        [Fact]
        public void GatewayPaidOrderMarksItsReceiptPaidAndAnUnpaidOrderLeavesItsReceiptUnpaid()
        {
            Insert("INSERT INTO fee.PaymentGatewaySetting (BranchId, keyValue, secretkey) VALUES (@0, 'key', 'secret')", branchId);
            // Adds unpaid receipts 1 and 2 with order ids "order_<branch>_1" and
            // "order_<branch>_2", which the gateway orders below point back to.
            foreach (int receiptNo in new[] { 1, 2 })
                Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, IsActive, ReceiptNo, ReceiptType, PaidStatus, OrderId) VALUES (@0, @1, 0, CURDATE(), 0, @2, 'Challan', 'Unpaid', @3)",
                    branchId, studentId, receiptNo, "order_" + branchId + "_" + receiptNo);
            // Known is a static list shared by all tests, so adds are made under its lock.
            lock (Razorpay.Api.Order.Known)
            {
                // Only order 1 has status "paid"; order 2 has no status and must stay unpaid.
                Razorpay.Api.Order.Known.Add(new Razorpay.Api.Order { id = "order_" + branchId + "_1", receipt = "1", status = "paid" });
                Razorpay.Api.Order.Known.Add(new Razorpay.Api.Order { id = "order_" + branchId + "_2", receipt = "2" });
            }

            var paid = StudentFee._getInstance.UnPaidOrCancelReceiptsByBranchId(new StudentFeeBO { BranchId = branchId }).Result;

            // Only the paid order comes back from the call.
            Assert.Equal("order_" + branchId + "_1", paid.Single().id);
            string Status(int receiptNo) => (string)Scalar("SELECT PaidStatus FROM fee.FeeReceipt WHERE BranchId = @0 AND ReceiptNo = @1", branchId, receiptNo);
            // Comparing a tuple checks both receipts' statuses in one assertion.
            Assert.Equal(("Paid", "Unpaid"), (Status(1), Status(2)));
        }
    }
}
