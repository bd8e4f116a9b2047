/*
 * Data shapes for student records and the work done on them. The wide Student class sits next to
 * row types for bulk edits, imports, roll numbers, documents, subjects, meals, transport,
 * deactivation and staff salary. Single-field wrappers such as StudentList, MonthList and
 * ClassIdList turn id lists into object lists. Three response wrappers pair a result list with a
 * string code, a message and a record count. No class holds logic: each member is a public
 * auto-property without an initializer, so strings and lists start null, numbers 0 and bools
 * false.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    /// <summary>
    /// A single flat class mixing identity, contact, parent, medical, transport, fee, filter,
    /// template and bulk-operation fields, with Action as free text. Many concepts appear under
    /// names that differ only in letter case or spelling, and C# treats each as its own property. A
    /// value set on one is never visible through the other, so writer and reader must use the same
    /// member.
    /// </summary>
    public class Student
    {
        public string Action { get; set; }
        public string DeActiveStatus { get; set; }
        public string DeActivateRemarks { get; set; }
        /// <summary>
        /// InsertedUserID is an int here, while StudentAdmission declares it as a string.
        /// </summary>
        public int InsertedUserID { get; set; }
        /// <summary>
        /// StudentId is distinct from StudentID declared further down. Both default to 0, so an
        /// unset one cannot be told apart from id 0.
        /// </summary>
        public int StudentId { get; set; }
        /// <summary>
        /// DeactiveDate and the later DeactivateDate and DeactivatedDateTime are three separate
        /// strings with no shared format.
        /// </summary>
        public string DeactiveDate { get; set; }
        public string StudentName { get; set; }
        public string EnrollmentNo { get; set; }
        public string Gender { get; set; }
        public int GenderId { get; set; }
        public string CityName { get; set; }
        public int CityId { get; set; }
        public string State { get; set; }
        public int StateId { get; set; }
        public string CountryName { get; set; }
        public int CountryId { get; set; }
        public string Pincode { get; set; }
        public string DOB { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string LandlineNo { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        /// <summary>
        /// SubjectList is one string. The structured subjects live in StudentAssignedSubjectList,
        /// and SubjectIdList is another plain string.
        /// </summary>
        public string SubjectList { get; set; }
        public string ClassName { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// HaveAppacces and HaveStudy are int flags, not bools. AppAccessId is a separate int.
        /// </summary>
        public int HaveAppacces { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// Section is the text name. SectionId and the later SectionID are two independent ints,
        /// and SectionName is yet another string.
        /// </summary>
        public string Section { get; set; }
        public string RollNo { get; set; }
        public int SchoolId { get; set; }
        /// <summary>
        /// ClassId and the later ClassID are separate ints. ClassName carries the text form.
        /// </summary>
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string AdmissionNo { get; set; }
        /// <summary>
        /// Identity numbers such as AadharNumber, BankAccountNo and the parent Aadhar fields are
        /// strings, so leading zeros are kept and no numeric range applies.
        /// </summary>
        public string AadharNumber { get; set; }
        public string BankAccountNo { get; set; }
        public string AnniversaryDate { get; set; }
        public string AdmissionDate { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int TransportId { get; set; }
        public string TransportName { get; set; }
        public int TerminalId { get; set; }
        public string TerminalName { get; set; }
        public string FatherJobName { get; set; }
        public string FatherMaxQualificationName { get; set; }
        public string MotherJobName { get; set; }
        public string MotherMaxQualificationName { get; set; }
        public string AdmissionStatus { get; set; }
        public int FeeGroupId { get; set; }
        public string FeeGroupName { get; set; }
        public string FatherAadharNo { get; set; }
        public string MotherAadharNo { get; set; }
        public string FamilyIdNo { get; set; }
        public int ACID { get; set; }
        /// <summary>
        /// HouseName and the later Housename are distinct properties. HouseId and HouseNameList are
        /// separate ints.
        /// </summary>
        public string HouseName { get; set; }
        public string ImagePath { get; set; }
        public string StudentType { get; set; }
        public string SRNNo { get; set; }
        public string SubCategory { get; set; }
        public string AppDownload { get; set; }
        public string BranchAddress { get; set; }
        public string BranchPhoneNo { get; set; }
        public string BranchEmail { get; set; }
        public string AffiliationNo { get; set; }
        public string SchoolCode { get; set; }
        public string BranchLogo { get; set; }
        public string CurrentBatch { get; set; }
        public string CBSERollNo { get; set; }
        public string TeacherSignaturePath { get; set; }
        public string Session { get; set; }
        public string RegistrationNoix { get; set; }
        public string RegistrationNox { get; set; }
        public int AppAccessId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// AdmissionNumber is separate from AdmissionNo above. Both are strings and nothing keeps
        /// them equal.
        /// </summary>
        public string AdmissionNumber { get; set; }
        /// <summary>
        /// IsDnd defaults to false, so an object built without setting it reads as not flagged.
        /// </summary>
        public bool IsDnd { get; set; }
        public string CbseRegNo { get; set; }
        public string CbseRegNo2 { get; set; }
        public string CompanyCode { get; set; }
        /// <summary>
        /// Username and the later UserName are separate properties because member names are
        /// case-sensitive.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsViewDocuments { get; set; }
        /// <summary>
        /// FromDate1/ToDate1 and FromDate/ToDate are two independent pairs of date strings. No
        /// format or ordering between From and To is enforced.
        /// </summary>
        public string FromDate1 { get; set; }
        public string ToDate1 { get; set; }
        public string FatherEmail { get; set; }
        public string MotherEmail { get; set; }
        public string SpecialRemarks { get; set; }
        public string dtasstring { get; set; }
        public string SubjectIdList { get; set; }
        public int HaveStudy { get; set; }
        /// <summary>
        /// lstExcel holds ImportStudentExcell rows. Like every list in Student, it is null until
        /// assigned.
        /// </summary>
        public List<ImportStudentExcell> lstExcel { get; set; }
        /// <summary>
        /// In AssignRollNo, RollNo is an int, while Student.RollNo is a string. Moving "07" from
        /// here to there gives 7 and loses the leading zero.
        /// </summary>
        public List<AssignRollNo> AssignRollNoList { get; set; }
        /// <summary>
        /// RollNoList and StudentIdList are plain strings. The typed id list is StudentList further
        /// down.
        /// </summary>
        public string RollNoList { get; set; }
        public string StudentIdList { get; set; }
        public List<StudentDocumentList> StudentDocumentList { get; set; }
        public List<StudentBulkUpdation> StudentBulkUpdation { get; set; }
        public int PartnerId { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string DeactivatedBy { get; set; }
        public string DeactivatedDateTime { get; set; }
        public int ClassSubjectId { get; set; }
        public string SubjectName { get; set; }
        /// <summary>
        /// PermanentEducationNum is a long here but a string on StudentBulkUpdation. Copying across
        /// needs parsing, and text with non-digits or leading zeros cannot survive the long form.
        /// </summary>
        public long PermanentEducationNum { get; set; }
        public List<StudentSubjectList> StudentAssignedSubjectList { get; set; }
        public string EmailId { get; set; }
        public string AnnualIncome { get; set; }
        public List<StudentMedicalDetails> StudentMedicalDetails { get; set; }
        public int SessionId { get; set; }
        public string UDISECode { get; set; }
        public string UseTransport { get; set; }
        public string UseCafeteria { get; set; }
        public string BusNo { get; set; }
        public string SiblingName { get; set; }
        public string SiblingClass { get; set; }
        public string BloodGroup { get; set; }
        public string SchoolLoginCode { get; set; }
        public string RouteName { get; set; }
        public string RoundNo { get; set; }
        public string ShiftName { get; set; }
        public string TransportNo { get; set; }
        public string Date { get; set; }
        public string HostelNo { get; set; }
        public string FatherImage { get; set; }
        public string MotherImage { get; set; }
        public string CBSERollNoX { get; set; }
        public string CBSERollNoXII { get; set; }
        public string GuardianImage1 { get; set; }
        public string GuardianImage2 { get; set; }
        public int LetterNo { get; set; }
        public string ApaarId { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string AnyTypeAllergy { get; set; }
        public string anyremarks { get; set; }
        public string eyedisease { get; set; }
        public string SufferingAnyDisease { get; set; }
        public string anydisability { get; set; }
        public string ShiftRemarks { get; set; }
        public string AWDate { get; set; }
        /// <summary>
        /// The Check flags and ChildWithSpecialNeed, BplHolder and Minority are bools. An unset
        /// value reads false, the same as an explicit no.
        /// </summary>
        public bool CheckBirthCertificate { get; set; }
        public bool CheckFamilyId { get; set; }
        public bool CheckTC { get; set; }
        public bool CheckStudentImage { get; set; }
        public bool CheckResult { get; set; }
        public bool CheckAadharCard { get; set; }
        public bool CheckPENNo { get; set; }
        public bool CheckSRNNo { get; set; }
        public bool ChildWithSpecialNeed { get; set; }
        public bool BplHolder { get; set; }
        public bool Minority { get; set; }
        /// <summary>
        /// Relegion and the later Religion are two separate strings.
        /// </summary>
        public string Relegion { get; set; }
        public string Achivement { get; set; }
        /// <summary>
        /// FeeId and the later feeid are distinct ints.
        /// </summary>
        public int FeeId { get; set; }
        /// <summary>
        /// Amount is an int, so only whole amounts fit. A value like 1500.50 cannot be held here.
        /// </summary>
        public int Amount { get; set; }
        public string AcademicYear { get; set; }
        public string LoginType { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public int OnlineWebId { get; set; }
        public string FirstName { get; set; }
        public string ClassPassed { get; set; }
        public string LastSchool { get; set; }
        public string AlumniParents { get; set; }
        public int CommunityId { get; set; }
        public string Community { get; set; }
        public string EIDNo { get; set; }
        public string Country { get; set; }
        public string District { get; set; }
        public string Tehsil { get; set; }
        public string CityVillage { get; set; }
        public string DomicileOfHaryana { get; set; }
        public string FatherQualification { get; set; }
        public string FatherProfession { get; set; }
        public string FatherPhone { get; set; }
        public string FatherOfficeAddress { get; set; }
        public string FatherIncome { get; set; }
        public string FatherPAN { get; set; }
        public string FatherAadhar { get; set; }
        public string FatherIncomeTaxPayee { get; set; }
        public string UncleanOccupation { get; set; }
        public string MotherQualification { get; set; }
        public string MotherProfession { get; set; }
        public string MotherPhone { get; set; }
        public string MotherOfficeAddress { get; set; }
        public string MotherPAN { get; set; }
        public string MotherAadhar { get; set; }
        public string MotherIncome { get; set; }
        public string MotherIncomeTaxPayee { get; set; }
        public string Category { get; set; }
        public string ResidentialAddress { get; set; }
        public string PermanentAddress { get; set; }
        public string FamilyIncome { get; set; }
        /// <summary>
        /// BPLFamily is text, while BplHolder above is a bool. The two are not linked.
        /// </summary>
        public string BPLFamily { get; set; }
        public string BPLCertificateNo { get; set; }
        public string BPLIssuingAuthority { get; set; }
        public string BPLIssuedDate { get; set; }
        public string SLC { get; set; }
        public string BirthCertificate { get; set; }
        public string StudentPhoto { get; set; }
        public string CommunityCertificate { get; set; }
        public string ReportCard { get; set; }
        public string SiblingOneName { get; set; }
        public string SiblingOneClass { get; set; }
        public string SiblingOneSRN { get; set; }
        public string SiblingOneRelation { get; set; }
        public string SiblingOneCityVillage { get; set; }
        public string SiblingTwoName { get; set; }
        public string SiblingTwoClass { get; set; }
        public string SiblingTwoSRN { get; set; }
        public string SiblingTwoRelation { get; set; }
        public string SiblingTwoCityVillage { get; set; }
        public string Religion { get; set; }
        /// <summary>
        /// The disability fields from PhysicallyHandicapped through GeneticDisorder are strings.
        /// Unlike the bool flags, their yes/no form is whatever text the caller sends.
        /// </summary>
        public string PhysicallyHandicapped { get; set; }
        public string Blindness { get; set; }
        public string LowVision { get; set; }
        public string HearingDisability { get; set; }
        public string SpeechDisability { get; set; }
        public string LocoMotor { get; set; }
        public string MentallyChallenged { get; set; }
        public string MentalRetardation { get; set; }
        public string LearningDisability { get; set; }
        public string CerebralPalsy { get; set; }
        public string Autism { get; set; }
        public string GeneticDisorder { get; set; }
        public string BankName { get; set; }
        public string AccountNo { get; set; }
        public string BankAddress { get; set; }
        public string IFSC { get; set; }
        public string AllergicTo { get; set; }
        /// <summary>
        /// Age is a string, while FromAge and ToAge below are ints. A range check must parse Age
        /// first.
        /// </summary>
        public string Age { get; set; }
        public string Asthma { get; set; }
        public string Bronchitis { get; set; }
        public string Anemia { get; set; }
        public string Epilepsy { get; set; }
        public string Tonsillitis { get; set; }
        public string Sinusitis { get; set; }
        public string Urticaria { get; set; }
        public string DiagnosisOther { get; set; }
        public string RespiratoryRate { get; set; }
        public string ChestWithoutExpansion { get; set; }
        public string ChestWithExpansion { get; set; }
        public string Abdomen { get; set; }
        public string ENT { get; set; }
        public string EYE { get; set; }
        public string FitForJoin { get; set; }
        public string NotFitPT { get; set; }
        public string NotFitGames { get; set; }
        public string NotFitAthletics { get; set; }
        public string NotFitRunning { get; set; }
        public string NotFitOther { get; set; }
        public string VacChickenPox { get; set; }
        public string VacHepatitisA { get; set; }
        public string VacHepatitisB { get; set; }
        public string VacTyphoid { get; set; }
        public string VacTetanus { get; set; }
        public string Mumps { get; set; }
        public string Measles { get; set; }
        public string ChickenPox { get; set; }
        public string GermanMeasles { get; set; }
        public string FamilyHistoryOfAllergic { get; set; }
        /// <summary>
        /// PrincipalVerification, ClerkVerification and ReferToSecretary are int states with no
        /// enforced range.
        /// </summary>
        public int PrincipalVerification { get; set; }
        public int ClerkVerification { get; set; }
        public int ReferToSecretary { get; set; }
        public string WebsiteRegistrationDate { get; set; }
        /// <summary>
        /// StaffSalaryDetail is a salary row list carried on the student type. It is null until
        /// assigned.
        /// </summary>
        public List<StaffSalaryDetails> StaffSalaryDetail { get; set; }
        /// <summary>
        /// MonthId is an int but YearId is a string. The same pair appears with these types on
        /// StaffSalaryDetails.
        /// </summary>
        public int MonthId { get; set; }
        public string YearId { get; set; }
        /// <summary>
        /// Strength, Male, Female, Total and the category splits are strings. Any check that Male
        /// plus Female equals Total needs parsing first.
        /// </summary>
        public string Strength { get; set; }
        public string Male { get; set; }
        public string Female { get; set; }
        public int FromAge { get; set; }
        public int ToAge { get; set; }
        public string Total { get; set; }
        public string GenMale { get; set; }
        public string GenFemale { get; set; }
        public string BCMale { get; set; }
        public string BCFemale { get; set; }
        public string SCMale { get; set; }
        public string SCFemale { get; set; }
        public string CompulsorySubject { get; set; }
        public string OptionalSubject { get; set; }
        public string AdditionalSubject { get; set; }
        public string GameName { get; set; }
        public string FatherJob { get; set; }
        public string WebsiteUrl { get; set; }
        public string BlockName { get; set; }
        public int StudentStatus { get; set; }
        public string Guardian1Name { get; set; }
        public string EducationalBackground { get; set; }
        public string CurrentSchool { get; set; }
        /// <summary>
        /// ConcessionName and the later concessionName are separate strings.
        /// </summary>
        public string ConcessionName { get; set; }
        public string BoardingPointParents { get; set; }
        public string NOS { get; set; }
        public string BoardingPointOffice { get; set; }
        public string TransportChargesPM { get; set; }
        public string IcardstripColour { get; set; }
        public string SignatureTransportIncharge { get; set; }
        public string RouteNo { get; set; }
        public string ParentsSignature { get; set; }
        public string ParentsName { get; set; }
        public string RelationWithStudent { get; set; }
        /// <summary>
        /// Each AdmissionList entry wraps a single AdmissionNumber string.
        /// </summary>
        public List<AdmissionList> AdmissionList { get; set; }
        public int SubjectId { get; set; }
        public string SearchValue { get; set; }
        public string Guardian1Relation { get; set; }
        public string Guardian1Mobile { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian2Relation { get; set; }
        public string Guardian2Mobile { get; set; }
        public string SectionName { get; set; }
        public string StaffName { get; set; }
        /// <summary>
        /// PendingStatus is an int here but a string on DeactivateStudent, so copying between them
        /// needs conversion.
        /// </summary>
        public int PendingStatus { get; set; }
        public string DeactivateDate { get; set; }
        public string RegistrationXI { get; set; }
        public List<DeactivateStudent> DeactivateStudent { get; set; }
        /// <summary>
        /// StudentList wraps int ids one per object. MonthList and ClassIdList do the same for
        /// month and class ids.
        /// </summary>
        public List<StudentList> StudentList { get; set; }
        public List<MonthList> MonthList { get; set; }
        /// <summary>
        /// CreatedBy is an int here, while DeactivateStudent.CreatedBy and StaffSharingBO.CreatedBy
        /// are strings.
        /// </summary>
        public int CreatedBy { get; set; }
        public int feeid { get; set; }
        public string Status { get; set; }
        public string Attachment { get; set; }
        public List<MealList> MealList { get; set; }
        /// <summary>
        /// RouteId is an int, and the later RouteID is a separate string.
        /// </summary>
        public int RouteId { get; set; }
        public List<TransportList> TransportList { get; set; }
        public int MessId { get; set; }
        public string MessName { get; set; }
        public string Request { get; set; }
        /// <summary>
        /// Monthvalue and MonthValue are two separate strings. MealList and TransportList use a
        /// third spelling, monthvalue.
        /// </summary>
        public string Monthvalue { get; set; }
        public string RequestFor { get; set; }
        public string ActionDate { get; set; }
        public string MonthValue { get; set; }
        public List<ClassIdList> ClassIdList { get; set; }
        /// <summary>
        /// AdmissionDetailJSON and ICardDetailJSON are plain strings. Nothing in this type parses
        /// or validates their content.
        /// </summary>
        public string AdmissionDetailJSON { get; set; }
        public List<ClassSectionList> ClassSectionList { get; set; }
        /// <summary>
        /// The Selected members hold the picked school, class, section, branch and status values as
        /// strings, not as the int ids used elsewhere.
        /// </summary>
        public string SelectedvaluesSelected { get; set; }
        public List<StudentBulkUpdation2> StudentBulkUpdation2 { get; set; }
        public string SchoolIdSelected { get; set; }
        public string ClassIdSelected { get; set; }
        public string SectionIdSelected { get; set; }
        public string BranchIdSelected { get; set; }
        public string ActiveStatusSelected { get; set; }
        public string AdmissionStatusSelected { get; set; }
        /// <summary>
        /// Each StudentBulkUpdationSelected row names a column and its new value as text, keyed by
        /// branch, class and student.
        /// </summary>
        public List<StudentBulkUpdationSelected> StudentBulkUpdationSelected { get; set; }
        public string SiblingAdmissionNo { get; set; }
        /// <summary>
        /// StudentID, ToBranchID, FromBranchID, SectionID and ClassID are separate from the
        /// differently-cased members above. A caller filling StudentId leaves StudentID at 0.
        /// </summary>
        public int StudentID { get; set; }
        public int ToBranchID { get; set; }
        public int FromBranchID { get; set; }
        public int SectionID { get; set; }
        public int ClassID { get; set; }
        public string FeeGroup { get; set; }
        public string RouteID { get; set; }
        public string ShiftBy { get; set; }
        public int HouseId { get; set; }
        /// <summary>
        /// HouseNameList holds a single int, not a collection.
        /// </summary>
        public int HouseNameList { get; set; }
        public int Ncode { get; set; }
        public int RoomId { get; set; }
        public int Cid { get; set; }
        public string concessionName { get; set; }
        public string Housename { get; set; }
        public string RoomNo { get; set; }
        public string HostelName { get; set; }
        /// <summary>
        /// HostelId is a string, while RoomId is an int.
        /// </summary>
        public string HostelId { get; set; }
        public string ICardDetailJSON { get; set; }
        public string dtasstring2 { get; set; }
        /// <summary>
        /// MultipleStudentId and DocsIds are single strings. Any list inside them must be split by
        /// the reader.
        /// </summary>
        public string MultipleStudentId { get; set; }
        public string dtasstring1 { get; set; }
        public string dtasstring3 { get; set; }
        public string dtasstring4 { get; set; }
        public string dtasstring5 { get; set; }
        public string dtasstring6 { get; set; }
        public string DocsIds { get; set; }
        public int cmvSchoolid { get; set; }
        /// <summary>
        /// TemplateId, TemplateName and TemplateMessage are independent. Setting the id does not
        /// fill the name or text.
        /// </summary>
        public int TemplateId { get; set; }
        public string TemplateName { get; set; }
        public string TemplateMessage { get; set; }
        public string BusNo2 { get; set; }
        public int StaffId { get; set; }
    }

    /// <summary>
    /// One roll-number assignment. All three members are ints, so a roll number with letters cannot
    /// be stored.
    /// </summary>
    public class AssignRollNo
    {
        public int StudentId { get; set; }
        public int RollNo { get; set; }
        public int ClassId { get; set; }
    }

    public class StudentList
    {
        public int StudentId { get; set; }
    }

    /// <summary>
    /// One uploaded document record. UploadDate is free text, and DocumentTypeId is an int with no
    /// shown lookup.
    /// </summary>
    public class StudentDocumentList
    {
        public int CreatedBy { get; set; }
        public int StudentId { get; set; }
        public int Id { get; set; }
        public int DocumentTypeId { get; set; }
        public string UploadDate { get; set; }
        public string DocumentPath { get; set; }
        public string DocumentName { get; set; }
    }

    /// <summary>
    /// One row of a bulk student edit. Each field is copied as given, and PermanentEducationNum is
    /// a string here though Student uses a long.
    /// </summary>
    public class StudentBulkUpdation
    {
        public string DOB { get; set; }
        public string EnrollmentNo { get; set; }
        public string HostelNo { get; set; }
        public int InsertedUserID { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string FatherName { get; set; }
        public int GenderId { get; set; }
        public string MotherName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AdmissionNumber { get; set; }
        public string RollNo { get; set; }
        public int SectionId { get; set; }
        public string AadharNumber { get; set; }
        public int CategoryId { get; set; }
        public string FamilyIdNo { get; set; }
        public string FatherAadharNo { get; set; }
        public string MotherAadharNo { get; set; }
        public string StudentType { get; set; }
        public string ApaarId { get; set; }
        public string BloodGroup { get; set; }
        public int BranchId { get; set; }
        public string BusNo { get; set; }
        public string CBSERollNoX { get; set; }
        public string CBSERollNoXII { get; set; }
        public string HouseName { get; set; }
        public string PermanentEducationNum { get; set; }
        public string RegistrationNoix { get; set; }
        public string RegistrationNox { get; set; }
        public string SRNNo { get; set; }
        public string SiblingClass { get; set; }
        public string SiblingName { get; set; }
        public string UseCafeteria { get; set; }
        public string UseTransport { get; set; }
    }

    /// <summary>
    /// The subject flags IsAdditional, IsCompulsory and IsOptional are strings, not bools.
    /// Strength, Male and Female are also text counts.
    /// </summary>
    public class StudentSubjectList
    {
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
        public string IsAdditional { get; set; }
        public string IsCompulsory { get; set; }
        public string IsOptional { get; set; }
        public int StudentId { get; set; }
        public string Class { get; set; }
        public string Section { get; set; }
        public string Strength { get; set; }
        public string Female { get; set; }
        public string Male { get; set; }
    }

    /// <summary>
    /// Salary figures appear as a base value and an _A twin, both ints, so only whole amounts fit.
    /// Later fields such as EPF, TDS and OverTime are strings and need parsing before arithmetic.
    /// </summary>
    public class StaffSalaryDetails
    {
        public int Adv { get; set; }
        public int Adv_A { get; set; }
        public int BasicConsolePay { get; set; }
        public int BasicConsolePay_A { get; set; }
        public int DA { get; set; }
        public int DA_A { get; set; }
        public int ESI { get; set; }
        public int ESI_A { get; set; }
        /// <summary>
        /// EmpId is text, while StaffMasterId and StaffId further down are separate ints.
        /// </summary>
        public string EmpId { get; set; }
        public int GradePay { get; set; }
        public int GradePay_A { get; set; }
        public int GrossSalary { get; set; }
        public int GrossSalary_A { get; set; }
        public int HRA { get; set; }
        public int HRA_A { get; set; }
        public int IncomeTax { get; set; }
        public int IncomeTax_A { get; set; }
        public int MedicalAll { get; set; }
        public int MedicalAll_A { get; set; }
        /// <summary>
        /// NameOfEmpDesgination and NameOfEmpDesignation are two separate properties.
        /// </summary>
        public string NameOfEmpDesgination { get; set; }
        public int NetSalary { get; set; }
        public int NetSalary_A { get; set; }
        public string PAN { get; set; }
        public string PFNo { get; set; }
        public int Period { get; set; }
        public int Period_A { get; set; }
        public int ProvidentFund { get; set; }
        public int ProvidentFund_A { get; set; }
        public int Rate { get; set; }
        public int Rate_A { get; set; }
        public int SrNo { get; set; }
        public int TotalDeduction { get; set; }
        public int TotalDeduction_A { get; set; }
        public string UAN { get; set; }
        public string YearId { get; set; }
        public int MonthId { get; set; }
        public int BranchId { get; set; }
        public int SalaryId { get; set; }
        public int StaffMasterId { get; set; }
        public string LWOP { get; set; }
        public string NameOfEmpDesignation { get; set; }
        public int StaffId { get; set; }
        public string StaffType { get; set; }
        public string ContToCoronaFund { get; set; }
        public string OtherAllowance { get; set; }
        public string TDeduction { get; set; }
        /// <summary>
        /// Branchid and BranchId above are distinct members because of case.
        /// </summary>
        public int Branchid { get; set; }
        public string EffSalary { get; set; }
        public string EPfSalary { get; set; }
        public string EPFMain { get; set; }
        public string FPF { get; set; }
        public string EPF { get; set; }
        public string HMAll { get; set; }
        public string Effec { get; set; }
        public string BoardingAll { get; set; }
        public string spcBoardingAll { get; set; }
        public string TDSRecove { get; set; }
        public string TDS { get; set; }
        public string NETDeb { get; set; }
        public string SigCLEncashment { get; set; }
        public string SecurityPerMonth { get; set; }
        public string OverTime { get; set; }
        public string BasicSalary { get; set; }
        public string TDSPerMonth { get; set; }
        public string AdvancePerMonth { get; set; }
        public string TotalAdvance { get; set; }
        public string TotalSecurity { get; set; }
        public string txtOtherAllowance1 { get; set; }
        public string txtOtherAllowance2 { get; set; }
        public string txtOtherdeduction1 { get; set; }
        public string txtOtherdeduction2 { get; set; }
    }

    public class AdmissionList
    {
        public string AdmissionNumber { get; set; }
    }

    /// <summary>
    /// A subset of Student fields plus parent and guardian images. The class name is lowercase but
    /// is used as written.
    /// </summary>
    public class studentprofiledetails
    {
        public int StudentId { get; set; }
        public int BranchId { get; set; }
        public string ImagePath { get; set; }
        public string FatherImage { get; set; }
        public string MotherImage { get; set; }
        public string GuardianImage1 { get; set; }
        public string GuardianImage2 { get; set; }
        public string StudentName { get; set; }
        public string AdmissionNumber { get; set; }
        public string Guardian1Name { get; set; }
        public string Guardian1Relation { get; set; }
        public string Guardian1Mobile { get; set; }
        public string Guardian2Name { get; set; }
        public string Guardian2Relation { get; set; }
        public string Guardian2Mobile { get; set; }
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string RollNo { get; set; }
        public string DOB { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
    }

    /// <summary>
    /// Student2 only wraps a list of studentprofiledetails. ResponseStudent2 returns a list of
    /// these wrappers.
    /// </summary>
    public class Student2
    {
        public List<studentprofiledetails> objStudentList2 { get; set; }
    }

    /// <summary>
    /// One meal entry with all values as text, including Date, Status and monthvalue.
    /// </summary>
    public class MealList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string StaffName { get; set; }
        public string Date { get; set; }
        public string Status { get; set; }
        public string monthvalue { get; set; }
        public string Attachment { get; set; }
        public string Remarks { get; set; }
    }

    /// <summary>
    /// One deactivation request. PendingStatus and CreatedBy are strings here, unlike the int
    /// versions on Student.
    /// </summary>
    public class DeactivateStudent
    {
        public int StudentId { get; set; }
        public string Remarks { get; set; }
        public string PendingStatus { get; set; }
        public int BranchId { get; set; }
        public string CreatedBy { get; set; }
        public string Request { get; set; }
    }

    public class MonthList
    {
        public int MonthId { get; set; }
    }

    /// <summary>
    /// Same shape as MealList plus RouteName. Attachment is at a different position but with the
    /// same type.
    /// </summary>
    public class TransportList
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
        public string StaffName { get; set; }
        public string Date { get; set; }
        public string Status { get; set; }
        public string monthvalue { get; set; }
        public string Remarks { get; set; }
        public string RouteName { get; set; }
        public string Attachment { get; set; }
    }

    public class ClassIdList
    {
        public int ClassId { get; set; }
    }

    /// <summary>
    /// Pairs a class and section by id and by name. Ids and names are not checked against each
    /// other.
    /// </summary>
    public class ClassSectionList
    {
        public int ClassId { get; set; }
        public int SectionId { get; set; }
        public string ClassName { get; set; }
        public string SectionName { get; set; }
    }

    /// <summary>
    /// A narrower bulk edit row limited to admission number, names, section and user.
    /// </summary>
    public class StudentBulkUpdation2
    {
        public string AdmissionNumber { get; set; }
        public string FatherName { get; set; }
        public int InsertedUserID { get; set; }
        public int SectionId { get; set; }
        public int StudentId { get; set; }
        public string StudentName { get; set; }
    }

    public class StudentBulkUpdationSelected
    {
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int StudentId { get; set; }
        public string columnName { get; set; }
        public string columnValue { get; set; }
    }

    /// <summary>
    /// One imported spreadsheet row. Everything but ACID is a string, so values such as Gender or
    /// Class arrive as text and must be mapped to ids elsewhere.
    /// </summary>
    public class ImportStudentExcell
    {
        public string City { get; set; }
        public string Class { get; set; }
        public string EnrollmentNo { get; set; }
        public string Gender { get; set; }
        public string LandlineNo { get; set; }
        public string MobileNo1 { get; set; }
        public string MobileNo2 { get; set; }
        public string Pincode { get; set; }
        public string StudentName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string DOB { get; set; }
        public string FatherJob { get; set; }
        public string FatherMaxQualification { get; set; }
        public string FatherName { get; set; }
        public string MotherJob { get; set; }
        public string MotherMaxQualification { get; set; }
        public string MotherName { get; set; }
        public string RollNo { get; set; }
        public string Section { get; set; }
        public string Terminal { get; set; }
        public string Transport { get; set; }
        public int ACID { get; set; }
        public string AadharNumber { get; set; }
        public string AdmissionDate { get; set; }
        public string AdmissionNumber { get; set; }
        public string AdmissionStatus { get; set; }
        public string AnniversaryDate { get; set; }
        public string BankAccountNo { get; set; }
        public string Category { get; set; }
        public string FamilyIdNo { get; set; }
        public string FatherAadharNo { get; set; }
        public string FeeGroupName { get; set; }
        public string HouseName { get; set; }
        public string InsertedType { get; set; }
        public string MotherAadharNo { get; set; }
        public string ParentsAccountNumber { get; set; }
        public string RegistrationType { get; set; }
        public string StudentStatus { get; set; }
        public string StudentType { get; set; }
        public string UseTransport { get; set; }
        public string UseCafeteria { get; set; }
        public string BusNo { get; set; }
        public string SRNNo { get; set; }
        public string SiblingName { get; set; }
        public string SiblingClass { get; set; }
        public string SubCategory { get; set; }
    }

    /// <summary>
    /// The result list holds full Student objects. responseCode is text, and RecordCount is set
    /// separately from the list length.
    /// </summary>
    public class ResponseStudent
    {
        public List<Student> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Same envelope as ResponseStudent but carrying StaffSalaryDetails rows.
    /// </summary>
    public class ResponseSalary
    {
        public List<StaffSalaryDetails> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// Same envelope, carrying Student2 wrappers. Each item holds its own nested list, so
    /// RecordCount may not equal the number of profiles.
    /// </summary>
    public class ResponseStudent2
    {
        public List<Student2> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
