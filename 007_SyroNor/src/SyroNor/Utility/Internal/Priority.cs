/*
 * Three ordered levels. Low is 0, so an unset field reads as Low.
 */
namespace SyroNor.Utility.Internal
{
    internal enum Priority
    {
        Low = 0,
        Normal = 1,
        High = 2
    }
}
