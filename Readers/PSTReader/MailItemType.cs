/*
 * Invalid is 0 and the others count up implicitly, so Contact is 1 and Journal is 13.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    public enum MailItemType
    {
        Invalid = 0,
        Contact,
        Appointment,
        DistList,
        Note,
        StickyNote,
        Task,
        MessageManager,
        MicrosoftMigrationStatus,
        RuleOrganizer,
        RuleMessage,
        ExtendedRuleMessage,
        ConfigurationRssRule,
        Journal
    }
}
