/*
 * Carries job candidate registrations: CandidateRegistrationBO holds an Action, a Status and one
 * Candidate_Reg_ID together with a list of CandidateRegistrationList rows, and
 * ResponseCandidateRegistrationBO returns a list of these objects with a status code, message and
 * count. Each row holds personal details, family, schooling, achievements and up to four earlier
 * jobs as flat string fields. Status and Candidate_Reg_ID appear both on the request and on every
 * row, and nothing here keeps the copies equal.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CandidateRegistrationBO
    {
        public string Action { get; set; }
        public List<CandidateRegistrationList> candidateRegistrationList { get; set; }
        public string Status { get; set; }
        public int Candidate_Reg_ID { get; set; }
    }

    public class ResponseCandidateRegistrationBO
    {
        public List<CandidateRegistrationBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class CandidateRegistrationList
    {
        public int Candidate_Reg_ID { get; set; }
        public int BranchId { get; set; }
        public string Name { get; set; }
        public string FName { get; set; }
        public string MName { get; set; }
        /// <summary>
        /// GenderID and GenderName are set separately, so an id and a name that disagree are not
        /// caught here.
        /// </summary>
        public int GenderID { get; set; }
        public string GenderName { get; set; }
        /// <summary>
        /// Date of birth is free text with no format enforced by the class.
        /// </summary>
        public string DOB { get; set; }
        public string Nationality { get; set; }
        public string MaritalStatus { get; set; }
        public string MobileNo { get; set; }
        public string Email { get; set; }
        public string SpouseName { get; set; }
        public string CorrespondenceAddress { get; set; }
        public string PermanentAddress { get; set; }
        public string SpouseAcademicQual { get; set; }
        public string SpouseProfessionalQul { get; set; }
        public string SpousePresentlyEmployed { get; set; }
        /// <summary>
        /// Signature and photo are strings, so they hold whatever text the caller supplies; the
        /// class does not load or check any image.
        /// </summary>
        public string CandidateSignature { get; set; }
        public string CandidatePhoto { get; set; }
        /// <summary>
        /// Three fixed child slots of five fields each; a fourth child has nowhere to go, and
        /// unused slots stay null.
        /// </summary>
        public string ChildOneName { get; set; }
        public string ChildOneGender { get; set; }
        /// <summary>
        /// Child ages are text, so a non-numeric value is accepted as readily as a number.
        /// </summary>
        public string ChildOneAge { get; set; }
        public string ChildOneClass { get; set; }
        public string ChildOneSchoolName { get; set; }
        public string ChildTwoName { get; set; }
        public string ChildTwoGender { get; set; }
        public string ChildTwoAge { get; set; }
        public string ChildTwoClass { get; set; }
        public string ChildTwoSchoolName { get; set; }
        public string ChildThreeName { get; set; }
        public string ChildThreeGender { get; set; }
        public string ChildThreeAge { get; set; }
        public string ChildThreeClass { get; set; }
        public string ChildThreeSchoolName { get; set; }
        /// <summary>
        /// Eight qualification levels follow, from Matric through OtherQual, each as Year, Board,
        /// Subject and PercentMarks; all are strings, so a percentage such as 87.5 is stored as
        /// text and must be parsed before any arithmetic.
        /// </summary>
        public string MatricYear { get; set; }
        public string MatricBoard { get; set; }
        public string MatricSubject { get; set; }
        public string MatricPercentMarks { get; set; }
        public string AISSCTwelvethYear { get; set; }
        public string AISSCTwelvethBoard { get; set; }
        public string AISSCTwelvethSubject { get; set; }
        public string AISSCTwelvethPercentMarks { get; set; }
        public string GraduateYear { get; set; }
        public string GraduateBoard { get; set; }
        public string GraduateSubject { get; set; }
        public string GraduatePercentMarks { get; set; }
        public string PGYear { get; set; }
        public string PGBoard { get; set; }
        public string PGSubject { get; set; }
        public string PGPercentMarks { get; set; }
        public string BEDYear { get; set; }
        public string BEDBoard { get; set; }
        public string BEDSubject { get; set; }
        public string BEDPercentMarks { get; set; }
        public string MEDYear { get; set; }
        public string MEDBoard { get; set; }
        public string MEDSubject { get; set; }
        public string MEDPercentMarks { get; set; }
        public string PHDYear { get; set; }
        public string PHDBoard { get; set; }
        public string PHDSubject { get; set; }
        public string PHDPercentMarks { get; set; }
        public string OtherQualYear { get; set; }
        public string OtherQualBoard { get; set; }
        public string OtherQualSubject { get; set; }
        public string OtherQualPercentMarks { get; set; }
        /// <summary>
        /// One attended school or college and one duration string, not a list.
        /// </summary>
        public string SchoolCollegeAttended { get; set; }
        public string SchoolCollegeDuration { get; set; }
        public string AchievementsSports { get; set; }
        public string AchievementsCoCurricular { get; set; }
        public string AchievementsOther { get; set; }
        public string NCCNSS { get; set; }
        /// <summary>
        /// Four fixed job slots, each with post, address, duration and reason for change; a fifth
        /// earlier job cannot be recorded, and a slot left empty reads null.
        /// </summary>
        public string JobFirstPost { get; set; }
        public string JobFirstAddress { get; set; }
        public string JobFirstDuration { get; set; }
        public string JobFirstChangeReason { get; set; }
        public string JobSecondPost { get; set; }
        public string JobSecondAddress { get; set; }
        public string JobSecondDuration { get; set; }
        public string JobSecondChangeReason { get; set; }
        public string JobThirdPost { get; set; }
        public string JobThirdAddress { get; set; }
        public string JobThirdDuration { get; set; }
        public string JobThirdChangeReason { get; set; }
        public string JobFourthPost { get; set; }
        public string JobFourthAddress { get; set; }
        public string JobFourthDuration { get; set; }
        public string JobFourthChangeReason { get; set; }
        public string Username { get; set; }
        public string Status { get; set; }
    }
}
