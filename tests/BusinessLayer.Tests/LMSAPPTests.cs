/*
 * Exercises the library module's stores against a database, one scenario per test. xUnit builds a
 * fresh instance for every test, so the constructor's raw SQL seeds a new branch, class, section,
 * student, teacher and floor each time. The AddBook and Issue helpers and the store singletons
 * reached through _getInstance all build on those keys. Each test then asserts on responseCode
 * strings, "1" for accepted and "0" for refused, and on responseObject contents. Filtering by the
 * fresh branchId keeps a test from seeing rows that other runs left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.LMSAPP.API;
using BusinessLayer.LMSAPP.BO;
using Xunit;
using FloorStore = BusinessLayer.LMSAPP.API.FloorMaster;
using LibraryCommon = BusinessLayer.LMSAPP.API.Common;

namespace BusinessLayer.Tests
{
    public class LMSAPPTests : HostContext
    {
        /// <summary>
        /// Keys of the rows seeded for the current test instance. They are set only in the
        /// constructor.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, staffId, floorId;

        public LMSAPPTests()
        {
            // The branch is inserted first because every later seed row points back to it.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Library branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // The admission number is built from branchId so that it differs on each run.
            // AdmissionNo rebuilds it with the same formula, so the two must stay in step.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber) VALUES (@0, @1, @2, 'Asha Rao', @3)",
                branchId, classId, sectionId, "ADM" + branchId);
            // This designation row exists only to give the staff member a DesignationId.
            int teacher = Insert("INSERT INTO dbo.DesignationMaster (BranchId, DesignationName) VALUES (@0, 'Teacher')", branchId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, DesignationId) VALUES (@0, 'Ravi Kumar', @1)", branchId, teacher);
            // Racks in the rack tests hang off this floor, and RackStore's listing shows its
            // FloorName.
            floorId = Insert("INSERT INTO library.Floor (BranchId, FloorName, FloorDesc) VALUES (@0, 'Ground', 'Reading hall')", branchId);
        }

        /// <summary>
        /// Issue looks the student up by this value, so it must match the one written to
        /// StudentMaster in the constructor.
        /// </summary>
        private string AdmissionNo { get { return "ADM" + branchId; } }

        /// <summary>
        /// Writes the same barcode to both UniqueBarcodeNo and AccessionNo, with AccessionNumber
        /// fixed at 0. The barcode stays null unless a test needs to look the book up by it, as the
        /// late-fine test does.
        /// </summary>
        private int AddBook(string title, string barcode = null)
        {
            return Insert("INSERT INTO library.Book (BranchId, Title, Author, Subject, UniqueBarcodeNo, AccessionNumber, AccessionNo, ClassID) VALUES (@0, @1, 'R. K. Narayan', 'English', @2, @3, @4, @5)",
                branchId, title, barcode, 0, barcode, classId);
        }

        /// <summary>
        /// Sends one request for the seeded student. bookIds is a comma-separated list of IDs. As
        /// the history listing shows, ActionID 1 records an issue and 2 a return. IsFinePaid is
        /// true only when a positive fine is passed.
        /// </summary>
        private ResponseBookIssueReturn Issue(string bookIds, long actionId, decimal fine = 0)
        {
            return BookIssueReturnStore._getInstance.InsertBookIssueReturn(new BookIssueReturn
            {
                Action = "insert", BookIDs = bookIds, AdmissionNo = AdmissionNo, ActionID = actionId, ActionTypeID = 1,
                TotalFine = fine, IsFinePaid = fine > 0, BookIssueBranchId = branchId, CreatedBy = 1
            });
        }

        [Fact]
        public void IssuedBookIsListedForTheStudentAndReturnedBookIsAvailableAgain()
        {
            int bookId = AddBook("Malgudi Days");

            // The first issue is accepted. The same call further down is refused because the
            // student already holds the book.
            Assert.Equal("1", Issue(bookId.ToString(), 1).responseCode);
            var held = BookIssueReturnStore._getInstance.GetStudentIssuedBooks(new BookIssueReturn { AdmissionNo = AdmissionNo });
            Assert.Equal("Malgudi Days", held.responseObject.Single().BookName);
            Assert.Equal("0", Issue(bookId.ToString(), 1).responseCode);

            // The return passes a fine of 5 and answers with the returned book IDs, which here is
            // just this book.
            Assert.Equal(new[] { bookId }, Issue(bookId.ToString(), 2, 5).responseObject.Select(b => b.BookID));
            var rows = BookIssueReturnStore._getInstance.GetBookIssueReturn(new BookIssueReturn { BookBranchID = branchId });
            // The history keeps both actions in order, the issue before the return.
            Assert.Equal(new[] { "Issue", "Return" }, rows.responseObject.Select(r => r.ActionName));
            Assert.Empty(BookIssueReturnStore._getInstance.GetStudentIssuedBooks(new BookIssueReturn { AdmissionNo = AdmissionNo }).responseObject);
            // The late fine reported for the branch equals the 5 paid on return.
            var summary = BookStore._getInstance.GetFineSummary(new BookMaster { BranchId = branchId }).responseObject.Single();
            Assert.Equal(5, summary.LateFine);
        }

        [Fact]
        public void IssueStopsAtTheClassLimitAndStaffIssuesAreSeparate()
        {
            // Uses the "insert" action on the seeded class to set a normal issue limit of one,
            // which the next steps test against.
            ClassStore._getInstance.InsertUpdateDeleteClass(new ClassMaster { Action = "insert", ClassId = classId, NormalIssueLimit = 1, BookBankIssueLimit = 0, InsertedUserID = 1 });
            int first = AddBook("Swami and Friends"), second = AddBook("The Guide");

            // Two book IDs in one request exceed the limit of one, so the whole request is
            // refused. The accepted single issue below shows that nothing from it was kept.
            var tooMany = Issue(first + "," + second, 1);
            // The staff issue of the second book runs before the student's single issue and is
            // accepted. Staff issues are counted apart from the class limit and listed in their
            // own history.
            var staff = BookIssueReturnStore._getInstance.InsertBookIssueReturnByStaffID(new BookIssueReturn
            {
                Action = "issue", BookIDs = second.ToString(), StaffID = staffId, BookIssueBranchId = branchId, CreatedBy = 1
            });

            Assert.Equal("0", tooMany.responseCode);
            Assert.Equal("1", Issue(first.ToString(), 1).responseCode);
            Assert.Equal("1", staff.responseCode);
            var staffRows = BookIssueReturnStore._getInstance.GetBookIssueReturnStaff(new BookIssueReturn { BookBranchID = branchId });
            Assert.Equal("Ravi Kumar", staffRows.responseObject.Single().StaffName);
        }

        [Fact]
        public void LateFineCountsTheDaysPastTheDueDate()
        {
            // Fine type 1 is set to 2 per day. With the due date moved three days back, the
            // expected fine is 2 × 3 = 6.
            FineTypeStore._getInstance.UpdateFineType(new FineTypeMaster { FineType = 1, Amount = 2, Days = 7, BranchId = branchId, CreatedBy = 1 });
            int bookId = AddBook("Waiting for the Mahatma", "BC" + branchId);
            Issue(bookId.ToString(), 1);
            // Insert also runs this UPDATE. It moves the due date three days into the past using
            // MySQL's CURDATE and INTERVAL.
            Insert("UPDATE library.BookIssueReturn SET DueDate = CURDATE() - INTERVAL 3 DAY WHERE BookID = @0", bookId);

            // The book is looked up by the barcode given to AddBook.
            var fine = BookIssueReturnStore._getInstance.GetBookWiseFine(new BookIssueReturn { BookISBN = "BC" + branchId, FineTypeID = 1, BookBranchID = branchId });
            // A barcode that matches no issued book gives responseCode "0".
            var none = BookIssueReturnStore._getInstance.GetBookWiseFine(new BookIssueReturn { BookISBN = "nothing", FineTypeID = 1, BookBranchID = branchId });

            Assert.Equal(6.0, fine.FineAmount);
            Assert.Equal("0", none.responseCode);
        }

        [Fact]
        public void SavedBookIsListedUpdatedAndDeleted()
        {
            // A quantity of 2 creates two copies, numbered 1 and 2 in accession order, as the
            // listing below shows.
            var book = new BookMaster { Action = "insert", Title = "Train to Pakistan", Author = "Khushwant Singh", BranchId = branchId, Price = 250, Quantity = 2, InsertedUserID = 1 };
            Assert.Equal("1", BookStore._getInstance.InsertUpdateDeleteBook(book).responseCode);
            var listed = BookStore._getInstance.GetBook(new BookMaster { BranchId = branchId }).responseObject;
            Assert.Equal(new[] { 1, 2 }, listed.Select(b => b.AccessionNumber));

            // The update targets the first copy by BookID and changes its title and pages. The
            // delete then removes the second copy.
            BookStore._getInstance.InsertUpdateDeleteBook(new BookMaster { Action = "update", BookID = listed[0].BookID, Title = "Train to Pakistan (2nd)", Pages = "312", BranchId = branchId, InsertedUserID = 1 });
            BookStore._getInstance.InsertUpdateDeleteBook(new BookMaster { Action = "delete", BookID = listed[1].BookID, BranchId = branchId, InsertedUserID = 1 });

            var after = BookStore._getInstance.GetBook(new BookMaster { BranchId = branchId }).responseObject;
            Assert.Equal(new[] { "Train to Pakistan (2nd)", "312" }, new[] { after.Single().Title, after.Single().Pages });
            // The last accession number stays at 2 after the delete, so numbers are not reused
            // downward.
            Assert.Equal("2", BookStore._getInstance.BindLastAccessionNo(new BookMaster { BranchId = branchId }).responseObject.Single().AccessionNo);
            // An update with BookID 0 matches no book and is refused.
            Assert.Equal("0", BookStore._getInstance.InsertUpdateDeleteBook(new BookMaster { Action = "update", BookID = 0, Title = "x", InsertedUserID = 1 }).responseCode);
        }

        [Fact]
        public void VendorAndNewspaperAreSavedAndListed()
        {
            BookStore._getInstance.InsertUpdateDeleteVendor(new BookMaster { Action = "insert", VendorName = "City Agency", BranchId = branchId, InsertedUserID = 1 });
            // The vendor is read back only to learn its generated VendorId for the newspaper row.
            var vendor = BookStore._getInstance.GetVendor(new BookMaster { Action = "get", BranchId = branchId }).responseObject.Single();
            BookStore._getInstance.InsertUpdateDeleteNewspaper(new BookMaster { Action = "insert", NewsPaperName = "The Hindu", VendorId = vendor.VendorId, NewspaperPrice = "8", NewspaperDate = "2024-06-01", BranchId = branchId, InsertedUserID = 1 });

            // The first range covers the newspaper's date and lists it with the vendor name joined
            // in. The second range, a later month, lists nothing.
            var papers = BookStore._getInstance.GetNewspaperDetails(new BookMaster { Action = "get", BranchId = branchId, FromDate = "2024-06-01", ToDate = "2024-06-30" });
            var outside = BookStore._getInstance.GetNewspaperDetails(new BookMaster { Action = "get", BranchId = branchId, FromDate = "2024-07-01", ToDate = "2024-07-31" });

            Assert.Equal("City Agency", papers.responseObject.Single().VendorName);
            Assert.Empty(outside.responseObject);
        }

        [Fact]
        public void ClassLimitsAreSavedAndListed()
        {
            // Uses the "insert" action on the already-seeded class to store its limits and
            // security amount.
            var saved = ClassStore._getInstance.InsertUpdateDeleteClass(new ClassMaster { Action = "insert", ClassId = classId, NormalIssueLimit = 2, BookBankIssueLimit = 4, SecurityAmount = 500, InsertedUserID = 1 });
            var listed = ClassStore._getInstance.GetClassList(new ClassMaster { ClassId = classId }).responseObject.Single();

            Assert.Equal("1", saved.responseCode);
            // The m suffix matters because a boxed int 500 would not equal the boxed decimal
            // SecurityAmount in this element-wise comparison.
            Assert.Equal(new object[] { "VI", 2, 4, 500m }, new object[] { listed.ClassName, listed.NormalIssueLimit, listed.BookBankIssueLimit, listed.SecurityAmount });
        }

        [Fact]
        public void DisabledBookIsNoLongerListedAndLookupsAreListed()
        {
            int bookId = AddBook("The Dark Room");

            // Disabling the book the first time gives "1". Repeating it for the already-disabled
            // book gives "0".
            var disabled = LibraryCommon._getInstance.DisableMasterRecords(new BusinessLayer.LMSAPP.BO.Common { CallFor = "Book", MasterRecordID = bookId, InsertedUserID = 1 });
            var again = LibraryCommon._getInstance.DisableMasterRecords(new BusinessLayer.LMSAPP.BO.Common { CallFor = "Book", MasterRecordID = bookId, InsertedUserID = 1 });

            Assert.Equal(new[] { "1", "0" }, new[] { disabled.responseCode, again.responseCode });
            // The only book in the branch is disabled, so the branch's book list comes back empty.
            Assert.Empty(BookStore._getInstance.GetBook(new BookMaster { BranchId = branchId }).responseObject);
            // The book status lookup is expected to hold exactly five entries.
            Assert.Equal(5, LibraryCommon._getInstance.GetBookStatus().responseObject.Count);
            Assert.Contains(LibraryCommon._getInstance.GetBookIssueType().responseObject, t => t.Name == "Book Bank");
        }

        [Fact]
        public void FineTypeIsUpdatedAndListed()
        {
            // Fine type 2 is saved with an amount of 300 and is listed back under the name "Lost".
            FineTypeStore._getInstance.UpdateFineType(new FineTypeMaster { FineType = 2, Amount = 300, Days = 0, BranchId = branchId, CreatedBy = 1 });
            var fine = FineTypeStore._getInstance.GetFineType(new FineTypeMaster { BranchId = branchId }).responseObject.Single();
            // This second call passes FineID instead of FineType, which makes it an update of the
            // existing row to 350.
            FineTypeStore._getInstance.UpdateFineType(new FineTypeMaster { FineID = fine.FineID, Amount = 350, BranchId = branchId, CreatedBy = 1 });

            Assert.Equal("Lost", fine.FineTypeName);
            Assert.Equal(350m, FineTypeStore._getInstance.GetFineType(new FineTypeMaster { FineID = fine.FineID, BranchId = branchId }).responseObject.Single().Amount);
            // Fine type 9 matches no known type and is refused.
            Assert.Equal("0", FineTypeStore._getInstance.UpdateFineType(new FineTypeMaster { FineType = 9, BranchId = branchId }).responseCode);
        }

        [Fact]
        public void FloorIsListed()
        {
            // The business object is named in full because both imported namespaces define
            // FloorMaster and the short name would be ambiguous.
            var floor = FloorStore._getInstance.GetFloorList(new BusinessLayer.LMSAPP.BO.FloorMaster { FloorID = floorId }).responseObject.Single();
            Assert.Equal("Reading hall", floor.FloorDesc);
        }

        [Fact]
        public void RackIsSavedListedAndItsNumberIsUniqueOnTheFloor()
        {
            // The same rack object is sent twice. The second save is refused because the number R1
            // already exists on this floor.
            var rack = new RackMaster { Action = "insert", RackNo = "R1", FloorID = floorId, NumberOfRows = 3, NumberOfBooks = 1, InsertedUserID = 1 };
            Assert.Equal("1", RackStore._getInstance.InsertUpdateDeleteRack(rack).responseCode);
            Assert.Equal("0", RackStore._getInstance.InsertUpdateDeleteRack(rack).responseCode);

            var listed = RackStore._getInstance.GetRackList(new RackMaster { FloorID = floorId }).responseObject.Single();
            // FloorName is joined in from the floor seeded in the constructor.
            Assert.Equal(new object[] { "R1", "Ground", 3 }, new object[] { listed.RackNo, listed.FloorName, listed.NumberOfRows });
        }

        [Fact]
        public void BookPlacedInARackRowIsListedThereWithinTheRowCapacity()
        {
            // The rack has two rows, and NumberOfBooks of 1 lets each row hold a single book.
            RackStore._getInstance.InsertUpdateDeleteRack(new RackMaster { Action = "insert", RackNo = "R2", FloorID = floorId, NumberOfRows = 2, NumberOfBooks = 1, InsertedUserID = 1 });
            long rackId = RackStore._getInstance.GetRackList(new RackMaster { FloorID = floorId }).responseObject.Single().RackID;
            int first = AddBook("Kanthapura"), second = AddBook("Untouchable");

            var placed = BookRackPlacementStore._getInstance.SaveBookRackPlacement(new BookRackMaster { Action = "SAVE", BookIDs = first.ToString(), RackID = rackId, RowNo = 1, CreatedBy = 1 });
            // Row 1 already holds the first book, so placing the second book there is refused.
            var full = BookRackPlacementStore._getInstance.SaveBookRackPlacement(new BookRackMaster { Action = "SAVE", BookIDs = second.ToString(), RackID = rackId, RowNo = 1, CreatedBy = 1 });
            // BindType "P" lists the books placed in the rack. "MP" lists its rows with a count of
            // placed books, so row 1 shows 1 and row 2 shows 0.
            var inRack = BookRackPlacementStore._getInstance.GetBookRackPlacement(new BookRackMaster { RackID = rackId, BindType = "P" });
            var rows = BookRackPlacementStore._getInstance.GetBookRackPlacement(new BookRackMaster { RackID = rackId, BindType = "MP" });

            Assert.Equal(new[] { "1", "0" }, new[] { placed.responseCode, full.responseCode });
            Assert.Equal("Kanthapura", inRack.responseObject.Single().BookName);
            Assert.Equal(new[] { 1, 0 }, rows.responseObject.Select(r => r.PlacedBooks));
        }

        [Fact]
        public void AssignedMenusAreMarkedForTheSchool()
        {
            // The access type and its two menus are written directly, with Books at priority 1 and
            // Fines at priority 2.
            int typeId = Insert("INSERT INTO library.AppAccessType (AppAccess) VALUES ('Library app')");
            int books = Insert("INSERT INTO library.AppMenu (AppAccessTypeID, MenuName, URL, Priority) VALUES (@0, 'Books', '/books', 1)", typeId);
            Insert("INSERT INTO library.AppMenu (AppAccessTypeID, MenuName, URL, Priority) VALUES (@0, 'Fines', '/fines', 2)", typeId);

            // Only the Books menu is assigned to the branch, and the call echoes the assigned IDs
            // back.
            var assigned = MenuAssignmentStore._getInstance.AssignMenu(new MenuAssignment { AppAccessTypeID = typeId, SchoolId = branchId, MenuIDs = books.ToString(), CreatedBy = 1 });
            var menus = MenuAssignmentStore._getInstance.GetMenuAccess(new MenuAccess { AppAccessTypeID = typeId, SchoolId = branchId });

            Assert.Equal(books.ToString(), assigned.responseObject.Single().MenuIDs);
            // Menus come back with Books first and Fines second. Only Books is marked as assigned.
            Assert.Equal(new[] { true, false }, menus.responseObject.Select(m => m.IsAssigned));
        }

        [Fact]
        public void StudentSearchFindsBooksByTitleWithTheirState()
        {
            // The request below carries no branch, so the title includes branchId to make Single
            // match just this run's book.
            AddBook("Godan" + branchId);
            var found = StudentStore._getInstance.GetStudentBooks(new StudentBookRecord { FilterIn = 1, FilterFor = 1, FilterText = "Godan" + branchId });
            // A book that was never issued reports the status "Available".
            Assert.Equal("Available", found.studentBookRecords.Single().Status);
        }
    }
}
