/// <summary>
/// Eight values, 0 to 7: four straights, End, then three corners. The digits are only in the names;
/// they do not set the values.
/// </summary>
public enum BuoySectionType
{
    Straight05,
    Straight10,
    Straight30,
    Straight90,
    End,
    Corner30,
    Corner45,
    Corner90
}
