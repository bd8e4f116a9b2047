/*
 * Exercises the gate-pass APIs: visitor appointments, hostel visits, parent-mobile lookup, place
 * lists, event attendance, gate staff, purposes, VIP and black lists, exit passes, staff
 * appointments and visitor reports. A new instance per test inserts a fresh branch with one class,
 * section, student and staff member. Every request is scoped by that branch, so earlier runs do
 * not affect the counts. Branch builds the BO.Common context most calls take, with InsertedUserID
 * 1 and an optional Action such as "GET" or "DELETE". Visit, Visits and AppVisit wrap the
 * Appointment API calls the tests repeat. Answers are judged by responseCode "1" or "0", by
 * responseMessage, or by rows on responseObject.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.GATEPASS.API;
using Xunit;
using BO = BusinessLayer.GATEPASS.BO;

namespace BusinessLayer.Tests
{
    public class GATEPASSTests : HostContext
    {
        /// <summary>
        /// These are the ids Insert returns for the rows the constructor creates. They link later
        /// inserts and scope every request.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, staffId;

        public GATEPASSTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Gate branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // The parent and guardian mobiles are "90" and "91" followed by the branch id, so a
            // lookup by number can only match this run's student.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, FatherName, MobileNo1, Guardian1Name, Guardian1Mobile) " +
                "VALUES (@0, @1, @2, 'Asha Rao', 'Ravi Rao', @3, 'Raj Rao', @4)", branchId, classId, sectionId, "90" + branchId, "91" + branchId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Meena Das')", branchId);
        }

        /// <summary>
        /// The context shared by most calls. Action stays null for saves and is "GET" or "DELETE"
        /// for the combined get/delete methods.
        /// </summary>
        private BO.Common Branch(string action = null) => new BO.Common { BranchId = branchId, InsertedUserID = 1, Action = action };

        /// <summary>
        /// Creates an ordinary appointment in this branch. studentId ties the visit to a student,
        /// which gate-pass approval and exit passes need.
        /// </summary>
        private BO.ResponseAppointment Visit(string visitor, string mobile, string studentId = null) =>
            Appointment._getInstance.CreateUpdateAppointment(new BO.Appointment
            {
                AppointmentFor = "Meeting", ContactPerson = "Principal", AppointmentBy = visitor, ContactNo = mobile,
                Branch = branchId.ToString(), StudentID = studentId
            }, Branch());

        /// <summary>
        /// Lists the branch's appointments through the GET action of the combined get/delete call.
        /// </summary>
        private List<BO.Appointment> Visits() =>
            Appointment._getInstance.GetDeleteAppointment(new BO.Appointment(), Branch("GET")).responseObject;

        /// <summary>
        /// Saves through the v2 method and expects exactly one row back. Tests read its
        /// AppointmentID and OTP from that row.
        /// </summary>
        private BO.Appointment AppVisit(string visitor, string mobile, int purposeId = 0) =>
            Appointment._getInstance.SaveUpdatetblAppointment_v2(new BO.Appointment
            {
                AppointmentFor = "Fees", ContactPerson = "Clerk", AppointmentBy = visitor, ContactNo = mobile,
                Branch = branchId.ToString(), PurposeId = purposeId, CreatedBy = 1
            }, Branch()).responseObject.Single();

        [Fact]
        public void AppointmentSavedIsListedAndDeletedIsNot()
        {
            Assert.Equal("1", Visit("Mr Visitor", "9111").responseCode);
            BO.Appointment listed = Visits().Single();
            Assert.Equal("Mr Visitor", listed.AppointmentBy);
            // A new appointment is listed with status "Active".
            Assert.Equal("Active", listed.AppointmentStatus);

            var deleted = Appointment._getInstance.GetDeleteAppointment(new BO.Appointment { AppointmentID = listed.AppointmentID }, Branch("DELETE"));

            Assert.Equal("1", deleted.responseCode);
            // The deleted appointment was the branch's only one, so the list returned after DELETE
            // is empty.
            Assert.Empty(deleted.responseObject);
            // A second delete of the same id is expected to answer "0".
            Assert.Equal("0", Appointment._getInstance.GetDeleteAppointment(new BO.Appointment { AppointmentID = listed.AppointmentID }, Branch("DELETE")).responseCode);
        }

        [Fact]
        public void HostelGatePassVisitorIsKnownAndHostelStudentsListedWithTheirRoom()
        {
            // Builds the hostel chain building → block → floor → room → bed. Assigning the bed
            // places the student in room 101, and the staff room assignment makes Meena Das warden
            // of that room.
            int building = Insert("INSERT INTO hostel.BuildingMaster (BranchId, BuildingName) VALUES (@0, 'Tagore House')", branchId);
            int block = Insert("INSERT INTO hostel.BlockMaster (BranchId, BlockName) VALUES (@0, 'B1')", branchId);
            int floor = Insert("INSERT INTO hostel.FloorMaster (BranchId, BuildingId, BlockId, FloorName) VALUES (@0, @1, @2, 'Ground')", branchId, building, block);
            int room = Insert("INSERT INTO hostel.RoomMaster (BranchId, BuildingId, BlockId, FloorId, RoomNo) VALUES (@0, @1, @2, @3, '101')", branchId, building, block, floor);
            int bed = Insert("INSERT INTO hostel.BedMaster (BranchId, RoomId, BedNo) VALUES (@0, @1, 1)", branchId, room);
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, @1, @2)", branchId, bed, studentId);
            Insert("INSERT INTO hostel.StaffRoomAssignment (BranchId, StaffId, RoomId) VALUES (@0, @1, @2)", branchId, staffId, room);

            var saved = AppointmentHostel._getInstance.CreateUpdateAppointmentHostel(new BO.AppointmentHostel
            {
                AppointmentBy = "Ravi Rao", ContactNo = "9222", Branch = branchId.ToString(), StudentID = studentId.ToString()
            }, Branch());
            // The mobile used for the hostel visit is known to the hostel lookup, which returns
            // the visitor's name.
            var known = AppointmentHostel._getInstance.ValidateMobileHostel(new BO.AppointmentHostel { ContactNo = "9222" }, Branch());
            // The search by class, section and building is expected to return the one boarder,
            // with the room number from the chain above.
            var students = AppointmentHostel._getInstance.SearchHostelStudentGuardian(new BO.HostelStudentGuardian
            {
                ClassID = classId.ToString(), SectionID = sectionId.ToString(), BuildingId = building.ToString()
            }, Branch());
            // The warden search goes from the staff member to the rooms assigned to them and
            // returns the building name as HostelName.
            var forWarden = AppointmentHostel._getInstance.SearchHostelStudentForGatePass(new BO.HostelStudentGuardian { StaffID = staffId, BranchID = branchId });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("Ravi Rao", known.responseObject.Single().AppointmentBy);
            Assert.Equal("101", students.responseObject.Single().RoomNo);
            Assert.Equal("Tagore House", forWarden.responseObject.Single().HostelName);
            // The same number is unknown to the ordinary appointment check, which answers "0".
            Assert.Equal("0", Appointment._getInstance.ValidateMobile(new BO.Appointment { ContactNo = "9222" }, Branch()).responseCode);
        }

        [Fact]
        public void GatePassDetailFindsTheStudentByAParentsMobile()
        {
            var father = AppointmentNew._getInstance.GetAppointmentNewDetail(new BO.AppointmentNewBO { Action = "get", MobileNo = "90" + branchId, BranchId = branchId.ToString() });
            var guardian = AppointmentNew._getInstance.GetAppointmentNewDetail(new BO.AppointmentNewBO { Action = "get", MobileNo = "91" + branchId, BranchId = branchId.ToString() });
            var nobody = AppointmentNew._getInstance.GetAppointmentNewDetail(new BO.AppointmentNewBO { Action = "get", MobileNo = "123", BranchId = branchId.ToString() });

            // A match on MobileNo1 is flagged "Father", and the student's name comes back as
            // UserName.
            Assert.Equal("Father", father.responseObject.Single().Flag);
            Assert.Equal("Asha Rao", father.responseObject.Single().UserName);
            // A match on Guardian1Mobile is flagged "Guardian1".
            Assert.Equal("Guardian1", guardian.responseObject.Single().Flag);
            Assert.Equal("No student found", nobody.responseMessage);
        }

        [Fact]
        public void CountriesStatesAndCitiesAreListedAndImageNeedsAKnownId()
        {
            // CONCAT appends the branch id, which makes the country name differ on every run.
            int country = Insert("INSERT INTO dbo.CountryMaster (CountryName) VALUES (CONCAT('Country ', @0))", branchId);
            int state = Insert("INSERT INTO dbo.StateMaster (CountryMasterId, StateName) VALUES (@0, 'Punjab')", country);
            Insert("INSERT INTO dbo.CityMaster (StateMasterId, CityName, PinCode) VALUES (@0, 'Ludhiana', '141001')", state);

            // Contains is used because the full country list also holds countries from other tests
            // and runs.
            Assert.Contains(Common._getInstance.GetCountryList(new BO.Common()).responseObject, c => c.CountryID == country);
            // The state name is read from StatusName, and the city search takes the state id in
            // StageId.
            Assert.Equal("Punjab", Common._getInstance.GetStateList(new BO.Common { CountryID = country }).responseObject.Single().StatusName);
            Assert.Equal("141001", Common._getInstance.GetCityList(new BO.Common { StageId = state }).responseObject.Single().Pincode);
            // With no id given, the image update has nothing to attach "a.png" to, so it answers
            // "0".
            Assert.Equal("0", Common._getInstance.UpdateImage(new BO.Common { Action = "STUDENT", Path = "a.png" }).responseCode);
        }

        [Fact]
        public void RegisteredDelegateEntersAndLeavesTheEvent()
        {
            string id = "D-" + branchId;
            // The delegate must be registered before attendance is saved; the stranger below shows
            // an unregistered id is turned away.
            EventRegistration._getInstance.AddUpdateGetEventRegistration(new BO.EventRegistrationBO { Action = "Add", UniqueId = id });
            var attendance = EventAttendance._getInstance;

            // The first save for a registered id records the entry.
            var entered = attendance.AddUpdateGetEventAttendance(new BO.EventAttendanceBO { Action = "save", UniqueId = id, EventId = "E1", IsActive = "1" });
            // A second save with OutDateTime records the exit and returns the stored out time.
            var left = attendance.AddUpdateGetEventAttendance(new BO.EventAttendanceBO { Action = "save", UniqueId = id, EventId = "E1", OutDateTime = "18:00", IsActive = "1" });
            var stranger = attendance.AddUpdateGetEventAttendance(new BO.EventAttendanceBO { Action = "save", UniqueId = "nobody", EventId = "E1" });

            Assert.Equal("Entry recorded", entered.responseMessage);
            Assert.Equal("18:00", left.responseObject.Single().OutDateTime);
            Assert.Equal("0", stranger.responseCode);
        }

        [Fact]
        public void DelegateIsRegisteredOnce()
        {
            string id = "R-" + branchId;
            var registration = EventRegistration._getInstance;

            Assert.Equal("1", registration.AddUpdateGetEventRegistration(new BO.EventRegistrationBO { Action = "Add", UniqueId = id }).responseCode);
            // Adding the same UniqueId again is answered with this message instead of a second
            // registration.
            Assert.Equal("Already registered", registration.AddUpdateGetEventRegistration(new BO.EventRegistrationBO { Action = "Add", UniqueId = id }).responseMessage);
            Assert.Equal("Registered", registration.AddUpdateGetEventRegistration(new BO.EventRegistrationBO { Action = "Get", UniqueId = id }).responseObject.Single().Status);
            Assert.Equal("Not registered", registration.AddUpdateGetEventRegistration(new BO.EventRegistrationBO { Action = "Get", UniqueId = "none" }).responseMessage);
        }

        [Fact]
        public void GatePassStaffSavedIsListedWithPlaceAndDeletedIsNot()
        {
            // Country → state → city. Only the city id is sent with the staff member; the state
            // and country come back on the listed row.
            int country = Insert("INSERT INTO dbo.CountryMaster (CountryName) VALUES ('India')");
            int state = Insert("INSERT INTO dbo.StateMaster (CountryMasterId, StateName) VALUES (@0, 'Punjab')", country);
            int city = Insert("INSERT INTO dbo.CityMaster (StateMasterId, CityName) VALUES (@0, 'Ludhiana')", state);

            var saved = PassStaff._getInstance.SaveUpdatePassStaff(new BO.PassStaff
            {
                PassStaffName = "Ram Singh", PassStaffCode = "G1", GenderId = 1, CityId = city, MobileNo1 = "98", JoiningDate = "05-03-2024"
            }, Branch());
            int id = saved.responseObject.Single().PassStaffId;
            // The code G1 is already taken, so this save is refused with the message below.
            var duplicate = PassStaff._getInstance.SaveUpdatePassStaff(new BO.PassStaff { PassStaffName = "Shyam", PassStaffCode = "G1" }, Branch());
            // Single confirms that the refused duplicate added no row.
            BO.PassStaff listed = PassStaff._getInstance.GetDeletePassStaffList(new BO.PassStaff(), Branch("GET")).responseObject.Single();
            var deleted = PassStaff._getInstance.GetDeletePassStaffList(new BO.PassStaff { PassStaffId = id }, Branch("DELETE"));

            Assert.Equal("Staff code already exists", duplicate.responseMessage);
            Assert.Equal(new object[] { id, "05-03-2024", "Male", "Punjab", country }, new object[] { listed.PassStaffId, listed.JoiningDate, listed.Gender, listed.State, listed.CountryId });
            Assert.Equal("1", deleted.responseCode);
            // After the branch's only staff member is deleted, the list returned is empty.
            Assert.Empty(deleted.responseObject);
        }

        [Fact]
        public void PurposesAndPeopleToMeetAreAddedRenamedAndRemoved()
        {
            var purpose = Purpose._getInstance;
            // A "new" action returns the purpose list, and its one row gives the new PurposeId for
            // the later calls.
            int id = purpose.AddUpdatePurposeMaster(new BO.PurposeBO { Action = "new", Purpose = "Admission", BranchId = branchId, PurposeType = "Visitor" })
                .responseObject[0].PurposeList.Single().PurposeId;

            // The same purpose name again in this branch is answered with "0".
            var twice = purpose.AddUpdatePurposeMaster(new BO.PurposeBO { Action = "new", Purpose = "Admission", BranchId = branchId });
            var renamed = purpose.AddUpdatePurposeMaster(new BO.PurposeBO { Action = "update", PurposeId = id, Purpose = "Fees", BranchId = branchId, PurposeType = "Visitor" });
            // After "deactive" the purpose no longer appears in the returned list.
            var removed = purpose.AddUpdatePurposeMaster(new BO.PurposeBO { Action = "deactive", PurposeId = id, BranchId = branchId });
            var with = purpose.AddUpdateAppointmentWithTable(new BO.AppointmentWithBO { Action = "new", AppointmentWith = "Principal", BranchId = branchId });

            Assert.Equal("0", twice.responseCode);
            Assert.Equal("Fees", renamed.responseObject[0].PurposeList.Single().Purpose);
            Assert.Empty(removed.responseObject[0].PurposeList);
            Assert.Equal("Principal", with.responseObject[0].AppointmentWithList.Single().AppointmentWith);
        }

        [Fact]
        public void VisitorAppGivesAnOtpThatFindsTheVisitAndMarksItsLeaving()
        {
            BO.Appointment saved = AppVisit("Courier", "9444");

            // The OTP from the saved visit is enough to find that same appointment.
            var found = Appointment._getInstance.GetAppointment(new BO.Appointment { Branch = branchId.ToString(), OTP = saved.OTP, Action = "Get" });
            var left = Appointment._getInstance.UpdateAppointmentLeavingDetails(new BO.Appointment { Branch = branchId.ToString(), OTP = saved.OTP, MeetingOutTime = "17:00" });
            // An OTP that matches no visit is answered with "0" and marks nothing.
            var wrong = Appointment._getInstance.UpdateAppointmentLeavingDetails(new BO.Appointment { Branch = branchId.ToString(), OTP = "1" });
            Appointment._getInstance.UpdateIsReadStatus(new BO.Appointment { Branch = branchId.ToString(), OTP = saved.OTP, IsRead = "1" });
            // The v2 list filtered on IsRead "1" holds only the visit just marked read. Leaving
            // has set its status to "Completed" and kept the 17:00 out time.
            BO.Appointment after = Appointment._getInstance.GetAppointment_v2(new BO.Appointment { Branch = branchId.ToString(), IsRead = "1", Action = "Get" }).responseObject.Single();

            Assert.Equal(saved.AppointmentID, found.responseObject.Single().AppointmentID);
            Assert.Equal("1", left.responseCode);
            Assert.Equal("0", wrong.responseCode);
            Assert.Equal(new[] { "Completed", "17:00" }, new[] { after.AppointmentStatus, after.MeetingOutTime });
        }

        [Fact]
        public void DashboardCountsVipAndOrdinaryVisitsByState()
        {
            // The Mayor's number is put on the VIP list, so his visit counts as a VIP visit.
            Appointment._getInstance.CreateUpdateVIP(new BO.VIPListing { Name = "Mayor", ContactNo = "9555" }, Branch());
            Visit("Mayor", "9555");
            Visit("Plumber", "9666");
            int plumber = Visits().Single(v => v.AppointmentBy == "Plumber").AppointmentID;
            // Setting the plumber's out time completes his visit.
            Appointment._getInstance.UpdateOutTime(new BO.Appointment { AppointmentID = plumber }, Branch());

            BO.AppointmentDashboard counts = Appointment._getInstance.BindAppointmentDashboard(Branch()).responseObject.Single();

            // Worked counts: 2 visits today; the Mayor's is VIP and still active (1); the
            // plumber's is non-VIP and completed (1); no non-VIP visit is still open (0).
            Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { counts.TodaysCount, counts.TodaysVIPActiveCount, counts.TodaysNonVIPCompletedCount, counts.TodaysNonVIPActiveCount });
            // The out time is already set, so a second update is answered with "0".
            Assert.Equal("0", Appointment._getInstance.UpdateOutTime(new BO.Appointment { AppointmentID = plumber }, Branch()).responseCode);
        }

        [Fact]
        public void VipAndBlackListAreKeptOncePerNumberAndShownOnSearch()
        {
            var vip = Appointment._getInstance;
            vip.CreateUpdateVIP_V2(new BO.Appointment { BranchId = branchId, Name = "Judge", ContactNo = "9777" });
            // The number is already on the VIP list from the v2 call, so adding it again is
            // answered with "0".
            var again = vip.CreateUpdateVIP(new BO.VIPListing { Name = "Judge", ContactNo = "9777" }, Branch());
            int vipId = vip.GetVip_BlackList(new BO.Appointment { Action = "vip", BranchId = branchId }).responseObject[0].VIPListing.Single().VIPID;
            vip.CreateUpdateBlackList_V2(new BO.Appointment { BranchId = branchId, Name = "Tout", ContactNo = "9888" });
            // A visit from the black-listed number, so the search below should return both the
            // visit and the black-list entry.
            Visit("Tout", "9888");

            BO.Appointment found = vip.SearchGatePassAppointment(new BO.Appointment { Action = "get", BranchId = branchId, ContactNo = "9888" }).responseObject.Single();
            // DELETE returns the removed VIP entry. The following GET shows no VIP left in the
            // branch.
            var removed = vip.GetDeleteVIP(new BO.VIPListing { VIPID = vipId }, Branch("DELETE"));

            Assert.Equal("0", again.responseCode);
            Assert.Equal("Tout", found.ObjAppointment2.Single().AppointmentBy);
            Assert.Equal("Tout", found.BlackListing.Single().Name);
            Assert.Equal(vipId, removed.responseObject.Single().VIPID);
            Assert.Empty(vip.GetDeleteVIP(new BO.VIPListing(), Branch("GET")).responseObject);
        }

        [Fact]
        public void VipAndBlackListV2ListTheSavedEntries()
        {
            var api = Appointment._getInstance;
            // The v2 methods take the branch from the appointment itself rather than from a
            // BO.Common context.
            api.CreateUpdateVIP_V2(new BO.Appointment { BranchId = branchId, Name = "Judge", ContactNo = "9777" });
            api.CreateUpdateBlackList_V2(new BO.Appointment { BranchId = branchId, Name = "Tout", ContactNo = "9888" });

            Assert.Equal("Judge", api.GetDeleteVIP_V2(new BO.Appointment { BranchId = branchId, Action = "GET" }).responseObject.Single().Name);
            Assert.Equal("9888", api.GetDeleteBlackList_V2(new BO.Appointment { BranchId = branchId, Action = "GET" }).responseObject.Single().ContactNo);
        }

        [Fact]
        public void ParentRejectsAGatePassOnlyWithAReasonAndExitPassNeedsAStudent()
        {
            // Only the Uncle's visit is tied to the student, so it is the one gate pass the parent
            // can act on.
            Visit("Uncle", "9999", studentId.ToString());
            Visit("Guest", "9998");
            int pass = Visits().Single(v => v.AppointmentBy == "Uncle").AppointmentID;
            int guest = Visits().Single(v => v.AppointmentBy == "Guest").AppointmentID;
            // Local helper that builds the parent's request for the Uncle's pass, with an optional
            // rejection reason.
            BO.Appointment Decide(string action, string reason = null) => new BO.Appointment
            {
                Action = action, StudentID = studentId.ToString(), BranchId = branchId, AppointmentID = pass, Reason = reason
            };

            Assert.Single(Appointment._getInstance.GetUpdateRejectAppointmentForGatePass(Decide("Get")).responseObject[0].GatePassAppointment);
            // Rejecting without a reason is answered with "0".
            Assert.Equal("0", Appointment._getInstance.GetUpdateRejectAppointmentForGatePass(Decide("Reject")).responseCode);
            var rejected = Appointment._getInstance.GetUpdateRejectAppointmentForGatePass(Decide("Reject", "Not known")).responseObject[0].GatePassAppointment.Single();
            Assert.Equal(new[] { "Rejected", "Not known" }, new[] { rejected.ParentApprovalStatus, rejected.RejectReason });
            // Once rejected, the pass no longer shows as waiting for the parent.
            Assert.Empty(Appointment._getInstance.GetUpdateRejectAppointmentForGatePass(Decide("Get")).responseObject[0].GatePassAppointment);

            // The Guest's visit has no student, so no exit pass can be made for it.
            Assert.Equal("0", Appointment._getInstance.GenerateExitPass(new BO.Appointment { AppointmentID = guest }, Branch()).responseCode);
            Appointment._getInstance.GenerateExitPass(new BO.Appointment { AppointmentID = pass, Remarks = "Fever" }, Branch());
            // The exit pass for the student's visit is listed with the student's class, "V".
            Assert.Equal("V", Appointment._getInstance.BindStudentExitPass(Branch()).responseObject.Single().Classname);
        }

        [Fact]
        public void StaffAppointmentIsSavedFoundByOtpAndCancelled()
        {
            // Local helper that wraps one staff appointment in the list SaveStaffAppointment
            // reads, together with the action.
            BO.Appointment Staff(string action, BO.StaffAppointment item) => new BO.Appointment { Action = action, StaffAppointment = new List<BO.StaffAppointment> { item } };
            BO.StaffAppointment saved = Appointment._getInstance.SaveStaffAppointment(Staff("save", new BO.StaffAppointment
            {
                BranchId = branchId, StaffId = staffId, AppointmentDate = "2024-03-05", OutTime = "11:00", Remarks = "Bank"
            })).responseObject[0].StaffAppointment.Single();

            // The OTP from the saved appointment finds it again, and the staff name is looked up
            // from StaffId.
            var byOtp = Appointment._getInstance.SaveStaffAppointment(Staff("getbyotp", new BO.StaffAppointment { BranchId = branchId, OTP = saved.OTP }));
            var cancelled = Appointment._getInstance.SaveStaffAppointment(Staff("cancel", new BO.StaffAppointment { Id = saved.Id, BranchId = branchId, AppointmentStatus = "Cancelled" }));
            // StaffId -1 matches no staff member, so the save is answered with "0".
            var unknown = Appointment._getInstance.SaveStaffAppointment(Staff("save", new BO.StaffAppointment { BranchId = branchId, StaffId = -1 }));

            Assert.Equal("Meena Das", byOtp.responseObject[0].StaffAppointment.Single().StaffName);
            Assert.Equal("Cancelled", cancelled.responseObject[0].StaffAppointment.Single().AppointmentStatus);
            Assert.Equal("0", unknown.responseCode);
        }

        [Fact]
        public void ReportsCountVisitsPerVisitorAndFilterByStatusAndPurpose()
        {
            int purposeId = Purpose._getInstance.AddUpdatePurposeMaster(new BO.PurposeBO { Action = "new", Purpose = "Fees", BranchId = branchId })
                .responseObject[0].PurposeList.Single().PurposeId;
            // Only the first visit from 9000 carries the purpose; the second has PurposeId 0.
            AppVisit("Ravi Rao", "9000", purposeId);
            BO.Appointment second = AppVisit("Ravi Rao", "9000");
            AppVisit("Courier", "9444");
            // Marking the second visit as left makes it the only completed one.
            Appointment._getInstance.UpdateAppointmentLeavingDetails_V2(new BO.Appointment { AppointmentID = second.AppointmentID, Branch = branchId.ToString() });

            BO.Appointment all = Appointment._getInstance.VisitorCount(new BO.Appointment { Action = "get", BranchId = branchId }).responseObject.Single();
            BO.Appointment open = Appointment._getInstance.VisitorCount(new BO.Appointment { Action = "get", BranchId = branchId, Status = "InComplete" }).responseObject.Single();
            BO.Appointment byPurpose = Appointment._getInstance.GetAppointmentWithReport(new BO.Appointment { Action = "get", BranchId = branchId, PurposeId = purposeId }).responseObject.Single();

            BO.DashboardVisitorCount total = all.DashboardVisitorCount.Single();
            // Worked counts: 3 visits, 2 still open (the first 9000 visit and the courier's), 1
            // complete.
            Assert.Equal(new[] { 3, 2, 1 }, new[] { total.Total, total.InComplete, total.Complete });
            // Two visits came from 9000, so its count is 2.
            Assert.Equal(2, all.VisitorCount.Single(v => v.Contact == "9000").Count);
            Assert.Equal(2, open.DetailedVisitorList.Count);
            // Only the first 9000 visit carries the Fees purpose, so the purpose filter returns
            // that single row.
            Assert.Equal("Fees", byPurpose.DetailedVisitorList.Single().Purpose);
        }
    }
}
