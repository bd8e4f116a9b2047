/*
 * Integration tests for the chatting API. Each test seeds its own branch, class, section, staff
 * member and student, then drives the group, group-member, group-message, personal-message and
 * delete singletons through their request objects and checks the responses. The value Insert
 * returns for each row is used as that row's id in later inserts and requests, so seed order
 * matters: a class needs its branch and a section needs its class. Groups are only created by the
 * staff member, who is also named as a member, and responseCode "1" is read as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.ChattingApp.API;
using BusinessLayer.ChattingApp.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    public class ChattingAppTests : HostContext
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test works against its own freshly
        /// seeded rows.
        /// </summary>
        private readonly int branchId, classId, sectionId, staffId, studentId;

        public ChattingAppTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Chat branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VII')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Meera Iyer')", branchId);
            // The student sits in the seeded class and section, which is what lets
            // GetStudentsListforchat find him for the staff member.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (@0, @1, @2, 'Kabir Shah')", branchId, classId, sectionId);
        }

        /// <summary>
        /// Creates a group owned by the staff member and asserts success. Single fails the calling
        /// test unless the create response carries exactly one group, whose GroupId later requests
        /// use.
        /// </summary>
        private GroupMasterList CreateGroup(string name)
        {
            var created = GroupMaster._getInstance.CreateNewGroup(new GroupMasterBO
            {
                Action = "CREATE", GroupName = name, BranchId = branchId, CreatedBy = staffId,
                MemberType = "Staff", MemberId = staffId, IsActive = true
            });
            Assert.Equal("1", created.responseCode);
            return created.responseObject[0].GroupMasterList.Single();
        }

        /// <summary>
        /// Saves or lists group messages depending on action. The sender is always the seeded staff
        /// member, so listed messages should carry that staff name.
        /// </summary>
        private ResponseChattingGroupMsgBO GroupMessages(string action, int groupId, string message = null)
        {
            return ChattingGroupMsg._getInstance.SaveGetChattingGroupMsg(new ChattingGroupMsgBO
            {
                Action = action, BranchId = branchId, GroupId = groupId, SenderId = staffId,
                SenderType = "Staff", Message = message, IsActive = 1
            });
        }

        /// <summary>
        /// Saves a personal message from the student to the staff member; the delete test reads the
        /// new MessageId from this response's single entry.
        /// </summary>
        private ResponsePersonalMessageBO StudentWritesToStaff(string message)
        {
            return PersonalMessage._getInstance.getsavedeletePersonalMessage(new PersonalMessageBO
            {
                Action = "SAVE", SenderId = studentId, SenderType = "Student", ReciverId = staffId,
                ReciverType = "Staff", Message = message
            });
        }

        [Fact]
        public void CreatedGroupIsListedForItsBranchAndCreator()
        {
            GroupMasterList group = CreateGroup("Science club");

            // The same GET is sent three ways: by branch only, by branch and the creator, and by
            // branch and a student who was never added. Only the last must leave the group out.
            var listed = GroupMaster._getInstance.CreateNewGroup(new GroupMasterBO { Action = "GET", BranchId = branchId });
            var mine = GroupMaster._getInstance.CreateNewGroup(new GroupMasterBO { Action = "GET", BranchId = branchId, MemberType = "Staff", MemberId = staffId });
            var others = GroupMaster._getInstance.CreateNewGroup(new GroupMasterBO { Action = "GET", BranchId = branchId, MemberType = "Student", MemberId = studentId });

            Assert.Equal("Science club", listed.responseObject[0].GroupMasterList.Single(g => g.GroupId == group.GroupId).GroupName);
            Assert.Contains(mine.responseObject[0].GroupMasterList, g => g.GroupId == group.GroupId);
            Assert.DoesNotContain(others.responseObject[0].GroupMasterList, g => g.GroupId == group.GroupId);
        }

        [Fact]
        public void AddedMembersAreListedWithTheirNamesOnce()
        {
            GroupMasterList group = CreateGroup("Class VII B");
            var request = new AddGroupMemberBO
            {
                Action = "SAVE", GroupId = group.GroupId, BranchId = branchId, CreatedBy = staffId, IsActive = 1,
                AddGroupMemberList = new List<AddGroupMemberList> { new AddGroupMemberList { MemberId = studentId, MemberType = "Student" } }
            };

            // The same member list is saved twice. The second response must still name the student
            // once, after the creating staff member, so re-saving must not duplicate members;
            // Assert.Equal on sequences also checks that order.
            AddGroupMember._getInstance.SaveGetAddGroupMember(request);
            var saved = AddGroupMember._getInstance.SaveGetAddGroupMember(request);

            Assert.Equal("1", saved.responseCode);
            Assert.Equal(new[] { "Meera Iyer", "Kabir Shah" }, saved.responseObject[0].AddGroupMemberList.Select(m => m.MemberName));
        }

        [Fact]
        public void GroupMessageIsListedWithItsSender()
        {
            GroupMasterList group = CreateGroup("Sports");

            Assert.Equal("1", GroupMessages("SAVE", group.GroupId, "Match at four").responseCode);
            // Single requires the new group to hold only the one saved message.
            var listed = GroupMessages("GET", group.GroupId).responseObject[0].ChattingGroupMsgList.Single();

            Assert.Equal("Match at four", listed.Message);
            Assert.Equal("Meera Iyer", listed.SenderName);
        }

        [Fact]
        public void PersonalMessagesAreListedForBothSidesAndCountedForTheStaff()
        {
            // One message in each direction: the student's goes first, then the staff reply.
            StudentWritesToStaff("May I come in?");
            PersonalMessage._getInstance.getsavedeletePersonalMessage(new PersonalMessageBO
            {
                Action = "SAVE", SenderId = staffId, SenderType = "Staff", ReciverId = studentId, ReciverType = "Student", Message = "Yes"
            });

            // Listing from the staff side must return both directions in the order they were sent.
            var listed = PersonalMessage._getInstance.getsavedeletePersonalMessage(new PersonalMessageBO
            {
                Action = "GET", SenderId = staffId, SenderType = "Staff", ReciverId = studentId, ReciverType = "Student"
            });
            // The staff member's chat list for the seeded class and section must hold only the one
            // student.
            var chats = PersonalMessage._getInstance.GetStudentsListforchat(new PersonalMessageBO { SenderId = staffId, ClassId = classId, SectionId = sectionId });

            Assert.Equal(new[] { "May I come in?", "Yes" }, listed.responseObject.Select(m => m.Message));
            PersonalMessageBO chat = chats.responseObject.Single();
            Assert.Equal("Kabir Shah", chat.StudentName);
            // RecivedMessages is the string "1" for the single message the student sent, and
            // lastMessage is the staff reply because it is the latest in either direction.
            Assert.Equal("1", chat.RecivedMessages);
            Assert.Equal("Yes", chat.lastMessage);
        }

        [Fact]
        public void DeletedPersonalMessageIsNoLongerListed()
        {
            int messageId = StudentWritesToStaff("Wrong chat").responseObject.Single().MessageId;

            // After the pair's only message is deleted, the DELETE response's list must be empty.
            var deleted = PersonalMessage._getInstance.getsavedeletePersonalMessage(new PersonalMessageBO
            {
                Action = "DELETE", MessageId = messageId, SenderId = studentId, SenderType = "Student", ReciverId = staffId, ReciverType = "Staff"
            });

            Assert.Equal("1", deleted.responseCode);
            Assert.Empty(deleted.responseObject);
        }

        [Fact]
        public void DeletedGroupMessageIsNoLongerListed()
        {
            GroupMasterList group = CreateGroup("Music");
            // The MessageId comes from the SAVE response; DeleteMessageBo takes it as a string.
            int messageId = GroupMessages("SAVE", group.GroupId, "Typo").responseObject[0].ChattingGroupMsgList.Single().MessageId;

            var deleted = DeleteMessage._getInstance.DeleteMessageofGroupOrPersonal(new DeleteMessageBo
            {
                Action = "GROUP", MessageList = new List<MessageList> { new MessageList { MessageId = messageId.ToString() } }
            });
            // Deleting the same id a second time must answer "0" rather than "1", and the group's
            // message list must stay empty.
            var again = DeleteMessage._getInstance.DeleteMessageofGroupOrPersonal(new DeleteMessageBo
            {
                Action = "GROUP", MessageList = new List<MessageList> { new MessageList { MessageId = messageId.ToString() } }
            });

            Assert.Equal("1", deleted.responseCode);
            Assert.Equal("0", again.responseCode);
            Assert.Empty(GroupMessages("GET", group.GroupId).responseObject[0].ChattingGroupMsgList);
        }
    }
}
