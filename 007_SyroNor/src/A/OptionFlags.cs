/*
 * Power-of-two option values from 1 to 16 with None as zero, combinable with bitwise OR.
 */
namespace A
{
    internal enum OptionFlags
    {
        None = 0,
        Option1 = 1,
        Option2 = 2,
        Option3 = 4,
        Option4 = 8,
        Option5 = 16
    }
}
