/*
 * Tests the transport business layer against a live database. Each test seeds rows with raw SQL
 * through Insert, then calls a singleton API through _getInstance. An Action string on the request
 * picks save, update, get, delete or a status change, and the test checks the response code,
 * message and returned lists. The constructor builds one complete branch, and Round adds a
 * staffed, timed round on that branch. xUnit creates a new instance for every test, so each test
 * starts from freshly inserted seed rows, and the counts it asserts (Single, RecordCount 3, two
 * unassigned students) are reckoned against those rows plus its own. LogMessages reads the
 * notification log directly to check the text written by the live-location and manual-notification
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.Transport.API;
using BusinessLayer.Transport.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class TransportTests : HostContext
    {
        /// <summary>
        /// Ids of the seed rows, set once per test instance by the constructor; the two student
        /// fields and the two terminal fields are read by many tests to tell rows apart.
        /// </summary>
        private readonly int branchId, classId, sectionId, asha, ravi, driverId, routeId, gate, market, shiftId, busId;

        /// <summary>
        /// Seeds rows in dependency order: each Insert needs ids returned by earlier ones (branch
        /// before class, class before section, route and terminals before their relation), so
        /// reordering these statements would pass an unset zero id into later rows.
        /// </summary>
        public TransportTests()
        {
            // Every later row carries this branch id, which is what the tests filter on.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Transport branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // Both students share the one class and section, so class/section-based lists in later
            // tests hold exactly these two.
            asha = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, ParentId) VALUES (@0, @1, @2, 'Asha Rao', 70)", branchId, classId, sectionId);
            ravi = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, ParentId) VALUES (@0, @1, @2, 'Ravi Das', 80)", branchId, classId, sectionId);
            // The category text and designation name here are what
            // StaffListsShowTheDriversAndTheirRounds passes as Category and DesignationName to
            // find the driver.
            int transportCategory = Insert("INSERT INTO dbo.StaffCategoryMaster (StaffCategory) VALUES ('Transport')");
            int driverDesignation = Insert("INSERT INTO dbo.DesignationMaster (BranchId, StaffCategoryId, DesignationName) VALUES (@0, @1, 'Driver')", branchId, transportCategory);
            driverId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, DesignationId, StaffCategoryId, MobileNo1) VALUES (@0, 'Dan Singh', @1, @2, '9990001111')", branchId, driverDesignation, transportCategory);
            // Route North is the route every helper round runs on; its fee of 500 is not asserted
            // anywhere.
            routeId = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName, FeeAmount) VALUES (@0, 'North', 500)", branchId);
            // Gate picks up at 07:10 and Market at 07:20; these times reappear as the round
            // timings and in the expected notification text.
            gate = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName, FeeAmount, PickTime, DropTime, Latitude, LongLatitude) VALUES (@0, 'Gate', 100, '07:10', '14:10', '28.6000', '77.2000')", branchId);
            market = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName, FeeAmount, PickTime, DropTime, Latitude, LongLatitude) VALUES (@0, 'Market', 150, '07:20', '14:20', '28.6100', '77.2100')", branchId);
            // One statement links both terminals to North; @0 and @1 repeat in each tuple, and the
            // returned id is not needed.
            Insert("INSERT INTO transport.RouteTerminalRelation (BranchId, RouteMasterId, TerminalMasterId) VALUES (@0, @1, @2), (@0, @1, @3)", branchId, routeId, gate, market);
            shiftId = Insert("INSERT INTO transport.ShiftMaster (BranchId, ShiftName) VALUES (@0, 'Morning')", branchId);
            // SeatingCapacity is stored as the text '40'; the seat report later expects 39
            // available, one less after Round boards one student.
            busId = Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName, TransportNo, SeatingCapacity, PurchagingDate, ManufacturingDate, FirstregistrationDate) " +
                           "VALUES (@0, 'Bus 1', 'DL01', '40', '2020-04-01', '2020-01-01', '2020-04-05')", branchId);
        }

        /// <summary>A round of Bus 1 on North with Dan driving, Asha boarding at Market, and timings.</summary>
        private int Round()
        {
            // RoundNo is set to 1 here, unlike the rounds that tests insert by hand without a
            // number.
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId, RoundNo) VALUES (@0, @1, @2, @3, 1)", branchId, busId, routeId, shiftId);
            // The driver staff relation lets driver, bus-status and report queries find this
            // driver through the round.
            Insert("INSERT INTO transport.TransportShiftRouteStaffRelation (BranchId, TransportShiftRouteRelationId, DriverId) VALUES (@0, @1, @2)", branchId, round, driverId);
            // Only the first student is put on the round, at Market, the second stop; the second
            // student stays unassigned.
            Insert("INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId, TerminalId) VALUES (@0, @1, @2, @3)", branchId, round, asha, market);
            // Gate at 07:10 and Market at 07:20 give the round its stop order; the notification
            // test's expected messages quote exactly these two times.
            Insert("INSERT INTO transport.TransportShiftRoundTerminalRelation (TransportShiftRouteRoundRelationId, BranchId, TerminalId, PickUpTime) VALUES (@0, @1, @2, '07:10'), (@0, @1, @3, '07:20')", round, branchId, gate, market);
            return round;
        }

        /// <summary>
        /// Wraps one row into the request list with the given action; the branch is carried only on
        /// the row (Branchid), not on the request.
        /// </summary>
        private ResponseRouteMasterBO Routes(string action, RouteMasterList row)
        {
            return RouteMaster._getInstance.SaveUpdateGetRouteMaster(new RouteMasterBO { Action = action, CreatedBy = 1, routeMasterList = new List<RouteMasterList> { row } });
        }

        /// <summary>
        /// Unlike Routes, the loan request carries BranchId itself, alongside the single row.
        /// </summary>
        private ResponseLoanManagementBO Loans(string action, LoanManagementList row)
        {
            return LoanManagement._getInstance.AddUpdateDeleteGetTransportLoan(new LoanManagementBO { Action = action, BranchId = branchId, CreatedBy = 1, loanManagementList = new List<LoanManagementList> { row } });
        }

        /// <summary>
        /// Only the action and the row are set; branch and student come in through the row.
        /// </summary>
        private ResponseApplyTransportBO Apply(string action, ApplyTransportList row)
        {
            return ApplyTransport._getInstance.AddGetApplyTransport(new ApplyTransportBO { Action = action, applyTransportList = new List<ApplyTransportList> { row } });
        }

        [Fact]
        public void SavedRouteIsListedUpdatedAndFilteredByState()
        {
            // A response code of "1" marks success and "0" a rejection, a convention every test
            // below relies on.
            Assert.Equal("1", Routes("save", new RouteMasterList { Branchid = branchId, RouteName = "South", IsActive = "1", FeeAmount = 650 }).responseCode);
            // The get call returns the branch's routes inside responseObject[0]; Single picks the
            // newly saved one by name since North is also present.
            RouteMasterList south = Routes("get", new RouteMasterList { Branchid = branchId }).responseObject[0].routeMasterList.Single(r => r.RouteName == "South");
            Assert.Equal(650, south.FeeAmount);

            // Saving the same name again in the same branch is expected to be refused with "0",
            // even though this row omits the fee.
            Assert.Equal("0", Routes("save", new RouteMasterList { Branchid = branchId, RouteName = "South", IsActive = "1" }).responseCode);
            // Renames South to "South West" and raises the fee from 650 to 700, addressed by the
            // Id read back above.
            Routes("update", new RouteMasterList { Id = south.Id, Branchid = branchId, RouteName = "South West", IsActive = "1", FeeAmount = 700 });
            // Deactivates the seeded North route, so only one active route should remain.
            Routes("changestatus", new RouteMasterList { Id = routeId, Branchid = branchId, IsActive = "0" });

            // With North switched off, the active list is expected to hold only the renamed route.
            var active = Routes("getactiveroute", new RouteMasterList { Branchid = branchId, IsActive = "1" }).responseObject[0].routeMasterList;
            Assert.Equal(new[] { "South West" }, active.Select(r => r.RouteName));
            // MultiBranchId is a comma-separated id list; appending ",0" adds an id no seeded
            // branch has, and the result comes back as JSON text, hence the substring check.
            var both = RouteMaster._getInstance.GetRouteByMultipleBranch(new RouteMasterBO { MultiBranchId = branchId + ",0" });
            Assert.Contains("South West", both.responseObject[0].JsonData);
        }

        [Fact]
        public void SavedTerminalIsListedAndANameIsNotRepeated()
        {
            // CreatedBy is a string on this request, and IsActive takes the word "active" rather
            // than "1".
            Func<string, ResponseTerminalMasterBO> save = name => TerminalMaster._getInstance.SaveUpdateGetTerminalMaster(new TerminalMasterBO
            {
                Action = "save", CreatedBy = "1",
                terminalMasterList = new List<TerminalMasterList> { new TerminalMasterList { Branchid = branchId, TerminalName = name, IsActive = "active", FeeAmount = 90, PickTime = "07:30", DropTime = "14:30" } }
            });

            var saved = save("Temple");
            // A second save with the same name is the duplicate case checked below.
            var again = save("Temple");

            Assert.Equal("1", saved.responseCode);
            // 3 counts the seeded Gate and Market plus Temple.
            Assert.Equal(3, saved.RecordCount);
            // The pick time is expected back in the same "HH:mm" form it was saved in.
            Assert.Equal("07:30", saved.responseObject[0].terminalMasterList.Single(t => t.TerminalName == "Temple").PickTime);
            Assert.Equal("0", again.responseCode);
            Assert.Equal("Terminal already exists", again.responseMessage);
        }

        [Fact]
        public void AssignedTerminalLeavesTheUnassignedListAndCanBeDeactivated()
        {
            // A fresh route with no terminals, so Gate starts unassigned here.
            int route = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'East')", branchId);
            // One delegate serves both the assignment and the status change; the terminal id
            // travels as a string, and the action name "activeordeactviveterminal" is used exactly
            // as the API expects it.
            Func<string, string, ResponseRouteTerminalAssignmentBO> call = (action, state) => RouteTerminalAssignment._getInstance.SaveUpdateGetRouteTerminalAssignment(new RouteTerminalAssignmentBO
            {
                Action = action, RouteMasterId = route, BranchId = branchId, CreatedBy = 1, TerminalMasterId = gate.ToString(), IsActive = state
            });

            var saved = call("save", "active").responseObject[0];
            // Runs after the save, so it changes the status of the Gate assignment just made.
            var off = call("activeordeactviveterminal", "deactive").responseObject[0];

            Assert.Equal(new[] { gate }, saved.routeAssignTerminalList.Select(t => t.TerminalMasterId));
            // Market is the branch's only other terminal, so it alone should be listed as
            // unassigned.
            Assert.Equal(new[] { market }, saved.routeUnAssignTerminalList.Select(t => t.TerminalMasterId));
            // The word "deactive" in the request is expected to come back as "0".
            Assert.Equal("0", off.routeAssignTerminalList.Single().IsActive);
        }

        [Fact]
        public void SavedShiftIsListedAndUpdated()
        {
            var saved = ShiftMaster._getInstance.SaveUpdateGetShiftMaster(new ShiftMasterBO
            {
                Action = "save", CreatedBy = "1", shiftMasterList = new List<ShiftMasterList> { new ShiftMasterList { BranchId = branchId, ShiftName = "Evening", IsActive = "active" } }
            });
            // The generated id is read back by name so the update can target it.
            int id = saved.responseObject[0].shiftMasterList.Single(s => s.ShiftName == "Evening").ShiftMasterId;
            // Renames and deactivates in one update; "deactive" again maps to "0" in the returned
            // list.
            var updated = ShiftMaster._getInstance.SaveUpdateGetShiftMaster(new ShiftMasterBO
            {
                Action = "update", CreatedBy = "1", shiftMasterList = new List<ShiftMasterList> { new ShiftMasterList { ShiftMasterId = id, BranchId = branchId, ShiftName = "Afternoon", IsActive = "deactive" } }
            });

            ShiftMasterList shift = updated.responseObject[0].shiftMasterList.Single(s => s.ShiftMasterId == id);
            Assert.Equal("Afternoon", shift.ShiftName);
            Assert.Equal("0", shift.IsActive);
        }

        [Fact]
        public void SavedVehicleIsListedAndStudentsBoardAtATerminal()
        {
            // PurchagingDate is passed as dd-MM-yyyy text and checked below to come back
            // unchanged.
            var saved = TransportMaster._getInstance.SaveUpdateGetTransport(new TransportMasterBO
            {
                Action = "save", BranchId = branchId, TransportName = "Van 2", TransportNo = "DL02", IsActive = 1, CreatedBy = 1, PurchagingDate = "15-06-2021", SeatingCapacity = "12"
            });
            TransportListForAdmin van = saved.responseObject[0].Transportmasterlist.Single(t => t.TransportName == "Van 2");
            Assert.Equal("15-06-2021", van.PurchagingDate);
            // Reusing TransportNo "DL02" under another name is expected to fail with "0", so the
            // vehicle number is what makes a vehicle unique here.
            Assert.Equal("0", TransportMaster._getInstance.SaveUpdateGetTransport(new TransportMasterBO { Action = "save", BranchId = branchId, TransportName = "Van 3", TransportNo = "DL02" }).responseCode);

            // Round puts the first student at Market; the call below boards the second student at
            // Gate for month 4.
            int round = Round();
            var boarded = TransportMaster._getInstance.AssignTerminaltoStudent(new TransportMasterBO
            {
                TerminalId = gate, TRSRoundId = round, BranchId = branchId, TransportFeeType = 1, IsActive = 1, RouteMasterId = routeId, CreatedBy = 1,
                StudentIdListnew = new List<StudentIdListnew> { new StudentIdListnew { StudentId = ravi, MonthId = 4 } }
            });
            // Lists the round's terminals; with timings 07:10 and 07:20 they are expected as Gate
            // then Market.
            var terminals = TransportMaster._getInstance.GetTerminalNameTransportWise(new TransportMasterBO { RouteRoundRelationId = round });
            // Only the second student is expected at Gate, since the first student boards at
            // Market; the list holding that student is named studentTransportUnAssignList in the
            // response.
            var atGate = TransportShiftRouteStudentRelation._getInstance.GetStudentListTerminalWise(new TransportShiftRouteStudentRelationBO { BranchId = branchId, TerminalId = gate });

            Assert.Equal("Gate", boarded.responseObject[0].Transportmasterlist.Single().TerminalName);
            Assert.Equal(new[] { "Gate", "Market" }, terminals.responseObject[0].Transportmasterlist.Select(t => t.TerminalName));
            Assert.Equal(new[] { "Ravi Das" }, atGate.responseObject[0].studentTransportUnAssignList.Select(s => s.StudentName));
        }

        [Fact]
        public void RoutesPutOnAVehicleBecomeNumberedRounds()
        {
            int east = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'East')", branchId);
            // RouteIdList is a comma-separated string of route ids for one vehicle and shift.
            Func<string, ResponseTransportRouteShiftRelationBO> save = routes => TransportRouteShiftRelation._getInstance.AssignUnAssignTransportRouteShiftRelation(new TransportRouteShiftRelationBO
            {
                Action = "save", TransportId = busId, ShiftId = shiftId, BranchId = branchId, CreatedBy = 1, IsActive = "active", RouteIdList = routes
            });

            // Two routes in one call are expected to become rounds 1 and 2, numbered in list
            // order.
            var saved = save(routeId + "," + east);
            // Putting North on the same vehicle and shift again is expected to be refused.
            var again = save(routeId.ToString());
            var names = TransportRouteShiftRelation._getInstance.GetTransportShiftRouteWithRoundNo(new TransportRouteShiftRelationBO { BranchId = branchId });

            Assert.Equal(new[] { 1, 2 }, saved.responseObject[0].transportRouteShiftRelationList.Select(r => r.RoundNo));
            // With both branch routes now on the vehicle, no route is left to offer.
            Assert.Empty(saved.responseObject[0].routeList);
            Assert.Equal("0", again.responseCode);
            // The label joins vehicle, shift, route and round with " - ", so East as the second
            // route reads "Round 2".
            Assert.Contains("Bus 1 - Morning - East - Round 2", names.responseObject[0].transportShiftRouteRoundNoList.Select(r => r.TSRWithRoundNo));
        }

        [Fact]
        public void AssignedDriverSeesHisRoundsAndTerminals()
        {
            // A bare round with no RoundNo, driver or students, so the staff relation saved next
            // is its only one.
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, @1, @2, @3)", branchId, busId, routeId, shiftId);
            var saved = TransportShiftRouteStaffRelation._getInstance.AssignUnAssignTRansportToDriverConductor(new TransportShiftRouteStaffRelationBO
            {
                Action = "save", TransportShiftRouteRelationId = round.ToString(), BranchId = branchId, DriverId = driverId, CreatedBy = 1, IsActive = 1
            });
            // DriverId 0 matches no staff row and is expected to produce "Driver not found".
            var wrongDriver = TransportShiftRouteStaffRelation._getInstance.AssignUnAssignTRansportToDriverConductor(new TransportShiftRouteStaffRelationBO
            {
                Action = "save", TransportShiftRouteRelationId = round.ToString(), BranchId = branchId, DriverId = 0, IsActive = 1
            });
            var mine = TransportShiftRouteStaffRelation._getInstance.GetTransportShiftRouteListbyStaffId(new TransportShiftRouteStaffRelationBO { StaffMasterId = driverId });
            var branch = TransportShiftRouteStaffRelation._getInstance.GetTransportShiftRouteListbyBranchId(new TransportShiftRouteStaffRelationBO { BranchId = branchId });
            // Moves Gate's coordinates and returns the route's terminals, so the new latitude can
            // be read back.
            var moved = TransportShiftRouteStaffRelation._getInstance.UpdateGetTerminalLatituterecord(new TransportShiftRouteStaffRelationBO { RouteId = routeId, TerminalId = gate, Latitude = "28.7", LongLatitude = "77.3" });
            // The terminal list comes back as JSON text, hence the substring check for Market.
            var byBranches = TransportShiftRouteStaffRelation._getInstance.GetTerminalsByBranchIds(new TransportShiftRouteStaffRelationBO { MultiBranchId = branchId.ToString() });

            Assert.Equal("Dan Singh", saved.responseObject[0].transportShiftRouteStaffRelationList.Single().DriverName);
            Assert.Equal("Driver not found", wrongDriver.responseMessage);
            Assert.Equal("North", mine.responseObject[0].transportShiftRouteList.Single().RouteName);
            // DriverId comes back as a string, so the expected value is converted.
            Assert.Equal(driverId.ToString(), branch.responseObject[0].transportShiftRouteList.Single().DriverId);
            Assert.Equal("28.7", moved.responseObject[0].terminalList.Single(t => t.TerminalId == gate).Latitude);
            Assert.Contains("Market", byBranches.responseObject[0].JsonData);
        }

        [Fact]
        public void StudentsPutOnARoundLeaveTheUnassignedListUntilRemoved()
        {
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, @1, @2, @3)", branchId, busId, routeId, shiftId);
            // One request object serves both calls: after the save, only Action and the relation
            // id list are changed to turn it into a delete.
            var request = new TransportShiftRouteStudentRelationBO
            {
                Action = "save", TransportShiftRouteRelationId = round.ToString(), ClassId = classId, SectionId = sectionId, CreatedBy = 1, IsActive = 1,
                studentIdList = new List<StudentIdList> { new StudentIdList { StudentId = asha } }
            };

            var saved = TransportShiftRouteStudentRelation._getInstance.AssignUnAssignTRansportToStudent(request).responseObject[0];
            request.Action = "delete";
            // The delete addresses the relation by the Id returned from the save, not by student
            // id.
            request.studentTransportrelationIdList = new List<StudentTransportrelationIdList> { new StudentTransportrelationIdList { Id = saved.studentTransportAssignList.Single().Id } };
            var removed = TransportShiftRouteStudentRelation._getInstance.AssignUnAssignTRansportToStudent(request).responseObject[0];

            Assert.Equal(new[] { "Asha Rao" }, saved.studentTransportAssignList.Select(s => s.StudentName));
            // Class V section A holds only the two seeded students, so with the first assigned the
            // second is the only one left.
            Assert.Equal(new[] { "Ravi Das" }, saved.studentTransportUnAssignList.Select(s => s.StudentName));
            Assert.Empty(removed.studentTransportAssignList);
            // After removal both seeded students are unassigned again.
            Assert.Equal(2, removed.studentTransportUnAssignList.Count);
        }

        [Fact]
        public void TerminalTimingsAreListedInPickUpOrderAndDeleted()
        {
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, @1, @2, @3)", branchId, busId, routeId, shiftId);
            // All ids and flags on this request are strings.
            Func<int, string, ResponseTransportShiftRoundTerminalBO> save = (terminal, time) => TransportShiftRoundTerminalRelation._getInstance.AssignTransportShiftTerminalTiming(new TransportShiftRoundTerminalRelationBO
            {
                Action = "save", TransportShiftRouteRoundRelationId = round.ToString(), BranchId = branchId.ToString(), TerminalId = terminal.ToString(), PickUpTime = time, IsActive = "1", CreatedBy = "1"
            });

            // Market is saved first and at the later time, 07:40, so the listing order below
            // cannot come from insertion order.
            save(market, "07:40");
            // Gate at 07:05 is earlier than Market's 07:40 and is expected first in the returned
            // list, which is why responseObject[0] is Gate.
            var listed = save(gate, "07:05");
            // Deletes Gate's timing by its relation id, leaving only Market.
            var deleted = TransportShiftRoundTerminalRelation._getInstance.AssignTransportShiftTerminalTiming(new TransportShiftRoundTerminalRelationBO
            {
                Action = "delete", TerminalRelationId = listed.responseObject[0].TerminalRelationId
            });

            // responseObject here is the timing list itself, one entry per terminal.
            Assert.Equal(new[] { "Gate", "Market" }, listed.responseObject.Select(t => t.TerminalName));
            Assert.Equal(new[] { "Market" }, deleted.responseObject.Select(t => t.TerminalName));
        }

        [Fact]
        public void ReachingATerminalNotifiesTheParentsOfTheNextStops()
        {
            // The round's Gate timing is 07:10, Market's is 07:20, and the first student waits at
            // Market.
            int round = Round();
            // Each call records one location reading for the round; Distance is always "0" here.
            Func<string, string, ResponseTransportLiveLocationBO> at = (lat, lon) => TransportLiveLocation._getInstance.AddGetTransportLiveLocation(new TransportLiveLocationBO
            {
                Action = "ADD", CreatedBy = 1,
                transportLiveLocationList = new List<TransportLiveLocationList> { new TransportLiveLocationList { TransportShiftRouteRelationId = round, Latitude = lat, LongLatitude = lon, Distance = "0" } }
            });

            // This reading is about 0.1 degree from Gate and Market in both latitude and
            // longitude, away from every stop.
            at("28.5000", "77.1000");
            // This reading lies within 0.0002 degree of Gate's stored 28.6000, 77.2000, the
            // position the test treats as reaching Gate.
            var reached = at("28.6002", "77.2001");
            // A request with no location list is expected to fail with "0".
            var failed = TransportLiveLocation._getInstance.AddGetTransportLiveLocation(new TransportLiveLocationBO { Action = "ADD", CreatedBy = 1 });
            // Sends a free-text delay message to the students of the round's upcoming stops.
            var manual = SendTransportNotification._getInstance.SendManualNotificationToNextTerminalStudents(new SendTransportNotificationBO
            {
                TrsRoundId = round, DelayInMinute = 10, Message = "Running late", Title = "Bus", CreatedBy = 1
            });
            // Looks up the stops for the first student's morning round, to check where the bus is
            // and where the student boards.
            var terminals = GetTerminalsListByStudentId._getInstance.GetTerminalListByStudentId(new GetTerminalListByStudentIdBO { StudentId = asha, ShiftName = "Morning" });

            // Two readings were added for the round, so RecordCount is 2.
            Assert.Equal(2, reached.RecordCount);
            Assert.Equal("1", manual.responseCode);
            var messages = LogMessages();
            // 07:20 is Market's pick-up time, the stop of the only student on the round.
            Assert.Contains("Dear User, The Bus on your route has started and will reach you at (07:20). If traffic smooth.", messages);
            Assert.Equal("0", failed.responseCode);
            // Assert.Single with a value requires exactly one log entry equal to this text, so the
            // arrival at Gate must be logged once, not once per reading.
            Assert.Single(messages, "Dear User, The Bus has Reached Gate at (07:10) and will be arriving to you at (07:20). If traffic smooth.");
            Assert.Contains("Running late", messages);
            ResponseGetTerminalListByStudentId first = terminals.responseObject.First();
            Assert.Equal(new[] { "Gate", "Market" }, terminals.responseObject.Select(t => t.TerminalName));
            // CurrentTerminal is Gate because the last reading was at Gate, while the student
            // still waits at Market.
            Assert.Equal("Gate", first.CurrentTerminal);
            Assert.Equal("Market", first.StudentTerminalName);
            Assert.Equal("Dan Singh", first.DriverName);
        }

        /// <summary>
        /// Reads the branch's notification log straight from the database, in Id order, which is
        /// the order rows were inserted.
        /// </summary>
        private List<string> LogMessages()
        {
            var messages = new List<string>();
            // Opens its own connection with the host's ConnectionString; the using blocks close
            // the reader and the connection even if an assertion later fails.
            using (var connection = new MySqlConnector.MySqlConnection(ConnectionString))
            {
                connection.Open();
                var command = new MySqlConnector.MySqlCommand("SELECT Message FROM dbo.TransportNotificationLog WHERE BranchId = @b ORDER BY Id", connection);
                // The branch id is bound as a parameter, keeping other tests' log rows out of the
                // result.
                command.Parameters.AddWithValue("@b", branchId);
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        messages.Add(reader.GetString(0));
            }
            return messages;
        }

        [Fact]
        public void StudentsAreListedByRouteAndByRound()
        {
            // Round places the first student on North at Market.
            int round = Round();

            // By route, only the first student is expected, the one Round boarded.
            var byRoute = StudentList._getInstance.GetStudentByRouteId(new StudentListBO { RouteId = routeId, BranchId = branchId });
            var byRound = StudentList._getInstance.GetStudentByRoundId(new StudentListBO { TransportShiftRouteRelationId = round, BranchId = branchId });

            Assert.Equal("Asha Rao", byRoute.responseObject[0].TransportStudentList.Single().StudentName);
            Assert.Equal("North", byRound.responseObject[0].TransportStudentList.Single().RouteName);
        }

        [Fact]
        public void StaffListsShowTheDriversAndTheirRounds()
        {
            int round = Round();

            // Category and designation match the constructor's "Transport" and "Driver" rows, so
            // the seeded driver is the only match.
            var drivers = Staff._getInstance.ReturnStaffList(new StaffBO { Category = "Transport", DesignationName = "Driver", BranchId = branchId });
            // The driver's rounds come from the staff relation Round inserted; the id is compared
            // as a string.
            var rounds = Staff._getInstance.ReturnStaffTransportList(new StaffBO { StaffId = driverId.ToString() });
            var busRounds = Staff._getInstance.ReturnRoundListByTransportId(new StaffBO { TransportId = busId.ToString() });

            Assert.Equal("Dan Singh", drivers.responseObject[0].staffList.Single().StaffName);
            Assert.Equal(round.ToString(), rounds.responseObject[0].StaffTransportDetails.Single().TransportRouteShiftRelationId);
            // The bus has one round, on the Morning shift.
            Assert.Equal("Morning", busRounds.responseObject[0].StaffTransportDetails.Single().ShiftName);
        }

        [Fact]
        public void BusStatusShowsTheDriverAndRoute()
        {
            // Only the round and its driver exist; no live location is recorded.
            Round();

            var status = BusRunningStatus._getInstance.GetBusRunningStatus(new BusRunningStatusBO { BranchId = branchId });

            TransportListForAdmin bus = status.responseObject[0].transportListForAdmin.Single();
            Assert.Equal("Dan Singh", bus.AssignedDriver);
            Assert.Equal("North", bus.AssignedRoute);
            // Without any location readings the bus is expected to report "Not Running".
            Assert.Equal("Not Running", bus.CurrentStatus);
        }

        [Fact]
        public void ComplaintIsRepliedFoundByDateAndDeleted()
        {
            // One delegate covers every complaint action; ToDate is fixed at 31-03-2024 and
            // Fromdate is passed in only for the date-range query.
            Func<string, ComplaintBoxList, string, ResponseComplaintBoxBO> call = (action, row, from) => ComplaintBox._getInstance.SaveUpdateGetDeleteComplaintBox(new ComplaintBoxBO
            {
                Action = action, BranchId = branchId, CreatedBy = 1, ReplyBy = 1, Fromdate = from, ToDate = "31-03-2024", complaintBoxList = new List<ComplaintBoxList> { row }
            });

            // The complaint is dated 15-03-2024 in dd-MM-yyyy, inside the March range queried
            // later.
            var saved = call("save", new ComplaintBoxList { TransportId = busId, ComplaintDetails = "Rash driving", ComplaintDate = "15-03-2024", ComplaintResources = "Phone", IsActive = "active" }, null);
            int id = saved.responseObject[0].complaintBoxList.Single().CompaintId;
            // IsReplied is sent as "yes" and expected back as "1".
            call("savereply", new ComplaintBoxList { CompaintId = id, ComplaintDecision = "Driver warned", IsReplied = "yes" }, null);
            // Searches 01-03-2024 to 31-03-2024 for this bus; the reply saved above should be on
            // the row found.
            var inMarch = call("getbetweendateandtransport", new ComplaintBoxList { TransportId = busId }, "01-03-2024");
            // After deletion the returned list for the branch is expected empty.
            var deleted = call("delete", new ComplaintBoxList { CompaintId = id }, null);

            ComplaintBoxList complaint = inMarch.responseObject[0].complaintBoxList.Single();
            Assert.Equal("Driver warned", complaint.ComplaintDecision);
            Assert.Equal("1", complaint.IsReplied);
            Assert.Equal("15-03-2024", complaint.ComplaintDate);
            Assert.Equal("1", deleted.responseCode);
            Assert.Empty(deleted.responseObject[0].complaintBoxList);
        }

        [Fact]
        public void LoanIsSavedUpdatedAndDeleted()
        {
            // One row object is reused: the update below only adds the saved Id and changes the
            // bank name.
            var row = new LoanManagementList
            {
                TransportId = busId, LoanAmount = 900000, ExShowRoomAmount = 1200000, PermonthInstallment = 25000, LoanDuration = "36",
                DueDate = "05-01-2024", LoanStartDate = "01-01-2023", LoanEndDate = "01-01-2026", Bankname = "SBI", NotificationStatus = "active", NotificationDay = 3
            };

            var saved = Loans("save", row).responseObject[0].loanManagementList.Single();
            // Copying the generated Id onto the row turns the next call into an update of the same
            // loan.
            row.Id = saved.Id;
            row.Bankname = "HDFC";
            var updated = Loans("update", row).responseObject[0].loanManagementList.Single();
            // The delete needs only the loan Id.
            var deleted = Loans("delete", new LoanManagementList { Id = saved.Id });
            // TransportId 0 matches no vehicle and is expected to produce "Transport not found".
            var noBus = Loans("save", new LoanManagementList { TransportId = 0, LoanAmount = 5, NotificationStatus = "active" });

            // DueDate is expected back in the same dd-MM-yyyy text it was saved as.
            Assert.Equal("05-01-2024", saved.DueDate);
            Assert.Equal("HDFC", updated.Bankname);
            Assert.Equal("Loan deleted successfully", deleted.responseMessage);
            Assert.Empty(deleted.responseObject[0].loanManagementList);
            Assert.Equal("Transport not found", noBus.responseMessage);
        }

        [Fact]
        public void DocumentIsListedWithItsTypeAndMonthsWithoutFeeAreRecorded()
        {
            // The document type row supplies the DocumentName expected on the saved document.
            int insurance = Insert("INSERT INTO dbo.DocumentTypeMaster (DocumentName) VALUES ('Insurance')");

            // CommonMasterId carries the document type id inserted above.
            var saved = TransportDocument._getInstance.SaveUpdateGetTransportDocument(new TransportDocumentBO
            {
                Action = "save", BranchId = branchId, TransportId = busId, CommonMasterId = insurance, DocumentNo = "POL-1",
                DocumentDate = "01-04-2024", ExpiryDate = "31-03-2025", IsActive = 1, CreatedBy = 1, NotificationDay = 15
            });
            // Bus 1 is the branch's only vehicle, so the name list holds one entry.
            var names = TransportDocument._getInstance.GetTransportNameIdList(new TransportDocumentBO { BranchId = branchId });
            // Action carries the month name; the response reports it with its number, 5 for May,
            // in a list named transportNameIdList.
            var months = TransportDocument._getInstance.SaveTransportNotMonth(new TransportDocumentBO
            {
                Action = "May", BranchId = branchId, ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } }
            });

            TransportDocumnetList document = saved.responseObject[0].transportDocumnetList.Single();
            Assert.Equal("Insurance", document.DocumentName);
            Assert.Equal("31-03-2025", document.ExpiryDate);
            Assert.Equal("Bus 1", names.responseObject[0].transportNameIdList.Single().TransportName);
            TransportNameIdList month = months.responseObject[0].transportNameIdList.Single();
            Assert.Equal("May", month.MonthName);
            Assert.Equal(5, month.MonthValue);
        }

        [Fact]
        public void ExpensesAreListedForTheirBillDates()
        {
            // ExpensesAmount and Billdate are strings; the amount string is what the empty-amount
            // case below leaves blank.
            Func<string, string, ResponseTransportExpensesBO> save = (amount, date) => TransportExpenses._getInstance.SaveUpdateGetTransportExpenses(new TransportExpensesBO
            {
                Action = "save", CreatedBy = 1,
                expensesList = new List<ExpensesList> { new ExpensesList { TransportId = busId, ExpensesType = "Fuel", ExpensesAmount = amount, Billdate = date, IsActive = "active" } }
            });

            save("2500", "10-02-2024");
            // The response after the second save lists both bills, February and March, hence
            // RecordCount 2.
            var all = save("1800", "10-03-2024");
            // Only the March bill, 10-03-2024, falls between 01-03-2024 and 31-03-2024.
            var march = TransportExpenses._getInstance.SaveUpdateGetTransportExpenses(new TransportExpensesBO
            {
                Action = "getbetweendate", FromDate = "01-03-2024", ToDate = "31-03-2024", expensesList = new List<ExpensesList> { new ExpensesList { TransportId = busId } }
            });

            Assert.Equal(2, all.RecordCount);
            Assert.Equal("10-03-2024", march.responseObject[0].expensesList.Single().Billdate);
            // A blank amount is expected to be refused with "0".
            Assert.Equal("0", save("", "10-03-2024").responseCode);
        }

        [Fact]
        public void ApplicationIsListedItsStatusChangedAndOnePendingIsAllowed()
        {
            var saved = Apply("save", new ApplyTransportList { BranchId = branchId, StudentId = asha, TransportId = busId, ApplyDate = "01-04-2024" });
            // A second application for the same student while the first is pending is expected to
            // be refused.
            var twice = Apply("save", new ApplyTransportList { BranchId = branchId, StudentId = asha, TransportId = busId });
            int applyId = saved.responseObject[0].applyTransportList.Single().ApplyId;
            // Approves the application by its ApplyId.
            Apply("status", new ApplyTransportList { BranchId = branchId, ApplyId = applyId, Status = "Approved" });
            var all = Apply("getall", new ApplyTransportList { BranchId = branchId });
            // The delete here is addressed by ApplyId alone, after approval.
            var deleted = Apply("delete", new ApplyTransportList { ApplyId = applyId });

            Assert.Equal("An application is already pending", twice.responseMessage);
            ApplyTransportList application = all.responseObject[0].applyTransportList.Single();
            Assert.Equal("Approved", application.Status);
            // The class name "V" comes from the seeded class of the student.
            Assert.Equal("V", application.Class);
            Assert.Equal("Record not exist in database", deleted.responseMessage);
        }

        [Fact]
        public void ReportsCountVehiclesSeatsAndStudentsWithoutMonthlyFee()
        {
            // Round gives the bus one boarded student and one driver on North.
            int round = Round();
            // A second, inactive vehicle with no seating figure, so the totals separate active
            // from inactive.
            Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName, IsActive) VALUES (@0, 'Old bus', 0)", branchId);
            // A fee setting exists for the first student only for month 4.
            Insert("INSERT INTO fee.StudentTransportFeeSetting (BranchId, StudentId, MonthId, RouteId, TerminalId) VALUES (@0, @1, 4, @2, @3)", branchId, asha, routeId, market);
            // The same report object is reused; only MonthId changes between the two calls.
            var report = new TransportReportBO { BranchId = branchId, ClassId = classId, MonthId = 5 };

            // For month 5 the first student has no fee setting and is expected in the not-using
            // list.
            var noFee = TransportReport._getInstance.GetStudentTransportNotUseInMonth(report);
            report.MonthId = 4;
            // For month 4 the fee row exists and the call is expected to return "0".
            var paid = TransportReport._getInstance.GetStudentTransportNotUseInMonth(report);
            // One student on North, boarding at Market at 07:20.
            var routeWise = TransportReport._getInstance.getStudentRouteTerminalWiseWithPickupandDroptime(new TransportReportBO { BranchId = branchId, RouteId = routeId });
            var drivers = TransportReport._getInstance.GetDriverDetailForDriverApp(new TransportReportBO { BranchId = branchId });
            var seats = TransportReport._getInstance.GetSeatAvailability(new TransportReportBO { BranchId = branchId });
            var totals = TransportReport._getInstance.GetTotalActiveDeactiveNodataTransportReport(new TransportReportBO { BranchId = branchId });
            var multi = TransportShiftRouteStaffRelation._getInstance.getStudentRouteTerminalWiseWithPickupandDroptimeMultiBranch(new TransportShiftRouteStaffRelationBO { MultiBranchId = branchId.ToString(), MonthId = "4" });

            Assert.Equal("Asha Rao", noFee.responseObject[0].StudentTransportNotUseInMonthList.Single().StudentName);
            Assert.Equal("0", paid.responseCode);
            StudentRouteTerminalWiseWithPickupandDroptimeList row = routeWise.responseObject[0].StudentRouteTerminalWiseWithPickupandDroptimeList.Single();
            Assert.Equal("Market", row.TerminalName);
            Assert.Equal("07:20", row.PickUpTime);
            Assert.Equal("North", drivers.responseObject.Single().AssignedRoute);
            // 39 is Bus 1's capacity of 40 less the one student Round boarded; the result is JSON
            // text, so the field is matched as a substring.
            Assert.Contains("\"AvailableSeats\":39", seats.responseObject[0].dtasstring);
            TotalTransportreportList total = totals.responseObject[0].TotalTransportreportList.Single();
            // Expected totals: 2 vehicles in all, 1 active, 1 inactive, and 1 under NoData.
            Assert.Equal(new[] { "2", "1", "1", "1" }, new[] { total.TotalTransport, total.ActiveTransport, total.DeActiveTransport, total.NoData });
            // Month "4" is passed as a string; the driver's name is expected somewhere in the
            // second JSON payload.
            Assert.Contains("Dan Singh", multi.responseObject[0].JsonData2);
            // Asserts on the id from Round, so the round's creation is itself checked.
            Assert.True(round > 0);
        }
    }
}
