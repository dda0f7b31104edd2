/*
 * Pairs an entry type with an untyped value; both are set in the constructor and have private
 * setters.
 */
namespace MelriRia
{
    public class BonusResultEntry
    {
        public BonusResultEntry(BonusEntryType entryType, object entryValue)
        {
            EntryType = entryType;
            EntryValue = entryValue;
        }

        public BonusEntryType EntryType { get; private set; }

        public object EntryValue { get; private set; }
    }
}
