/*
 * Carries an application to a vacancy, with candidate, vacancy and branch ids, five branch
 * preferences, a status and the vacancy details. ResponseCareerVacancyBO returns a list of these
 * records with a code, message and count.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class CareerVacancyBO
    {
        /// <summary>
        /// SelectedForNextRound is the only integer field. The ids, including BranchID and the
        /// preferences, are text, so comparing them with integer branch ids needs a conversion.
        /// </summary>
        public int SelectedForNextRound { get; set; }
        public string Candidate_Reg_ID { get; set; }
        public string Vacancy_ID { get; set; }
        public string BranchID { get; set; }
        public string Vacancy_Applied_ID { get; set; }
        public string BranchPreference1 { get; set; }
        public string BranchPreference2 { get; set; }
        public string BranchPreference3 { get; set; }
        public string BranchPreference4 { get; set; }
        public string BranchPreference5 { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string MobileNo { get; set; }
        public string GenderName { get; set; }
        public string VacancyTitle { get; set; }
        public string VacancyDes { get; set; }
        public string Post { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// LastDate is text, and the type fixes no format for it.
        /// </summary>
        public string LastDate { get; set; }
    }

    public class ResponseCareerVacancyBO
    {
        public List<CareerVacancyBO> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public int RecordCount { get; set; }
    }
}
