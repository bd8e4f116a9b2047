/*
 * Data shapes for assigning games to students: GameMaster carries school, branch, class, section
 * and game identifiers with an Action string and a list of GameList rows. Each row holds one
 * student's details with a game id and name, and ResponseGameMaster wraps a list of GameMaster
 * with a code and message.
 */
using System;
using System.Collections.Generic;

namespace BusinessLayer.VALRIVEX.BO
{
    public class GameMaster
    {
        public int SchoolId { get; set; }
        public string Adm { get; set; }
        /// <summary>
        /// Stays null until a caller assigns it, so reading code should check it before iterating.
        /// </summary>
        public List<GameList> GameList { get; set; }
        public int BranchId { get; set; }
        public int ClassId { get; set; }
        public int GameId { get; set; }
        public int SectionId { get; set; }
        public int InsertedUserID { get; set; }
        public string Action { get; set; }
        public string GameName { get; set; }
    }

    public class GameList
    {
        public int GameId { get; set; }
        public string GameName { get; set; }
        public string StudentName { get; set; }
        public string SRNNo { get; set; }
        public string AadharNumber { get; set; }
        public string FatherName { get; set; }
        public string DOB { get; set; }
        public string MotherName { get; set; }
        public string AdmissionNumber { get; set; }
        public string AdmissionDate { get; set; }
        public string BranchName { get; set; }
        public string AddressLine1 { get; set; }
        public string ClassMasterName { get; set; }
        public int StudentId { get; set; }
        /// <summary>
        /// Held as an int, so any integer fits, and nothing here limits it to 0 or 1.
        /// </summary>
        public int IsActive { get; set; }
    }

    public class ResponseGameMaster
    {
        public List<GameMaster> responseObject { get; set; }
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
    }
}
