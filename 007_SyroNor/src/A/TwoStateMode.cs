namespace A
{

/// <summary>
/// The default value of this enum is Primary, because Primary is zero.
/// </summary>
internal enum TwoStateMode
{
Primary = 0,
Secondary = 1,
}
}
