/*
 * Carries job vacancy postings: CareerVacancyBO pairs an Action with a list of CareerVacancyList
 * rows, and ResponseCareerVacancyBO returns a list of these with a status code, message and count.
 */
using System.Collections.Generic;

namespace BusinessLayer.GALMEVIO.BO
{
    public class CareerVacancyBO
    {
        public string Action { get; set; }
        public List<CareerVacancyList> careerVacancyList { get; set; }
    }

    public class ResponseCareerVacancyBO
    {
        public List<CareerVacancyBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }

    public class CareerVacancyList
    {
        public int Vacancy_ID { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string VacancyTitle { get; set; }
        public string VacancyDes { get; set; }
        public string Post { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// The vacancy count is a string, so it cannot be summed without parsing and a non-numeric
        /// value is accepted.
        /// </summary>
        public string TotalVacancy { get; set; }
        public string QualExp { get; set; }
        public string PayScale { get; set; }
        public string Elegibility { get; set; }
        public string Age { get; set; }
        public string TermCondition { get; set; }
        public string OtherInfo { get; set; }
        /// <summary>
        /// The closing date and Attachment are plain strings; no date format or file check happens
        /// here.
        /// </summary>
        public string LastDate { get; set; }
        public string Attachment { get; set; }
        public string Status { get; set; }
        public int CreatedBy { get; set; }
        public string CreatedOn { get; set; }
    }
}
