/*
 * Checks that unique IDs of attachments and mails join their parts with underscores and parse back
 * into the same parts, even when the last part itself contains an underscore.
 */
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Model.Tests
{
    public class ItemIDTests
    {
        [Fact]
        public void AttachmentUniqueIDRebuildsTheSameID()
        {
            AttachmentID objID = new AttachmentID("8f1c2d3e-aaaa-bbbb-cccc-0123456789ab", "box", "F12", "M7", "att_3");
            string strUniqueID = objID.GetUniqueID();

            AttachmentID objRebuilt = AttachmentID.GetAttachmentIDObject(strUniqueID);

            // The attachment part att_3 contains an underscore, yet the rebuilt ID keeps it whole
            // as the attachment ID, and the rebuilt object produces the same unique ID again.
            Assert.Equal("8f1c2d3e-aaaa-bbbb-cccc-0123456789ab_box_F12_M7_att_3", strUniqueID);
            Assert.Equal("8f1c2d3e-aaaa-bbbb-cccc-0123456789ab", objRebuilt.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID);
            Assert.Equal("F12", objRebuilt.m_objItemID.m_objFolderID.m_strFolderID);
            Assert.Equal("M7", ((MailID)objRebuilt.m_objItemID).m_strMailID);
            Assert.Equal("att_3", objRebuilt.m_strAttachmentID);
            Assert.Equal(strUniqueID, objRebuilt.GetUniqueID());
        }

        [Fact]
        public void MailIDSetByFieldsGivesTheUniqueIDItsObjectRebuildsFrom()
        {
            // MailExaminer builds a mail ID field by field (no constructor) before asking for its unique ID.
            MailID objID = new MailID();
            // The folder object is parsed from R_B_F, so the mail's unique ID is that folder ID
            // followed by an underscore and the mail ID.
            objID.m_objFolderID = FolderID.GetFolderObject("R_B_F");
            objID.m_strMailID = "X9";

            MailID objRebuilt = MailID.GetMailIDObject(objID.GetUniqueID());

            Assert.Equal("R_B_F_X9", objID.GetUniqueID());
            Assert.Equal("X9", objRebuilt.m_strMailID);
            Assert.Equal("R_B_F", objRebuilt.m_objFolderID.GetUniqueFolderID());
        }
    }
}
