/*
 * Exercises the hostel and mess business classes end to end against the database that HostContext
 * points at, with each test calling the API singletons the way the web layer would and checking
 * the response objects they return. The constructor gives every test its own branch, class,
 * section, two students and one staff member, and every call then passes that branch, so lists
 * filtered by branch hold only the rows the test made and Single() can be used on them. Private
 * helpers build the chains the masters need in order: building, block, floor, room and bed for the
 * hostel; mess, slot, category, unit, item and vendor for the mess. A few rows that have no API in
 * these tests, such as meals and gate passes, go straight into tables through Insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.Hostel.API;
using BusinessLayer.Hostel.BO;
using BusinessLayer.Mess.API;
using BusinessLayer.Mess.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// The base constructor runs before this class's constructor, so HttpContext.Current and the
    /// connection setting are in place when the constructor below inserts its rows.
    /// </summary>
    public class HostelMessTests : HostContext
    {
        /// <summary>
        /// Ids of the rows made for this test; xUnit builds a new instance for each test, so every
        /// test gets fresh ones and no test sees another test's branch.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, student2Id, staffId;

        /// <summary>
        /// Inserts go parent first because each row carries the id of the one before it: class
        /// needs the branch, section needs the class, students need all three.
        /// </summary>
        public HostelMessTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Hostel branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'C')", classId);
            // Other tests read these values back: GenderId 2 is expected to list as "Female", the
            // father's name is expected in the assigned-student list, and "H-7" is the only hostel
            // number the branch has.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, GenderId, FatherName, HostelNo) VALUES (@0, @1, @2, 'Asha Rao', 2, 'Ravi Rao', 'H-7')", branchId, classId, sectionId);
            // The second student has no father's name or hostel number, so the hostel-number list
            // of the branch holds only the first student's "H-7".
            student2Id = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, GenderId) VALUES (@0, @1, @2, 'Dev Jain', 1)", branchId, classId, sectionId);
            // This staff member is the one given a room in StaffRoomsLimitTheGalbeliaLists and put
            // in a mess in StaffPutInAMessAreListed.
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Warden Gill')", branchId);
        }

        // ---- Hostel ----

        private sealed class Place { public int Building, Block, Floor, Room, Bed; }

        /// <summary>Building, block, floor, room and one bed, made through the masters.</summary>
        private Place MakePlace(int bedNo = 1)
        {
            // The names chosen here matter to other tests: "A" is saved again to get the
            // duplicate-block message, and "Tagore/A/Ground" and room "101" are what the listings
            // are checked against.
            var p = new Place();
            // Each SAVE answers with the saved row in responseObject; Single() holds because the
            // branch is new. BuildingId and BlockId are nullable here and are unwrapped with
            // Value, while FloorId and RoomId are plain ints.
            p.Building = BuildingMaster._getInstance.AddUpdateGetBuildingMaster(new BuildingMasterBO { Action = "SAVE", BranchId = branchId, BuildingName = "Tagore", IsActive = 1 }).responseObject.Single().BuildingId.Value;
            p.Block = BlockMaster._getInstance.AddUpdateGetBlockMaster(new BlockMasterBO { Action = "SAVE", BranchId = branchId, BlockName = "A", IsActive = 1 }).responseObject.Single().BlockId.Value;
            p.Floor = FloorMaster._getInstance.AddUpdateGetFloorMaster(new FloorMasterBO { Action = "SAVE", BranchId = branchId, BuildingId = p.Building, BlockId = p.Block, FloorName = "Ground" }).responseObject.Single().FloorId;
            p.Room = RoomMaster._getInstance.AddUpdateGetRoomMaster(new RoomMasterBO { Action = "SAVE", BranchId = branchId, BuildingId = p.Building, BlockId = p.Block, FloorId = p.Floor, RoomNo = "101" }).responseObject.Single().RoomId;
            // The bed SAVE can answer with more than one bed of the room, as
            // DashboardCountsTodaysEntries shows when bed 2 is added next to bed 1, so the new bed
            // is picked by its number.
            p.Bed = AddBed(p.Room, bedNo).responseObject.Single(b => b.BedNo == bedNo).BedId;
            return p;
        }

        /// <summary>
        /// Returns the whole response so callers can read either the new bed's id or, on a repeated
        /// number, the responseCode.
        /// </summary>
        private ResponseBedMasterBO AddBed(int roomId, int bedNo)
        {
            return BedMaster._getInstance.AddUpdateGetBedMaster(new BedMasterBO { Action = "SAVE", BranchId = branchId, RoomId = roomId, BedNo = bedNo, IsActive = 1 });
        }

        /// <summary>
        /// Returns the whole response because several tests check the refusal messages, not only
        /// the saved row.
        /// </summary>
        private ResponseAssignBedToStudentBO Assign(int bedId, int student)
        {
            return AssignBedToStudent._getInstance.AddUpdateGetAssignBedToStudent(new AssignBedToStudentBO { Action = "SAVE", BranchId = branchId, BedId = bedId, StudentId = student });
        }

        [Fact]
        public void BuildingSavedIsListedAndUpdated()
        {
            // Saved with a BuildingCode; the UPDATE below leaves it out and only the name is
            // checked afterwards.
            int id = BuildingMaster._getInstance.AddUpdateGetBuildingMaster(new BuildingMasterBO { Action = "SAVE", BranchId = branchId, BuildingName = "Nehru", BuildingCode = "N1", IsActive = 1 }).responseObject.Single().BuildingId.Value;
            BuildingMaster._getInstance.AddUpdateGetBuildingMaster(new BuildingMasterBO { Action = "UPDATE", BranchId = branchId, BuildingId = id, BuildingName = "Nehru House", IsActive = 1 });

            // GET with only the branch lists every building of it; the single row must carry the
            // updated name, so UPDATE changed the row and did not add a second one.
            var listed = BuildingMaster._getInstance.AddUpdateGetBuildingMaster(new BuildingMasterBO { Action = "GET", BranchId = branchId });

            Assert.Equal("Nehru House", listed.responseObject.Single().BuildingName);
        }

        [Fact]
        public void BlockSavedIsListedAndUpdated()
        {
            int id = BlockMaster._getInstance.AddUpdateGetBlockMaster(new BlockMasterBO { Action = "SAVE", BranchId = branchId, BlockName = "East", IsActive = 1 }).responseObject.Single().BlockId.Value;
            // The update both renames and sets IsActive to 0; the GET below expects the block
            // still to be listed, only inactive, so GET does not drop inactive blocks.
            var updated = BlockMaster._getInstance.AddUpdateGetBlockMaster(new BlockMasterBO { Action = "UPDATE", BranchId = branchId, BlockId = id, BlockName = "East wing", IsActive = 0 });

            // Across these tests a responseCode of "1" marks a change that was made and "0" one
            // that was refused.
            Assert.Equal("1", updated.responseCode);
            Assert.Equal(0, BlockMaster._getInstance.AddUpdateGetBlockMaster(new BlockMasterBO { Action = "GET", BranchId = branchId }).responseObject.Single().IsActive);
        }

        [Fact]
        public void HostelMastersRefuseDuplicatesEmptyNamesAndUnknownIds()
        {
            // MakePlace saves block "A", so saving "A" again in the same branch gives the
            // duplicate message.
            MakePlace();

            var duplicate = BlockMaster._getInstance.AddUpdateGetBlockMaster(new BlockMasterBO { Action = "SAVE", BranchId = branchId, BlockName = "A" });
            var empty = BuildingMaster._getInstance.AddUpdateGetBuildingMaster(new BuildingMasterBO { Action = "SAVE", BranchId = branchId, BuildingName = "" });
            // 999999 is used as an id that no row has, here and in the other not-found checks of
            // this file.
            var unknown = CategoryMaster._getInstance.AddUpdateGetCategoryMaster(new CategoryMasterBO { Action = "UPDATE", BranchId = branchId, CategoryId = 999999, CategoryName = "X" });
            // No Action is set, and the call is expected to answer with code "0" rather than to
            // fail.
            var missing = BlockMaster._getInstance.AddUpdateGetBlockMaster(new BlockMasterBO { BranchId = branchId });

            // The three messages are compared as one array, so a failure shows all of them at
            // once.
            Assert.Equal(new[] { "Block already exists", "Building name is required", "Category not found" },
                new[] { duplicate.responseMessage, empty.responseMessage, unknown.responseMessage });
            Assert.Equal("0", missing.responseCode);
        }

        [Fact]
        public void CategorySavedIsListedWithItsAmount()
        {
            // Amount is saved with the category and comes back unchanged; the category is looked
            // up by name in case the list holds more than one.
            CategoryMaster._getInstance.AddUpdateGetCategoryMaster(new CategoryMasterBO { Action = "SAVE", BranchId = branchId, CategoryName = "AC", Amount = 1500, IsActive = 1 });

            var listed = CategoryMaster._getInstance.AddUpdateGetCategoryMaster(new CategoryMasterBO { Action = "GET", BranchId = branchId });

            Assert.Equal(1500, listed.responseObject.Single(c => c.CategoryName == "AC").Amount);
        }

        [Fact]
        public void FloorAndRoomAreListedUnderTheirBuildingAndBlock()
        {
            Place p = MakePlace();

            // Floors are listed by building and each row joins the building and block names,
            // giving "Tagore/A/Ground" for the single floor made by MakePlace.
            var floors = FloorMaster._getInstance.AddUpdateGetFloorMaster(new FloorMasterBO { Action = "GET", BranchId = branchId, BuildingId = p.Building });
            var rooms = RoomMaster._getInstance.AddUpdateGetRoomMaster(new RoomMasterBO { Action = "GET", BranchId = branchId, FloorId = p.Floor });
            // Same floor and same room number as MakePlace made, so the save is refused with the
            // message checked below.
            var sameRoom = RoomMaster._getInstance.AddUpdateGetRoomMaster(new RoomMasterBO { Action = "SAVE", BranchId = branchId, BuildingId = p.Building, BlockId = p.Block, FloorId = p.Floor, RoomNo = "101" });

            Assert.Equal("Tagore/A/Ground", string.Join("/", floors.responseObject.Select(f => f.BuildingName + "/" + f.BlockName + "/" + f.FloorName)));
            Assert.Equal("101", rooms.responseObject.Single().RoomNo);
            Assert.Equal("Room already exists", sameRoom.responseMessage);
        }

        [Fact]
        public void RoomSaveRefusedWithNoRoomsListedAnswersTheProceduresCode()
        {
            // Neither a floor nor a room number is given; both are needed, and the refusal comes
            // back as code "0" with its message.
            var refused = RoomMaster._getInstance.AddUpdateGetRoomMaster(new RoomMasterBO { Action = "SAVE", BranchId = branchId, RoomNo = "" });

            Assert.Equal("0", refused.responseCode);
            Assert.Equal("Room number and floor are required", refused.responseMessage);
        }

        [Fact]
        public void BedsAreListedWithTheirPlaceAndFreeBedsUntilAssigned()
        {
            Place p = MakePlace();
            // Room 101 now holds bed 1 from MakePlace and bed 2; bed 1 goes to the first student,
            // leaving bed 2 as the only free one.
            AddBed(p.Room, 2);
            Assign(p.Bed, studentId);

            // NOTASSIGNEDBED lists the beds of the room that have no student, so only bed 2 is
            // expected, with the floor name joined in.
            var free = BedMaster._getInstance.AddUpdateGetBedMaster(new BedMasterBO { Action = "NOTASSIGNEDBED", BranchId = branchId, RoomId = p.Room });
            // Bed number 2 already exists in this room, so the second save is refused with code
            // "0".
            var again = AddBed(p.Room, 2);

            Assert.Equal(2, free.responseObject.Single().BedNo);
            Assert.Equal("Ground", free.responseObject.Single().FloorName);
            Assert.Equal("0", again.responseCode);
        }

        [Fact]
        public void NewBedForGalbeliaIsCreatedAndGivenToTheStudent()
        {
            Place p = MakePlace();

            // No BedNo is given; the room already has bed 1 from MakePlace, and the test expects
            // the new bed to get number 2 and to be given to the student in the same call.
            var made = BedMaster._getInstance.AddNewBedForGalbeliaSchool(new BedMasterBO { Action = "SAVE", BranchId = branchId, RoomId = p.Room, StudentId = studentId, IsActive = 1 });
            // The same student again is refused, since a student may hold only one bed.
            var twice = BedMaster._getInstance.AddNewBedForGalbeliaSchool(new BedMasterBO { Action = "SAVE", BranchId = branchId, RoomId = p.Room, StudentId = studentId, IsActive = 1 });

            Assert.Equal("1", made.responseCode);
            Assert.Equal(studentId, made.responseObject.Single(b => b.BedNo == 2).StudentId);
            Assert.Equal("Student already has a bed", twice.responseMessage);
        }

        [Fact]
        public void AssignedBedIsListedAndCannotBeGivenTwice()
        {
            Place p = MakePlace();

            // On success the response lists the assignment with the student's id.
            var saved = Assign(p.Bed, studentId);
            // The bed is now taken, so giving it to the second student is refused.
            var taken = Assign(p.Bed, student2Id);
            // An unknown bed id is refused with its own message before any check on who holds it.
            var unknownBed = Assign(999999, student2Id);

            Assert.Equal(studentId, saved.responseObject.Single().StudentId);
            Assert.Equal("Bed is already assigned", taken.responseMessage);
            Assert.Equal("Bed not found", unknownBed.responseMessage);
        }

        [Fact]
        public void FreeBedsAreOfferedUntilAssigned()
        {
            Place p = MakePlace();
            // Before the assignment the branch has one free bed, in room 101; after it, the same
            // GET returns no rows and RecordCount is 0.
            var before = GetBedForAssign._getInstance.AddUpdateGetBedForAssign(new GetBedForAssignBO { Action = "GET", BranchId = branchId });
            Assign(p.Bed, studentId);
            var after = GetBedForAssign._getInstance.AddUpdateGetBedForAssign(new GetBedForAssignBO { Action = "GET", BranchId = branchId });

            Assert.Equal("101", before.responseObject.Single().RoomNo);
            Assert.Equal(0, after.RecordCount);
        }

        [Fact]
        public void AssignedStudentsAreListedWithTheirBedAndFamily()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);

            // GETLIST joins the student's name, gender, father's name, building and bed number;
            // the bed is number 1 because MakePlace used its default.
            var listed = GetBedForAssignList._getInstance.AddUpdateGetBedForAssignList(new GetBedForAssignListBO { Action = "GETLIST", BranchId = branchId }).responseObject.Single();

            // GenderId 2 from the constructor is expected to come back as "Female".
            Assert.Equal(new object[] { "Asha Rao", "Female", "Ravi Rao", "Tagore", 1 }, new object[] { listed.StudentName, listed.Gender, listed.FatherName, listed.BuildingName, listed.BedNo });
        }

        [Fact]
        public void StudentWhoLeavesFreesTheBedAndIsListedOnce()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);

            // LEAVE answers with the place the student left, so the room number can be checked.
            var left = GetLeaveStudent._getInstance.AddUpdateGetLeaveStudent(new GetLeaveStudentBO { Action = "LEAVE", BranchId = branchId, StudentId = studentId });
            // A second LEAVE for the same student finds no bed and answers "0".
            var again = GetLeaveStudent._getInstance.AddUpdateGetLeaveStudent(new GetLeaveStudentBO { Action = "LEAVE", BranchId = branchId, StudentId = studentId });

            Assert.Equal("101", left.responseObject.Single().RoomNo);
            Assert.Equal("0", again.responseCode);
            // After the leave the bed can be given to the second student, which shows the first
            // leave freed it.
            Assert.Equal("1", Assign(p.Bed, student2Id).responseCode);
        }

        [Fact]
        public void StudentsOfARoomAreListed()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);

            // Students are listed by room id; only the one assigned student is in room 101.
            var listed = StudentDetailsRoomWise._getInstance.GetStudentDetailsRoomWise(new StudentDetailsRoomWiseBO { Action = "GET", BranchId = branchId, RoomId = p.Room });

            Assert.Equal("Asha Rao", listed.responseObject.Single().StudentName);
        }

        [Fact]
        public void HostelNumbersAreListedAndFiltered()
        {
            // Without a HostelNo filter every hostel number of the branch is listed, which is only
            // "H-7" because the second student has none.
            var all = HostelNo._getInstance.GetHostlNo(new HostelNoBO { Action = "GET", BranchId = branchId });
            // With the filter "H-8" no student matches, and RecordCount is 0.
            var other = HostelNo._getInstance.GetHostlNo(new HostelNoBO { Action = "GET", BranchId = branchId, HostelNo = "H-8" });

            Assert.Equal("H-7", all.responseObject.Single().HostelNo);
            Assert.Equal(0, other.RecordCount);
        }

        [Fact]
        public void HostelNumberNotFoundAnswersTheProceduresCode()
        {
            // "H-9" matches nobody, yet the code here is "1": this procedure reports success on an
            // empty result, while others in this file, such as the item list by category and the
            // diet cost, answer "0" when nothing is found.
            var none = HostelNo._getInstance.GetHostlNo(new HostelNoBO { Action = "GET", BranchId = branchId, HostelNo = "H-9" });

            Assert.Equal("1", none.responseCode);
            Assert.Equal(0, none.RecordCount);
        }

        [Fact]
        public void EntrySavedIsListedAndUpdatedForTheDay()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);
            // The entry's Date is given as dd-MM-yyyy, while the GET below filters with yyyy-MM-dd
            // dates; both forms are expected to be read, and the row comes back as "05-12-2026".
            var entry = new HostelStudentEntryInBO { Action = "SAVE", BranchId = branchId, StudentId = studentId, EntryStatus = "OUT", Date = "05-12-2026" };
            HostelStudentEntryIn._getInstance.AddUpdateGetHostelStudentEntryIn(entry);

            // The same object is sent again with only the action and status changed, so the UPDATE
            // targets the same student and day.
            entry.Action = "UPDATE"; entry.EntryStatus = "IN";
            HostelStudentEntryIn._getInstance.AddUpdateGetHostelStudentEntryIn(entry);
            // The listing holds one row with status "IN", so the update replaced the day's "OUT"
            // entry rather than adding a second one.
            var listed = HostelStudentEntryIn._getInstance.AddUpdateGetHostelStudentEntryIn(new HostelStudentEntryInBO { Action = "GET", BranchId = branchId, FromDate = "2026-12-01", ToDate = "2026-12-31" });
            // No Date is given; the unknown student is refused by name before the date matters.
            var unknown = HostelStudentEntryIn._getInstance.AddUpdateGetHostelStudentEntryIn(new HostelStudentEntryInBO { Action = "SAVE", BranchId = branchId, StudentId = 999999, EntryStatus = "IN" });

            HostelStudentEntryInBO row = listed.responseObject.Single();
            Assert.Equal(new[] { "IN", "05-12-2026", "101" }, new[] { row.EntryStatus, row.Date, row.RoomNo });
            Assert.Equal("Student not found", unknown.responseMessage);
        }

        [Fact]
        public void StaffRoomsLimitTheGalbeliaLists()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);
            // This staff member has no room, so the list for them below is expected to be empty.
            int otherStaff = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Other')", branchId);
            // An entry for the student in room 101, saved with a yyyy-MM-dd date, so the staff
            // member's list for December has a row to show.
            HostelStudentEntryIn._getInstance.AddUpdateGetHostelStudentEntryIn(new HostelStudentEntryInBO { Action = "SAVE", BranchId = branchId, StudentId = studentId, EntryStatus = "IN", Date = "2026-12-05" });

            // Giving the room to the staff member answers with the room's student count, 1 here
            // because only the first student was assigned.
            var rooms = HostelStudentEntryIn._getInstance.AddUpdateStaffRoomAssignment(new HostelStudentEntryInBO { Action = "SAVE", BranchId = branchId, StaffId = staffId, RoomId = p.Room });
            // The list is limited to rooms of the given staff member; HostelName carries the
            // building name "Tagore".
            var mine = HostelStudentEntryIn._getInstance.GetHostelStudentEntryInForGalbelia(new HostelStudentEntryInBO { BranchId = branchId, StaffId = staffId, FromDate = "01-12-2026", ToDate = "31-12-2026" });
            // No dates are given and the staff member has no rooms, so no rows come back.
            var notMine = HostelStudentEntryIn._getInstance.GetHostelStudentEntryInForGalbelia(new HostelStudentEntryInBO { BranchId = branchId, StaffId = otherStaff });
            // Only RoomId is set, with no BranchId; the room alone is enough to list its students.
            var inRoom = HostelStudentEntryIn._getInstance.GetHostelStudentByRoomIdForGalbelia(new HostelStudentEntryInBO { Action = "GET", RoomId = p.Room });

            Assert.Equal(1, rooms.responseObject.Single().StdCount);
            Assert.Equal("Tagore", mine.responseObject.Single().HostelName);
            Assert.Equal(0, notMine.RecordCount);
            Assert.Equal("Asha Rao", inRoom.responseObject.Single().StudentName);
        }

        [Fact]
        public void GatePassListShowsHostelStudentsStillOut()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);
            // A gate pass made on 5 December with no InTime: the student is still out.
            Insert("INSERT INTO gatepass.tblAppointment (BranchId, StudentID, AppointmentBy, IsGatePassGenerated, GatePassGenerationDate) VALUES (@0, @1, 'Father', 1, '2026-12-05 10:00')", branchId, studentId);
            // A gate pass from 4 December with an InTime: the student came back the same evening.
            Insert("INSERT INTO gatepass.tblAppointment (BranchId, StudentID, AppointmentBy, IsGatePassGenerated, GatePassGenerationDate, InTime) VALUES (@0, @1, 'Uncle', 1, '2026-12-04 10:00', '2026-12-04 18:00')", branchId, studentId);

            // OUT with a December range returns only the Father pass, the one without an InTime.
            var outNow = GetGatePassList._getInstance.AddUpdateGetGatePassList(new GetGatePassListBO { Action = "OUT", BranchId = branchId, IsActive = 1, FromDate = "2026-12-01", ToDate = "2026-12-31" });
            // This range ends on 4 December, so only the Uncle pass falls in it, and it is the
            // single row expected.
            var galbelia = GetGatePassList._getInstance.AddUpdateGetGatePassListForGalbelia(new GetGatePassListBO { BranchId = branchId, FromDate = "01-12-2026", ToDate = "04-12-2026" });

            Assert.Equal("Father", outNow.responseObject.Single().AppointmentBy);
            Assert.Equal("Uncle", galbelia.responseObject.Single().AppointmentBy);
        }

        [Fact]
        public void DashboardCountsTodaysEntries()
        {
            Place p = MakePlace();
            // The bed-2 id is picked by number because the response also carries bed 1.
            int bed2 = AddBed(p.Room, 2).responseObject.Single(b => b.BedNo == 2).BedId;
            Assign(p.Bed, studentId);
            Assign(bed2, student2Id);
            // No Date is given for this entry, and the dashboard below is expected to count it.
            HostelStudentEntryIn._getInstance.AddUpdateGetHostelStudentEntryIn(new HostelStudentEntryInBO { Action = "SAVE", BranchId = branchId, StudentId = studentId, EntryStatus = "Leave" });

            // Worked example: two students hold beds, one has a "Leave" entry and the other none,
            // so the expected counts are 2 total, 1 on leave, 1 not marked and 0 present.
            var d = HostelDashboardAttendance._getInstance.GetHostelDashboardAttendance(new HostelDashboardAttendanceBO { BranchId = branchId }).responseObject.Single();

            Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { d.TotalStudent, d.TotalLeave, d.TotalStudentNotMark, d.TotalPresent });
        }

        [Fact]
        public void HostelRecordCountsBedsTakenAndFree()
        {
            Place p = MakePlace();
            AddBed(p.Room, 2);
            Assign(p.Bed, studentId);
            // One request object is reused; only its Action changes before each call, and each
            // call is expected to return a single summary row for the branch.
            var all = new HostelRecordBO { BranchId = branchId };

            // By building: 1 block, 1 floor, 1 room, 2 beds and 1 student, from MakePlace, the
            // added bed 2 and the one assignment.
            all.Action = "building"; var building = HostelRecord._getInstance.GetHostelRecordByBuildingId(all).responseObject.Single();
            // By block: 1 room holding 2 beds, of which 1 is reserved by the assigned student.
            all.Action = "block"; var block = HostelRecord._getInstance.GetHostelRecordByBlockId(all).responseObject.Single();
            // Floor and room each report 1 vacant bed, the 2 beds less the 1 assigned.
            all.Action = "floor"; var floor = HostelRecord._getInstance.GetHostelRecordByFloorId(all).responseObject.Single();
            all.Action = "room"; var room = HostelRecord._getInstance.GetHostelRecordByRoomId(all).responseObject.Single();
            // The bed summary splits the same 2 beds into 1 vacant and 1 reserved.
            all.Action = "get"; var beds = HostelRecord._getInstance.GetHostelAssignAndUnassignBed(all).responseObject.Single();

            Assert.Equal(new[] { 1, 1, 1, 2, 1 }, new[] { building.Block, building.Floor, building.Room, building.Bed, building.Student });
            Assert.Equal(new[] { 1, 2, 1 }, new[] { block.TotalRoom, block.TotalBed, block.ReservedBed });
            Assert.Equal(new[] { 1, 1 }, new[] { floor.TotalVacant, room.TotalVacant });
            Assert.Equal(new[] { 1, 1 }, new[] { beds.TotalVacant, beds.ReservedBed });
        }

        [Fact]
        public void AssignedHostelNamesAreTheBuildingsWithStudents()
        {
            Place p = MakePlace();
            Assign(p.Bed, studentId);

            // Only buildings with an assigned student count; the answer is one row whose JsonData
            // is a JSON array string, parsed below to read the first HostelName.
            var names = RoomMaster._getInstance.GetAssignedHostelNames(new RoomMasterBO { BranchId = branchId });

            Assert.Equal("Tagore", (string)JArray.Parse(names.responseObject.Single().JsonData)[0]["HostelName"]);
        }

        // ---- Mess ----

        private int MakeMess(string name = "Main")
        {
            // The mess is saved through a list request, and its id is then looked up with a GET by
            // name, since the save's response is not used for the id; MakeMess can be called once
            // per name in a test, because Single() needs the name to be unique in the branch.
            MessMasterSave._getInstance.AddMessMaster(new MessMasterSaveBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", MessList = new List<MessList> { new MessList { MessName = name, MessLocation = "North" } } });
            return MessMaster._getInstance.AddUpdateGetMessMaster(new MessMasterBO { Action = "GET", BranchId = branchId }).responseObject.Single(m => m.MessName == name).MessId;
        }

        private int MakeSlot(int messId, string name)
        {
            // Slots are saved through their own list request and read back by mess and slot name
            // to get the id; each slot name must be new in that mess.
            SaveMessSlotMaster._getInstance.AddMessSlotMaster(new SaveMessSlotMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", Slot_List = new List<SlotList> { new SlotList { MessId = messId, SlotName = name } } });
            return MessSlotMaster._getInstance.GetUpdateMessSlotMaster(new MessSlotMasterBO { Action = "GET", BranchId = branchId, MessId = messId }).responseObject.Single(s => s.MessSlotName == name).MessSlotId;
        }

        private sealed class Stock { public int Category, Unit, Item, Vendor; }

        private Stock MakeItem()
        {
            // Order matters: the item needs the category and unit ids, so those are saved and read
            // back first, and the vendor comes last.
            var s = new Stock();
            SaveCategoryMaster._getInstance.AddMessCategoryMaster(new SaveCategoryMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", CategoryList = new List<CategoryList> { new CategoryList { CategoryName = "Grains" } } });
            // The category id is read straight from mess.CategoryMaster by branch and name.
            s.Category = CategoryIdOf("Grains");
            SaveUnitMaster._getInstance.AddMessUnitMaster(new SaveUnitMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", UnitList = new List<UnitList> { new UnitList { UnitName = "Kg" } } });
            // The branch has only the one unit and one item at this point, so Single() picks them.
            s.Unit = UnitMaster._getInstance.AddUpdateGetMessUnitMaster(new UnitMasterBO { Action = "GET", BranchId = branchId }).responseObject.Single().UnitId;
            // MinValue is a string in this request, unlike the numeric amounts of purchases.
            SaveItemMaster._getInstance.AddMessItemMaster(new SaveItemMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", ItemList = new List<ItemList> { new ItemList { BranchId = branchId, CategoryId = s.Category, UnitId = s.Unit, ItemName = "Rice", MinValue = "5" } } });
            s.Item = ItemMaster._getInstance.AddUpdateGetMessItemMaster(new ItemMasterBO { Action = "GET", BranchId = branchId }).responseObject.Single().ItemId;
            // The vendor request carries the branch inside its VendorList entry rather than at the
            // top level, and an empty document list is sent with it.
            VendorMaster._getInstance.SaveVendorMaster(new VendorMasterBO { Action = "SAVE", VendorList = new List<VendorList> { new VendorList { BranchId = branchId, VendorName = "Agro", IsActive = "1" } }, MessDocumentList = new List<MessDocumentList>() });
            // The GET answers with a wrapper whose first element holds the vendor list, so the id
            // is read from responseObject[0].VendorList.
            s.Vendor = VendorMaster._getInstance.AddSaveGetVendorMaster(new VendorMasterBO { Action = "GET", VendorList = new List<VendorList> { new VendorList { BranchId = branchId } } }).responseObject[0].VendorList.Single().Id;
            return s;
        }

        private int CategoryIdOf(string name)
        {
            // Convert.ToInt32 turns the value that ExecuteScalar returns into an int id.
            return Convert.ToInt32(Scalar("SELECT CategoryId FROM mess.CategoryMaster WHERE BranchId = @0 AND CategoryName = @1", branchId, name));
        }

        /// <summary>
        /// One bill with one line of the test's item; the default date falls in December so the
        /// December reports find it. Worked example: Buy(s, "B-1", 10, 40) gives a line total and a
        /// paid amount of 10 × 40 = 400.
        /// </summary>
        private ResponsePurchaseMasterBO Buy(Stock s, string billNo, double quantity, double price, string date = "03-12-2026")
        {
            return PurchaseMaster._getInstance.SaveGetMessPurchaseOrder(new PurchaseMasterBO
            {
                Action = "SAVE", BranchId = branchId,
                ItemPurchaseOrderDetail = new List<ItemPurchaseOrderDetail> { new ItemPurchaseOrderDetail { VendorId = s.Vendor, BillNo = billNo, BillDate = date, TotalPaidAmount = quantity * price, PaidAmount = quantity * price } },
                PurchaseItemList = new List<PurchaseItemList> { new PurchaseItemList { CategoryId = s.Category, ItemId = s.Item, UnitId = s.Unit, PurchasePrice = price, Quantity = quantity, TotalAmount = quantity * price } }
            });
        }

        /// <summary>
        /// OnDate is fixed at 4 December, which the kitchen report below expects as the IssueDate;
        /// StockIn and StockOut are sent as given, and the action decides how they count.
        /// </summary>
        private ResponseKitchenMasterBO Kitchen(string action, int messId, Stock s, double stockIn, double stockOut)
        {
            return KitchenMaster._getInstance.SaveMessKitchenStock(new KitchenMasterBO
            {
                Action = action, OnDate = "04-12-2026",
                KitchenStockList = new List<KitchenStockList> { new KitchenStockList { BranchId = branchId, MessId = messId, CategoryId = s.Category, ItemId = s.Item, UnitId = s.Unit, StockIn = stockIn, StockOut = stockOut } }
            });
        }

        /// <summary>
        /// Writes a meal straight into mess.MessAttendance; userType is "Student" or "Staff" and
        /// date is a yyyy-MM-dd string.
        /// </summary>
        private void Meal(int messId, int slotId, string userType, int userId, string date)
        {
            Insert("INSERT INTO mess.MessAttendance (BranchId, MessId, MessSlotId, UserType, UserId, AttendanceDate) VALUES (@0, @1, @2, @3, @4, @5)", branchId, messId, slotId, userType, userId, date);
        }

        [Fact]
        public void MessSavedIsListedUpdatedAndDeactivated()
        {
            // MakeMess saves "Main", so the save of "Main" below is a duplicate.
            int messId = MakeMess();
            var dup = MessMasterSave._getInstance.AddMessMaster(new MessMasterSaveBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", MessList = new List<MessList> { new MessList { MessName = "Main" } } });

            MessMaster._getInstance.AddUpdateGetMessMaster(new MessMasterBO { Action = "UPDATE", BranchId = branchId, MessId = messId, MessName = "Main hall", IsActive = "Active" });
            // CHANGESTATUS answers with the changed row, which must show both the name from the
            // UPDATE and the new status.
            var changed = MessMaster._getInstance.AddUpdateGetMessMaster(new MessMasterBO { Action = "CHANGESTATUS", BranchId = branchId, MessId = messId, IsActive = "InActive" });

            // The duplicate save is refused with code "0".
            Assert.Equal("0", dup.responseCode);
            Assert.Equal("Main hall InActive", changed.responseObject.Select(m => m.MessName + " " + m.IsActive).Single());
        }

        [Fact]
        public void SlotSavedIsListedAndRenamed()
        {
            int messId = MakeMess();
            int slotId = MakeSlot(messId, "Lunch");

            // The UPDATE answers with the renamed slot.
            var renamed = MessSlotMaster._getInstance.GetUpdateMessSlotMaster(new MessSlotMasterBO { Action = "UPDATE", BranchId = branchId, MessId = messId, MessSlotId = slotId, MessSlotName = "Dinner" });
            // After the rename "Dinner" exists in this mess, so saving it again is refused.
            var dup = SaveMessSlotMaster._getInstance.AddMessSlotMaster(new SaveMessSlotMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", Slot_List = new List<SlotList> { new SlotList { MessId = messId, SlotName = "Dinner" } } });

            Assert.Equal("Dinner", renamed.responseObject.Single().MessSlotName);
            Assert.Equal("Record already exist in the database", dup.responseMessage);
        }

        [Fact]
        public void ListSavesRefuseDuplicatesAndEmptyNames()
        {
            MakeItem();

            // "Grains" was saved by MakeItem, so this is a duplicate.
            var category = SaveCategoryMaster._getInstance.AddMessCategoryMaster(new SaveCategoryMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", CategoryList = new List<CategoryList> { new CategoryList { CategoryName = "Grains" } } });
            // An empty unit name is not saved, and the message differs from the duplicate one.
            var unit = SaveUnitMaster._getInstance.AddMessUnitMaster(new SaveUnitMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", UnitList = new List<UnitList> { new UnitList { UnitName = "" } } });
            // "Rice" exists already; the duplicate is reported even though this entry has no
            // category or unit.
            var item = SaveItemMaster._getInstance.AddMessItemMaster(new SaveItemMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", ItemList = new List<ItemList> { new ItemList { BranchId = branchId, ItemName = "Rice" } } });

            Assert.Equal(new[] { "Record already exist in the database", "Record not save in database", "Record already exist in the database" },
                new[] { category.responseMessage, unit.responseMessage, item.responseMessage });
        }

        [Fact]
        public void UnitIsUpdatedAndDeactivated()
        {
            Stock s = MakeItem();

            UnitMaster._getInstance.AddUpdateGetMessUnitMaster(new UnitMasterBO { Action = "UPDATE", BranchId = branchId, UnitId = s.Unit, UnitName = "Kilogram", IsActive = "Active" });
            var changed = UnitMaster._getInstance.AddUpdateGetMessUnitMaster(new UnitMasterBO { Action = "CHANGESTATUS", BranchId = branchId, UnitId = s.Unit, IsActive = "InActive" });

            Assert.Equal("Kilogram InActive", changed.responseObject.Select(u => u.UnitName + " " + u.IsActive).Single());
        }

        [Fact]
        public void ItemsAreListedByCategoryAndUpdated()
        {
            Stock s = MakeItem();

            // CategoryIdList is a comma-separated string of ids; "id,0" matches the Grains
            // category, and the row joins item, category and unit names into "Rice Grains Kg".
            var byList = ItemMaster._getInstance.AddUpdateGetMessItemMaster(new ItemMasterBO { Action = "getbylist", BranchId = branchId, CategoryIdList = s.Category + ",0" });
            var updated = ItemMaster._getInstance.AddUpdateGetMessItemMaster(new ItemMasterBO { Action = "UPDATE", BranchId = branchId, ItemId = s.Item, CategoryId = s.Category, UnitId = s.Unit, ItemName = "Basmati", MinValue = "2", IsActive = "Active" });
            // With only "0" in the list no category matches and the code is "0".
            var other = ItemMaster._getInstance.AddUpdateGetMessItemMaster(new ItemMasterBO { Action = "getbylist", BranchId = branchId, CategoryIdList = "0" });

            Assert.Equal("Rice Grains Kg", byList.responseObject.Select(i => i.ItemName + " " + i.CategoryName + " " + i.UnitName).Single());
            Assert.Equal("Basmati", updated.responseObject.Single().ItemName);
            Assert.Equal("0", other.responseCode);
        }

        [Fact]
        public void RecipesSavedBothWaysAreListedForTheirMess()
        {
            int messId = MakeMess();
            // One recipe is saved through the list request and one through the single-row API; the
            // GET lists both for the mess in the order they were saved.
            SaveRecipeMaster._getInstance.AddMessRecipeMaster(new SaveRecipeMasterBO { Action = "SAVE", BranchId = branchId, IsActive = "Active", Recipe_List = new List<RecipeList> { new RecipeList { MessId = messId, RecipeName = "Pulao" } } });
            RecipeMaster._getInstance.AddUpdateGetMessRecipeMaster(new RecipeMasterBO { Action = "SAVE", BranchId = branchId, MessId = messId, RecipeName = "Dal", IsActive = "Active" });

            var listed = RecipeMaster._getInstance.AddUpdateGetMessRecipeMaster(new RecipeMasterBO { Action = "GET", BranchId = branchId, MessId = messId });
            // "Dal" already exists for this mess, so the single-row save is refused.
            var dup = RecipeMaster._getInstance.AddUpdateGetMessRecipeMaster(new RecipeMasterBO { Action = "SAVE", BranchId = branchId, MessId = messId, RecipeName = "Dal", IsActive = "Active" });

            Assert.Equal(new[] { "Pulao", "Dal" }, listed.responseObject.Select(r => r.RecipeName));
            Assert.Equal("Recipe already exists", dup.responseMessage);
        }

        [Fact]
        public void RoleSavedIsListedAndUpdated()
        {
            // SAVE goes with RoleId 0, and the response carries the new role with its id.
            int roleId = MessRoles("SAVE", 0, "Cook").responseObject.Single().RoleId;

            var updated = MessRoles("UPDATE", roleId, "Head cook");
            // An unknown role id is refused with code "0" and "Role not found", checked below as
            // one joined string.
            var unknown = MessRoles("CHANGESTATUS", 999999, null);

            Assert.Equal("Head cook", updated.responseObject.Single().RoleName);
            Assert.Equal("0 Role not found", unknown.responseCode + " " + unknown.responseMessage);
        }

        private ResponseRoleMasterBO MessRoles(string action, int roleId, string name)
        {
            // Every role request goes through this helper with the test's branch and IsActive
            // "Active".
            return RoleMaster._getInstance.AddUpdateGetRoleMaster(new RoleMasterBO { Action = action, BranchId = branchId, RoleId = roleId, RoleName = name, IsActive = "Active" });
        }

        [Fact]
        public void DocumentSavedIsListedAndDeactivated()
        {
            // The SAVE response carries the new document's id, used below to change its status.
            int docId = DocumentMaster._getInstance.AddUpdateGetDocumentMaster(new DocumentMasterBO { Action = "SAVE", BranchId = branchId, DocName = "GST", IsActive = "Active" }).responseObject.Single().DocId;

            var changed = DocumentMaster._getInstance.AddUpdateGetDocumentMaster(new DocumentMasterBO { Action = "CHANGESTATUS", BranchId = branchId, DocId = docId, IsActive = "InActive" });

            Assert.Equal("InActive", changed.responseObject.Single().IsActive);
        }

        [Fact]
        public void GuestsAreListedForTheirStayAndDroppedFromTheReportWhenDeactivated()
        {
            int messId = MakeMess();
            // The guest stays from 1 to 2 December at a cost of 50 and was referred by
            // "Principal"; the SAVE answers with the new guest's id.
            int guestId = GuestMaster._getInstance.AddUpdateGetMessGuestMaster(new GuestMasterBO { Action = "SAVE", BranchId = branchId, MessId = messId, GuestName = "Inspector", ReferenceBy = "Principal", Cost = 50, FromDate = "01-12-2026", ToDate = "02-12-2026" }).responseObject.Single().GuestId;
            // A range from 10 to 20 December does not touch the stay, so no rows are expected.
            var later = new GuestMasterBO { Action = "GET", BranchId = branchId, MessId = messId, FromDate = "10-12-2026", ToDate = "20-12-2026" };
            // A report for all of December covers the stay and is run twice, before and after the
            // status change.
            var december = new GuestMasterBO { Action = "getreport", BranchId = branchId, MessId = messId, FromDate = "01-12-2026", ToDate = "31-12-2026" };

            Assert.Equal(0, GuestMaster._getInstance.AddUpdateGetMessGuestMaster(later).RecordCount);
            Assert.Equal("Principal", GuestMaster._getInstance.AddUpdateGetMessGuestMaster(december).responseObject.Single().ReferenceBy);
            // changestatus is sent without IsActive, and afterwards the December report is
            // expected to be empty, so the guest has been deactivated.
            GuestMaster._getInstance.AddUpdateGetMessGuestMaster(new GuestMasterBO { Action = "changestatus", BranchId = branchId, MessId = messId, GuestId = guestId });
            Assert.Equal(0, GuestMaster._getInstance.AddUpdateGetMessGuestMaster(december).RecordCount);
        }

        [Fact]
        public void MenuSavedIsListedWithItsRecipesAndUpdated()
        {
            int messId = MakeMess();
            int slotId = MakeSlot(messId, "Lunch");
            int recipeId = RecipeMaster._getInstance.AddUpdateGetMessRecipeMaster(new RecipeMasterBO { Action = "SAVE", BranchId = branchId, MessId = messId, RecipeName = "Dal", IsActive = "Active" }).responseObject.Single().RecipeId;
            // A menu has a head row naming branch, mess and slot, and item rows naming a recipe
            // and the weekdays it is served, with 1 for served.
            var menu = new MenuMasterBO
            {
                Action = "SAVE",
                MenuHeadList = new List<MenuHeadList> { new MenuHeadList { BranchId = branchId, MessId = messId, SlotId = slotId, IsActive = "Active" } },
                MenuItemLists = new List<MenuItemLists> { new MenuItemLists { RecipeId = recipeId, Monday = 1 } }
            };

            // The SAVE answers with a wrapper whose head list carries the new MenuId.
            int menuId = MenuMaster._getInstance.AddUpdateGetMessMenuMaster(menu).responseObject[0].MenuHeadList.Single().MenuId;
            // The same head again: one menu per slot, so this is refused.
            var second = MenuMaster._getInstance.AddUpdateGetMessMenuMaster(menu);
            // The same object is reused as an UPDATE: the head gets the saved MenuId and the item
            // gets Friday as well.
            menu.Action = "UPDATE"; menu.MenuHeadList[0].MenuId = menuId; menu.MenuItemLists[0].Friday = 1;
            var updated = MenuMaster._getInstance.AddUpdateGetMessMenuMaster(menu).responseObject[0];

            Assert.Equal("Menu of the slot already exists", second.responseMessage);
            Assert.Equal("Lunch", updated.MenuHeadList.Single().SlotName);
            // After the update the item is served on Monday and Friday but not on Sunday, so the
            // update keeps the earlier day and adds the new one.
            Assert.Equal(new[] { 1, 1, 0 }, updated.MenuItemLists.Select(i => new[] { i.Monday, i.Friday, i.Sunday }).Single());
        }

        [Fact]
        public void MenuSavedWithTwoHeadEntriesIsSaved()
        {
            int messId = MakeMess();
            int slotId = MakeSlot(messId, "Lunch");
            // The same head object is put in the list twice.
            var head = new MenuHeadList { BranchId = branchId, MessId = messId, SlotId = slotId, IsActive = "Active" };

            var saved = MenuMaster._getInstance.AddUpdateGetMessMenuMaster(new MenuMasterBO
            {
                Action = "SAVE", MenuHeadList = new List<MenuHeadList> { head, head }, MenuItemLists = new List<MenuItemLists>()
            });

            // The save succeeds, and the listing holds only one head, so the repeat did not make a
            // second menu.
            Assert.Equal("Menu saved successfully", saved.responseMessage);
            Assert.Equal("Lunch", saved.responseObject[0].MenuHeadList.Single().SlotName);
        }

        [Fact]
        public void MenuUpdateListsTheMessRecipesAndTheMenu()
        {
            int messId = MakeMess();
            int slotId = MakeSlot(messId, "Lunch");
            int recipeId = RecipeMaster._getInstance.AddUpdateGetMessRecipeMaster(new RecipeMasterBO { Action = "SAVE", BranchId = branchId, MessId = messId, RecipeName = "Dal", IsActive = "Active" }).responseObject.Single().RecipeId;
            int menuId = MenuMaster._getInstance.AddUpdateGetMessMenuMaster(new MenuMasterBO
            {
                Action = "SAVE",
                MenuHeadList = new List<MenuHeadList> { new MenuHeadList { BranchId = branchId, MessId = messId, SlotId = slotId, IsActive = "Active" } },
                MenuItemLists = new List<MenuItemLists> { new MenuItemLists { RecipeId = recipeId, Sunday = 1 } }
            }).responseObject[0].MenuHeadList.Single().MenuId;

            // GET takes the branch and mess from the first recipe entry and the menu id from the
            // first menu entry, and answers with the recipes of the mess and the items of the
            // menu.
            var got = MenuUpdate._getInstance.GetRecipeAndMenuListMaster(new MenuUpdateBO
            {
                Action = "GET", RecipeList = new List<RecipeList> { new RecipeList { BranchId = branchId, MessId = messId } },
                MenuLists = new List<MenuItemLists> { new MenuItemLists { MenuId = menuId } }
            }).responseObject[0];

            Assert.Equal("Dal", got.RecipeList.Single().RecipeName);
            // The menu item row carries the recipe's name and the Sunday flag it was saved with.
            Assert.Equal("Dal", got.MenuLists.Single(i => i.Sunday == 1).RecipeName);
        }

        [Fact]
        public void VendorSavedWithDocumentsIsListedAndUpdated()
        {
            Stock s = MakeItem();
            // UPDATE finds the vendor by its Id, renames it, sets its city and attaches one
            // document.
            VendorMaster._getInstance.SaveVendorMaster(new VendorMasterBO
            {
                Action = "UPDATE", VendorList = new List<VendorList> { new VendorList { Id = s.Vendor, BranchId = branchId, VendorName = "Agro Foods", City = "Pune", IsActive = "1" } },
                MessDocumentList = new List<MessDocumentList> { new MessDocumentList { DocId = 1, DocName = "GST", DocPath = "/docs/gst.pdf" } }
            });
            // The name "Agro Foods" is now taken, so saving a new vendor with it is refused.
            var dup = VendorMaster._getInstance.SaveVendorMaster(new VendorMasterBO { Action = "SAVE", VendorList = new List<VendorList> { new VendorList { BranchId = branchId, VendorName = "Agro Foods", IsActive = "1" } }, MessDocumentList = new List<MessDocumentList>() });

            // The GET is expected to list the vendor's city as CityName and its document with the
            // saved path.
            var got = VendorMaster._getInstance.AddSaveGetVendorMaster(new VendorMasterBO { Action = "GET", VendorList = new List<VendorList> { new VendorList { BranchId = branchId } } }).responseObject[0];

            Assert.Equal("Agro Foods Pune", got.VendorList.Select(v => v.VendorName + " " + v.CityName).Single());
            Assert.Equal("/docs/gst.pdf", got.MessDocumentList.Single().DocPath);
            Assert.Equal("Record already exist in the database", dup.responseMessage);
        }

        [Fact]
        public void SaveVendorMasterSavesUpdatesAndDeactivatesByTheVendorsId()
        {
            // This variant sends its vendors in VendorsList rather than VendorList.
            var save = SaveVendorMaster._getInstance.AddSaveGetSaveVendorMaster(new SaveVendorMasterBO { Action = "SAVE", VendorsList = new List<VendorList> { new VendorList { BranchId = branchId, VendorName = "Milk Co", IsActive = "1" } } });
            // The new vendor's id is read back through VendorMaster, which shows both APIs work on
            // the same vendor rows.
            int id = VendorMaster._getInstance.AddSaveGetVendorMaster(new VendorMasterBO { Action = "GET", VendorList = new List<VendorList> { new VendorList { BranchId = branchId } } }).responseObject[0].VendorList.Single().Id;

            SaveVendorMaster._getInstance.AddSaveGetSaveVendorMaster(new SaveVendorMasterBO { Action = "UPDATE", VendorsList = new List<VendorList> { new VendorList { Id = id, BranchId = branchId, VendorName = "Milk Co-op", IsActive = "1" } } });
            // CHANGESTATUS with IsActive "0" answers with the vendor row, expected to show the
            // updated name and the new status.
            var off = SaveVendorMaster._getInstance.AddSaveGetSaveVendorMaster(new SaveVendorMasterBO { Action = "CHANGESTATUS", VendorsList = new List<VendorList> { new VendorList { Id = id, BranchId = branchId, IsActive = "0" } } });

            Assert.Equal("1", save.responseCode);
            Assert.Equal("Milk Co-op 0", off.responseObject[0].VendorsList.Select(v => v.VendorName + " " + v.IsActive).Single());
        }

        [Fact]
        public void OrderSavedIsListedWithItsItemsAndCompleted()
        {
            Stock s = MakeItem();
            // FirmId is the vendor's id; the single line is 10 units at 40, giving the total of
            // 400.
            var order = new OrderMasterBO
            {
                Action = "SAVE", BranchId = branchId,
                OrderDetail = new List<OrderDetail> { new OrderDetail { FirmId = s.Vendor, TotalAmount = 400, EstimateRecieveDate = "05-12-2026", IsActive = "Active" } },
                OrderItemList = new List<OrderItemList> { new OrderItemList { ItemId = s.Item, UnitId = s.Unit, Price = 40, Quantity = 10, TotalAmount = 400 } }
            };
            Assert.Equal("1", OrderMaster._getInstance.SaveMessOrder(order).responseCode);

            var got = OrderMaster._getInstance.GetMessOrder(new OrderMasterBO { Action = "GET", BranchId = branchId }).responseObject[0];
            // OrderNo comes from the listing, since the save's code alone is checked above.
            int orderNo = got.OrderDetail.Single().OrderNo;
            // orderstatus marks the order complete by its number; only OrderNo and
            // OrderCompleteStatus are sent.
            OrderMaster._getInstance.SaveMessOrder(new OrderMasterBO { Action = "orderstatus", BranchId = branchId, OrderDetail = new List<OrderDetail> { new OrderDetail { OrderNo = orderNo, OrderCompleteStatus = 1 } } });
            // The order is listed again to check that completing it kept the expected receive date
            // and set the flag.
            var done = OrderMaster._getInstance.GetMessOrder(new OrderMasterBO { Action = "GET", BranchId = branchId }).responseObject[0].OrderDetail.Single();
            // A firm id that no vendor has is refused with code "0".
            var noVendor = OrderMaster._getInstance.SaveMessOrder(new OrderMasterBO { Action = "SAVE", BranchId = branchId, OrderDetail = new List<OrderDetail> { new OrderDetail { FirmId = 999999, EstimateRecieveDate = "05-12-2026", IsActive = "Active" } }, OrderItemList = order.OrderItemList });

            // The order row joins the vendor's name and the item row joins the item's name, giving
            // "Agro Rice 10".
            Assert.Equal("Agro Rice 10", got.OrderDetail.Single().FirmName + " " + got.OrderItemList.Single().ItemName + " " + got.OrderItemList.Single().Quantity);
            Assert.Equal("05-12-2026", done.EstimateRecieveDate);
            Assert.Equal(1, done.OrderCompleteStatus);
            Assert.Equal("0", noVendor.responseCode);
        }

        [Fact]
        public void PurchaseBillsAreListedByDateAndReportedByVendor()
        {
            Stock s = MakeItem();
            Buy(s, "B-1", 10, 40);
            // Bill "B-1" already exists, so this second bill is refused even though its amounts
            // differ.
            var again = Buy(s, "B-1", 1, 1);

            // Both December listings find the bill dated 3 December; its paid amount is 10 × 40 =
            // 400.
            var december = PurchaseMaster._getInstance.SaveGetMessPurchaseOrder(new PurchaseMasterBO { Action = "GET", BranchId = branchId, FromDate = "01-12-2026", ToDate = "31-12-2026" }).responseObject[0];
            // The vendor report wraps its rows in purchaseReportList.
            var report = PurchaseMaster._getInstance.GetPurchaseOrderReportByVendor(new PurchaseMasterBO { Action = "GET", BranchId = branchId, VendorId = s.Vendor, FromDate = "01-12-2026", ToDate = "31-12-2026" });
            // November holds no bill, so RecordCount is 0.
            var november = PurchaseMaster._getInstance.SaveGetMessPurchaseOrder(new PurchaseMasterBO { Action = "GET", BranchId = branchId, FromDate = "01-11-2026", ToDate = "30-11-2026" });

            Assert.Equal("B-1 400", december.ItemPurchaseOrderDetail.Select(b => b.BillNo + " " + b.TotalPaidAmount).Single());
            Assert.Equal(10, december.PurchaseItemList.Single().Quantity);
            Assert.Equal("Rice", report.responseObject[0].purchaseReportList.Single().ItemName);
            Assert.Equal(0, november.RecordCount);
            Assert.Equal("0", again.responseCode);
        }

        [Fact]
        public void ItemPriceListsThePurchasesOfTheItem()
        {
            Stock s = MakeItem();
            Buy(s, "B-1", 10, 40);

            // The item name "Ric" finds "Rice", so the name is matched by part; each row pairs the
            // vendor with the price paid.
            var prices = ItemPrice._getInstance.GetItemPriceMaster(new ItemPriceBO { Action = "GET", BranchId = branchId, ItemName = "Ric" });

            Assert.Equal("Agro 40", prices.responseObject.Select(p => p.VendorName + " " + p.PurchasePrice).Single());
        }

        [Fact]
        public void KitchenStockIsIssuedConsumedAndReturned()
        {
            int messId = MakeMess();
            Stock s = MakeItem();
            // Worked example: SAVE issues 6 to the kitchen, CONSUME uses 4 and RETURN sends 1
            // back, so the item is expected to show StockIn 5, the 6 issued less the 1 returned,
            // and StockOut 4.
            Kitchen("SAVE", messId, s, 6, 0);
            Kitchen("CONSUME", messId, s, 0, 4);
            Kitchen("RETURN", messId, s, 1, 0);
            // A CONSUME with nothing in or out is refused with code "0".
            var nothing = Kitchen("CONSUME", messId, s, 0, 0);

            // getitems takes the category ids as a string, here a single id.
            var items = KitchenMaster._getInstance.GetMessKitchenStock(new KitchenMasterGetBO { Action = "getitems", BranchId = branchId, MessId = messId, CategoryIdList = s.Category.ToString() }).responseObject.Single();
            // get lists the kitchen days in the range; the one day is the fixed OnDate of the
            // Kitchen helper.
            var days = KitchenMaster._getInstance.GetMessKitchenStock(new KitchenMasterGetBO { Action = "get", BranchId = branchId, MessId = messId, FromDate = "01-12-2026", ToDate = "31-12-2026" }).responseObject.Single();

            Assert.Equal(new[] { 5.0, 4.0 }, new[] { items.StockIn, items.StockOut });
            Assert.Equal("04-12-2026", days.IssueDate);
            Assert.Equal("0", nothing.responseCode);
        }

        [Fact]
        public void StoreStockIsBoughtLessIssuedToKitchens()
        {
            int messId = MakeMess();
            Stock s = MakeItem();
            Buy(s, "B-1", 10, 40);
            // Worked example: 10 bought on bill B-1 and 6 issued to the kitchen, so the store
            // shows 10 in and 6 out.
            Kitchen("SAVE", messId, s, 6, 0);

            var current = StoreMaster._getInstance.AddUpdateGetMessStoreMaster(new StoreMasterBO { Action = "getcurrentstock", BranchId = branchId }).responseObject.Single();
            var byItem = StoreMaster._getInstance.AddUpdateGetMessStoreMaster(new StoreMasterBO { Action = "getbyitem", BranchId = branchId, CategoryId = s.Category, ItemId = s.Item });
            // The report for November finds nothing, since the purchase and the issue fall in
            // December.
            var november = StoreMaster._getInstance.AddUpdateGetMessStoreMaster(new StoreMasterBO { Action = "getreport", BranchId = branchId, FromDate = "01-11-2026", ToDate = "30-11-2026" });

            Assert.Equal(new[] { 10.0, 6.0 }, new[] { current.StockIn, current.StockOut });
            Assert.Equal("Rice", byItem.responseObject.Single().ItemName);
            Assert.Equal(0, november.RecordCount);
        }

        [Fact]
        public void StudentsPutInAMessAreListedDeactivatedAndRemoved()
        {
            int messId = MakeMess();
            // The same list object is used for the saves, the status change and the delete.
            var list = new List<StudentsList> { new StudentsList { StudentId = studentId } };
            Assert.Equal("1", MessStudents._getInstance.SaveMessStudents(new MessStudentsBO { Action = "SAVE", BranchId = branchId, MessId = messId, IsActive = "Active", StudentsList = list }).responseCode);
            // The student is already in this mess, so saving them again answers "0".
            Assert.Equal("0", MessStudents._getInstance.SaveMessStudents(new MessStudentsBO { Action = "SAVE", BranchId = branchId, MessId = messId, IsActive = "Active", StudentsList = list }).responseCode);

            var listed = MessStudents._getInstance.GetMessStudents(new MessStudentsBO { Action = "GET", BranchId = branchId, MessId = messId }).responseObject[0].StudentsList.Single();
            // changestatus sets the students in the list to "InActive", and getdeactive then lists
            // them.
            MessStudents._getInstance.SaveMessStudents(new MessStudentsBO { Action = "changestatus", BranchId = branchId, MessId = messId, IsActive = "InActive", StudentsList = list });
            var off = MessStudents._getInstance.GetMessStudents(new MessStudentsBO { Action = "getdeactive", BranchId = branchId, MessId = messId });
            // delete removes the student from the mess, after which getdeactive finds no one.
            MessStudents._getInstance.SaveMessStudents(new MessStudentsBO { Action = "delete", BranchId = branchId, MessId = messId, StudentsList = list });
            var gone = MessStudents._getInstance.GetMessStudents(new MessStudentsBO { Action = "getdeactive", BranchId = branchId, MessId = messId });

            // The listed student joins the class name and the gender name, "Asha Rao IX Female".
            Assert.Equal("Asha Rao IX Female", listed.StudentName + " " + listed.ClassName + " " + listed.GenderName);
            Assert.Equal("InActive", off.responseObject[0].StudentsList.Single().IsActive);
            Assert.Equal(0, gone.RecordCount);
        }

        [Fact]
        public void StaffPutInAMessAreListed()
        {
            int messId = MakeMess();

            // Staff are saved as a list, like students, and listed with their names.
            MessStaffs._getInstance.SaveMessStaffs(new MessStaffsBO { Action = "SAVE", BranchId = branchId, MessId = messId, IsActive = "Active", StaffsList = new List<StaffsList> { new StaffsList { StaffId = staffId } } });
            var listed = MessStaffs._getInstance.GetMessStaffs(new MessStaffsBO { Action = "GET", BranchId = branchId, MessId = messId });

            Assert.Equal("Warden Gill", listed.responseObject[0].StaffsList.Single().StaffName);
        }

        [Fact]
        public void DashboardCountsTodaysMealsPerSlot()
        {
            int messId = MakeMess();
            int lunch = MakeSlot(messId, "Lunch");
            MessStudents._getInstance.SaveMessStudents(new MessStudentsBO { Action = "SAVE", BranchId = branchId, MessId = messId, IsActive = "Active", StudentsList = new List<StudentsList> { new StudentsList { StudentId = studentId }, new StudentsList { StudentId = student2Id } } });
            // Only the meal dated today counts on the dashboard, so its date is built from
            // DateTime.Today in yyyy-MM-dd.
            Meal(messId, lunch, "Student", studentId, DateTime.Today.ToString("yyyy-MM-dd"));
            // A meal on another day is not counted as present today.
            Meal(messId, lunch, "Student", student2Id, "2026-01-01");

            var lunchRow = MessDashboard._getInstance.GetMessDashboard(new MessDashboardBO { BranchId = branchId, MessId = messId }).responseObject.Single();

            // Worked example: two students are in the mess and one ate today, so 1 present of 2
            // students, with 0 staff since none were added.
            Assert.Equal(new[] { 1, 2, 0 }, new[] { lunchRow.TotalPresent, lunchRow.TotalStudent, lunchRow.TotalStaff });
        }

        [Fact]
        public void AttendanceReportCountsEachStudentsMeals()
        {
            int messId = MakeMess();
            int lunch = MakeSlot(messId, "Lunch");
            MessStudents._getInstance.SaveMessStudents(new MessStudentsBO { Action = "SAVE", BranchId = branchId, MessId = messId, IsActive = "Active", StudentsList = new List<StudentsList> { new StudentsList { StudentId = studentId } } });
            Meal(messId, lunch, "Student", studentId, "2026-12-04");
            Meal(messId, lunch, "Student", studentId, "2026-12-05");
            Meal(messId, lunch, "Student", studentId, "2026-11-05");
            // This request takes its ids as strings, and the dates as dd-MM-yyyy.
            var request = new MessAttendanceReportBO { Action = "GET", BranchId = branchId.ToString(), MessId = messId.ToString(), FromDate = "01-12-2026", ToDate = "31-12-2026" };

            // The report answers with one row whose dtasstring holds a JSON array, parsed here;
            // with GET it holds meal counts per student.
            var counts = JArray.Parse(MessAttendanceReport._getInstance.GetStudentWiseMessAttendanceReport(request).responseObject.Single().dtasstring);
            // The same request object is switched to getbystudent for the first student.
            request.Action = "getbystudent"; request.StudentId = studentId.ToString();
            var meals = JArray.Parse(MessAttendanceReport._getInstance.GetStudentWiseMessAttendanceReport(request).responseObject.Single().dtasstring);

            // Two of the three meals fall in December, so TotalMeals is 2; the November meal is
            // outside the range.
            Assert.Equal(2, (int)counts.Single()["TotalMeals"]);
            // The meals come back with dates in dd-MM-yyyy, in date order.
            Assert.Equal(new[] { "04-12-2026", "05-12-2026" }, meals.Select(m => (string)m["AttendanceDate"]));
        }

        [Fact]
        public void DietCostSharesWhatTheKitchenConsumedAmongTheMeals()
        {
            int messId = MakeMess();
            int lunch = MakeSlot(messId, "Lunch");
            Stock s = MakeItem();
            // Worked example: 10 bought at 40 each; 4 consumed makes 4 × 40 = 160 of food used in
            // December.
            Buy(s, "B-1", 10, 40);
            // Food is consumed here without a SAVE issue first; the cost is still expected to be
            // worked out.
            Kitchen("CONSUME", messId, s, 0, 4);
            Meal(messId, lunch, "Student", studentId, "2026-12-04");
            Meal(messId, lunch, "Student", studentId, "2026-12-05");
            // The meals in the range are 2 by the student and 1 by the staff member.
            Meal(messId, lunch, "Staff", staffId, "2026-12-04");
            // A guest staying one day adds 1 guest meal; no Cost is given for this guest.
            GuestMaster._getInstance.AddUpdateGetMessGuestMaster(new GuestMasterBO { Action = "SAVE", BranchId = branchId, MessId = messId, GuestName = "Inspector", FromDate = "04-12-2026", ToDate = "04-12-2026" });

            var cost = DietCost._getInstance.AddUpdateGetMessDietCost(new DietCostBO { Action = "GET", BranchId = branchId, MessId = messId, FromDate = "01-12-2026", ToDate = "31-12-2026" }).responseObject.Single();
            var empty = DietCost._getInstance.AddUpdateGetMessDietCost(new DietCostBO { Action = "GET", BranchId = branchId, MessId = messId, FromDate = "01-11-2026", ToDate = "30-11-2026" });

            Assert.Equal(160m, cost.messFoodConsumeLists.Single().Total);
            TotalCountList totals = cost.totalCountLists.Single();
            // TotalDays 31 is the length of the December range.
            Assert.Equal(new[] { 2, 1, 1, 31 }, new[] { totals.TotalStudent, totals.TotalStaff, totals.TotalGuest, totals.TotalDays });
            // Per-head cost 40 is 160 shared over 4 meals: 2 by students, 1 by staff and 1 by a
            // guest.
            Assert.Equal(40m, totals.PerHeadCost);
            // The student's meal cost is 2 meals × 40 = 80.
            Assert.Equal(80m, cost.userCostLists.Single(u => u.UserType == "Student").MealCost);
            // November has neither consumption nor meals, and the call answers with code "0".
            Assert.Equal("0", empty.responseCode);
        }
    }
}
