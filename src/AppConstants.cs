/*
 * Defines enums for an add-or-edit mode and four data value kinds.
 */
namespace CertificationBreakdownStructure
{
    public enum Action
    {
        Add = 0,
        Edit = 1
    }

    public enum CharDataType
    {
        Text = 0,
        Number = 1,
        Decimal = 2,
        Date = 3
    }
}
