/*
 * Pairs a contact entry with the folder path, folder name and contact ID it belongs to; the
 * constructor copies its four arguments into public, writable fields.
 */
using TORTEZA.SysMessagingItems;

namespace TORTEZA.EudoraEngine
{
    public class ContactOffset
    {
        public ContactID ContactId;
        public ContactEntry ContactEntry;
        public string FolderPath;
        public string FolderName;

        public ContactOffset(ContactEntry p_ContactEntry, string p_FolderPath, string p_FolderName, ContactID p_ContactId)
        {
            this.ContactEntry = p_ContactEntry;
            this.FolderPath = p_FolderPath;
            this.FolderName = p_FolderName;
            this.ContactId = p_ContactId;
        }
    }
}
